using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using log4net;
using ObmeMex.Domain;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views;

namespace ObmeMex.Views.MessageForms
{
    /// <summary>
    /// Modal list picker. After ShowView, SelectedItem holds the Value of the chosen IListItem and
    /// InputResult tells whether the user confirmed.
    /// </summary>
    public class FormSelect<T> : Form, IDialogSelectView<T>
    {
        private readonly ILog _log;

        private System.ComponentModel.IContainer components;
        private Label TitleLabel;
        private ListBox SelectListBox;
        private TextBox ValidateItemTextbox;
        private ButtonImg BackButton;
        private ButtonImg NextButton;

        private IListItem<T> _selectedItem;

        public FormSelect()
        {
            _log = LogManager.GetLogger(typeof(FormSelect<T>));
            InitializeComponent();
            BindEvents();
            SetImages();
            SetFontSize();
        }

        private void BindEvents()
        {
            BackButton.Click += (s, e) =>
            {
                InputResult = false;
                Close();
            };
            NextButton.Click += (s, e) => Confirm();
            // Double-click, Enter and the Select button all confirm through the same validation.
            SelectListBox.DoubleClick += (s, e) => Confirm();
            SelectListBox.KeyUp += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                    Confirm();
            };
        }

        private void Confirm()
        {
            // With no selection, item is null. The validator is still called with null, and
            // without a validator Confirm accepts it.
            var displayItem = SelectListBox.SelectedItem as DisplayItem;
            var item = displayItem != null ? displayItem.ListItem as IListItem<T> : null;
            if (InputValidator != null)
            {
                try
                {
                    var cancelText = InputValidator(item);
                    if (!string.IsNullOrEmpty(cancelText))
                    {
                        ValidateItemTextbox.Text = cancelText;
                        ValidateItemTextbox.Visible = true;
                        return;
                    }
                }
                catch (Exception ex)
                {
                    _log.Error("Ошибка обработки валидатора.", ex);
                    ValidateItemTextbox.Text = "Ошибка обработки валидатора: " + ex.Message;
                    ValidateItemTextbox.Visible = true;
                    return;
                }
            }
            // If nothing was selected, this is default(T) while InputResult is still true. For
            // value types, that looks the same as an item whose Value is the default.
            SelectedItem = item != null ? item.Value : default(T);
            InputResult = true;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.TitleLabel = new System.Windows.Forms.Label();
            this.SelectListBox = new System.Windows.Forms.ListBox();
            this.ValidateItemTextbox = new System.Windows.Forms.TextBox();
            this.NextButton = new ObmeMex.Helpers.ButtonImg();
            this.BackButton = new ObmeMex.Helpers.ButtonImg();
            this.SuspendLayout();
            // 
            // TitleLabel
            // 
            this.TitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TitleLabel.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.TitleLabel.Location = new System.Drawing.Point(3, 7);
            this.TitleLabel.Name = "TitleLabel";
            this.TitleLabel.Size = new System.Drawing.Size(634, 34);
            this.TitleLabel.Text = "...";
            // 
            // SelectListBox
            // 
            this.SelectListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.SelectListBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.SelectListBox.IntegralHeight = false;
            this.SelectListBox.Location = new System.Drawing.Point(3, 44);
            this.SelectListBox.Name = "SelectListBox";
            this.SelectListBox.Size = new System.Drawing.Size(634, 314);
            this.SelectListBox.TabIndex = 0;
            // 
            // ValidateItemTextbox
            // 
            this.ValidateItemTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ValidateItemTextbox.BackColor = System.Drawing.Color.White;
            this.ValidateItemTextbox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ValidateItemTextbox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.ValidateItemTextbox.ForeColor = System.Drawing.Color.Red;
            this.ValidateItemTextbox.Location = new System.Drawing.Point(3, 364);
            this.ValidateItemTextbox.Multiline = true;
            this.ValidateItemTextbox.Name = "ValidateItemTextbox";
            this.ValidateItemTextbox.ReadOnly = true;
            this.ValidateItemTextbox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.ValidateItemTextbox.Size = new System.Drawing.Size(634, 69);
            this.ValidateItemTextbox.TabIndex = 3;
            this.ValidateItemTextbox.TabStop = false;
            this.ValidateItemTextbox.Text = "...";
            this.ValidateItemTextbox.Visible = false;
            // 
            // NextButton
            // 
            this.NextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.NextButton.ButtonTextTop = "Выбрать";
            this.NextButton.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.NextButton.Location = new System.Drawing.Point(527, 439);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new System.Drawing.Size(110, 38);
            this.NextButton.TabIndex = 1;
            this.NextButton.TextColorClicked = System.Drawing.Color.White;
            this.NextButton.TextColorDefault = System.Drawing.Color.Black;
            this.NextButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // BackButton
            // 
            this.BackButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BackButton.ButtonTextTop = "Назад";
            this.BackButton.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.BackButton.Location = new System.Drawing.Point(3, 439);
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new System.Drawing.Size(110, 38);
            this.BackButton.TabIndex = 2;
            this.BackButton.TextColorClicked = System.Drawing.Color.White;
            this.BackButton.TextColorDefault = System.Drawing.Color.Black;
            this.BackButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // FormSelect
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.ValidateItemTextbox);
            this.Controls.Add(this.NextButton);
            this.Controls.Add(this.BackButton);
            this.Controls.Add(this.SelectListBox);
            this.Controls.Add(this.TitleLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimizeBox = false;
            this.Name = "FormSelect";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);
        }

        private void SetFontSize()
        {
            var settings = ContainerKernel.GetContainer<IUiLogicContainer>().ResolveSettingsFactory().Create();
            ControlHelper.SetFont(TitleLabel, settings.TitleFontSize);
            ControlHelper.SetFont(BackButton, settings.TitleFontSize);
            ControlHelper.SetFont(NextButton, settings.TitleFontSize);
            ControlHelper.SetFont(SelectListBox, settings.RegularFontSize);
            ControlHelper.SetFont(ValidateItemTextbox, settings.SmallFontSize);
        }

        private void SetImages()
        {
            BackButton.SetBigImages();
            NextButton.SetBigImages();
        }

        public void SetSelectedItem(IListItem<T> selectedItem)
        {
            // This is matched by reference in ShowView, so it must be an instance taken from
            // ListItems. An equal copy will not be preselected.
            _selectedItem = selectedItem;
        }

        public void ShowView()
        {
            FormParams.Adjust(this);
            // A null ListItems shows an empty list. Items are wrapped in DisplayItem and shown
            // through its Text property.
            var displayItems = (ListItems ?? new IListItem<T>[0]).Select(i => new DisplayItem(i)).ToList();
            SelectListBox.DataSource = displayItems;
            SelectListBox.DisplayMember = "Text";
            var selected = displayItems.FirstOrDefault(i => ReferenceEquals(i.ListItem, _selectedItem));
            if (selected != null)
                SelectListBox.SelectedItem = selected;
            // Focus is deferred to Load because the list cannot take focus before the form is
            // shown.
            Load += (s, e) => SelectListBox.Focus();
            ShowDialog();
        }

        public string Title
        {
            get { return TitleLabel.Text; }
            set { TitleLabel.Text = value; }
        }

        public IEnumerable<IListItem<T>> ListItems { get; set; }

        public Func<IListItem<T>, string> InputValidator { get; set; }

        public T SelectedItem { get; private set; }

        public bool InputResult { get; private set; }
    }
}
