/*
 * Page showing reference book state; the presenter writes the division name, the current time and
 * the last-get time as ready strings plus an age flag, and handles back, next and get.
 */
using System;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views
{
    public interface IPageSpravView : IView
    {
        event EventHandler BackEvent;

        event EventHandler NextEvent;

        event EventHandler GetEvent;

        string DivisionName { get; set; }

        string CurrentDateTime { get; set; }

        string LastGetDateTime { get; set; }

        /// <summary>The reference books are old (shown in red).</summary>
        bool IsOld { get; set; }
    }
}
