/*
 * A list selection dialog whose items come from a selector called with two strings, next to two
 * filter captions, a predicate over items and a flag marking the second filter as a barcode.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views
{
    public interface IDialogSelectViewExt<T> : IDialog, IDialogResult<T>, IDialogFilters
    {
        Func<string, string, IEnumerable<IListItem<T>>> ListItemsSelector { get; set; }

        Func<IListItem<T>, string> InputValidator { get; set; }

        Func<IListItem<T>, bool> SelectedItemsSelector { get; set; }

        bool Filter2IsBarcode { get; set; }
    }
}
