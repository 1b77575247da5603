/*
 * Shows the assortment groups for the inventory flow as a list, and turns clicks on its four
 * buttons into events for the presenter behind IPageInventoryGroupView. The constructor builds the
 * designer layout, hides the page, hooks each button's Click to its OnXxxEvent method and loads
 * the button images. Groups reach the list box only through GroupBindingSource: SetGroups fills
 * it, SetSelectedGroup moves its position, SelectedAssortmentGroup reads its current item, and
 * ClearView detaches it. Show, Hide and Invoke are passed on to the Control members of the same
 * name.
 */
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Views.Inventories;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace ObmeMex.Views.Resolution480x640.Inventories
{
    public sealed partial class PageInventoryGroup : UserControl, IPageInventoryGroupView
    {
        #region Public

        public PageInventoryGroup()
        {
            InitializeComponent();

            // The page stays hidden until IView.Show is called.
            Visible = false;

            BindEvents();
            SetImages();
        }

        public AssortmentGroup SelectedAssortmentGroup
        {
            // Returns null when no item is current, for example before SetGroups is called or when
            // the bound list is empty, because of the as cast.
            get { return GroupBindingSource.Current as AssortmentGroup; }
        }

        #endregion // Public

        #region Private

        private void BindEvents()
        {
            NextButton.Click += (s, e) => OnNextEvent();
            BackButton.Click += (s, e) => OnBackEvent();
            DeleteButton.Click += (s, e) => OnDeleteEvent();
            AddButton.Click += (s, e) => OnAddEvent();
        }

        #endregion // Private

        #region IPageInventoryGroupView

        public void ClearView()
        {
            GroupBindingSource.DataSource = null;
        }

        public event EventHandler BackEvent;
        public event EventHandler NextEvent;
        public event EventHandler DeleteEvent;
        public event EventHandler AddEvent;

        void Ui.Logic.Abstract.IView.Hide()
        {
            Hide();
        }

        object Ui.Logic.Abstract.IView.Invoke(Delegate method)
        {
            return Invoke(method);
        }

        object Ui.Logic.Abstract.IView.Invoke(Delegate method, object[] args)
        {
            return Invoke(method, args);
        }

        void Ui.Logic.Abstract.IView.Show()
        {
            Show();
        }

        public void SetFocus()
        {
            NextButton.Focus();
        }

        public void SetFontSize(Single titleFontSize, Single regularFontSize, Single smallFontSize)
        {
            ControlHelper.SetFont(GroupsListBox, regularFontSize);
            ControlHelper.SetFont(DeleteButton, smallFontSize);
            ControlHelper.SetFont(AddButton, smallFontSize);
            ControlHelper.SetFont(BackButton, smallFontSize);
            ControlHelper.SetFont(NextButton, smallFontSize);
        }

        public void SetGroups(IEnumerable<AssortmentGroup> assortementGroups)
        {
            if(assortementGroups == null)
                throw new ArgumentNullException("assortementGroups");

            // ToList copies the input, so the list box shows a snapshot and does not see later
            // changes to the caller's sequence. An empty sequence gives an empty list with no
            // current group.
            var bindingList = new BindingList<AssortmentGroup>(assortementGroups.ToList());
            GroupBindingSource.DataSource = bindingList;
        }

        private void SetImages()
        {
            ImgButtonExtension.SetBigImages(DeleteButton);
            ImgButtonExtension.SetBigImages(AddButton);
            ImgButtonExtension.SetBigImages(BackButton);
            ImgButtonExtension.SetBigImages(NextButton);
        }

        public void SetSelectedGroup(AssortmentGroup assortmentGroup)
        {
            // IndexOf returns -1 when the group is not in the bound list, and then the position
            // stays where it was. Example: with groups A, B and C bound, passing B gives index 1,
            // and the list box selects the second row.
            Int32 itemIndex = GroupBindingSource.IndexOf(assortmentGroup);
            if(itemIndex >= 0) GroupBindingSource.Position = itemIndex;
        }

        public void SetSize(Int32 width, Int32 height)
        {
            Width = width;
            Height = height;
        }

        #endregion // IPageInventoryGroupView

        #region Event handlers

        private void OnAddEvent()
        {
            // The delegate is copied to a local so that a subscriber removed between the null
            // check and the call cannot cause a null dereference. With no subscribers, a click
            // does nothing.
            var handler = AddEvent;
            if(handler != null) handler(this, EventArgs.Empty);
        }

        private void OnBackEvent()
        {
            var handler = BackEvent;
            if(handler != null) handler(this, EventArgs.Empty);
        }

        private void OnDeleteEvent()
        {
            var handler = DeleteEvent;
            if(handler != null) handler(this, EventArgs.Empty);
        }

        private void OnNextEvent()
        {
            var handler = NextEvent;
            if(handler != null) handler(this, EventArgs.Empty);
        }

        #endregion // Event handlers
    }
}
