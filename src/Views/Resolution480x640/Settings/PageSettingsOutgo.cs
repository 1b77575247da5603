/*
 * Provides the settings page for outgo documents on a 240x300 screen as a WinForms UserControl
 * behind the IPageSettingsOutgoView and IView interfaces. A caller first fills the three combo
 * boxes through the Set* list methods and then picks their selected items through the matching
 * properties, because the property setters look the value up among the items already loaded. The
 * check boxes and the quantity text box are read and written directly through properties. A
 * DataGrid edits cloned header fields (include flag, name, sort order), and the Save and Back
 * buttons commit any open grid edit before raising SaveEvent or BackEvent.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ObmeMex.Components;
using ObmeMex.Domain;
using ObmeMex.Domain.Data.Outgoes;
using ObmeMex.Helpers;
using ObmeMex.Properties;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Settings;

namespace ObmeMex.Views.Resolution480x640.Settings
{
    /// <summary>
    /// Реализация интерфейса страницы настроек расхода
    /// </summary>
    public class PageSettingsOutgo : UserControl, IPageSettingsOutgoView, IView
    {
        /// <summary>
        /// Событие производится при нажатии на кнопку [Сохранить]
        /// </summary>
        public event EventHandler SaveEvent;

        /// <summary>
        /// Событие производится при нажатии на кнопку [Назад]
        /// </summary>
        public event EventHandler BackEvent;

        /// <summary>
        /// Создает экземпляр класса
        /// </summary>
        public PageSettingsOutgo()
        {
            // This must run first: the column styles below use HeaderFieldDataGrid and
            // dataGridTableStyle1, which are created inside InitializeComponent.
            InitializeComponent();

            // Создание колонок для таблицы отображения полей документа и их выбора
            var calcolumn = new DataGridCustomCheckBoxColumn();
            var descolumn = new DataGridCustomTextBoxColumn();
            var sortcolumn = new DataGridCustomUpDownColumn();

            // Columns appear in the order they are added: the include check box, the name, then
            // the sort order. The table style is used only when its MappingName matches the bound
            // list.
            dataGridTableStyle1.GridColumnStyles.Add(calcolumn);
            dataGridTableStyle1.GridColumnStyles.Add(descolumn);
            dataGridTableStyle1.GridColumnStyles.Add(sortcolumn);
            dataGridTableStyle1.MappingName = "OutgoHeaderField";

            // Стили отображения колонок
            calcolumn.Owner = HeaderFieldDataGrid;
            calcolumn.ReadOnly = false;
            calcolumn.Format = string.Empty;
            calcolumn.HeaderText = "Вкл.";
            // Binds this column to the IsUsed property of each OutgoHeaderField row. The other two
            // columns bind to Name and SortOrder.
            calcolumn.MappingName = "IsUsed";
            calcolumn.NullText = "-Unknown-";
            // Widths are percentages of the grid's designer width of 220. Integer division gives
            // 220*15/100 = 33, 220*55/100 = 121 and 220*25/100 = 55, which totals 209 and leaves
            // 11 pixels spare.
            calcolumn.Width = (HeaderFieldDataGrid.Width*15)/100;
            calcolumn.Alignment = HorizontalAlignment.Center;

            descolumn.Owner = HeaderFieldDataGrid;
            // The name is read-only, so only the include flag and the sort order can be edited in
            // the grid.
            descolumn.ReadOnly = true;
            descolumn.Format = string.Empty;
            descolumn.HeaderText = "Название";
            descolumn.MappingName = "Name";
            descolumn.NullText = "-Unknown-";
            descolumn.Width = (HeaderFieldDataGrid.Width * 55) / 100;
            descolumn.Alignment = HorizontalAlignment.Left;

            sortcolumn.Owner = HeaderFieldDataGrid;
            sortcolumn.ReadOnly = false;
            sortcolumn.Format = string.Empty;
            sortcolumn.HeaderText = "Сорт.";
            sortcolumn.MappingName = "SortOrder";
            sortcolumn.NullText = "-Unknown-";
            sortcolumn.Width = (HeaderFieldDataGrid.Width*25)/100;
            sortcolumn.Alignment = HorizontalAlignment.Left;
            // The up-down editor keeps sort values within -9..9.
            sortcolumn.Minimum = -9;
            sortcolumn.Maximum = 9;

            // Both widths match the designer value of 220 that the column percentages above were
            // computed from. Changing this width without changing those percentages would misalign
            // the columns.
            HeaderFieldLabel.Width = 220;
            HeaderFieldDataGrid.Width = 220;

            // The page starts hidden and appears only when IView.Show is called.
            Visible = false;

            // Both calls need the buttons, so they must follow InitializeComponent.
            BindEvents();
            SetImages();
        }

        /// <summary>
        /// Связывает обработчики событий
        /// </summary>
        private void BindEvents()
        {
            buttonSave.Click += (s, e) =>
            {
                // EndEdit commits an edit still open in the current grid row to its bound
                // OutgoHeaderField. Without it, a just-toggled check box or changed sort value may
                // be missing when the Save handler reads OutgoHeaderFields.
                HeaderFieldBindingSource.EndEdit();
                OnSaveEvent();
            };

            buttonBack.Click += (s, e) =>
            {
                // Back commits the open edit as well. The edit only touches the cloned fields held
                // by this page, so the caller's original objects stay unchanged.
                HeaderFieldBindingSource.EndEdit();
                OnBackEvent();
            };
        }

        /// <summary>
        /// Очищает поля ввода
        /// </summary>
        public void ClearView()
        {
            
        }

        /// <summary>
        /// Defines the elements of interface on the view component
        /// </summary>
        private ComboBox OutgoesShowModeComboBox;
        private Label OutgoesShowModeLabel;

        #region Windows Form Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only a managed dispose releases the designer container. Calls from a finalizer skip
            // straight to the base class.
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose( disposing );
        }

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
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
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
            this.HeaderFieldDataGrid.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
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
        /// Designer-created controls; InitializeComponent assigns each one before any other member
        /// uses it.
        /// </summary>
        private IContainer components;
        private TextBox MaximumQuantityForOutgoTextBox;
        private Label MaximumQuantityForOutgoLabel;
        private ButtonImg buttonBack;
        private ButtonImg buttonSave;
        private Label OutgoItemsShowModeLabel;
        private ComboBox OutgoItemsShowModeComboBox;
        private ComboBox DefaultQtyModeComboBox;
        private Label DefaultQtyModeLabel;
        private CheckBox ManualInputBarcodeCheckBox;
        private CheckBox ManualInputExtCodeCheckBox;
        private Panel panel1;
        private Label HeaderFieldLabel;
        private DataGrid HeaderFieldDataGrid;
        private DataGridTableStyle dataGridTableStyle1;
        private BindingSource HeaderFieldBindingSource;

        /// <summary>
        /// Событие производится при нажатии на кнопку [Сохранить]
        /// </summary>
        private void OnSaveEvent()
        {
            // The handler is copied to a local first, so a subscriber detaching between the null
            // check and the call cannot cause a null invocation.
            var handler = SaveEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Событие производится при нажатии на кнопку [Назад]
        /// </summary>
        private void OnBackEvent()
        {
            var handler = BackEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #region IView

        /// <summary>
        /// Реализация метода производит показ элемента на экран
        /// </summary>
        void IView.Show()
        {
            // An explicit interface implementation that forwards to Control.Show, so callers
            // holding an IView can show the page.
            base.Show();
        }

        /// <summary>
        /// Реализация метода скрывает элемент от глаз
        /// </summary>
        void IView.Hide()
        {
            base.Hide();
        }

        /// <summary>
        /// Executes the specified delegate on the thread that owns the control's underlying window handle.
        /// </summary>
        /// <param name="method">Delegate</param>
        /// <returns></returns>
        object IView.Invoke(System.Delegate method)
        {
            // Runs the delegate on the UI thread that owns this control and returns the delegate's
            // result, letting presenter code on other threads update the view.
            return base.Invoke(method);
        }

        /// <summary>
        /// Executes the specified delegate on the thread that owns the control's underlying window handle with the specified list of arguments
        /// </summary>
        /// <param name="method">Delegate</param>
        /// <param name="args">Array of objects</param>
        /// <returns></returns>
        object IView.Invoke(System.Delegate method, object[] args)
        {
            return base.Invoke(method, args);
        }

        #endregion IView

        #region IPageSettingsOutgoView

        /// <summary>
        /// Метод присваивает переменной элемент выбранного режима просмотра заголовка документа
        /// </summary>
        public DropDownListElement OutgoesShowMode
        {
            // Returns null when nothing is selected or when the selected item is not a
            // DropDownListElement.
            get { return OutgoesShowModeComboBox.SelectedItem as DropDownListElement; }
            // Null clears the selection with index -1. Otherwise Items.IndexOf finds the value by
            // equality, and a value absent from the list also yields -1 and clears the selection.
            // For that reason SetOutgoesShowMode must be called before this setter.
            set { OutgoesShowModeComboBox.SelectedIndex = value == null ? -1 : OutgoesShowModeComboBox.Items.IndexOf(value); }
        }

        /// <summary>
        /// Метод присваивает переменной элемент режима просмотра товарной части документа
        /// </summary>
        public DropDownListElement OutgoItemsShowMode
        {
            get { return OutgoItemsShowModeComboBox.SelectedItem as DropDownListElement; }
            set { OutgoItemsShowModeComboBox.SelectedIndex = value == null ? -1 : OutgoItemsShowModeComboBox.Items.IndexOf(value);}
        }

        /// <summary>
        /// Метод присваивает переменной элемент режима ввода количества по умолчанию
        /// </summary>
        public DropDownListElement DefaultQtyMode
        {
            get { return DefaultQtyModeComboBox.SelectedItem as DropDownListElement; }
            set { DefaultQtyModeComboBox.SelectedIndex = value == null ? -1 : DefaultQtyModeComboBox.Items.IndexOf(value); }
        }

        /// <summary>
        /// Для документа присвается значение элемента для ввода нового документа
        /// </summary>
        public DropDownListElement NewItemQty { set; get; }

        /// <summary>
        /// Для документа присвается значение разрешения ввода ШК вручную
        /// </summary>
        public bool AllowManualInputBarcode
        {
            get { return ManualInputBarcodeCheckBox.Checked; }
            set { ManualInputBarcodeCheckBox.Checked = value; }
        }
        
        /// <summary>
        /// Для документа присвается значение разрешения ввода кода поставщика вручную 
        /// </summary>
        public bool AllowManualInputExtCode
        {
            get { return ManualInputExtCodeCheckBox.Checked; }
            set { ManualInputExtCodeCheckBox.Checked = value; }
        }

        /// <summary>
        /// Переменная указывает количество возможных вводов для строки документа
        /// </summary>
        public string MaximumQuantityForOutgoing
        {
            get { return MaximumQuantityForOutgoTextBox.Text; }
            set { MaximumQuantityForOutgoTextBox.Text = value; }
        }

        /// <summary>
        /// Holds the cloned header fields that the grid edits. The value is null until
        /// SetOutgoHeaderFields is called.
        /// </summary>
        private ReadOnlyCollection<OutgoHeaderField> headerFields;

        public ReadOnlyCollection<OutgoHeaderField> OutgoHeaderFields
        {
            get { return headerFields; }
            private set
            {
                headerFields = value;
            }
        }

        public void SetOutgoesShowMode(IEnumerable<DropDownListElement> elements)
        {
            // Setting DataSource to null detaches the previous list, so the new elements replace
            // it even if the same sequence object is passed again. DisplayMember and ValueMember
            // name the Text and Id properties of DropDownListElement.
            OutgoesShowModeComboBox.DataSource = null;
            OutgoesShowModeComboBox.DataSource = elements;
            OutgoesShowModeComboBox.DisplayMember = "Text";
            OutgoesShowModeComboBox.ValueMember = "Id";
        }

        /// <summary>
        /// Метод присваивает список возможных поле заголовка документа и их настроек отображения
        /// </summary>
        public void SetOutgoHeaderFields([NotNull] IEnumerable<OutgoHeaderField> outgoHeaderFields)
        {
            // A null argument throws. An empty sequence is allowed and produces an empty grid.
            if (outgoHeaderFields == null) throw new ArgumentNullException("outgoHeaderFields");
            // Each field is cloned, so grid edits change only these copies. The caller reads the
            // edited copies back through OutgoHeaderFields after SaveEvent, and ToList
            // materializes the sequence once.
            OutgoHeaderFields = new ReadOnlyCollection<OutgoHeaderField>(outgoHeaderFields.Select(ohf => (OutgoHeaderField)ohf.Clone()).ToList());
            // Binding to a ReadOnlyCollection fixes the row count. Users can change field values
            // in rows but cannot add or remove rows.
            HeaderFieldBindingSource.DataSource = OutgoHeaderFields;
        }

        /// <summary>
        /// Метод присваивает возможных видов представления списка товарной части документа
        /// </summary>
        public void SetOutgoItemsShowMode(IEnumerable<DropDownListElement> elements)
        {
            // Same re-binding pattern as SetOutgoesShowMode. The elements must be loaded before
            // OutgoItemsShowMode is set, or that setter finds no match and clears the selection.
            OutgoItemsShowModeComboBox.DataSource = null;
            OutgoItemsShowModeComboBox.DataSource = elements;
            OutgoItemsShowModeComboBox.DisplayMember = "Text";
            OutgoItemsShowModeComboBox.ValueMember = "Id";
        }

        /// <summary>
        /// Метод присваивает режимов ввода количества по умолчанию
        /// </summary>
        public void SetDefaultQtyModes(IEnumerable<DropDownListElement> elements)
        {
            // Same re-binding pattern. Call this before assigning DefaultQtyMode so its IndexOf
            // lookup can find the value.
            DefaultQtyModeComboBox.DataSource = null;
            DefaultQtyModeComboBox.DataSource = elements;
            DefaultQtyModeComboBox.DisplayMember = "Text";
            DefaultQtyModeComboBox.ValueMember = "Id";
        }

        /// <summary>
        /// Значения количества нового документа по умолчанию на этой странице не отображаются
        /// </summary>
        /// <param name="elements"></param>
        public void SetDefaultNewItemQty(IEnumerable<DropDownListElement> elements)
        {
        }

        #endregion

        /// <summary>
        /// Sets both dimensions directly. The panel is anchored on all four sides, so it stretches
        /// with the page, and the Save button stays anchored to the right edge.
        /// </summary>
        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Меод фокусирует вывод пользователя на нужный элемент
        /// </summary>
        public void SetFocus()
        {
            // Puts focus on Save so the user can confirm right away.
            buttonSave.Focus();
        }

        /// <summary>
        /// Меод ставит нужный размер шрифта для компонентов
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            // Labels, inputs, check boxes and the grid all use the regular size.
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

            // The buttons use the small size.
            buttonBack.SetFont(smallFontSize);
            buttonSave.SetFont(smallFontSize);
        }

        /// <summary>
        /// Метод присваивает картинки для кнопок компонента
        /// </summary>
        private void SetImages()
        {
            // Applies the larger image set to both buttons. It is called from the constructor once
            // the buttons exist.
            buttonSave.SetBigImages();
            buttonBack.SetBigImages();
        }
    }
}
