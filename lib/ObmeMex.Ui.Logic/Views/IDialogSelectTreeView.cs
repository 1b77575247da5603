/*
 * A selection dialog over ITreeItem nodes with a per-item validator and node preselection; the
 * result comes through IDialogResult.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views
{
    public interface IDialogSelectTreeView<T> : IDialog, IDialogResult<T>
    {
        IEnumerable<ITreeItem<T>> TreeItems { get; set; }

        Func<ITreeItem<T>, string> InputValidator { get; set; }

        void SetSelectedItem(ITreeItem<T> selectedItem);
    }
}
