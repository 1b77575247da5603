/*
 * Page listing DbFile entries for one division; the presenter sets the files and division name,
 * and the view raises back plus separate delete events for a file and a division.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views
{
    public interface IPageDbFilesView : IView
    {
        event EventHandler BackEvent;

        event EventHandler DeleteDbFileEvent;

        event EventHandler DeleteDivisionEvent;

        DbFile SelectedDbFile { get; set; }

        void SetDbFiles(IEnumerable<DbFile> dbfiles);

        void SetDivisionName(string divisionName);
    }
}
