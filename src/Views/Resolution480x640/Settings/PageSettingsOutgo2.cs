/*
 * A settings page for outgo documents, shown through IPageSettingsOutgoView. A presenter fills its
 * three combo boxes and the header-field grid through the Set* methods, reads and writes the
 * chosen values through the properties, and listens for SaveEvent and BackEvent. The constructor
 * builds the grid's column styles, hides the control, wires both buttons and loads their images.
 * Before either event is raised, the binding source's pending edits are ended so that
 * OutgoHeaderFields holds what the user typed. DefaultQtyMode has no control of its own and lives
 * only in two fields.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using ObmeMex.Components;
using ObmeMex.Domain.Data.Outgoes;
using ObmeMex.Helpers;
using ObmeMex.Properties;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Views.Settings;

namespace ObmeMex.Views.Resolution480x640.Settings
{
    /// <summary>
    /// Страница по определенному документу в Настройках
    /// </summary>
    public partial class PageSettingsOutgo2 : UserControl, IPageSettingsOutgoView
    {
        #region IView

        public void ClearView()
        {
        }

        /// <summary>
        /// An explicit implementation avoids a clash with Control.Show; inside it the simple name
        /// resolves to the inherited Control.Show, so there is no recursion.
        /// </summary>
        void ObmeMex.Ui.Logic.Abstract.IView.Show()
        {
            Show();
        }

        void ObmeMex.Ui.Logic.Abstract.IView.Hide()
        {
            Hide();
        }

        /// <summary>
        /// The labels, inputs, check boxes and grid get the regular size, and only the two buttons
        /// get the small size.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            ControlHelper.SetFont(MaximumQuantityForOutgoLabel, regularFontSize);
            ControlHelper.SetFont(OutgoItemsShowModeLabel, regularFontSize);
            ControlHelper.SetFont(MaximumQuantityForOutgoTextBox, regularFontSize);
            ControlHelper.SetFont(OutgoItemsShowModeComboBox, regularFontSize);
            ControlHelper.SetFont(ManualInputBarcodeCheckBox, regularFontSize);
            ControlHelper.SetFont(ManualInputExtCodeCheckBox, regularFontSize);
            ControlHelper.SetFont(HeaderFieldLabel, regularFontSize);
            ControlHelper.SetFont(HeaderFieldDataGrid, regularFontSize);

            ControlHelper.SetFont(OutgoesShowModeComboBox, regularFontSize);
            ControlHelper.SetFont(OutgoesShowModeLabel, regularFontSize);
            ControlHelper.SetFont(OutgoItemNewLineQtyLabel, regularFontSize);
            ControlHelper.SetFont(OutgoItemNewLineQtyComboBox, regularFontSize);
            
            ControlHelper.SetFont(buttonBack, smallFontSize);
            ControlHelper.SetFont(buttonSave, smallFontSize);
        }

        public void SetFocus()
        {
            // Initial focus goes to the save button rather than to the first input.
            buttonSave.Focus();
        }

        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }
        #endregion

        /// <summary>
        /// A copy of the list passed to SetDefaultQtyModes, or null until that is called; no
        /// control shows it.
        /// </summary>
        private IList<DropDownListElement> _defaultQtyMode = null;
        /// <summary>
        /// An explicit choice made through the DefaultQtyMode setter; when it is non-null it takes
        /// precedence over the list.
        /// </summary>
        private DropDownListElement _selectedQtyMode;

        public bool AllowManualInputBarcode { get { return ManualInputBarcodeCheckBox.Checked; } set { ManualInputBarcodeCheckBox.Checked = value; } }
        public bool AllowManualInputExtCode { get { return ManualInputExtCodeCheckBox.Checked;} set { ManualInputExtCodeCheckBox.Checked = value; } }
        public DropDownListElement DefaultQtyMode
        {
            get
            {
                // The explicit choice comes first, then the first list element, otherwise null.
                // Example: after SetDefaultQtyModes([A, B]) the getter returns A; after setting B
                // it returns B; after setting null it falls back to A.
                if (_selectedQtyMode != null) return _selectedQtyMode;
                if (_defaultQtyMode == null) return null;
                return (_defaultQtyMode.Count > 0) ? _defaultQtyMode[0] : null;
            }
            set
            {
                _selectedQtyMode = value;
            }
        }
        public string MaximumQuantityForOutgoing { get { return MaximumQuantityForOutgoTextBox.Text; } set { MaximumQuantityForOutgoTextBox.Text = value; } }

        public DropDownListElement NewItemQty
        {
            get
            {
                return OutgoItemNewLineQtyComboBox.SelectedItem as DropDownListElement;
            }
            set
            {
                // Index -1 clears the selection. IndexOf also returns -1 for a value not among the
                // bound items, so such a value clears the selection too.
                if (value == null)
                {
                    OutgoItemNewLineQtyComboBox.SelectedIndex = -1;
                }
                else OutgoItemNewLineQtyComboBox.SelectedIndex = OutgoItemNewLineQtyComboBox.Items.IndexOf(value);
            }
        }

        /// <summary>
        /// This uses the same select-or-clear rule as NewItemQty, applied to the document-list mode
        /// combo box.
        /// </summary>
        public DropDownListElement OutgoesShowMode
        {
            get
            {
                return OutgoesShowModeComboBox.SelectedItem as DropDownListElement;
            }
            set
            {
                if (value == null)
                {
                    OutgoesShowModeComboBox.SelectedIndex = -1;
                }
                else OutgoesShowModeComboBox.SelectedIndex = OutgoesShowModeComboBox.Items.IndexOf(value);
            }
        }

        /// <summary>
        /// Параметры отображения заголовков документах
        /// </summary>
        public ReadOnlyCollection<OutgoHeaderField> OutgoHeaderFields { get; set; }

        /// <summary>
        /// This uses the same select-or-clear rule as NewItemQty, applied to the item-list mode
        /// combo box.
        /// </summary>
        public DropDownListElement OutgoItemsShowMode
        {
            get
            {
                return OutgoItemsShowModeComboBox.SelectedItem as DropDownListElement;
            }
            set
            {
                if (value == null)
                {
                    OutgoItemsShowModeComboBox.SelectedIndex = -1;
                }
                else OutgoItemsShowModeComboBox.SelectedIndex = OutgoItemsShowModeComboBox.Items.IndexOf(value);
            }
        }

        public PageSettingsOutgo2()
        {
            InitializeComponent();
            {
                // The styles are added in the order check box, text, up-down, which is the column
                // order the grid shows.
                DataGridCustomCheckBoxColumn tbCol = new DataGridCustomCheckBoxColumn();
                DataGridCustomTextBoxColumn textCol = new DataGridCustomTextBoxColumn();
                DataGridCustomUpDownColumn upDownCol = new DataGridCustomUpDownColumn();

                dataGridTableStyle1.GridColumnStyles.Add(tbCol);
                dataGridTableStyle1.GridColumnStyles.Add(textCol);
                dataGridTableStyle1.GridColumnStyles.Add(upDownCol);

                // A DataGrid applies a table style only when its MappingName matches the list name
                // it reports for the bound source.
                dataGridTableStyle1.MappingName = "OutgoHeaderField";

                // 
                // tbCol
                //
                tbCol.Owner = HeaderFieldDataGrid;
                tbCol.ReadOnly = false;
                tbCol.Format = string.Empty;
                tbCol.HeaderText = "Вкл.";
                tbCol.MappingName = "IsUsed";
                tbCol.NullText = "-Unknown-";
                // Widths are percentages of the grid width at this point, which is the designer's
                // 210, with integer division: 31, 115 and 52 pixels, 198 in total.
                tbCol.Width = HeaderFieldDataGrid.Width * 15 / 100;
                tbCol.Alignment = HorizontalAlignment.Center;
                // 
                // textCol
                //
                textCol.Owner = HeaderFieldDataGrid;
                textCol.ReadOnly = true;
                textCol.Format = string.Empty;
                textCol.HeaderText = "Название";
                textCol.MappingName = "Name";
                textCol.NullText = "-Unknown-";
                textCol.Width = HeaderFieldDataGrid.Width * 55 / 100;
                textCol.Alignment = HorizontalAlignment.Left;
                // 
                // upDownCol
                //
                upDownCol.Owner = HeaderFieldDataGrid;
                upDownCol.ReadOnly = false;
                upDownCol.Format = string.Empty;
                upDownCol.HeaderText = "Сорт.";
                upDownCol.MappingName = "SortOrder";
                upDownCol.NullText = "-Unknown-";
                upDownCol.Width = HeaderFieldDataGrid.Width * 25 / 100;
                upDownCol.Alignment = HorizontalAlignment.Left;
                // Sort order can only be stepped within -9 to 9.
                upDownCol.Minimum = -9;
                upDownCol.Maximum = 9;

                // These reassert the designer widths that the column percentages above were
                // computed from.
                HeaderFieldLabel.Width = 210;
                HeaderFieldDataGrid.Width = 210;
            }
            // The page starts hidden and appears only through IView.Show.
            Visible = false;
            BindEvents();
            SetImages();
        }

        private void BindEvents()
        {
            // EndEdit runs first so a cell still being edited is applied to the cloned fields
            // before the presenter reads them.
            buttonSave.Click += new EventHandler((s, e) =>
            {
                HeaderFieldBindingSource.EndEdit();
                OnSaveEvent();
            });
            buttonBack.Click += new EventHandler((s, e) =>
            {
                HeaderFieldBindingSource.EndEdit();
                OnBackEvent();
            });
        }

        public void SetDefaultNewItemQty(IEnumerable<DropDownListElement> elements)
        {
            // Clearing DataSource releases the old list before the new one binds.
            // ComboBox.DataSource accepts only an IList or IListSource, so elements must be one at
            // runtime. Items display their Text and report Id as the value.
            OutgoItemNewLineQtyComboBox.DataSource = null;
            OutgoItemNewLineQtyComboBox.DataSource = elements;
            OutgoItemNewLineQtyComboBox.DisplayMember = "Text";
            OutgoItemNewLineQtyComboBox.ValueMember = "Id";
        }

        public void SetDefaultQtyModes(IEnumerable<DropDownListElement> elements)
        {
            // The sequence is copied, so later changes to the caller's collection do not alter the
            // fallback used by DefaultQtyMode.
            _defaultQtyMode = new List<DropDownListElement>(elements);
        }

        public void SetOutgoesShowMode(IEnumerable<DropDownListElement> elements)
        {
            OutgoesShowModeComboBox.DataSource = null;
            OutgoesShowModeComboBox.DataSource = elements;
            OutgoesShowModeComboBox.DisplayMember = "Text";
            OutgoesShowModeComboBox.ValueMember = "Id";
        }


        /// <summary>
        /// Each field is cloned, so grid edits change copies rather than the caller's objects. The
        /// presenter reads the edited copies back through OutgoHeaderFields, which blocks adding or
        /// removing rows but not editing them. A null argument throws before any state changes.
        /// </summary>
        public void SetOutgoHeaderFields([Properties.NotNull]IEnumerable<OutgoHeaderField> outgoHeaderFields)
        {
            if (outgoHeaderFields == null)
            {
                throw new ArgumentNullException("outgoHeaderFields");
            }

            OutgoHeaderFields = new ReadOnlyCollection<OutgoHeaderField>(
                outgoHeaderFields.Select(ohf => (OutgoHeaderField)ohf.Clone()).ToList()
            );
            // The grid is detached, the binding source is repointed, and the grid is reattached so
            // it rebuilds its rows from the new list.
            HeaderFieldDataGrid.DataSource = null;
            HeaderFieldBindingSource.DataSource = OutgoHeaderFields;
            HeaderFieldDataGrid.DataSource = HeaderFieldBindingSource;
        }

        public void SetOutgoItemsShowMode(IEnumerable<DropDownListElement> elements)
        {
            OutgoItemsShowModeComboBox.DataSource = null;
            OutgoItemsShowModeComboBox.DataSource = elements;
            OutgoItemsShowModeComboBox.DisplayMember = "Text";
            OutgoItemsShowModeComboBox.ValueMember = "Id";
        }

        public event EventHandler BackEvent;

        /// <summary>
        /// Nothing happens when no handler is attached.
        /// </summary>
        private void OnBackEvent()
        {
            if (BackEvent != null)
            {
                BackEvent(this, EventArgs.Empty);
            }
        }

        public event EventHandler SaveEvent;

        private void OnSaveEvent()
        {
            if (SaveEvent != null)
            {
                SaveEvent(this, EventArgs.Empty);
            }
        }

        private void SetImages()
        {
            buttonSave.SetBigImages();
            buttonBack.SetBigImages();
        }

        #region IView impl
        /// <summary>
        /// This forwards to Control.Invoke, so a caller on another thread can run the delegate on
        /// this control's UI thread.
        /// </summary>
        object Ui.Logic.Abstract.IView.Invoke(Delegate method)
        {
            return base.Invoke(method);
        }

        object Ui.Logic.Abstract.IView.Invoke(Delegate method, object[] args)
        {
            return base.Invoke(method, args);
        }
        #endregion
    }
}
