/*
 * Contract for the preliminary check page. SetPayCheck shows the check with its lines in the order
 * the caller already sorted. The selected line is read, set and removed through the item methods.
 * Events cover navigation, editing, deleting and clearing lines, the quantity mode and
 * transmitting. SetAutoQtyMode and SetManualQtyMode show which mode is in force.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.QBuster;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.QBuster
{
    /// <summary>
    /// Страница предварительного чека QBuster.
    /// </summary>
    public interface IPayCheckView : IView
    {
        event EventHandler<EventArgs> BackEvent;
        event EventHandler<EventArgs> NextEvent;
        event EventHandler<EventArgs> EditEvent;
        event EventHandler<EventArgs> DeleteEvent;
        event EventHandler<EventArgs> ClearEvent;
        event EventHandler<EventArgs> QtyModeEvent;
        event EventHandler<EventArgs> TransmitEvent;
        event EventHandler<PayCheckItemSortEventArgs> SortEvent;

        void SetSortView(PayCheckItemSortOrderObject sortObject, PayCheckItemSortOrderParam sortParam, SortOrder sortOrder);

        void SetPayCheck(PayCheck payCheck, IList<PayCheckItem> sortedItems);

        void SetAutoQtyMode();

        void SetManualQtyMode();

        PayCheckItem GetSelectedPayCheckItem();

        void SetSelectedPayCheckItem(PayCheckItem payCheckItem);

        void DeletePayCheckItem(PayCheckItem payCheckItem);
    }
}
