/*
 * Extension helpers for incomes. They wrap an income or one of its lines in its content object,
 * pick the first line matching a scanned barcode by delegating to Income.FindItems, and run an
 * action over each element of a sequence.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Domain.Data.Incomes;

namespace ObmeMex.Domain.Extensions
{
    public static class IncomeExtensions
    {
        public static IncomeContent Content(this Income income)
        {
            if (income == null) throw new ArgumentNullException("income");
            return new IncomeContent(income);
        }

        public static IncomeItemContent Content(this IncomeItem incomeItem)
        {
            return new IncomeItemContent(incomeItem);
        }

        /// <summary>Первая из строк, подходящая найденному штрих-коду (правила Income.FindItem).</summary>
        public static IncomeItem FindItem(this IEnumerable<IncomeItem> items, BarcodeData barcode, bool allowManualInputExtCode)
        {
            if (items == null) throw new ArgumentNullException("items");
            var found = Income.FindItems(items, barcode, allowManualInputExtCode);
            // No match gives null rather than an exception, so callers must check the result.
            return found.Count > 0 ? found[0] : null;
        }

        public static void Each<T>(this IEnumerable<T> items, Action<T> action)
        {
            if (items == null) throw new ArgumentNullException("items");
            if (action == null) throw new ArgumentNullException("action");
            // Runs eagerly in sequence order. An exception from the action stops the loop, with
            // earlier items already handled.
            foreach (var item in items) action(item);
        }
    }
}
