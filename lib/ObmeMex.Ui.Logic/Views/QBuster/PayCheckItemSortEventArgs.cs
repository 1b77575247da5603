/*
 * Event args that carry the chosen sort of check lines, made of object, parameter and direction,
 * from the check page's SortEvent to its handler. All three are set once in the constructor and
 * are only read afterwards.
 */
using System;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.QBuster;

namespace ObmeMex.Ui.Logic.Views.QBuster
{
    /// <summary>
    /// Выбор сортировки строк чека.
    /// </summary>
    public class PayCheckItemSortEventArgs : EventArgs
    {
        public PayCheckItemSortEventArgs(PayCheckItemSortOrderObject sortObject, PayCheckItemSortOrderParam sortParam, SortOrder sortOrder)
        {
            SortObject = sortObject;
            SortParam = sortParam;
            SortOrder = sortOrder;
        }

        public PayCheckItemSortOrderObject SortObject { get; private set; }

        public PayCheckItemSortOrderParam SortParam { get; private set; }

        public SortOrder SortOrder { get; private set; }
    }
}
