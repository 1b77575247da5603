/*
 * A plain list selection dialog with items, a per-item validator returning a string and
 * preselection; the result comes through IDialogResult.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views
{
    public interface IDialogSelectView<T> : IDialog, IDialogResult<T>
    {
        IEnumerable<IListItem<T>> ListItems { get; set; }

        Func<IListItem<T>, string> InputValidator { get; set; }

        void SetSelectedItem(IListItem<T> selectedItem);
    }
}
