/*
 * A WinForms user control that lists incoming invoices (Income objects) as checked rows so the
 * user can pick which ones to transmit. Its buttons and sort menu do no work themselves; they only
 * raise events for whoever subscribes. Data goes in through SetHeaders, which stores each Income
 * in its row's Tag. GetSelectedHeaders reads the checked rows back out. After the listener handles
 * a SortEvent, it can call SetSortView to tick the matching menu item. The constructor must build
 * the controls before BindEvents and SetImages run, because both use them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Views.Incomes;
using SortOrder = ObmeMex.Domain.Data.SortOrder;

namespace ObmeMex.Views.Resolution480x640.Incomes
{
    public sealed class PageIncomeTransmit : UserControl, IPageIncomeTransmitView
    {
        private IContainer components;
        private ListView listViewHeaders;
        private ButtonImg buttonBack;
        private ButtonImg buttonNext;
        private Label label1;
        private ContextMenu SortContextMenu;
        private MenuItem WithoutSortMenuItem;
        private MenuItem InvNumAscMenuItem;
        private MenuItem DateAscMenuItem;
        private MenuItem ContrNameAscMenuItem;
        private ButtonImg SendAndAcceptButton;

        public PageIncomeTransmit()
        {
            InitializeComponent();
            // The control starts hidden, so the code that hosts it has to make it visible.
            Visible = false;
            BindEvents();
            SetImages();
        }

        /// <summary>
        /// All four sort items send SortHeader with ascending order; only the sort parameter
        /// differs. The "no sort" item sends None, also paired with Asc.
        /// </summary>
        private void BindEvents()
        {
            buttonBack.Click += (s, e) => OnBackEvent();
            buttonNext.Click += (s, e) => OnNextEvent();

            WithoutSortMenuItem.Click += (s, e) => OnSortEvent(new IncomeSortEventArgs(IncomeSortOrderObject.SortHeader, IncomeSortOrderParam.None, SortOrder.Asc));
            InvNumAscMenuItem.Click += (s, e) => OnSortEvent(new IncomeSortEventArgs(IncomeSortOrderObject.SortHeader, IncomeSortOrderParam.NumAsc, SortOrder.Asc));
            DateAscMenuItem.Click += (s, e) => OnSortEvent(new IncomeSortEventArgs(IncomeSortOrderObject.SortHeader, IncomeSortOrderParam.DateAsc, SortOrder.Asc));
            ContrNameAscMenuItem.Click += (s, e) => OnSortEvent(new IncomeSortEventArgs(IncomeSortOrderObject.SortHeader, IncomeSortOrderParam.ContrNameAsc, SortOrder.Asc));

            SendAndAcceptButton.Click += (s, e) => OnSendAndAcceptEvent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            listViewHeaders = new ListView();
            SortContextMenu = new ContextMenu();
            WithoutSortMenuItem = new MenuItem();
            InvNumAscMenuItem = new MenuItem();
            DateAscMenuItem = new MenuItem();
            ContrNameAscMenuItem = new MenuItem();
            label1 = new Label();
            SendAndAcceptButton = new ButtonImg();
            buttonBack = new ButtonImg();
            buttonNext = new ButtonImg();
            SuspendLayout();
            // 
            // listViewHeaders
            // 
            listViewHeaders.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listViewHeaders.CheckBoxes = true;
            listViewHeaders.ContextMenu = SortContextMenu;
            listViewHeaders.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            listViewHeaders.FullRowSelect = true;
            listViewHeaders.HeaderStyle = ColumnHeaderStyle.None;
            listViewHeaders.Location = new Point(3, 55);
            listViewHeaders.Name = "listViewHeaders";
            listViewHeaders.Size = new Size(234, 176);
            listViewHeaders.TabIndex = 0;
            listViewHeaders.View = View.List;
            // 
            // SortContextMenu
            // 
            SortContextMenu.MenuItems.Add(WithoutSortMenuItem);
            SortContextMenu.MenuItems.Add(InvNumAscMenuItem);
            SortContextMenu.MenuItems.Add(DateAscMenuItem);
            SortContextMenu.MenuItems.Add(ContrNameAscMenuItem);
            // 
            // WithoutSortMenuItem
            // 
            WithoutSortMenuItem.Text = "Без сортировки";
            // 
            // InvNumAscMenuItem
            // 
            InvNumAscMenuItem.Text = "По номеру накладной";
            // 
            // DateAscMenuItem
            // 
            DateAscMenuItem.Text = "По дате накладной";
            // 
            // ContrNameAscMenuItem
            // 
            ContrNameAscMenuItem.Text = "По наим. поставщика";
            // 
            // label1
            // 
            label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            label1.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            label1.Location = new Point(3, 6);
            label1.Name = "label1";
            label1.Size = new Size(234, 45);
            label1.Text = "Выберите приходные накладные для передачи:";
            // 
            // SendAndAcceptButton
            // 
            SendAndAcceptButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            SendAndAcceptButton.ButtonTextBottom = "провести";
            SendAndAcceptButton.ButtonTextTop = "Передать и";
            SendAndAcceptButton.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            SendAndAcceptButton.Location = new Point(127, 237);
            SendAndAcceptButton.Name = "SendAndAcceptButton";
            SendAndAcceptButton.Size = new Size(110, 27);
            SendAndAcceptButton.TabIndex = 3;
            SendAndAcceptButton.TextColorClicked = Color.White;
            SendAndAcceptButton.TextColorDefault = Color.Black;
            SendAndAcceptButton.TextColorFocused = Color.Black;
            // 
            // buttonBack
            // 
            buttonBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonBack.ButtonTextTop = "Назад";
            buttonBack.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            buttonBack.Location = new Point(3, 270);
            buttonBack.Name = "buttonBack";
            buttonBack.Size = new Size(110, 27);
            buttonBack.TabIndex = 1;
            buttonBack.TextColorClicked = Color.White;
            buttonBack.TextColorDefault = Color.Black;
            buttonBack.TextColorFocused = Color.Black;
            // 
            // buttonNext
            // 
            buttonNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonNext.ButtonTextTop = "Передать";
            buttonNext.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            buttonNext.Location = new Point(127, 270);
            buttonNext.Name = "buttonNext";
            buttonNext.Size = new Size(110, 27);
            buttonNext.TabIndex = 2;
            buttonNext.TextColorClicked = Color.White;
            buttonNext.TextColorDefault = Color.Black;
            buttonNext.TextColorFocused = Color.Black;
            // 
            // PageIncomeTransmit
            // 
            BackColor = SystemColors.Window;
            Controls.Add(SendAndAcceptButton);
            Controls.Add(label1);
            Controls.Add(listViewHeaders);
            Controls.Add(buttonBack);
            Controls.Add(buttonNext);
            Name = "PageIncomeTransmit";
            Size = new Size(240, 300);
            ResumeLayout(false);
        }

        /// <summary>
        /// Copying the event to a local first means the null check and the call use the same
        /// delegate, even if the last handler unsubscribes in between.
        /// </summary>
        private void OnBackEvent()
        {
            var handler = BackEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnNextEvent()
        {
            var handler = NextEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnSendAndAcceptEvent()
        {
            var handler = SendAndAcceptEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The sort arguments built in BindEvents are passed to the subscribers unchanged.
        /// </summary>
        private void OnSortEvent(IncomeSortEventArgs e)
        {
            var handler = SortEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #region Implementation of IPageIncomeTransmitView
        public event EventHandler BackEvent;
        public event EventHandler NextEvent;
        public event EventHandler SendAndAcceptEvent;
        public event EventHandler<IncomeSortEventArgs> SortEvent;

        /// <summary>
        /// Only the rows are removed; the tick on the sort menu stays as it was.
        /// </summary>
        public void ClearView()
        {
            listViewHeaders.Items.Clear();
        }

        /// <summary>
        /// Returns the Income objects of the checked rows, in list order. For example, with three
        /// rows where only the middle one is unchecked, it returns the first and the third. ToList
        /// makes a snapshot, so later changes to the list do not affect the result. The cast relies
        /// on every row's Tag being an Income, as SetHeaders sets it.
        /// </summary>
        public IEnumerable<Income> GetSelectedHeaders()
        {
            return
                listViewHeaders.Items.Cast<ListViewItem>()
                    .Where(listViewItem => listViewItem.Checked)
                    .Select(listViewItem => (Income) listViewItem.Tag)
                    .ToList();
        }

        public void SetFocus()
        {
            buttonNext.Focus();
        }

        /// <summary>
        /// The label and the list use the regular size; all three buttons use the small size.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            label1.SetFont(regularFontSize);
            listViewHeaders.SetFont(regularFontSize);
            buttonBack.SetFont(smallFontSize);
            buttonNext.SetFont(smallFontSize);
            SendAndAcceptButton.SetFont(smallFontSize);
        }

        /// <summary>
        /// Replaces the whole list, adding rows in the order the input gives them. Empty input
        /// leaves the list empty.
        /// </summary>
        public void SetHeaders(IEnumerable<Income> incomes)
        {
            listViewHeaders.Items.Clear();

            foreach (var header in incomes)
            {
                // Each row starts checked, so by default every invoice is selected for
                // transmission.
                var listViewItem = new ListViewItem { Checked = true, Text = header.Description, Tag = header };

                listViewHeaders.Items.Add(listViewItem);
            }
        }

        private void SetImages()
        {
            buttonBack.SetBigImages();
            buttonNext.SetBigImages();
            SendAndAcceptButton.SetBigImages();
        }

        /// <summary>
        /// Sets width first, then height.
        /// </summary>
        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Clears all four ticks first, so at most one menu item ends up checked. For example,
        /// SortHeader with DateAsc ticks only the date item. Any other sort object or parameter
        /// leaves no item ticked.
        /// </summary>
        public void SetSortView(IncomeSortOrderObject sortObject, IncomeSortOrderParam sortParam,
            SortOrder sortOrder)
        {
            WithoutSortMenuItem.Checked = false;
            InvNumAscMenuItem.Checked = false;
            DateAscMenuItem.Checked = false;
            ContrNameAscMenuItem.Checked = false;

            switch (sortObject)
            {
                case IncomeSortOrderObject.SortHeader:
                    switch (sortParam)
                    {
                        case IncomeSortOrderParam.None:
                            WithoutSortMenuItem.Checked = true;
                            break;

                        case IncomeSortOrderParam.NumAsc:
                            InvNumAscMenuItem.Checked = true;
                            break;

                        case IncomeSortOrderParam.DateAsc:
                            DateAscMenuItem.Checked = true;
                            break;

                        case IncomeSortOrderParam.ContrNameAsc:
                            ContrNameAscMenuItem.Checked = true;
                            break;
                    }
                    break;
            }
        }
        #endregion
    }
}
