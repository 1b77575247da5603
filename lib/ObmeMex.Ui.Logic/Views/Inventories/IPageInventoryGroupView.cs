/*
 * Page of AssortmentGroup entries that restrict an inventory; the presenter fills the list, sets
 * and reads the selection, and handles back, next, add and delete.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Inventories
{
    /// <summary>
    /// Страница групп товаров, которыми ограничена опись.
    /// </summary>
    public interface IPageInventoryGroupView : IView
    {
        event EventHandler BackEvent;
        event EventHandler NextEvent;
        event EventHandler DeleteEvent;
        event EventHandler AddEvent;

        AssortmentGroup SelectedAssortmentGroup { get; }

        void SetGroups(IEnumerable<AssortmentGroup> groups);

        void SetSelectedGroup(AssortmentGroup group);
    }
}
