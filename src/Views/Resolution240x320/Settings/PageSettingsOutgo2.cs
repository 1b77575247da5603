/*
 * A settings page for outgo documents, laid out for a 240x320 screen. A presenter fills its
 * drop-down lists and the header-field grid through the Set methods, then reads and writes the
 * chosen values through properties backed directly by the controls. The grid works on the objects
 * returned by Clone on the supplied header fields, and the caller reads them back through
 * OutgoHeaderFields. Save and Back first commit any pending grid edit and then raise SaveEvent or
 * BackEvent.
 */
namespace ObmeMex.Views.Resolution240x320.Settings
{
   using Helpers;

   using ObmeMex.Components;
   using ObmeMex.Ui.Logic;
   using ObmeMex.Ui.Logic.Abstract;
   using ObmeMex.Ui.Logic.Views.Settings;

   using System;
   using System.Collections.Generic;
   using System.Collections.ObjectModel;
   using System.Linq;
   using System.Windows.Forms;

   using Domain.Data.Outgoes;

   using Properties;

   public class PageSettingsOutgo2 : UserControl, IPageSettingsOutgoView
   {
      /// <summary>
      /// Options list given by SetDefaultQtyModes; it only feeds the fallback of DefaultQtyMode and
      /// is not shown in any control.
      /// </summary>
      private IList<DropDownListElement> _defaultQtyMode;
      /// <summary>
      /// Explicit choice set through DefaultQtyMode; while null, the getter falls back to the first
      /// entry of _defaultQtyMode.
      /// </summary>
      private DropDownListElement _selectedQtyMode;

      /// <summary>
      /// Container that owns the binding source; it is disposed together with the page.
      /// </summary>
      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.TextBox MaximumQuantityForOutgoTextBox;
      private System.Windows.Forms.Label MaximumQuantityForOutgoLabel;
      private ObmeMex.Helpers.ButtonImg buttonBack;
      private ObmeMex.Helpers.ButtonImg buttonSave;
      private System.Windows.Forms.Label OutgoItemsShowModeLabel;
      private System.Windows.Forms.ComboBox OutgoItemsShowModeComboBox;
      private System.Windows.Forms.CheckBox ManualInputBarcodeCheckBox;
      private System.Windows.Forms.CheckBox ManualInputExtCodeCheckBox;
      private System.Windows.Forms.Panel panel1;
      private System.Windows.Forms.Label HeaderFieldLabel;
      private System.Windows.Forms.DataGrid HeaderFieldDataGrid;
      private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
      private System.Windows.Forms.BindingSource HeaderFieldBindingSource;
      private System.Windows.Forms.ComboBox OutgoesShowModeComboBox;
      private System.Windows.Forms.Label OutgoesShowModeLabel;
      private System.Windows.Forms.Label OutgoItemNewLineQtyLabel;
      private System.Windows.Forms.ComboBox OutgoItemNewLineQtyComboBox;

      public bool AllowManualInputBarcode
      {
         get
         {
            return ManualInputBarcodeCheckBox.Checked;
         }

         set
         {
            ManualInputBarcodeCheckBox.Checked = value;
         }
      }

      public bool AllowManualInputExtCode
      {
         get
         {
            return ManualInputExtCodeCheckBox.Checked;
         }

         set
         {
            ManualInputExtCodeCheckBox.Checked = value;
         }
      }

      public DropDownListElement DefaultQtyMode
      {
         get
         {
            // Falls back when nothing was set: with modes [A, B] given and no assignment the
            // result is A, and with no list or an empty list it is null.
            return _selectedQtyMode ??
                   (this._defaultQtyMode == null
                       ? null
                       : this._defaultQtyMode.Count > 0
                             ? this._defaultQtyMode[0]
                             : null);
         }

         set
         {
            _selectedQtyMode = value;
         }
      }

      public string MaximumQuantityForOutgoing
      {
         get
         {
            return MaximumQuantityForOutgoTextBox.Text;
         }

         set
         {
            this.MaximumQuantityForOutgoTextBox.Text = value;
         }
      }

      public DropDownListElement NewItemQty
      {
         get
         {
            return OutgoItemNewLineQtyComboBox.SelectedItem as DropDownListElement;
         }

         set
         {
            // Null clears the selection; a value not found among the items also gives index -1 and
            // clears it.
            if (value == null)
            {
               OutgoItemNewLineQtyComboBox.SelectedIndex = -1;
            }
            else
            {
               OutgoItemNewLineQtyComboBox.SelectedIndex = OutgoItemNewLineQtyComboBox.Items.IndexOf(value);
            }
         }
      }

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
            else
            {
               OutgoesShowModeComboBox.SelectedIndex = OutgoesShowModeComboBox.Items.IndexOf(value);
            }
         }
      }

      /// <summary>
      /// Holds the objects that the grid edits, so after Save the caller reads the user's changes
      /// here.
      /// </summary>
      public ReadOnlyCollection<OutgoHeaderField> OutgoHeaderFields { get; set; }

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
            else
            {
               OutgoItemsShowModeComboBox.SelectedIndex = OutgoItemsShowModeComboBox.Items.IndexOf(value);
            }
         }
      }

      public PageSettingsOutgo2()
      {
         InitializeComponent();

         // Three columns are added in the order check box, name, sort order, bound to the IsUsed,
         // Name and SortOrder properties.
         var dgtsBillItems = new DataGridCustomCheckBoxColumn();
         var nameColumn = new DataGridCustomTextBoxColumn();
         var sortOrderColumn = new DataGridCustomUpDownColumn();

         dataGridTableStyle1.GridColumnStyles.Add(dgtsBillItems);
         dataGridTableStyle1.GridColumnStyles.Add(nameColumn);
         dataGridTableStyle1.GridColumnStyles.Add(sortOrderColumn);

         dataGridTableStyle1.MappingName = "OutgoHeaderField";

         dgtsBillItems.Owner = this.HeaderFieldDataGrid;
         dgtsBillItems.ReadOnly = false;
         dgtsBillItems.Format = string.Empty;
         dgtsBillItems.HeaderText = "Вкл.";
         dgtsBillItems.MappingName = "IsUsed";
         dgtsBillItems.NullText = "-Unknown-";
         // Widths are shares of the grid width at this point, which InitializeComponent set to
         // 210: 31, 115 and 52 pixels, leaving a few pixels for the scroll bar.
         dgtsBillItems.Width = this.HeaderFieldDataGrid.Width * 15 / 100;

         dgtsBillItems.Alignment = HorizontalAlignment.Center;

         nameColumn.Owner = this.HeaderFieldDataGrid;
         // Names are display-only; only the on/off flag and the sort order can be edited.
         nameColumn.ReadOnly = true;
         nameColumn.Format = string.Empty;
         nameColumn.HeaderText = "Название";        
         nameColumn.MappingName = "Name";
         nameColumn.NullText = "-Unknown-";
         nameColumn.Width = this.HeaderFieldDataGrid.Width * 55 / 100;
         nameColumn.Alignment = HorizontalAlignment.Left;

         sortOrderColumn.Owner = this.HeaderFieldDataGrid;
         sortOrderColumn.ReadOnly = false;
         sortOrderColumn.Format = string.Empty;
         sortOrderColumn.HeaderText = "Сорт.";
         sortOrderColumn.MappingName = "SortOrder";
         sortOrderColumn.NullText = "-Unknown-";
         sortOrderColumn.Width = this.HeaderFieldDataGrid.Width * 25 / 100;
         sortOrderColumn.Alignment = HorizontalAlignment.Left;
         // The sort order can only be stepped between -9 and 9.
         sortOrderColumn.Minimum = -9;
         sortOrderColumn.Maximum = 9;

         this.HeaderFieldLabel.Width = 210;
         this.HeaderFieldDataGrid.Width = 210;

         // The page starts hidden; the presenter shows it through IView.Show.
         this.Visible = false;
         BindEvents();
         SetImages();
      }

      private void BindEvents()
      {
         this.buttonSave.Click += (s, e) =>
         {
            // EndEdit pushes a cell edit still in progress into the bound object, so handlers
            // reading OutgoHeaderFields see the last change; without it the edit in the current
            // cell could be lost.
            HeaderFieldBindingSource.EndEdit();
            OnSaveEvent();
         };

         this.buttonBack.Click += (s, e) =>
         {
            HeaderFieldBindingSource.EndEdit();
            OnBackEvent();
         };
      }

      public void ClearView()
      {
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// The panel scrolls because its controls reach well below its 261-pixel height (the grid
      /// starts at y 374), while the two buttons sit outside it and stay visible.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         this.MaximumQuantityForOutgoTextBox = new System.Windows.Forms.TextBox();
         this.MaximumQuantityForOutgoLabel = new System.Windows.Forms.Label();
         this.OutgoItemsShowModeLabel = new System.Windows.Forms.Label();
         this.OutgoItemsShowModeComboBox = new System.Windows.Forms.ComboBox();
         this.ManualInputBarcodeCheckBox = new System.Windows.Forms.CheckBox();
         this.ManualInputExtCodeCheckBox = new System.Windows.Forms.CheckBox();
         this.panel1 = new System.Windows.Forms.Panel();
         this.OutgoItemNewLineQtyLabel = new System.Windows.Forms.Label();
         this.OutgoItemNewLineQtyComboBox = new System.Windows.Forms.ComboBox();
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
         this.MaximumQuantityForOutgoLabel.Size = new System.Drawing.Size(210, 35);
         this.MaximumQuantityForOutgoLabel.Text = "Макс. количество ввода товара в строку расхода:";
         // 
         // OutgoItemsShowModeLabel
         // 
         this.OutgoItemsShowModeLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
         this.OutgoItemsShowModeLabel.Location = new System.Drawing.Point(3, 132);
         this.OutgoItemsShowModeLabel.Name = "OutgoItemsShowModeLabel";
         this.OutgoItemsShowModeLabel.Size = new System.Drawing.Size(210, 35);
         this.OutgoItemsShowModeLabel.Text = "Вид представления списка товарной части:";
         // 
         // OutgoItemsShowModeComboBox
         // 
         this.OutgoItemsShowModeComboBox.Location = new System.Drawing.Point(13, 173);
         this.OutgoItemsShowModeComboBox.Name = "OutgoItemsShowModeComboBox";
         this.OutgoItemsShowModeComboBox.Size = new System.Drawing.Size(160, 22);
         this.OutgoItemsShowModeComboBox.TabIndex = 1;
         // 
         // ManualInputBarcodeCheckBox
         // 
         this.ManualInputBarcodeCheckBox.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
         this.ManualInputBarcodeCheckBox.Location = new System.Drawing.Point(3, 200);
         this.ManualInputBarcodeCheckBox.Name = "ManualInputBarcodeCheckBox";
         this.ManualInputBarcodeCheckBox.Size = new System.Drawing.Size(210, 20);
         this.ManualInputBarcodeCheckBox.TabIndex = 3;
         this.ManualInputBarcodeCheckBox.Text = "Разр. ручн. ввод ШК";
         // 
         // ManualInputExtCodeCheckBox
         // 
         this.ManualInputExtCodeCheckBox.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
         this.ManualInputExtCodeCheckBox.Location = new System.Drawing.Point(3, 225);
         this.ManualInputExtCodeCheckBox.Name = "ManualInputExtCodeCheckBox";
         this.ManualInputExtCodeCheckBox.Size = new System.Drawing.Size(210, 20);
         this.ManualInputExtCodeCheckBox.TabIndex = 4;
         this.ManualInputExtCodeCheckBox.Text = "Разр. ручн. ввод л. к.";
         // 
         // panel1
         // 
         this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.panel1.AutoScroll = true;
         this.panel1.BackColor = System.Drawing.Color.White;
         this.panel1.Controls.Add(this.OutgoItemNewLineQtyLabel);
         this.panel1.Controls.Add(this.OutgoItemNewLineQtyComboBox);
         this.panel1.Controls.Add(this.OutgoesShowModeComboBox);
         this.panel1.Controls.Add(this.OutgoesShowModeLabel);
         this.panel1.Controls.Add(this.ManualInputBarcodeCheckBox);
         this.panel1.Controls.Add(this.ManualInputExtCodeCheckBox);
         this.panel1.Controls.Add(this.OutgoItemsShowModeComboBox);
         this.panel1.Controls.Add(this.OutgoItemsShowModeLabel);
         this.panel1.Controls.Add(this.MaximumQuantityForOutgoTextBox);
         this.panel1.Controls.Add(this.MaximumQuantityForOutgoLabel);
         this.panel1.Controls.Add(this.HeaderFieldLabel);
         this.panel1.Controls.Add(this.HeaderFieldDataGrid);
         this.panel1.Location = new System.Drawing.Point(1, 0);
         this.panel1.Name = "panel1";
         this.panel1.Size = new System.Drawing.Size(238, 261);
         // 
         // OutgoItemNewLineQtyLabel
         // 
         this.OutgoItemNewLineQtyLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
         this.OutgoItemNewLineQtyLabel.Location = new System.Drawing.Point(3, 248);
         this.OutgoItemNewLineQtyLabel.Name = "OutgoItemNewLineQtyLabel";
         this.OutgoItemNewLineQtyLabel.Size = new System.Drawing.Size(203, 58);
         this.OutgoItemNewLineQtyLabel.Text = "Что подставлять в количество при добавлении не весового товара:";
         // 
         // OutgoItemNewLineQtyComboBox
         // 
         this.OutgoItemNewLineQtyComboBox.Location = new System.Drawing.Point(13, 309);
         this.OutgoItemNewLineQtyComboBox.Name = "OutgoItemNewLineQtyComboBox";
         this.OutgoItemNewLineQtyComboBox.Size = new System.Drawing.Size(100, 22);
         this.OutgoItemNewLineQtyComboBox.TabIndex = 26;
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
         this.OutgoesShowModeLabel.Size = new System.Drawing.Size(210, 35);
         this.OutgoesShowModeLabel.Text = "Вид представления списка заголовков документов";
         // 
         // HeaderFieldLabel
         // 
         this.HeaderFieldLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
         this.HeaderFieldLabel.Location = new System.Drawing.Point(3, 334);
         this.HeaderFieldLabel.Name = "HeaderFieldLabel";
         this.HeaderFieldLabel.Size = new System.Drawing.Size(210, 35);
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
         this.HeaderFieldDataGrid.Location = new System.Drawing.Point(3, 374);
         this.HeaderFieldDataGrid.Name = "HeaderFieldDataGrid";
         this.HeaderFieldDataGrid.RowHeadersVisible = false;
         this.HeaderFieldDataGrid.Size = new System.Drawing.Size(210, 202);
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
         // PageSettingsOutgo2
         // 
         this.BackColor = System.Drawing.SystemColors.Window;
         this.Controls.Add(this.panel1);
         this.Controls.Add(this.buttonBack);
         this.Controls.Add(this.buttonSave);
         this.Name = "PageSettingsOutgo2";
         this.Size = new System.Drawing.Size(240, 300);
         this.panel1.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.HeaderFieldBindingSource)).EndInit();
         this.ResumeLayout(false);

      }

      public event EventHandler BackEvent;

      public event EventHandler SaveEvent;

      private void OnBackEvent()
      {
         // The handler is copied to a local first so that an unsubscribe between the null check
         // and the call cannot leave a null delegate.
         EventHandler handler = BackEvent;
         if (handler != null)
         {
            handler(this, EventArgs.Empty);
         }
      }

      private void OnSaveEvent()
      {
         EventHandler handler = SaveEvent;
         if (handler != null)
         {
            handler(this, EventArgs.Empty);
         }
      }

      /// <summary>
      /// The explicit IView members forward to the control's own Show, Hide and Invoke, so the
      /// presenter can marshal calls onto the UI thread.
      /// </summary>
      void IView.Show()
      {
         Show();
      }

      void IView.Hide()
      {
         Hide();
      }

      object IView.Invoke(Delegate method)
      {
         return Invoke(method);
      }

      object IView.Invoke(Delegate method, object[] args)
      {
         return Invoke(method, args);
      }

      public void SetDefaultNewItemQty(IEnumerable<DropDownListElement> elements)
      {
         // Clearing DataSource first drops any earlier binding before the new list is attached;
         // entries show their Text and carry their Id as the value.
         OutgoItemNewLineQtyComboBox.DataSource = null;
         OutgoItemNewLineQtyComboBox.DataSource = elements;
         OutgoItemNewLineQtyComboBox.DisplayMember = "Text";
         OutgoItemNewLineQtyComboBox.ValueMember = "Id";
      }

      public void SetDefaultQtyModes(IEnumerable<DropDownListElement> elements)
      {
         // The sequence is copied into a new list, so later changes to the caller's collection do
         // not affect it; the elements themselves are shared.
         _defaultQtyMode = new List<DropDownListElement>(elements);
      }

      public void SetFocus()
      {
         // Focus goes to the save button.
         this.buttonSave.Focus();
      }

      public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
      {
         // Labels, inputs, check boxes and the grid take the regular size; the two buttons take
         // the small size.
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

      private void SetImages()
      {
         // Both buttons are switched to their large image set once, during construction.
         this.buttonSave.SetBigImages();
         this.buttonBack.SetBigImages();
      }

      public void SetOutgoesShowMode(IEnumerable<DropDownListElement> elements)
      {
         OutgoesShowModeComboBox.DataSource = null;
         // The list is rebound the same way as the other drop-downs, so a previous selection is
         // reset.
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

         // The grid is bound to the objects that Clone returns, held in a read-only wrapper; rows
         // cannot be added or removed through it, but the properties of each item can still be
         // edited.
         this.OutgoHeaderFields = new ReadOnlyCollection<OutgoHeaderField>(
            outgoHeaderFields.Select(ohf => (OutgoHeaderField)ohf.Clone()).ToList());
         // The grid is detached before the binding source changes and then reattached, so it
         // rebuilds its rows for the new list.
         HeaderFieldDataGrid.DataSource = null;
         HeaderFieldBindingSource.DataSource = OutgoHeaderFields;
         HeaderFieldDataGrid.DataSource = HeaderFieldBindingSource;
      }

      public void SetOutgoItemsShowMode(IEnumerable<DropDownListElement> elements)
      {
         // Reset and rebind as for the other drop-downs; the current selection is lost.
         OutgoItemsShowModeComboBox.DataSource = null;
         OutgoItemsShowModeComboBox.DataSource = elements;
         OutgoItemsShowModeComboBox.DisplayMember = "Text";
         OutgoItemsShowModeComboBox.ValueMember = "Id";
      }

      public void SetSize(int width, int height)
      {
         // Width and height are set directly; the controls' anchors govern how the children
         // follow.
         Width = width;
         Height = height;
      }
   }
}
