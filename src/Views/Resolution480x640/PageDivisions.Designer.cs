using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace ObmeMex.Views.Resolution480x640
{
    public class PageDivisions : UserControl, IPageDivisionsView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public PageDivisions()
        {
            InitializeComponent();
            this.Visible = false;
            BindEvents();
            SetImages();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.listViewDivisions = new global::System.Windows.Forms.ListView();
            this.buttonLoad = new ButtonImg();
            this.buttonDbList = new ButtonImg();
            this.buttonBack = new ButtonImg();
            this.buttonNext = new ButtonImg();
            this.SuspendLayout();
            // 
            // listViewDivisions
            // 
            this.listViewDivisions.Font = new global::System.Drawing.Font("Tahoma", 16F, global::System.Drawing.FontStyle.Regular);
            this.listViewDivisions.FullRowSelect = true;
            this.listViewDivisions.HeaderStyle = global::System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewDivisions.Location = new global::System.Drawing.Point(3, 7);
            this.listViewDivisions.Name = "listViewDivisions";
            this.listViewDivisions.Size = new global::System.Drawing.Size(474, 318);
            this.listViewDivisions.TabIndex = 0;
            this.listViewDivisions.View = global::System.Windows.Forms.View.Details;
            // 
            // buttonLoad
            //             
            this.buttonLoad.ButtonTextTop = "Получить";
            this.buttonLoad.Font = new global::System.Drawing.Font("Tahoma", 10F, global::System.Drawing.FontStyle.Regular);
            this.buttonLoad.Location = new global::System.Drawing.Point(3, 371);
            this.buttonLoad.Name = "buttonLoad";
            this.buttonLoad.Size = new global::System.Drawing.Size(215, 110);
            this.buttonLoad.TabIndex = 3;
            this.buttonLoad.TextColorClicked = System.Drawing.Color.White;
            this.buttonLoad.TextColorDefault = System.Drawing.Color.Black;
            this.buttonLoad.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonDbList
            // 
            this.buttonDbList.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right;
            this.buttonDbList.ButtonTextTop = "БД подразд.";
            this.buttonDbList.Font = new global::System.Drawing.Font("Tahoma", 10F, global::System.Drawing.FontStyle.Regular);
            this.buttonDbList.Location = new global::System.Drawing.Point(262, 371);
            this.buttonDbList.Name = "buttonDbList";
            this.buttonDbList.Size = new global::System.Drawing.Size(215, 110);
            this.buttonDbList.TabIndex = 4;
            this.buttonDbList.TextColorClicked = System.Drawing.Color.White;
            this.buttonDbList.TextColorDefault = System.Drawing.Color.Black;
            this.buttonDbList.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonBack
            // 
            this.buttonBack.ButtonTextTop = "Назад";
            this.buttonBack.Font = new global::System.Drawing.Font("Tahoma", 10F, global::System.Drawing.FontStyle.Regular);
            this.buttonBack.Location = new global::System.Drawing.Point(3, 487);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new global::System.Drawing.Size(215, 110);
            this.buttonBack.TabIndex = 2;
            this.buttonBack.TextColorClicked = System.Drawing.Color.White;
            this.buttonBack.TextColorDefault = System.Drawing.Color.Black;
            this.buttonBack.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right;
            this.buttonNext.ButtonTextTop = "Далее";
            this.buttonNext.Font = new global::System.Drawing.Font("Tahoma", 10F, global::System.Drawing.FontStyle.Regular);
            this.buttonNext.Location = new global::System.Drawing.Point(262, 487);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new global::System.Drawing.Size(215, 110);
            this.buttonNext.TabIndex = 1;
            this.buttonNext.TextColorClicked = System.Drawing.Color.White;
            this.buttonNext.TextColorDefault = System.Drawing.Color.Black;
            this.buttonNext.TextColorFocused = System.Drawing.Color.Black;
            // 
            // PageDivisions
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = global::System.Drawing.SystemColors.Window;
            this.Controls.Add(this.listViewDivisions);
            this.Controls.Add(this.buttonLoad);
            this.Controls.Add(this.buttonDbList);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonNext);
            this.Name = "PageDivisions";
            this.Size = new System.Drawing.Size(480, 600);
            this.ResumeLayout(false);
        }

        #endregion

        private ListView listViewDivisions;
        private ButtonImg buttonNext;
        private ButtonImg buttonBack;
        private ButtonImg buttonLoad;
        private ButtonImg buttonDbList;

        #region События (свои)

        public event EventHandler BackEvent;
        public event EventHandler DbListEvent;
        public event EventHandler LoadEvent;
        public event EventHandler NextEvent;

        #endregion События (свои)
        #region Делегирование событий на элементы управления (свои)

        private void OnBackEvent()
        {
            EventHandler handler = this.BackEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnDbListEvent()
        {
            EventHandler handler = this.DbListEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnLoadEvent()
        {
            EventHandler handler = this.LoadEvent;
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

        #endregion Делегирование событий на элементы управления (свои)
        #region Установка обработчиков событий на элементы управления (свои)
        private void BindEvents()
        {
            buttonBack.Click += (s, e) => OnBackEvent();
            buttonNext.Click += (s, e) => OnNextEvent();

            buttonDbList.Click += (s, e) => OnDbListEvent();
            buttonLoad.Click += (s, e) => OnLoadEvent();
        }

        #endregion Установка обработчиков событий на элементы управления (свои)
        #region Реализация IPageDivisionsView (Свои)---------------------------

        public Division SelectedDivision
        {
            get 
            {
                if (this.listViewDivisions.SelectedIndices.Count > 0)
                {
                    ListViewItem listViewItem = this.listViewDivisions.Items[this.listViewDivisions.SelectedIndices[0]];
                    return listViewItem.Tag as Division;
                }
                return null;
            }
            set 
            {
                foreach (ListViewItem divItem in this.listViewDivisions.Items)
                {
                    Division div = divItem.Tag as Division;
                    if (div != null)
                    {
                        divItem.Selected = value != null && div.Id == value.Id;
                    }
                    else { divItem.Selected = false; }
                }
            }
        }

     #endregion Реализация IPageDivisionsView (Свои)
        #region Реализация IView

        void IView.Show()
        {
            this.Show();
        }

        void IView.Hide()
        {
            this.Hide();
        }

        object IView.Invoke(Delegate @delegate)
        {
            return Invoke(@delegate);
        }

        object IView.Invoke(Delegate @delegate, Object[] objArray)
        {
            return Invoke(@delegate, objArray);
        }

        public void ClearView()
        {
        }

        public  void SetSize(int width, int height)
        {
            this.Width = width;
            this.Height = height;

            if (this.listViewDivisions.Columns.Count == 0)
            {
                this.listViewDivisions.Columns.Add("Подразделения", width - (int)((width) * 0.1), HorizontalAlignment.Left);
            }
        }

        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            buttonBack.SetFont(smallFontSize);
            buttonDbList.SetFont(smallFontSize);
            buttonLoad.SetFont(smallFontSize);
            buttonNext.SetFont(smallFontSize);

            listViewDivisions.SetFont(regularFontSize);
        }

        public void SetFocus()
        {
            buttonNext.Focus();
            //Выделить первую подразделку в списке, если никакая подразделка не выделена
            if (listViewDivisions.Items.Count > 0)
            {
                if (!listViewDivisions.Items.Cast<ListViewItem>().Any(item => item.Selected))
                {
                    listViewDivisions.Items[0].Selected = true;
                }
            }
        }

        public void SetDivisions(IEnumerable<Division> divisions)
        {
            listViewDivisions.Items.Clear();

            foreach (var div in divisions)
            {
                ListViewItem item = new ListViewItem
                {
                    Text = div.Name,
                    Tag = div
                };

                listViewDivisions.Items.Add(item);
            }
        }

        #endregion Реализация IView

        #region Иконки (свои)

        private void SetImages()
        {
            buttonLoad.SetBigImages();
            buttonDbList.SetBigImages();
            buttonBack.SetBigImages();
            buttonNext.SetBigImages();
        }

        #endregion Иконки (свои)
    }
}
