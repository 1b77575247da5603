/*
 * A page that lists income documents as checkable items and lets the user pick some of them.
 * SetHeaders fills the list and stores each Income in its item's Tag, and GetSelectedHeaders reads
 * the checked ones back from there. The list's context menu offers four sort choices, each raising
 * SortEvent, and SetSortView ticks the menu item that matches a given sort state. The Back and
 * Next buttons raise their own events, and Show, Hide and Invoke are reachable only through IView.
 */
namespace ObmeMex.Views.Resolution480x640.Incomes
{
    #region Using Directives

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

    #endregion

    public sealed class PageIncomeReceiveSelect : UserControl, IPageIncomeReceiveSelectView
    {
        private IContainer components;

        private Label label1;

        private ButtonImg buttonBack;

        private ButtonImg buttonNext;

        private ListView listViewHeaders;

        /// <summary>
        /// Attached to the list in InitializeComponent. Its four items are the only source of
        /// SortEvent.
        /// </summary>
        private ContextMenu SortContextMenu;

        private MenuItem WithoutSortMenuItem;

        private MenuItem InvNumAscMenuItem;

        private MenuItem DateAscMenuItem;

        private MenuItem ContrNameAscMenuItem;

        public PageIncomeReceiveSelect()
        {
            // Must run before BindEvents and SetImages, which use the buttons and menu items
            // created here.
            this.InitializeComponent();

            this.Visible = false;

            this.BindEvents();

            this.SetImages();
        }

        public event EventHandler BackEvent;

        public event EventHandler NextEvent;

        /// <summary>
        /// Carries the sort object, parameter and order. Every menu item here sends Income and
        /// Ascending, and only the parameter differs between items.
        /// </summary>
        public event EventHandler<IncomeSortEventArgs> SortEvent;

        private void BindEvents()
        {
            this.buttonBack.Click += (s, e) => this.OnBackEvent();
            this.buttonNext.Click += (s, e) => this.OnNextEvent();

            // Each click builds new args. For example, the date item sends (Income, ByDate,
            // Ascending). The menu ticks are not touched here; SetSortView updates them.
            this.WithoutSortMenuItem.Click += 
                (s, e) => this.OnSortEvent(new IncomeSortEventArgs(IncomeSortOrderObject.Income, IncomeSortOrderParam.NotSorted, SortOrder.Ascending));

            this.InvNumAscMenuItem.Click += 
                (s, e) => this.OnSortEvent(new IncomeSortEventArgs(IncomeSortOrderObject.Income, IncomeSortOrderParam.ByNumDoc, SortOrder.Ascending));

            this.DateAscMenuItem.Click += 
                (s, e) => this.OnSortEvent(new IncomeSortEventArgs(IncomeSortOrderObject.Income, IncomeSortOrderParam.ByDate, SortOrder.Ascending));

            this.ContrNameAscMenuItem.Click +=
                (s, e) => this.OnSortEvent(new IncomeSortEventArgs(IncomeSortOrderObject.Income, IncomeSortOrderParam.ByContrName, SortOrder.Ascending));
        }

        public void ClearView()
        {
            // Empties the list and drops the Income references held in Tags. The sort menu ticks
            // are kept.
            this.listViewHeaders.Items.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Works because SetHeaders gives every item an Income Tag, so the cast holds for items
        /// added there. ToList copies the result, so clearing or refilling the list later does not
        /// change it. If no items are checked the result is an empty list. For example, with three
        /// items and only the second checked, the result holds just the second Income.
        /// </summary>
        public IEnumerable<Income> GetSelectedHeaders()
        {
            return
                this.listViewHeaders.Items.Cast<ListViewItem>()
                    .Where(listViewItem => listViewItem.Checked)
                    .Select(listViewItem => (Income)listViewItem.Tag)
                    .ToList();
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.listViewHeaders = new System.Windows.Forms.ListView();
            this.SortContextMenu = new System.Windows.Forms.ContextMenu();
            this.WithoutSortMenuItem = new System.Windows.Forms.MenuItem();
            this.InvNumAscMenuItem = new System.Windows.Forms.MenuItem();
            this.DateAscMenuItem = new System.Windows.Forms.MenuItem();
            this.ContrNameAscMenuItem = new System.Windows.Forms.MenuItem();
            this.buttonBack = new ButtonImg();
            this.buttonNext = new ButtonImg();
            this.SuspendLayout();
            // label1
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(234, 45);
            this.label1.Text = "Выберите приходные накладные для загрузки:";
            // listViewHeaders
            this.listViewHeaders.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewHeaders.CheckBoxes = true;
            this.listViewHeaders.ContextMenu = this.SortContextMenu;
            this.listViewHeaders.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.listViewHeaders.FullRowSelect = true;
            this.listViewHeaders.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewHeaders.Location = new System.Drawing.Point(3, 55);
            this.listViewHeaders.Name = "listViewHeaders";
            this.listViewHeaders.Size = new System.Drawing.Size(234, 209);
            this.listViewHeaders.TabIndex = 0;
            this.listViewHeaders.View = System.Windows.Forms.View.List;
            // SortContextMenu
            this.SortContextMenu.MenuItems.Add(this.WithoutSortMenuItem);
            this.SortContextMenu.MenuItems.Add(this.InvNumAscMenuItem);
            this.SortContextMenu.MenuItems.Add(this.DateAscMenuItem);
            this.SortContextMenu.MenuItems.Add(this.ContrNameAscMenuItem);
            // WithoutSortMenuItem
            this.WithoutSortMenuItem.Text = "Без сортировки";
            // InvNumAscMenuItem
            this.InvNumAscMenuItem.Text = "По номеру накладной";
            // DateAscMenuItem
            this.DateAscMenuItem.Text = "По дате накладной";
            // ContrNameAscMenuItem
            this.ContrNameAscMenuItem.Text = "По наим. поставщика";
            // buttonBack
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonBack.ButtonTextTop = "Назад";
            this.buttonBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonBack.Location = new System.Drawing.Point(3, 270);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(110, 27);
            this.buttonBack.TabIndex = 1;
            this.buttonBack.TextColorClicked = System.Drawing.Color.White;
            this.buttonBack.TextColorDefault = System.Drawing.Color.Black;
            this.buttonBack.TextColorFocused = System.Drawing.Color.Black;
            // buttonNext
            this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNext.ButtonTextTop = "Получить";
            this.buttonNext.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonNext.Location = new System.Drawing.Point(127, 270);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(110, 27);
            this.buttonNext.TabIndex = 2;
            this.buttonNext.TextColorClicked = System.Drawing.Color.White;
            this.buttonNext.TextColorDefault = System.Drawing.Color.Black;
            this.buttonNext.TextColorFocused = System.Drawing.Color.Black;
            // PageIncomeReceiveSelect
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listViewHeaders);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonNext);
            this.Name = "PageIncomeReceiveSelect";
            this.Size = new System.Drawing.Size(240, 300);
            this.ResumeLayout(false);

        }

        private void OnBackEvent()
        {
            EventHandler handler = this.BackEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnNextEvent()
        {
            EventHandler handler = this.NextEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnSortEvent(IncomeSortEventArgs e)
        {
            // The local copy keeps an unsubscribe between the check and the call from invoking
            // null.
            EventHandler<IncomeSortEventArgs> handler = this.SortEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        void ObmeMex.Ui.Logic.Abstract.IView.Hide()
        {
            this.Hide();
        }

        /// <summary>
        /// Control.Invoke marshals the delegate to the UI thread and blocks until it returns.
        /// </summary>
        object ObmeMex.Ui.Logic.Abstract.IView.Invoke(Delegate @delegate)
        {
            return this.Invoke(@delegate);
        }

        object ObmeMex.Ui.Logic.Abstract.IView.Invoke(Delegate @delegate, object[] objArray)
        {
            return this.Invoke(@delegate, objArray);
        }

        void ObmeMex.Ui.Logic.Abstract.IView.Show()
        {
            this.Show();
        }

        public void SetFocus()
        {
            // Focus goes to the Next button.
            this.buttonNext.Focus();
        }

        /// <summary>
        /// The label and list take the regular size, and both buttons take the small size.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            this.label1.SetFont(regularFontSize);

            this.listViewHeaders.SetFont(regularFontSize);

            this.buttonBack.SetFont(smallFontSize);

            this.buttonNext.SetFont(smallFontSize);
        }

        public void SetHeaders(IEnumerable<Income> incomes)
        {
            // Clearing first makes repeated calls replace the contents instead of appending. Items
            // keep the input's enumeration order and all start unchecked. A null sequence throws
            // in foreach.
            this.listViewHeaders.Items.Clear();

            foreach (var income in incomes)
            {
                var listViewItem = new ListViewItem
                {
                    Checked = false,
                    Text = income.Description,
                    Tag = income
                };

                this.listViewHeaders.Items.Add(listViewItem);
            }
        }

        private void SetImages()
        {
            this.buttonBack.SetBigImages();

            this.buttonNext.SetBigImages();
        }

        /// <summary>
        /// The list, anchored on all four sides, grows in both directions. The buttons, anchored to
        /// the bottom corners, stay along the bottom edge.
        /// </summary>
        public void SetSize(int width, int height)
        {
            this.Width = width;
            this.Height = height;
        }

        public void SetSortView(IncomeSortOrderObject sortObject, IncomeSortOrderParam sortParam, SortOrder sortOrder)
        {
            // All four ticks are cleared first, so at most one item ends up checked.
            this.WithoutSortMenuItem.Checked = false;
            this.InvNumAscMenuItem.Checked = false;
            this.DateAscMenuItem.Checked = false;
            this.ContrNameAscMenuItem.Checked = false;

            // Any sort object other than Income leaves every item unchecked.
            if (sortObject != IncomeSortOrderObject.Income)
            {
                return;
            }

            // Only sortParam picks the tick, and sortOrder has no effect on it. A value not
            // covered by the cases leaves all items unchecked.
            switch (sortParam)
            {
                case IncomeSortOrderParam.NotSorted:
                    this.WithoutSortMenuItem.Checked = true;
                    break;
                case IncomeSortOrderParam.ByNumDoc:
                    this.InvNumAscMenuItem.Checked = true;
                    break;
                case IncomeSortOrderParam.ByDate:
                    this.DateAscMenuItem.Checked = true;
                    break;
                case IncomeSortOrderParam.ByContrName:
                    this.ContrNameAscMenuItem.Checked = true;
                    break;
            }            
        }
    }
}
