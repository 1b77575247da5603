/*
 * Holds one line of the income table selection: its column texts and the value behind them.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic
{
    public class IncomeTableListItem<T> : IIncomeTableListItem<T>
    {
        public IncomeTableListItem(IList<string> columns, T value)
        {
            // Columns must not be null, because ToString reads it.
            if (columns == null)
                throw new ArgumentNullException("columns");
            Columns = columns;
            Value = value;
        }

        public IList<string> Columns { get; private set; }

        public T Value { get; private set; }

        /// <summary>
        /// Joins the columns with single spaces: {"A1", "Milk", "l"} gives "A1 Milk l".
        /// </summary>
        public override string ToString()
        {
            return string.Join(" ", new List<string>(Columns).ToArray());
        }
    }
}
