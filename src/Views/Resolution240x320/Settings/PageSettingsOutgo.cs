/*
 * Implements a settings page for outgoing documents: combo boxes, check boxes and a text box show
 * and return setting values, and a data grid lets the user switch header fields on and off and
 * order them. A caller fills the page through the Set methods and property setters, then reads the
 * same properties back when SaveEvent fires; BackEvent fires when the user leaves. Header fields
 * are cloned on arrival, so grid edits change only the page's own copies, exposed through
 * OutgoHeaderFields. Both buttons commit the grid's pending edit before raising their event, so
 * handlers see final values.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using ObmeMex.Domain.Data.Outgoes;
using ObmeMex.Helpers;
using ObmeMex.Properties;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Views.Settings;

namespace ObmeMex.Views.Resolution240x320.Settings
{
    /// <summary>
    /// IView is implemented explicitly further down, so its Show, Hide and Invoke members simply
    /// forward to the control's own members.
    /// </summary>
    public class PageSettingsOutgo : System.Windows.Forms.UserControl, IPageSettingsOutgoView, ObmeMex.Ui.Logic.Abstract.IView
    {
        public event EventHandler SaveEvent;
        public event EventHandler BackEvent;

        public PageSettingsOutgo()
        {
            InitializeComponent();

            // The three column styles are built in code and appended to the designer's table
            // style; each MappingName must match an OutgoHeaderField property (IsUsed, Name,
            // SortOrder) for its column to bind.
            var dataGridCustomCheckBoxColumn = new Components.DataGridCustomCheckBoxColumn();
            var dataGridCustomTextBoxColumn = new Components.DataGridCustomTextBoxColumn();
            var dataGridCustomUpDownColumn = new Components.DataGridCustomUpDownColumn();

            HeaderFieldDataGrid.TableStyles[0].GridColumnStyles.Add(dataGridCustomCheckBoxColumn);
            HeaderFieldDataGrid.TableStyles[0].GridColumnStyles.Add(dataGridCustomTextBoxColumn);
            HeaderFieldDataGrid.TableStyles[0].GridColumnStyles.Add(dataGridCustomUpDownColumn);

            // The grid applies this table style, and so these columns, only when its MappingName
            // matches the name of the bound list.
            dataGridTableStyle1.MappingName = "OutgoHeaderField";

            dataGridCustomCheckBoxColumn.Owner = HeaderFieldDataGrid;
            dataGridCustomCheckBoxColumn.ReadOnly = false;
            dataGridCustomCheckBoxColumn.Format = string.Empty;
            dataGridCustomCheckBoxColumn.HeaderText = "Вкл.";
            dataGridCustomCheckBoxColumn.MappingName = "IsUsed";
            dataGridCustomCheckBoxColumn.NullText = "-Unknown-";
            // Widths are fractions of the grid's designer width of 220: 220*15/100 = 33,
            // 220*55/100 = 121 and 220*25/100 = 55, totalling 209 and leaving 11 pixels spare.
            dataGridCustomCheckBoxColumn.Width = HeaderFieldDataGrid.Width * 15 / 100;
            dataGridCustomCheckBoxColumn.Alignment = System.Windows.Forms.HorizontalAlignment.Center;

            dataGridCustomTextBoxColumn.Owner = HeaderFieldDataGrid;
            // The name column is read-only, so users can toggle and reorder fields but not rename
            // them.
            dataGridCustomTextBoxColumn.ReadOnly = true;
            dataGridCustomTextBoxColumn.Format = string.Empty;
            dataGridCustomTextBoxColumn.HeaderText = "Название";
            dataGridCustomTextBoxColumn.MappingName = "Name";
            dataGridCustomTextBoxColumn.NullText = "-Unknown-";
            dataGridCustomTextBoxColumn.Width = HeaderFieldDataGrid.Width * 55 / 100;
            dataGridCustomTextBoxColumn.Alignment = System.Windows.Forms.HorizontalAlignment.Left;

            dataGridCustomUpDownColumn.Owner = HeaderFieldDataGrid;
            dataGridCustomUpDownColumn.ReadOnly = false;
            dataGridCustomUpDownColumn.Format = string.Empty;
            dataGridCustomUpDownColumn.HeaderText = "Сорт.";
            dataGridCustomUpDownColumn.MappingName = "SortOrder";
            dataGridCustomUpDownColumn.NullText = "-Unknown-";
            dataGridCustomUpDownColumn.Width = HeaderFieldDataGrid.Width * 25 / 100; 
            dataGridCustomUpDownColumn.Alignment = System.Windows.Forms.HorizontalAlignment.Left;
            // The up-down editor keeps each SortOrder within -9 to 9.
            dataGridCustomUpDownColumn.Minimum = -9;
            dataGridCustomUpDownColumn.Maximum = 9;

            HeaderFieldLabel.Width = 220;
            HeaderFieldDataGrid.Width = 220;

            // The page starts hidden and appears only when IView.Show is called.
            Visible = false;

            BindEvents();
            SetImages();
        }

        

        private void BindEvents()
        {
            buttonSave.Click += (s, e) =>
                                {
                                    // EndEdit pushes a cell still being edited into the bound
                                    // clone; without it, a value typed just before pressing the
                                    // button could be missing from OutgoHeaderFields when the
                                    // handler reads it.
                                    HeaderFieldBindingSource.EndEdit();
                                    OnSaveEvent();
                                };

            buttonBack.Click += (s, e) =>
                                {
                                    HeaderFieldBindingSource.EndEdit();
                                    OnBackEvent();
                                };
        }

        public void ClearView()
        {
        }

        #region Component Designer generated code

        /// <summary>
        /// The components container owns HeaderFieldBindingSource, which was created with it, so
        /// disposing the container releases the binding source as well.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.MaximumQuantityForOutgoTextBox = new System.Windows.Forms.TextBox();
            this.MaximumQuantityForOutgoLabel = new System.Windows.Forms.Label();
            this.OutgoItemsShowModeLabel = new System.Windows.Forms.Label();
            this.OutgoItemsShowModeComboBox = new System.Windows.Forms.ComboBox();
            this.DefaultQtyModeComboBox = new System.Windows.Forms.ComboBox();
            this.DefaultQtyModeLabel = new System.Windows.Forms.Label();
            this.ManualInputBarcodeCheckBox = new System.Windows.Forms.CheckBox();
            this.ManualInputExtCodeCheckBox = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.OutgoesShowModeComboBox = new System.Windows.Forms.ComboBox();
            this.OutgoesShowModeLabel = new System.Windows.Forms.Label();
            this.HeaderFieldLabel = new System.Windows.Forms.Label();
            this.HeaderFieldBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.HeaderFieldDataGrid = new System.Windows.Forms.DataGrid();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.buttonBack = new ObmeMex.Helpers.ButtonImg();
            this.buttonSave = new ObmeMex.Helpers.ButtonImg();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HeaderFieldBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // MaximumQuantityForOutgoTextBox
            // 
            this.MaximumQuantityForOutgoTextBox.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.MaximumQuantityForOutgoTextBox.Location = new System.Drawing.Point(13, 39);
            this.MaximumQuantityForOutgoTextBox.Name = "MaximumQuantityForOutgoTextBox";
            this.MaximumQuantityForOutgoTextBox.Size = new System.Drawing.Size(160, 24);
            this.MaximumQuantityForOutgoTextBox.TabIndex = 0;
            // 
            // MaximumQuantityForOutgoLabel
            // 
            this.MaximumQuantityForOutgoLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.MaximumQuantityForOutgoLabel.Location = new System.Drawing.Point(3, 0);
            this.MaximumQuantityForOutgoLabel.Name = "MaximumQuantityForOutgoLabel";
            this.MaximumQuantityForOutgoLabel.Size = new System.Drawing.Size(220, 35);
            this.MaximumQuantityForOutgoLabel.Text = "Макс. количество ввода товара в строку расхода:";
            // 
            // OutgoItemsShowModeLabel
            // 
            this.OutgoItemsShowModeLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.OutgoItemsShowModeLabel.Location = new System.Drawing.Point(3, 132);
            this.OutgoItemsShowModeLabel.Name = "OutgoItemsShowModeLabel";
            this.OutgoItemsShowModeLabel.Size = new System.Drawing.Size(220, 35);
            this.OutgoItemsShowModeLabel.Text = "Вид представления списка товарной части:";
            // 
            // OutgoItemsShowModeComboBox
            // 
            this.OutgoItemsShowModeComboBox.Location = new System.Drawing.Point(13, 173);
            this.OutgoItemsShowModeComboBox.Name = "OutgoItemsShowModeComboBox";
            this.OutgoItemsShowModeComboBox.Size = new System.Drawing.Size(160, 22);
            this.OutgoItemsShowModeComboBox.TabIndex = 1;
            // 
            // DefaultQtyModeComboBox
            // 
            this.DefaultQtyModeComboBox.Location = new System.Drawing.Point(13, 239);
            this.DefaultQtyModeComboBox.Name = "DefaultQtyModeComboBox";
            this.DefaultQtyModeComboBox.Size = new System.Drawing.Size(160, 22);
            this.DefaultQtyModeComboBox.TabIndex = 2;
            // 
            // DefaultQtyModeLabel
            // 
            this.DefaultQtyModeLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.DefaultQtyModeLabel.Location = new System.Drawing.Point(3, 198);
            this.DefaultQtyModeLabel.Name = "DefaultQtyModeLabel";
            this.DefaultQtyModeLabel.Size = new System.Drawing.Size(220, 35);
            this.DefaultQtyModeLabel.Text = "Режим ввода количества по-умолчанию:";
            // 
            // ManualInputBarcodeCheckBox
            // 
            this.ManualInputBarcodeCheckBox.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.ManualInputBarcodeCheckBox.Location = new System.Drawing.Point(3, 267);
            this.ManualInputBarcodeCheckBox.Name = "ManualInputBarcodeCheckBox";
            this.ManualInputBarcodeCheckBox.Size = new System.Drawing.Size(220, 20);
            this.ManualInputBarcodeCheckBox.TabIndex = 3;
            this.ManualInputBarcodeCheckBox.Text = "Разр. ручн. ввод ШК";
            // 
            // ManualInputExtCodeCheckBox
            // 
            this.ManualInputExtCodeCheckBox.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.ManualInputExtCodeCheckBox.Location = new System.Drawing.Point(3, 292);
            this.ManualInputExtCodeCheckBox.Name = "ManualInputExtCodeCheckBox";
            this.ManualInputExtCodeCheckBox.Size = new System.Drawing.Size(220, 20);
            this.ManualInputExtCodeCheckBox.TabIndex = 4;
            this.ManualInputExtCodeCheckBox.Text = "Разр. ручн. ввод л. к.";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.OutgoesShowModeComboBox);
            this.panel1.Controls.Add(this.OutgoesShowModeLabel);
            this.panel1.Controls.Add(this.ManualInputBarcodeCheckBox);
            this.panel1.Controls.Add(this.ManualInputExtCodeCheckBox);
            this.panel1.Controls.Add(this.DefaultQtyModeComboBox);
            this.panel1.Controls.Add(this.DefaultQtyModeLabel);
            this.panel1.Controls.Add(this.OutgoItemsShowModeComboBox);
            this.panel1.Controls.Add(this.OutgoItemsShowModeLabel);
            this.panel1.Controls.Add(this.MaximumQuantityForOutgoTextBox);
            this.panel1.Controls.Add(this.MaximumQuantityForOutgoLabel);
            this.panel1.Controls.Add(this.HeaderFieldLabel);
            this.panel1.Controls.Add(this.HeaderFieldDataGrid);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 261);
            // 
            // OutgoesShowModeComboBox
            // 
            this.OutgoesShowModeComboBox.Location = new System.Drawing.Point(13, 104);
            this.OutgoesShowModeComboBox.Name = "OutgoesShowModeComboBox";
            this.OutgoesShowModeComboBox.Size = new System.Drawing.Size(160, 22);
            this.OutgoesShowModeComboBox.TabIndex = 12;
            // 
            // OutgoesShowModeLabel
            // 
            this.OutgoesShowModeLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.OutgoesShowModeLabel.Location = new System.Drawing.Point(3, 66);
            this.OutgoesShowModeLabel.Name = "OutgoesShowModeLabel";
            this.OutgoesShowModeLabel.Size = new System.Drawing.Size(220, 35);
            this.OutgoesShowModeLabel.Text = "Вид представления списка заголовков документов";
            // 
            // HeaderFieldLabel
            // 
            this.HeaderFieldLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.HeaderFieldLabel.Location = new System.Drawing.Point(3, 314);
            this.HeaderFieldLabel.Name = "HeaderFieldLabel";
            this.HeaderFieldLabel.Size = new System.Drawing.Size(220, 35);
            this.HeaderFieldLabel.Text = "Отображение и сортировка полей названия документа";
            // 
            // HeaderFieldBindingSource
            // 
            this.HeaderFieldBindingSource.DataSource = typeof(ObmeMex.Domain.Data.Outgoes.OutgoHeaderField);
            // 
            // HeaderFieldDataGrid
            // 
            this.HeaderFieldDataGrid.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.HeaderFieldDataGrid.DataSource = this.HeaderFieldBindingSource;
            this.HeaderFieldDataGrid.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.HeaderFieldDataGrid.Location = new System.Drawing.Point(3, 354);
            this.HeaderFieldDataGrid.Name = "HeaderFieldDataGrid";
            this.HeaderFieldDataGrid.RowHeadersVisible = false;
            this.HeaderFieldDataGrid.Size = new System.Drawing.Size(220, 202);
            this.HeaderFieldDataGrid.TabIndex = 9;
            this.HeaderFieldDataGrid.TableStyles.Add(this.dataGridTableStyle1);
            // 
            // buttonBack
            // 
            this.buttonBack.ButtonTextTop = "Назад";
            this.buttonBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonBack.Location = new System.Drawing.Point(3, 270);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(110, 27);
            this.buttonBack.TabIndex = 6;
            this.buttonBack.TextColorClicked = System.Drawing.Color.White;
            this.buttonBack.TextColorDefault = System.Drawing.Color.Black;
            this.buttonBack.TextColorFocused = System.Drawing.Color.Black;
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.ButtonTextTop = "Сохранить";
            this.buttonSave.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonSave.Location = new System.Drawing.Point(127, 270);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(110, 27);
            this.buttonSave.TabIndex = 5;
            this.buttonSave.TextColorClicked = System.Drawing.Color.White;
            this.buttonSave.TextColorDefault = System.Drawing.Color.Black;
            this.buttonSave.TextColorFocused = System.Drawing.Color.Black;
            // 
            // PageSettingsOutgo
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonSave);
            this.Name = "PageSettingsOutgo";
            this.Size = new System.Drawing.Size(240, 300);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.HeaderFieldBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Container for the designer's components; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox MaximumQuantityForOutgoTextBox;
        private System.Windows.Forms.Label MaximumQuantityForOutgoLabel;
        private ObmeMex.Helpers.ButtonImg buttonBack;
        private ObmeMex.Helpers.ButtonImg buttonSave;
        private System.Windows.Forms.Label OutgoItemsShowModeLabel;
        private System.Windows.Forms.ComboBox OutgoItemsShowModeComboBox;
        private System.Windows.Forms.ComboBox DefaultQtyModeComboBox;
        private System.Windows.Forms.Label DefaultQtyModeLabel;
        private System.Windows.Forms.CheckBox ManualInputBarcodeCheckBox;
        private System.Windows.Forms.CheckBox ManualInputExtCodeCheckBox;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label HeaderFieldLabel;
        private System.Windows.Forms.DataGrid HeaderFieldDataGrid;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
        private System.Windows.Forms.BindingSource HeaderFieldBindingSource;
        private System.Windows.Forms.ComboBox OutgoesShowModeComboBox;
        private System.Windows.Forms.Label OutgoesShowModeLabel;

        #endregion

        #region Private Methods

        private void OnBackEvent()
        {
            // Copying the delegate to a local first means a subscriber removed between the null
            // check and the call cannot cause a null invocation.
            var handler = BackEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnSaveEvent()
        {
            var handler = SaveEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        void ObmeMex.Ui.Logic.Abstract.IView.Hide()
        {
            Hide();
        }

        /// <summary>
        /// Invoke runs the delegate on the thread that owns the control and returns its result, so
        /// callers on other threads can update the page through IView.
        /// </summary>
        object ObmeMex.Ui.Logic.Abstract.IView.Invoke(Delegate method)
        {
            return Invoke(method);
        }

        object ObmeMex.Ui.Logic.Abstract.IView.Invoke(Delegate method, object[] args)
        {
            return Invoke(method, args);
        }

        void ObmeMex.Ui.Logic.Abstract.IView.Show()
        {
            Show();
        }

        public void SetDefaultNewItemQty(IEnumerable<DropDownListElement> elements)
        {
        }

        public void SetDefaultQtyModes(IEnumerable<DropDownListElement> elements)
        {
            // Clearing DataSource first forces the combo box to rebind even if the same sequence
            // is passed again; DisplayMember and ValueMember are then set so items show Text and
            // carry Id.
            DefaultQtyModeComboBox.DataSource = null;
            DefaultQtyModeComboBox.DataSource = elements;
            DefaultQtyModeComboBox.DisplayMember = "Text";
            DefaultQtyModeComboBox.ValueMember = "Id";
        }

        public void SetFocus()
        {
            // Focus goes to the Save button rather than an input field.
            buttonSave.Focus();
        }

        /// <summary>
        /// Labels, inputs, check boxes and the grid use the regular size; only the two buttons use
        /// the small size.
        /// </summary>
        public void SetFontSize(Single titleFontSize, Single regularFontSize, Single smallFontSize)
        {
            DefaultQtyModeLabel.SetFont(regularFontSize);
            MaximumQuantityForOutgoLabel.SetFont(regularFontSize);
            OutgoItemsShowModeLabel.SetFont(regularFontSize);

            MaximumQuantityForOutgoTextBox.SetFont(regularFontSize);
            OutgoItemsShowModeComboBox.SetFont(regularFontSize);
            DefaultQtyModeComboBox.SetFont(regularFontSize);

            ManualInputBarcodeCheckBox.SetFont(regularFontSize);
            ManualInputExtCodeCheckBox.SetFont(regularFontSize);

            HeaderFieldLabel.SetFont(regularFontSize);
            HeaderFieldDataGrid.SetFont(regularFontSize);

            OutgoesShowModeComboBox.SetFont(regularFontSize);
            OutgoesShowModeLabel.SetFont(regularFontSize);

            buttonBack.SetFont(smallFontSize);
            buttonSave.SetFont(smallFontSize);
        }

        private void SetImages()
        {
            // Called once from the constructor, after the buttons exist.
            buttonSave.SetBigImages();
            buttonBack.SetBigImages();
        }

        public void SetOutgoesShowMode(IEnumerable<DropDownListElement> elements)
        {
            OutgoesShowModeComboBox.DataSource = null;
            OutgoesShowModeComboBox.DataSource = elements;
            OutgoesShowModeComboBox.DisplayMember = "Text";
            OutgoesShowModeComboBox.ValueMember = "Id";
        }

        public void SetOutgoHeaderFields([NotNull] IEnumerable<OutgoHeaderField> outgoHeaderFields)
        {
            if (outgoHeaderFields == null)
            {
                throw new ArgumentNullException("outgoHeaderFields");
            }

            // Each field is cloned so grid edits leave the caller's objects untouched until it
            // reads OutgoHeaderFields back; AsReadOnly stops the list from growing or shrinking,
            // though the clones themselves stay editable through the grid.
            OutgoHeaderFields = new List<OutgoHeaderField>(outgoHeaderFields.Select(ohf => (OutgoHeaderField)ohf.Clone())).AsReadOnly();
            HeaderFieldBindingSource.DataSource = OutgoHeaderFields;
        }

        public void SetOutgoItemsShowMode(IEnumerable<DropDownListElement> elements)
        {
            OutgoItemsShowModeComboBox.DataSource = null;
            OutgoItemsShowModeComboBox.DataSource = elements;
            OutgoItemsShowModeComboBox.DisplayMember = "Text";
            OutgoItemsShowModeComboBox.ValueMember = "Id";
        }

        public void SetSize(Int32 width, Int32 height)
        {
            Width = width;
            Height = height;
        }

        #endregion

        #region IPageSettingsOutgoView Members

        public DropDownListElement OutgoesShowMode
        {
            get { return OutgoesShowModeComboBox.SelectedItem as DropDownListElement; }
            set
            {
                // A null value clears the selection; any other value is located with
                // Items.IndexOf, so it must equal one of the bound elements, and an absent value
                // also yields -1 and clears the selection.
                if (value == null)
                {
                    OutgoesShowModeComboBox.SelectedIndex = -1;
                }
                else
                {
                    OutgoesShowModeComboBox.SelectedIndex = OutgoesShowModeComboBox.Items.IndexOf(value);
                }
            }
        }

        public DropDownListElement OutgoItemsShowMode
        {
            // Returns null when nothing is selected or the selected item is not a
            // DropDownListElement.
            get { return OutgoItemsShowModeComboBox.SelectedItem as DropDownListElement; }
            set
            {
                if (value == null)
                {
                    OutgoItemsShowModeComboBox.SelectedIndex = -1;
                }
                else
                {
                    OutgoItemsShowModeComboBox.SelectedIndex = OutgoItemsShowModeComboBox.Items.IndexOf(value);
                }
            }
        }

        public DropDownListElement DefaultQtyMode
        {
            // Same pattern as OutgoesShowMode: null or an element not in the list leaves no item
            // selected.
            get { return DefaultQtyModeComboBox.SelectedItem as DropDownListElement; }
            set
            {
                if (value == null)
                {
                    DefaultQtyModeComboBox.SelectedIndex = -1;
                }
                else
                {
                    DefaultQtyModeComboBox.SelectedIndex = DefaultQtyModeComboBox.Items.IndexOf(value);
                }
            }
        }

        public DropDownListElement NewItemQty { get; set; }

        public Boolean AllowManualInputBarcode
        {
            // Reads and writes go straight to the check box, so the value always reflects what the
            // user currently sees.
            get { return ManualInputBarcodeCheckBox.Checked; }
            set
            {
                ManualInputBarcodeCheckBox.Checked = value;
            }
        }

        public Boolean AllowManualInputExtCode
        {
            get { return ManualInputExtCodeCheckBox.Checked; }
            set
            {
                ManualInputExtCodeCheckBox.Checked = value;
            }
        }

        public String MaximumQuantityForOutgoing
        {
            // The text is returned exactly as typed, with no parsing or range check here, so the
            // reader must validate it.
            get
            {
                return MaximumQuantityForOutgoTextBox.Text;
            }
            set
            {
                MaximumQuantityForOutgoTextBox.Text = value;
            }
        }

        /// <summary>
        /// Holds the clones bound to the grid; it stays null until SetOutgoHeaderFields is called.
        /// </summary>
        public ReadOnlyCollection<OutgoHeaderField> OutgoHeaderFields { get; private set; }

        #endregion
    }
}
