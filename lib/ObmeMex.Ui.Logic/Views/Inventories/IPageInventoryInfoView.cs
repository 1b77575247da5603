/*
 * Defines the inventory header page. SetInventory takes both the sheet and the inventory. The
 * presenter toggles editing and group access and sets the captions of the approve, back and
 * to-input buttons. The view raises back, next, approve, edit, list, show group, mode change and
 * text edit events.
 */
using System;
using ObmeMex.Domain.Data.Inventories;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Inventories
{
    /// <summary>
    /// Страница шапки описи (просмотр и правка).
    /// </summary>
    public interface IPageInventoryInfoView : IView
    {
        event EventHandler BackEvent;
        event EventHandler NextEvent;
        event EventHandler ApproveEvent;
        event EventHandler EditEvent;
        event EventHandler ListEvent;
        event EventHandler ShowGroupEvent;
        event EventHandler ChangeModeEvent;
        event EventHandler<TextEditEventArgs> TextEditEvent;

        void SetInventory(InventorySheet inventorySheet, Inventory inventory);

        void SetAllowEdit();

        void SetDisallowEdit();

        void SetAllowGroups();

        void SetDisallowGroups();

        void SetApproveButtonCaption(string caption);

        void SetBackButtonCaption(string caption);

        void SetToInputButtonCaption(string caption);
    }
}
