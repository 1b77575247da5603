/*
 * Settings page for inventory: a hidden-at-start WinForms control that exposes its combo boxes,
 * text box and check boxes as view properties. A caller first fills the three combo boxes through
 * the Set…Elements/Modes methods, and only then reads or writes selections through the properties.
 * Save and Back button clicks surface only as SaveEvent and BackEvent, so the page itself stores
 * nothing. IView members forward visibility and cross-thread invocation to the underlying control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Settings;

namespace ObmeMex.Views.Resolution480x640.Settings
{
	public class PageSettingsInventory : UserControl, IPageSettingsInventoryView, IView
	{
		private IContainer components;

		private Label labelPriceInventory;

		private ComboBox comboBoxPriceInventory;

		private TextBox textBoxMaximimumQuantityForInventory;

		private Label label2;

		private ButtonImg buttonBack;

		private ButtonImg buttonSave;

		private ComboBox InventoryItemsShowModeComboBox;

		private Label InventoryItemsShowModeLabel;

		private ComboBox DefaultQtyModeComboBox;

		private Label label1;

		private Panel panel1;

		private CheckBox checkBoxManualInputBarcode;

		private CheckBox checkBoxManualInputExtCode;

		public bool AllowManualInputBarcode
		{
			get
			{
				return checkBoxManualInputBarcode.Checked;
			}
			set
			{
				checkBoxManualInputBarcode.Checked = value;
			}
		}

		public bool AllowManualInputExtCode
		{
			get
			{
				return checkBoxManualInputExtCode.Checked;
			}
			set
			{
				checkBoxManualInputExtCode.Checked = value;
			}
		}

		public DropDownListElement DefaultQtyMode
		{
			get
			{
				return DefaultQtyModeComboBox.SelectedItem as DropDownListElement;
			}
			// Selection is matched with Items.IndexOf, which compares by Equals, so the value must
			// be an item from the bound list or compare equal to one. Null, or a value not found
			// (IndexOf gives -1), clears the selection.
			set
			{
				if (value == null)
				{
					DefaultQtyModeComboBox.SelectedIndex = (-1);
				}
				else
				{
					DefaultQtyModeComboBox.SelectedIndex = DefaultQtyModeComboBox.Items.IndexOf(value);
				}
			}
		}

		public DropDownListElement InventoryItemsShowMode
		{
			get
			{
				return InventoryItemsShowModeComboBox.SelectedItem as DropDownListElement;
			}
			set
			{
				if (value == null)
				{
					InventoryItemsShowModeComboBox.SelectedIndex = (-1);
				}
				else
				{
					InventoryItemsShowModeComboBox.SelectedIndex = InventoryItemsShowModeComboBox.Items.IndexOf(value);
				}
			}
		}

		public string MaximumQuantityForInventory
		{
			get
			{
				return textBoxMaximimumQuantityForInventory.Text;
			}
			set
			{
				textBoxMaximimumQuantityForInventory.Text = value;
			}
		}

		public int PriceDisplayModeInventorySelected
		{
			// Returns -1 when nothing is selected. Otherwise the cast assumes the bound element's
			// Id is an int; any other type throws InvalidCastException.
			get
			{
				if (comboBoxPriceInventory.SelectedIndex < 0)
				{
					return -1;
				}
				return (int)comboBoxPriceInventory.SelectedValue;
			}
			// Setting SelectedValue looks up the item whose Id equals the value, so the elements
			// must already be bound with ValueMember set.
			set
			{
				comboBoxPriceInventory.SelectedValue = value;
			}
		}

		public event EventHandler BackEvent;

		public event EventHandler SaveEvent;

		public PageSettingsInventory()
		{
			InitializeComponent();
			// The page is created invisible and appears only when IView.Show is called.
			base.Visible = false;
			// Runs after InitializeComponent because it needs the button instances to exist.
			BindEvents();
			SetImages();
		}

		private void BindEvents()
		{
			buttonSave.Click += delegate(object s, EventArgs e)
			{
				OnSaveEvent();
			};
			buttonBack.Click += delegate(object s, EventArgs e)
			{
				OnBackEvent();
			};
		}

		public void ClearView()
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// panel1 is 264 high with AutoScroll, but the check boxes sit at y 255 and 281, so the
		/// panel scrolls to reach them. The buttons at y 270 are outside the panel and stay in
		/// place.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelPriceInventory = new System.Windows.Forms.Label();
			this.comboBoxPriceInventory = new System.Windows.Forms.ComboBox();
			this.textBoxMaximimumQuantityForInventory = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.buttonBack = new ObmeMex.Helpers.ButtonImg();
			this.buttonSave = new ObmeMex.Helpers.ButtonImg();
			this.InventoryItemsShowModeComboBox = new System.Windows.Forms.ComboBox();
			this.InventoryItemsShowModeLabel = new System.Windows.Forms.Label();
			this.DefaultQtyModeComboBox = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.checkBoxManualInputBarcode = new System.Windows.Forms.CheckBox();
			this.checkBoxManualInputExtCode = new System.Windows.Forms.CheckBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			this.labelPriceInventory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.labelPriceInventory.Font = new System.Drawing.Font("Tahoma", 11f);
			this.labelPriceInventory.Location = new System.Drawing.Point(3, 0);
			this.labelPriceInventory.Name = "labelPriceInventory";
			this.labelPriceInventory.Size = new System.Drawing.Size(208, 20);
			this.labelPriceInventory.Text = "Цена при инвентаризации:";
			this.comboBoxPriceInventory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxPriceInventory.Font = new System.Drawing.Font("Tahoma", 11f);
			this.comboBoxPriceInventory.Location = new System.Drawing.Point(3, 23);
			this.comboBoxPriceInventory.Name = "comboBoxPriceInventory";
			this.comboBoxPriceInventory.Size = new System.Drawing.Size(208, 25);
			this.comboBoxPriceInventory.TabIndex = 3;
			this.textBoxMaximimumQuantityForInventory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxMaximimumQuantityForInventory.Font = new System.Drawing.Font("Tahoma", 11f);
			this.textBoxMaximimumQuantityForInventory.Location = new System.Drawing.Point(127, 93);
			this.textBoxMaximimumQuantityForInventory.Name = "textBoxMaximimumQuantityForInventory";
			this.textBoxMaximimumQuantityForInventory.Size = new System.Drawing.Size(84, 24);
			this.textBoxMaximimumQuantityForInventory.TabIndex = 6;
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.label2.Font = new System.Drawing.Font("Tahoma", 11f);
			this.label2.Location = new System.Drawing.Point(3, 55);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(208, 35);
			this.label2.Text = "Макс. количество ввода товара в строку инв. описи:";
			this.buttonBack.ButtonTextTop = "Назад";
			this.buttonBack.Font = new System.Drawing.Font("Tahoma", 10f);
			this.buttonBack.Location = new System.Drawing.Point(3, 270);
			this.buttonBack.Name = "buttonBack";
			this.buttonBack.Size = new System.Drawing.Size(110, 27);
			this.buttonBack.TabIndex = 13;
			this.buttonBack.TextColorClicked = System.Drawing.Color.White;
			this.buttonBack.TextColorDefault = System.Drawing.Color.Black;
			this.buttonBack.TextColorFocused = System.Drawing.Color.Black;
			this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonSave.ButtonTextTop = "Сохранить";
			this.buttonSave.Font = new System.Drawing.Font("Tahoma", 10f);
			this.buttonSave.Location = new System.Drawing.Point(127, 270);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(110, 27);
			this.buttonSave.TabIndex = 12;
			this.buttonSave.TextColorClicked = System.Drawing.Color.White;
			this.buttonSave.TextColorDefault = System.Drawing.Color.Black;
			this.buttonSave.TextColorFocused = System.Drawing.Color.Black;
			this.InventoryItemsShowModeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.InventoryItemsShowModeComboBox.Location = new System.Drawing.Point(3, 161);
			this.InventoryItemsShowModeComboBox.Name = "InventoryItemsShowModeComboBox";
			this.InventoryItemsShowModeComboBox.Size = new System.Drawing.Size(208, 22);
			this.InventoryItemsShowModeComboBox.TabIndex = 26;
			this.InventoryItemsShowModeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.InventoryItemsShowModeLabel.Font = new System.Drawing.Font("Tahoma", 11f);
			this.InventoryItemsShowModeLabel.Location = new System.Drawing.Point(3, 120);
			this.InventoryItemsShowModeLabel.Name = "InventoryItemsShowModeLabel";
			this.InventoryItemsShowModeLabel.Size = new System.Drawing.Size(208, 38);
			this.InventoryItemsShowModeLabel.Text = "Вид представления списка товарной части:";
			this.DefaultQtyModeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.DefaultQtyModeComboBox.Location = new System.Drawing.Point(3, 227);
			this.DefaultQtyModeComboBox.Name = "DefaultQtyModeComboBox";
			this.DefaultQtyModeComboBox.Size = new System.Drawing.Size(208, 22);
			this.DefaultQtyModeComboBox.TabIndex = 31;
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.label1.Font = new System.Drawing.Font("Tahoma", 11f);
			this.label1.Location = new System.Drawing.Point(3, 186);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(208, 38);
			this.label1.Text = "Режим ввода количества по-умолчанию:";
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.AutoScroll = true;
			this.panel1.Controls.Add(this.checkBoxManualInputBarcode);
			this.panel1.Controls.Add(this.DefaultQtyModeComboBox);
			this.panel1.Controls.Add(this.checkBoxManualInputExtCode);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.labelPriceInventory);
			this.panel1.Controls.Add(this.InventoryItemsShowModeComboBox);
			this.panel1.Controls.Add(this.comboBoxPriceInventory);
			this.panel1.Controls.Add(this.InventoryItemsShowModeLabel);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.textBoxMaximimumQuantityForInventory);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(240, 264);
			this.checkBoxManualInputBarcode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.checkBoxManualInputBarcode.Font = new System.Drawing.Font("Tahoma", 11f);
			this.checkBoxManualInputBarcode.Location = new System.Drawing.Point(3, 255);
			this.checkBoxManualInputBarcode.Name = "checkBoxManualInputBarcode";
			this.checkBoxManualInputBarcode.Size = new System.Drawing.Size(208, 20);
			this.checkBoxManualInputBarcode.TabIndex = 13;
			this.checkBoxManualInputBarcode.Text = "Разр. ручной ввод ШК";
			this.checkBoxManualInputExtCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.checkBoxManualInputExtCode.Font = new System.Drawing.Font("Tahoma", 11f);
			this.checkBoxManualInputExtCode.Location = new System.Drawing.Point(3, 281);
			this.checkBoxManualInputExtCode.Name = "checkBoxManualInputExtCode";
			this.checkBoxManualInputExtCode.Size = new System.Drawing.Size(208, 20);
			this.checkBoxManualInputExtCode.TabIndex = 14;
			this.checkBoxManualInputExtCode.Text = "Разр. ручной ввод л. к.";
			this.BackColor = System.Drawing.SystemColors.Window;
			base.Controls.Add(this.panel1);
			base.Controls.Add(this.buttonBack);
			base.Controls.Add(this.buttonSave);
			base.Name = "PageSettingsInventory";
			base.Size = new System.Drawing.Size(240, 300);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void OnBackEvent()
		{
			// Copying to a local means a handler that unsubscribes between the null check and the
			// call cannot cause a null dereference.
			EventHandler backEvent = this.BackEvent;
			if (backEvent != null)
			{
				backEvent(this, EventArgs.Empty);
			}
		}

		private void OnSaveEvent()
		{
			EventHandler saveEvent = this.SaveEvent;
			if (saveEvent != null)
			{
				saveEvent(this, EventArgs.Empty);
			}
		}

		void IView.Show()
		{
			base.Show();
		}

		void IView.Hide()
		{
			base.Hide();
		}

		public void SetDefaultQtyModes(IEnumerable<DropDownListElement> elements)
		{
			// Clearing first forces the list to rebuild even when the same collection is passed
			// again. WinForms accepts only an IList or IListSource here, so a plain lazy
			// IEnumerable throws ArgumentException.
			DefaultQtyModeComboBox.DataSource = null;
			DefaultQtyModeComboBox.DataSource = elements;
			// Each element shows its Text and carries its Id as SelectedValue.
			DefaultQtyModeComboBox.DisplayMember = "Text";
			DefaultQtyModeComboBox.ValueMember = "Id";
		}

		public void SetFocus()
		{
			buttonSave.Focus();
		}

		public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
		{
			label1.SetFont(regularFontSize);
			label2.SetFont(regularFontSize);
			labelPriceInventory.SetFont(regularFontSize);
			comboBoxPriceInventory.SetFont(regularFontSize);
			textBoxMaximimumQuantityForInventory.SetFont(regularFontSize);
			InventoryItemsShowModeLabel.SetFont(regularFontSize);
			InventoryItemsShowModeComboBox.SetFont(regularFontSize);
			DefaultQtyModeComboBox.SetFont(regularFontSize);
			checkBoxManualInputBarcode.SetFont(regularFontSize);
			checkBoxManualInputExtCode.SetFont(regularFontSize);
			buttonBack.SetFont(smallFontSize);
			buttonSave.SetFont(smallFontSize);
		}

		private void SetImages()
		{
			buttonSave.SetBigImages();
			buttonBack.SetBigImages();
		}

		public void SetInventoryItemsShowMode(IEnumerable<DropDownListElement> elements)
		{
			InventoryItemsShowModeComboBox.DataSource = null;
			InventoryItemsShowModeComboBox.DataSource = elements;
			InventoryItemsShowModeComboBox.DisplayMember = "Text";
			InventoryItemsShowModeComboBox.ValueMember = "Id";
		}

		public void SetPriceDisplayModeInventoryElements(IEnumerable<DropDownListElement> elements)
		{
			comboBoxPriceInventory.DataSource = null;
			comboBoxPriceInventory.DataSource = elements;
			comboBoxPriceInventory.DisplayMember = "Text";
			comboBoxPriceInventory.ValueMember = "Id";
		}

		public void SetSize(int width, int height)
		{
			base.Width = width;
			base.Height = height;
		}

		object IView.Invoke(Delegate method)
		{
			// Runs the delegate on the control's UI thread, so callers on other threads can update
			// the page.
			return base.Invoke(method);
		}

		object IView.Invoke(Delegate method, object[] args)
		{
			return base.Invoke(method, args);
		}
	}
}
