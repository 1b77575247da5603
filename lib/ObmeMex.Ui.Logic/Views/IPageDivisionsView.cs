/*
 * Page for choosing a Division; the presenter fills the list and can set the selection, and the
 * view raises back, next, database list and load events.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views
{
    public interface IPageDivisionsView : IView
    {
        event EventHandler BackEvent;

        event EventHandler NextEvent;

        event EventHandler DbListEvent;

        event EventHandler LoadEvent;

        Division SelectedDivision { get; set; }

        void SetDivisions(IEnumerable<Division> divisions);
    }
}
