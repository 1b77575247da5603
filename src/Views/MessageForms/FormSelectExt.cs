/*
 * A full-screen modal dialog that lets the user pick one item from a list produced by the caller's
 * ListItemsSelector, called with the two filter texts. ShowView loads the list, activates the
 * barcode scanner if Filter2IsBarcode is set, then blocks in ShowDialog. The filter button, Enter
 * in a filter box, an accepted text edit and a non-empty scan each rebuild the list. Yes runs the
 * optional InputValidator and, if it returns no message, stores the chosen value with InputResult
 * true; No stores false. _scanerActivated records whether this form holds the scanner, so both
 * exits and the edit popups can release it and restore it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using log4net;
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Settings;
using ObmeMex.Extensions;
using ObmeMex.Helpers;
using ObmeMex.Initialization;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views;

namespace ObmeMex.Views.MessageForms
{
    public class FormSelectExt<T> : Form, IDialogSelectViewExt<T>
    {
        readonly ILog _log;
        /// <summary>
        /// This flag is true only while this form has activated the scanner and added OnScanEvent.
        /// Both close paths check it before deactivating.
        /// </summary>
        bool _scanerActivated;

        public FormSelectExt()
        {
            _log = LogManager.GetLogger(typeof(FormSelect<T>));

            InitializeComponent();
            _scanerActivated = false;
            BindEvents();
            SetImages();
            SetFontSize();
        }

        private void ActivateScanner()
        {
            // If the helper is already ready, this form does not activate it or add its handler,
            // and the flag stays false.
            if (!ScannerHelper.IsReady)
            {
                ScannerHelper.Activate(DialogPresenter);
                ScannerHelper.AddHandler(OnScanEvent);
                _scanerActivated = true;
            }
        }

        private void BindEvents()
        {
            NoButton.Click += (s, e) =>
            {
                // SelectedItem is not reset here; only InputResult marks the cancel.
                InputResult = false;
                if (_scanerActivated)
                    DeactivateScanner();
                Close();
            };

            YesButton.Click += (s, e) =>
            {
                IListItem<T> selectedItem = null;
                // When the list is empty, Current is null, so the validator and the result both
                // see a null item.
                var displayItem = ItemsBindingSource.Current as DisplayItem;
                if (displayItem != null)
                    selectedItem = displayItem.ListItem as IListItem<T>;

                if (InputValidator != null)
                {
                    try
                    {
                        var message = InputValidator(selectedItem);
                        // A non-empty message keeps the dialog open and shows the message in the
                        // red box. A validator that throws also keeps the dialog open.
                        if (!string.IsNullOrEmpty(message))
                        {
                            ValidateItemTextbox.Text = message;
                            ValidateItemTextbox.Visible = true;
                            return;
                        }
                    }
                    catch (Exception exception)
                    {
                        _log.Error("Ошибка обработки валидатора.", exception);
                        DialogPresenter.ShowErrorMessage("Ошибка обработки валидатора.", exception);
                        return;
                    }
                }

                // With no selection, the result is default(T), for example 0 for int, while
                // InputResult is still true.
                SelectedItem = (selectedItem == null) ? default(T) : selectedItem.Value;
                InputResult = true;
                if (_scanerActivated)
                    DeactivateScanner();
                Close();
            };

            FilterButton.Click += (s, e) => RefreshList();

            Filter1TextBox.KeyUp += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                    RefreshList();
            };

            Filter2TextBox.KeyUp += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                    RefreshList();
            };

            // Only the second filter offers the scanner inside its edit popup, through useScanner
            // true.
            ControlHelper.AttachEditTextEvents(Filter1Button, Filter1TextBox, Filter1Label,
                (title, editText, resultAction) => OnTextEditEvent(title, editText, resultAction, false));

            ControlHelper.AttachEditTextEvents(Filter2Button, Filter2TextBox, Filter2Label,
                (title, editText, resultAction) => OnTextEditEvent(title, editText, resultAction, true));
        }

        private void DeactivateScanner()
        {
            ScannerHelper.Deactivate(DialogPresenter);
            ScannerHelper.RemoveHandler(OnScanEvent);
            _scanerActivated = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Filter2TextBox = new System.Windows.Forms.TextBox();
            this.Filter1TextBox = new System.Windows.Forms.TextBox();
            this.Filter2Label = new System.Windows.Forms.Label();
            this.Filter1Label = new System.Windows.Forms.Label();
            this.ItemsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ItemsDataGrid = new System.Windows.Forms.DataGrid();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.TitleLabel = new System.Windows.Forms.Label();
            this.ValidateItemTextbox = new System.Windows.Forms.TextBox();
            this.Filter1Button = new ObmeMex.Helpers.ButtonImg();
            this.FilterButton = new ObmeMex.Helpers.ButtonImg();
            this.Filter2Button = new ObmeMex.Helpers.ButtonImg();
            this.NoButton = new ObmeMex.Helpers.ButtonImg();
            this.YesButton = new ObmeMex.Helpers.ButtonImg();
            ((System.ComponentModel.ISupportInitialize)(this.ItemsBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // Filter2TextBox
            // 
            this.Filter2TextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.Filter2TextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.Filter2TextBox.Location = new System.Drawing.Point(71, 78);
            this.Filter2TextBox.Name = "Filter2TextBox";
            this.Filter2TextBox.Size = new System.Drawing.Size(501, 26);
            this.Filter2TextBox.TabIndex = 2;
            // 
            // Filter1TextBox
            // 
            this.Filter1TextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.Filter1TextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.Filter1TextBox.Location = new System.Drawing.Point(71, 44);
            this.Filter1TextBox.Name = "Filter1TextBox";
            this.Filter1TextBox.Size = new System.Drawing.Size(501, 26);
            this.Filter1TextBox.TabIndex = 0;
            // 
            // Filter2Label
            // 
            this.Filter2Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.Filter2Label.Location = new System.Drawing.Point(1, 80);
            this.Filter2Label.Name = "Filter2Label";
            this.Filter2Label.Size = new System.Drawing.Size(67, 20);
            this.Filter2Label.Text = "ШК:";
            // 
            // Filter1Label
            // 
            this.Filter1Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.Filter1Label.Location = new System.Drawing.Point(1, 47);
            this.Filter1Label.Name = "Filter1Label";
            this.Filter1Label.Size = new System.Drawing.Size(67, 20);
            this.Filter1Label.Text = "Назв:";
            // 
            // ItemsBindingSource
            // 
            this.ItemsBindingSource.DataSource = typeof(DisplayItem);
            // 
            // ItemsDataGrid
            // 
            this.ItemsDataGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ItemsDataGrid.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.ItemsDataGrid.ColumnHeadersVisible = false;
            this.ItemsDataGrid.DataSource = this.ItemsBindingSource;
            this.ItemsDataGrid.Location = new System.Drawing.Point(3, 110);
            this.ItemsDataGrid.Name = "ItemsDataGrid";
            this.ItemsDataGrid.RowHeadersVisible = false;
            this.ItemsDataGrid.Size = new System.Drawing.Size(634, 269);
            this.ItemsDataGrid.TabIndex = 5;
            this.ItemsDataGrid.TableStyles.Add(this.dataGridTableStyle1);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn1);
            this.dataGridTableStyle1.MappingName = "DisplayItem";
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.Format = "";
            this.dataGridTextBoxColumn1.MappingName = "Text";
            this.dataGridTextBoxColumn1.Width = 210;
            // 
            // TitleLabel
            // 
            this.TitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TitleLabel.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.TitleLabel.Location = new System.Drawing.Point(10, 7);
            this.TitleLabel.Name = "TitleLabel";
            this.TitleLabel.Size = new System.Drawing.Size(621, 34);
            this.TitleLabel.Text = "...";
            // 
            // ValidateItemTextbox
            // 
            this.ValidateItemTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ValidateItemTextbox.BackColor = System.Drawing.Color.White;
            this.ValidateItemTextbox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ValidateItemTextbox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.ValidateItemTextbox.ForeColor = System.Drawing.Color.Red;
            this.ValidateItemTextbox.Location = new System.Drawing.Point(5, 385);
            this.ValidateItemTextbox.Multiline = true;
            this.ValidateItemTextbox.Name = "ValidateItemTextbox";
            this.ValidateItemTextbox.ReadOnly = true;
            this.ValidateItemTextbox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.ValidateItemTextbox.Size = new System.Drawing.Size(634, 48);
            this.ValidateItemTextbox.TabIndex = 6;
            this.ValidateItemTextbox.Text = "...";
            this.ValidateItemTextbox.Visible = false;
            // 
            // Filter1Button
            // 
            this.Filter1Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Filter1Button.ButtonTextTop = "...";
            this.Filter1Button.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.Filter1Button.Location = new System.Drawing.Point(578, 44);
            this.Filter1Button.Name = "Filter1Button";
            this.Filter1Button.Size = new System.Drawing.Size(26, 26);
            this.Filter1Button.TabIndex = 1;
            this.Filter1Button.TextColorDefault = System.Drawing.Color.Empty;
            // 
            // FilterButton
            // 
            this.FilterButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.FilterButton.ButtonTextTop = "Ф";
            this.FilterButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.FilterButton.Location = new System.Drawing.Point(610, 61);
            this.FilterButton.Name = "FilterButton";
            this.FilterButton.Size = new System.Drawing.Size(26, 26);
            this.FilterButton.TabIndex = 4;
            this.FilterButton.TextColorClicked = System.Drawing.Color.White;
            this.FilterButton.TextColorDefault = System.Drawing.Color.Black;
            this.FilterButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // Filter2Button
            // 
            this.Filter2Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Filter2Button.ButtonTextTop = "...";
            this.Filter2Button.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.Filter2Button.Location = new System.Drawing.Point(578, 78);
            this.Filter2Button.Name = "Filter2Button";
            this.Filter2Button.Size = new System.Drawing.Size(26, 26);
            this.Filter2Button.TabIndex = 3;
            this.Filter2Button.TextColorDefault = System.Drawing.Color.Empty;
            // 
            // NoButton
            // 
            this.NoButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.NoButton.ButtonTextTop = "НЕТ";
            this.NoButton.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.NoButton.Location = new System.Drawing.Point(528, 439);
            this.NoButton.Name = "NoButton";
            this.NoButton.Size = new System.Drawing.Size(109, 38);
            this.NoButton.TabIndex = 8;
            this.NoButton.TextColorClicked = System.Drawing.Color.White;
            this.NoButton.TextColorDefault = System.Drawing.Color.Black;
            this.NoButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // YesButton
            // 
            this.YesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.YesButton.ButtonTextTop = "ДА";
            this.YesButton.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.YesButton.Location = new System.Drawing.Point(3, 439);
            this.YesButton.Name = "YesButton";
            this.YesButton.Size = new System.Drawing.Size(109, 38);
            this.YesButton.TabIndex = 7;
            this.YesButton.TextColorClicked = System.Drawing.Color.White;
            this.YesButton.TextColorDefault = System.Drawing.Color.Black;
            this.YesButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // FormSelectExt
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.TitleLabel);
            this.Controls.Add(this.Filter1Label);
            this.Controls.Add(this.Filter1TextBox);
            this.Controls.Add(this.Filter1Button);
            this.Controls.Add(this.FilterButton);
            this.Controls.Add(this.Filter2Label);
            this.Controls.Add(this.Filter2TextBox);
            this.Controls.Add(this.Filter2Button);
            this.Controls.Add(this.ItemsDataGrid);
            this.Controls.Add(this.ValidateItemTextbox);
            this.Controls.Add(this.NoButton);
            this.Controls.Add(this.YesButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimizeBox = false;
            this.Name = "FormSelectExt";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            ((System.ComponentModel.ISupportInitialize)(this.ItemsBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox Filter2TextBox;
        private ObmeMex.Helpers.ButtonImg FilterButton;
        private System.Windows.Forms.TextBox Filter1TextBox;
        private System.Windows.Forms.Label Filter2Label;
        private System.Windows.Forms.Label Filter1Label;
        private System.Windows.Forms.DataGrid ItemsDataGrid;
        private ObmeMex.Helpers.ButtonImg NoButton;
        private ObmeMex.Helpers.ButtonImg YesButton;
        private System.Windows.Forms.Label TitleLabel;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
        private ObmeMex.Helpers.ButtonImg Filter1Button;
        private ObmeMex.Helpers.ButtonImg Filter2Button;
        private System.Windows.Forms.TextBox ValidateItemTextbox;
        private System.Windows.Forms.BindingSource ItemsBindingSource;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;

        #endregion

        /// <summary>
        /// Scan events can arrive off the UI thread, so the work is marshalled. An empty scan is
        /// ignored; any other scan replaces the second filter's text and rebuilds the list.
        /// </summary>
        private void OnScanEvent(object source, ScanArgs e)
        {
            this.InvokeIfRequired(() =>
            {
                if (!string.IsNullOrEmpty(e.ScanData.Text))
                {
                    Filter2TextBox.Text = e.ScanData.Text;
                    RefreshList();
                }
            });
        }

        private void OnTextEditEvent(string title, string editText, Action<string> resultAction, bool useScanner)
        {
            // The state is captured first because DeactivateScanner clears the flag.
            bool wasScannerActivated = _scanerActivated;

            try
            {
                DeactivateScanner();

                // The popup takes scanner input only when this form held the scanner and the edit
                // is for the second filter. The list is rebuilt only when ShowTextEdit returns
                // true.
                if (DialogPresenter.ShowTextEdit(editText, title, wasScannerActivated && useScanner, resultAction))
                    RefreshList();
            }
            finally
            {
                // The finally block restores the scanner even if the popup throws. ActivateScanner
                // checks IsReady again before activating.
                if (wasScannerActivated)
                    ActivateScanner();
            }
        }

        /// <summary>
        /// Errors are logged and shown without closing the dialog. ShowView calls RefreshListInner
        /// directly so that a failure there can abort the dialog instead.
        /// </summary>
        private void RefreshList()
        {
            try
            {
                RefreshListInner();
            }
            catch (Exception exception)
            {
                _log.Error("Ошибка получения списка.", exception);
                DialogPresenter.ShowErrorMessage("Ошибка получения списка.", exception);
            }
        }

        private void RefreshListInner()
        {
            using (new WaitCursor())
            {
                ItemsDataGrid.DataSource = null; // Mono's DataGrid fails on a list changed under it, and drops the columns of a null source
                // ToList runs the selector once with the current filter texts. Each item is
                // wrapped in a DisplayItem, whose Text property fills the grid's single column.
                ItemsBindingSource.DataSource = ListItemsSelector(Filter1TextBox.Text, Filter2TextBox.Text).Select(n => new DisplayItem(n)).ToList();
                ItemsDataGrid.DataSource = ItemsBindingSource;
            }
        }

        private void SetFontSize()
        {
            // Settings are read once, at construction. The title size goes to the title and the
            // Yes/No buttons, the regular size to the filters and the grid, and the small size to
            // the validation text.
            SettingsObject settingsObject = ContainerKernel.GetContainer<IUiLogicContainer>().ResolveSettingsFactory().Create();

            TitleLabel.SetFont(settingsObject.TitleFontSize);
            NoButton.SetFont(settingsObject.TitleFontSize);
            YesButton.SetFont(settingsObject.TitleFontSize);
            Filter1Label.SetFont(settingsObject.RegularFontSize);
            Filter1TextBox.SetFont(settingsObject.RegularFontSize);
            Filter1Button.SetFont(settingsObject.RegularFontSize);
            FilterButton.SetFont(settingsObject.RegularFontSize);
            Filter2Label.SetFont(settingsObject.RegularFontSize);
            Filter2TextBox.SetFont(settingsObject.RegularFontSize);
            Filter2Button.SetFont(settingsObject.RegularFontSize);
            ItemsDataGrid.SetFont(settingsObject.RegularFontSize);
            ValidateItemTextbox.SetFont(settingsObject.SmallFontSize);
        }

        private void SetImages()
        {
            YesButton.SetBigImages();
            NoButton.SetBigImages();
        }

        public void ShowView()
        {
            FormParams.Adjust(this);

            try
            {
                // If the selector is null or throws, the error is reported and ShowView returns
                // without showing the dialog. InputResult then stays false and the scanner is not
                // activated.
                RefreshListInner();
            }
            catch (Exception exception)
            {
                _log.Error("Ошибка получения списка.", exception);
                DialogPresenter.ShowErrorMessage("Ошибка получения списка.", exception);
                return;
            }

            // The scanner is activated only after a successful load, just before the modal loop
            // starts.
            if (Filter2IsBarcode)
                ActivateScanner();

            // This call blocks until the Yes or No handler calls Close.
            ShowDialog();
        }

        #region Implementation of IDialog

        public string Title
        {
            get { return TitleLabel.Text; }
            set { TitleLabel.Text = value; }
        }

        /// <summary>
        /// The selector receives the first filter's text, then the second filter's text. It must be
        /// set before ShowView.
        /// </summary>
        public Func<string, string, IEnumerable<IListItem<T>>> ListItemsSelector { get; set; }

        /// <summary>
        /// This property is optional; when it is null, Yes accepts any selection, including none.
        /// </summary>
        public Func<IListItem<T>, string> InputValidator { get; set; }

        public Func<IListItem<T>, bool> SelectedItemsSelector { get; set; }

        public bool Filter2IsBarcode { get; set; }

        #endregion

        #region Implementation of IDialogResult<T>

        public T SelectedItem { get; private set; }

        public bool InputResult { get; private set; }

        #endregion

        #region Implementation of IDialogFilters

        public string Filter1Name
        {
            get { return Filter1Label.Text; }
            set { Filter1Label.Text = value; }
        }

        public string Filter2Name
        {
            get { return Filter2Label.Text; }
            set { Filter2Label.Text = value; }
        }

        #endregion

        /// <summary>
        /// The presenter is resolved from the container again on every access.
        /// </summary>
        private IDialogPresenter DialogPresenter
        {
            get { return ContainerKernel.GetContainer<IRunMobileContainer>().ResolveDialogPresenter(null); }
        }
    }
}
