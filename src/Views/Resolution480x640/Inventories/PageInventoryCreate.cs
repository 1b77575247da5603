/*
 * A Windows Forms page that offers three choices as image buttons and passes each click on as a
 * parameterless view event (FreeEvent, ByGroupEvent, BackEvent) to whatever subscribes. The page
 * starts hidden. The caller sizes, fonts, focuses, shows and hides it through the view interface.
 * It holds no data of its own, so all decisions about what a choice leads to are made by the event
 * subscribers.
 */
namespace ObmeMex.Views.Resolution480x640.Inventories
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using ObmeMex.Helpers;
    using ObmeMex.Ui.Logic.Views.Inventories;

    public sealed class PageInventoryCreate : UserControl, IPageInventoryCreateView
    {
        private IContainer components;
        private ButtonImg FreeButton;
        private ButtonImg ByGroupButton;
        private ButtonImg BackButton;

        public event EventHandler BackEvent;

        public event EventHandler ByGroupEvent;

        public event EventHandler FreeEvent;

        /// <summary>
        /// Order matters here: InitializeComponent creates the three buttons, and BindEvents and
        /// SetImages dereference them, so calling either earlier would throw a
        /// NullReferenceException.
        /// </summary>
        public PageInventoryCreate()
        {
            this.InitializeComponent();
            this.Visible = false;
            this.BindEvents();
            this.SetImages();
        }

        private void BindEvents()
        {
            this.FreeButton.Click += (s, e) => this.OnFreeEvent();
            this.ByGroupButton.Click += (s, e) => this.OnByGroupEvent();
            this.BackButton.Click += (s, e) => this.OnBackEvent();
        }

        /// <summary>
        /// The page keeps no entered or listed data, only fixed buttons, so there is nothing to
        /// reset.
        /// </summary>
        public void ClearView()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.FreeButton = new ButtonImg();
            this.ByGroupButton = new ButtonImg();
            this.BackButton = new ButtonImg();
            this.SuspendLayout();
            this.FreeButton.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.FreeButton.ButtonTextTop = "1. Свободная";
            this.FreeButton.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            this.FreeButton.Location = new Point(41, 32);
            this.FreeButton.Name = "FreeButton";
            this.FreeButton.Size = new Size(165, 47);
            this.FreeButton.TabIndex = 0;
            this.FreeButton.TextColorDefault = Color.Empty;
            this.ByGroupButton.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ByGroupButton.ButtonTextTop = "2. По группам";
            this.ByGroupButton.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            this.ByGroupButton.Location = new Point(41, 85);
            this.ByGroupButton.Name = "ByGroupButton";
            this.ByGroupButton.Size = new Size(165, 47);
            this.ByGroupButton.TabIndex = 1;
            this.ByGroupButton.TextColorDefault = Color.Empty;
            this.BackButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.BackButton.ButtonTextTop = "3. Назад";
            this.BackButton.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            this.BackButton.Location = new Point(3, 270);
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new Size(110, 26);
            this.BackButton.TabIndex = 2;
            this.BackButton.TextColorDefault = Color.Empty;
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.FreeButton);
            this.Controls.Add(this.ByGroupButton);
            this.Controls.Add(this.BackButton);
            this.Name = "PageInventoryCreate";
            this.Size = new Size(240, 300);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Focus starts on the first option so keyboard navigation begins at the top of the menu.
        /// </summary>
        public void SetFocus()
        {
            this.FreeButton.Focus();
        }

        /// <summary>
        /// The two option buttons take the title size and the back button the small size.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            ControlHelper.SetFont(this.FreeButton, titleFontSize);
            ControlHelper.SetFont(this.ByGroupButton, titleFontSize);
            ControlHelper.SetFont(this.BackButton, smallFontSize);
        }

        private void SetImages()
        {
            this.FreeButton.SetBigImages();
            this.ByGroupButton.SetBigImages();
            this.BackButton.SetBigImages();
        }

        public void SetSize(int width, int height)
        {
            this.Width = width;
            this.Height = height;
        }

        /// <summary>
        /// The delegate is copied to a local first so that a subscriber removed between the null
        /// check and the call cannot cause a null invocation. The same pattern is used by the other
        /// two raisers.
        /// </summary>
        private void OnBackEvent()
        {
            var handler = this.BackEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnByGroupEvent()
        {
            var handler = this.ByGroupEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnFreeEvent()
        {
            var handler = this.FreeEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// These explicit interface members forward to the Control methods; Invoke runs the
        /// delegate on the thread that owns the control's handle.
        /// </summary>
        void ObmeMex.Ui.Logic.Abstract.IView.Hide()
        {
            this.Hide();
        }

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
    }
}
