/*
 * A Windows Forms user control that lists divisions and offers four buttons (back, next, database
 * list, load), re-raising each button click as an event of its own. The constructor builds the
 * child controls, starts hidden, wires the clicks and applies the button images. A caller fills
 * the list with SetDivisions, sizes it with SetSize and calls SetFocus. Each list row keeps its
 * Division object in Tag, and SelectedDivision reads and restores the selection through that Tag.
 */
namespace ObmeMex.Views.Resolution240x320
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Helpers;
    using ObmeMex.Domain.Data.Sprav;
    using ObmeMex.Ui.Logic.Views;

    public class PageDivisions : UserControl, IPageDivisionsView, Ui.Logic.Abstract.IView
    {
        #region Controls
        private System.ComponentModel.IContainer components;
        private ButtonImg buttonBack;
        private ButtonImg buttonNext;
        private ButtonImg buttonDbList;
        private ButtonImg buttonLoad;
        private ListView listViewDivisions;
        #endregion

        #region Events
        public event EventHandler BackEvent;
        public event EventHandler DbListEvent;
        public event EventHandler LoadEvent;
        public event EventHandler NextEvent;
        #endregion

        #region Public properties
        /// <summary>
        /// Getter returns the Tag of the first selected row as a Division, or null when nothing is
        /// selected or that Tag holds no Division.
        /// </summary>
        public Division SelectedDivision
        {
            get
            {
                if (listViewDivisions.SelectedIndices.Count > 0)
                {
                    var item = listViewDivisions.Items[listViewDivisions.SelectedIndices[0]];
                    return (item.Tag) as Division;
                }
                return null;
            }
            // Setter walks every row: rows whose Division has the same Id as value become
            // selected, all others are deselected, and a null value clears the whole selection.
            set
            {
                foreach (ListViewItem item in listViewDivisions.Items)
                {
                    var divItem = item.Tag as Division;
                    if (divItem != null)
                    {
                        // Matching is by Id, not by reference, so a Division instance from another
                        // load with the same Id still finds its row.
                        item.Selected = value != null && divItem.Id == value.Id;
                    }
                    else
                    {
                        item.Selected = false;
                    }
                }
            }
        }
        #endregion

        #region Constructors
        public PageDivisions()
        {
            InitializeComponent();
            // The control starts hidden and becomes visible through IView.Show.
            Visible = false;

            // Must run after InitializeComponent, because the buttons it subscribes to are created
            // there.
            BindEvents();
            SetImages();
        }
        #endregion

        #region Public methods
        public void ClearView()
        {
        }
        #endregion

        #region IView implementation
        void Ui.Logic.Abstract.IView.Show()
        {
            base.Show();
        }

        void Ui.Logic.Abstract.IView.Hide()
        {
            base.Hide();
        }
        #endregion

        #region Public methods
        public void SetDivisions(IEnumerable<Division> divisions)
        {
            // Clearing first makes each call replace the list rather than append to it. An empty
            // sequence leaves an empty list, and a null argument throws in the foreach after the
            // list has already been cleared.
            listViewDivisions.Items.Clear();
            foreach (var item in divisions)
            {
                var listItem = new ListViewItem
                               {
                                   Text = item.Name,
                                   Tag = item
                               };
                listViewDivisions.Items.Add(listItem);
            }
        }

        public void SetFocus()
        {
            // Focus goes to the Next button, not to the list.
            this.buttonNext.Focus();
            // If rows exist but none is selected, the first row is selected, so SelectedDivision
            // is non-null afterwards. An existing selection is left unchanged.
            if (listViewDivisions.Items.Count > 0)
            {
                if (!listViewDivisions.Items.Cast<ListViewItem>().Any(item => item.Selected))
                {
                    listViewDivisions.Items[0].Selected = true;
                }
            }
        }


        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            // The buttons take the small size and the list takes the regular size.
            this.buttonBack.SetFont(smallFontSize);
            this.buttonDbList.SetFont(smallFontSize);
            this.buttonLoad.SetFont(smallFontSize);
            this.buttonNext.SetFont(smallFontSize);
            this.listViewDivisions.SetFont(regularFontSize);
        }


        private void SetImages()
        {
            this.buttonLoad.SetBigImages();
            this.buttonDbList.SetBigImages();
            this.buttonBack.SetBigImages();
            this.buttonNext.SetBigImages();
        }

        /// <summary>
        /// Установка размеров контрола
        /// </summary>
        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
            // The single column is added only on the first call; later calls with another width
            // keep the first column width. The width is 90% of the control, truncated: 240 gives
            // 240 - (int)24.0 = 216.
            if (listViewDivisions.Columns.Count == 0)
            {
                listViewDivisions.Columns.Add("Подразделения", width - (int)(width * 0.1), HorizontalAlignment.Left);
            }
        }
        #endregion

        #region Private methods
        private void BindEvents()
        {
            // Each lambda drops the button's sender and args and re-raises the click with this
            // control as sender.
            buttonBack.Click += (s, e) => OnBackEvent();
            this.buttonNext.Click += (s, e) => OnNextEvent();
            this.buttonDbList.Click += (s, e) => OnDbListEvent();
            this.buttonLoad.Click += (s, e) => OnLoadEvent();
        }

        #region Raise events
        /// <summary>
        /// Copying the delegate to a local first means a handler removed between the null check and
        /// the call cannot cause a null invocation. The other raisers follow the same pattern.
        /// </summary>
        private void OnBackEvent()
        {
            var @event = BackEvent;
            if (@event != null)
            {
                @event(this, EventArgs.Empty);
            }
        }

        private void OnDbListEvent()
        {
            var @event = DbListEvent;
            if (@event != null)
            {
                @event(this, EventArgs.Empty);
            }
        }

        private void OnLoadEvent()
        {
            var @event = LoadEvent;
            if (@event != null)
            {
                @event(this, EventArgs.Empty);
            }
        }

        private void OnNextEvent()
        {
            var @event = NextEvent;
            if (@event != null)
            {
                @event(this, EventArgs.Empty);
            }
        }
        #endregion
        #endregion

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // base.Dispose also disposes the child controls held in Controls.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a 240x300 surface with layout suspended until every control is added. The tab
        /// order is the list (0), Next (1), Back (2), Load (3) and DbList (4).
        /// </summary>
        private void InitializeComponent()
        {
            this.listViewDivisions = new ListView();
            this.buttonLoad = new ButtonImg();
            this.buttonDbList = new ButtonImg();
            this.buttonBack = new ButtonImg();
            this.buttonNext = new ButtonImg();
            this.SuspendLayout();
            // 
            // listViewDivisions
            // 
            this.listViewDivisions.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.listViewDivisions.FullRowSelect = true;
            this.listViewDivisions.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listViewDivisions.Location = new Point(3, 7);
            this.listViewDivisions.Name = "listViewDivisions";
            this.listViewDivisions.Size = new Size(234, 225);
            this.listViewDivisions.TabIndex = 0;
            this.listViewDivisions.View = View.Details;
            // 
            // buttonLoad
            // 
            this.buttonLoad.ButtonTextTop = "Получить";
            this.buttonLoad.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            this.buttonLoad.Location = new Point(3, 236);
            this.buttonLoad.Name = "buttonLoad";
            this.buttonLoad.Size = new Size(110, 27);
            this.buttonLoad.TabIndex = 3;
            this.buttonLoad.TextColorClicked = Color.White;
            this.buttonLoad.TextColorDefault = Color.Black;
            this.buttonLoad.TextColorFocused = Color.Black;
            // 
            // buttonDbList
            // 
            this.buttonDbList.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonDbList.ButtonTextTop = "БД подразд.";
            this.buttonDbList.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            this.buttonDbList.Location = new Point(127, 238);
            this.buttonDbList.Name = "buttonDbList";
            this.buttonDbList.Size = new Size(110, 27);
            this.buttonDbList.TabIndex = 4;
            this.buttonDbList.TextColorClicked = Color.White;
            this.buttonDbList.TextColorDefault = Color.Black;
            this.buttonDbList.TextColorFocused = Color.Black;
            // 
            // buttonBack
            // 
            this.buttonBack.ButtonTextTop = "Назад";
            this.buttonBack.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            this.buttonBack.Location = new Point(3, 270);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new Size(110, 27);
            this.buttonBack.TabIndex = 2;
            this.buttonBack.TextColorClicked = Color.White;
            this.buttonBack.TextColorDefault = Color.Black;
            this.buttonBack.TextColorFocused = Color.Black;
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonNext.ButtonTextTop = "Далее";
            this.buttonNext.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            this.buttonNext.Location = new Point(127, 270);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new Size(110, 27);
            this.buttonNext.TabIndex = 1;
            this.buttonNext.TextColorClicked = Color.White;
            this.buttonNext.TextColorDefault = Color.Black;
            this.buttonNext.TextColorFocused = Color.Black;
            // 
            // PageDivisions
            // 
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.listViewDivisions);
            this.Controls.Add(this.buttonLoad);
            this.Controls.Add(this.buttonDbList);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonNext);
            this.Name = "PageDivisions";
            this.Size = new Size(240, 300);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
