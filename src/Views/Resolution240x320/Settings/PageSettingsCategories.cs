/*
 * Builds a settings menu for the 240x320 layout as a column of six image buttons, and turns each
 * button click into a parameterless event raised with this control as sender. The constructor
 * creates and places the buttons, hides the control, wires the clicks and then applies large
 * images. The buttons must exist before they are wired or given images. SetFocus, SetFontSize and
 * SetSize let the host adjust the screen after construction.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Views.Settings;

namespace ObmeMex.Views.Resolution240x320.Settings
{
    public sealed class PageSettingsCategories : UserControl, IPageSettingsCategoriesView
    {
        private IContainer components;
        private ButtonImg CommonButton;
        private ButtonImg TemplatesButton;
        private ButtonImg WorkButton;
        private ButtonImg RestrictionsButton;
        private ButtonImg BackButton;
        private ButtonImg ScannerButton;

        public PageSettingsCategories()
        {
            InitializeComponent();
            // The control starts hidden, so whoever hosts it has to make it visible.
            Visible = false;
            // Must run after InitializeComponent, because the button fields are null until it
            // creates them.
            BindEvents();
            SetImages();
        }

        private void BindEvents()
        {
            CommonButton.Click += (s, e) => OnSettingsCommonEvent();
            TemplatesButton.Click += (s, e) => OnSettingsTemplatesEvent();
            WorkButton.Click += (s, e) => OnSettingsWorkEvent();
            RestrictionsButton.Click += (s, e) => OnSettingsRestrictionsEvent();
            ScannerButton.Click += (s, e) => OnSettingsScannersEvent();
            BackButton.Click += (s, e) => OnBackEvent();
        }

        public void ClearView()
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            CommonButton = new ButtonImg();
            TemplatesButton = new ButtonImg();
            WorkButton = new ButtonImg();
            RestrictionsButton = new ButtonImg();
            BackButton = new ButtonImg();
            ScannerButton = new ButtonImg();
            SuspendLayout();

            SetupMenuButton(CommonButton, "CommonButton", "1. Общие", 16, 0);
            SetupMenuButton(TemplatesButton, "TemplatesButton", "2. Шаблоны ШК", 62, 1);
            SetupMenuButton(WorkButton, "WorkButton", "3. Режим работы", 108, 2);
            SetupMenuButton(RestrictionsButton, "RestrictionsButton", "4. Ограничения", 154, 3);
            SetupMenuButton(BackButton, "BackButton", "6. Назад", 257, 5);
            SetupMenuButton(ScannerButton, "ScannerButton", "5. Сканеры", 200, 4);

            AutoScaleDimensions = new SizeF(96f, 96f);
            BackColor = SystemColors.Window;
            Controls.Add(CommonButton);
            Controls.Add(TemplatesButton);
            Controls.Add(WorkButton);
            Controls.Add(RestrictionsButton);
            Controls.Add(ScannerButton);
            Controls.Add(BackButton);
            Name = "PageSettingsCategories";
            Size = new Size(240, 300);
            ResumeLayout(false);
        }

        /// <summary>
        /// Every button sits at x=38 and is 165 wide, spanning 38 to 203 of the 240-wide control.
        /// Anchoring to both left and right makes it stretch when SetSize widens the control. Tops
        /// step by 46 (a height of 40 plus a gap of 6): 16, 62, 108, 154 and 200. The Back button
        /// at 257 leaves a wider gap below the Scanner button, which ends at 240.
        /// </summary>
        private static void SetupMenuButton(ButtonImg button, string name, string text, int top, int tabIndex)
        {
            button.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            button.ButtonTextTop = text;
            button.Font = new Font("Tahoma", 14f, FontStyle.Regular);
            button.Location = new Point(38, top);
            button.Name = name;
            button.Size = new Size(165, 40);
            // The tab indexes follow the numbered captions, so tabbing moves down the list in menu
            // order.
            button.TabIndex = tabIndex;
            button.TextColorClicked = Color.White;
            button.TextColorDefault = Color.Black;
            button.TextColorFocused = Color.Black;
        }

        private void OnBackEvent()
        {
            // Copying the delegate first means a subscriber that detaches between the null check
            // and the call cannot cause a null dereference.
            EventHandler handler = BackEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void OnSettingsCommonEvent()
        {
            EventHandler handler = SettingsCommonEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void OnSettingsRestrictionsEvent()
        {
            EventHandler handler = SettingsRestrictionsEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void OnSettingsScannersEvent()
        {
            EventHandler handler = SettingsScannersEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void OnSettingsTemplatesEvent()
        {
            EventHandler handler = SettingsTemplatesEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void OnSettingsWorkEvent()
        {
            EventHandler handler = SettingsWorkEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public event EventHandler BackEvent;
        public event EventHandler SettingsCommonEvent;
        public event EventHandler SettingsRestrictionsEvent;
        public event EventHandler SettingsScannersEvent;
        public event EventHandler SettingsTemplatesEvent;
        public event EventHandler SettingsWorkEvent;

        public void SetFocus()
        {
            // Focus goes to the first entry, which also has TabIndex 0, so keyboard navigation
            // starts at the top.
            CommonButton.Focus();
        }

        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            // All six buttons, Back included, receive titleFontSize.
            CommonButton.SetFont(titleFontSize);
            TemplatesButton.SetFont(titleFontSize);
            WorkButton.SetFont(titleFontSize);
            RestrictionsButton.SetFont(titleFontSize);
            ScannerButton.SetFont(titleFontSize);
            BackButton.SetFont(titleFontSize);
        }

        private void SetImages()
        {
            CommonButton.SetBigImages();
            TemplatesButton.SetBigImages();
            WorkButton.SetBigImages();
            RestrictionsButton.SetBigImages();
            BackButton.SetBigImages();
            ScannerButton.SetBigImages();
        }

        public void SetSize(int width, int height)
        {
            // The anchored buttons resize with the new width.
            Width = width;
            Height = height;
        }
    }
}
