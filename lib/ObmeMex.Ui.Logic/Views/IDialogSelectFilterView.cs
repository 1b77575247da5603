/*
 * A list selection dialog that pairs a per-item validator returning a string with a filter
 * predicate that matches an item against a string.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views
{
    public interface IDialogSelectFilterView<T> : IDialog, IDialogResult<T>
    {
        IEnumerable<IListItem<T>> ListItems { get; set; }

        Func<IListItem<T>, string> InputValidator { get; set; }

        Func<IListItem<T>, string, bool> FilterFunc { get; set; }

        void SetSelectedItem(IListItem<T> selectedItem);
    }
}
