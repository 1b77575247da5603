/*
 * A WinForms user control showing one order item, laid out for a 240-pixel-wide screen. It has a
 * barcode search field, a quantity entry with a multiplier and a product field, item details bound
 * through a BindingSource, and Back, Replace and Subtract buttons. It raises events for button
 * presses, label clicks, quantity edits and entered barcodes. Whoever subscribes pushes values
 * back through the Set methods, and the nullable decimal properties parse the current control text
 * back out. SetItem and ClearView always unbind and clear the detail labels before any rebinding.
 * The quantity textbox is wrapped by a TextBoxBehaviour that reports text changes and barcodes
 * typed into it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using ObmeMex.Ambient;
using ObmeMex.Domain;
using ObmeMex.Domain.Data.Orders;
using ObmeMex.Dtos.Conversion;
using ObmeMex.Extensions;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Orders;

namespace ObmeMex.Views.Resolution240x320.Orders
{
	public class PagePersistentOrderItem : UserControl, IPagePersistentOrderItemView, IView
	{
		/// <summary>
		/// The order matters here. InitializeComponent must create QtyTextBox before the behaviour
		/// wraps it, and BindEvents subscribes to that behaviour, so it must run after. The control
		/// starts hidden.
		/// </summary>
		public PagePersistentOrderItem()
		{
			InitializeComponent();

			// Qty reads and SetQty writes through this behaviour rather than QtyTextBox.Text.
			_qtyTextBoxBehavior = ContainerKernel
				.GetContainer<IUiLogicContainer>()
				.ResolveTextBoxBehaviourFactory()
				.Create(QtyTextBox);

			// Seeds the start time used to measure how long a barcode took to enter.
			_barcodeStartEnter = TimeProvider.Current.Now;

			// While false, focus that reaches the quantity box from outside FocusOnQty triggers
			// the delayed select-all in its GotFocus handler.
			_focusQtyNormally = false;

			this.Visible = false;

			this.BindEvents();
			this.SetImages();

			Type itemType = typeof(OrderItem);
			Type textBoxType = typeof(TextBox);

			// The three OrderItem property names are passed as strings, so the compiler will not
			// catch a rename. GetProperty returns null for a name that does not exist.
			_displayNameHelper = new DisplayNameHelper
				(this
				, this.nameRb
				, this.name2Rb
				, this.name3Rb
				, itemType.GetProperty("AssortmentName")
				, itemType.GetProperty("AssortmentName2")
				, itemType.GetProperty("AssortmentName3")
				, this.AssortmentNameTextbox
				, textBoxType.GetProperty("Text"));
		}

		/// <summary>
		/// Places every control at fixed pixel positions. The design-time DataSource of
		/// ItemBindingSource is replaced at runtime by SetItem and ClearView.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.BarcodeTextBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.QtyTextBox = new System.Windows.Forms.TextBox();
			this.MultiplierTextbox = new System.Windows.Forms.TextBox();
			this.MultipliedQuantityTextbox = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.AssortmentNameTextbox = new System.Windows.Forms.TextBox();
			this.AssortmentExtCodeTitleLabel = new System.Windows.Forms.Label();
			this.AssortmentExtCodeLabel = new System.Windows.Forms.Label();
			this.TotalQuantityTitleLabel = new System.Windows.Forms.Label();
			this.TotalQuantityLabel = new System.Windows.Forms.Label();
			this.BarcodeLabel = new System.Windows.Forms.Label();
			this.BarcodeTitleLabel = new System.Windows.Forms.Label();
			this.PositionQuantityTitleLabel = new System.Windows.Forms.Label();
			this.PositionQuantityLabel = new System.Windows.Forms.Label();
			this.ItemBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.displayNamePanel = new System.Windows.Forms.Panel();
			this.name3Rb = new System.Windows.Forms.RadioButton();
			this.name2Rb = new System.Windows.Forms.RadioButton();
			this.nameRb = new System.Windows.Forms.RadioButton();
			this.QtyNeedTitleLabel = new System.Windows.Forms.Label();
			this.PriceLabel = new System.Windows.Forms.Label();
			this.PriceTitleLabel = new System.Windows.Forms.Label();
			this.MppLabel = new System.Windows.Forms.Label();
			this.MppTitleLabel = new System.Windows.Forms.Label();
			this.MeasureNameLabel = new System.Windows.Forms.Label();
			this.MeasureNameTitleLabel = new System.Windows.Forms.Label();
			this.SaleSpeedLabel = new System.Windows.Forms.Label();
			this.SaleSpeedTitleLabel = new System.Windows.Forms.Label();
			this.ReminderTitleLabel = new System.Windows.Forms.Label();
			this.ReminderLabel = new System.Windows.Forms.Label();
			this.ReplaceButton = new ObmeMex.Helpers.ButtonImg();
			this.BackButton = new ObmeMex.Helpers.ButtonImg();
			this.SubstructButton = new ObmeMex.Helpers.ButtonImg();
			this.RealQuantityLabel = new System.Windows.Forms.LinkLabel();
			this.QtyNeedLabel = new System.Windows.Forms.LinkLabel();
			((System.ComponentModel.ISupportInitialize)(this.ItemBindingSource)).BeginInit();
			this.displayNamePanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// BarcodeTextBox
			// 
			this.BarcodeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.BarcodeTextBox.Font = new System.Drawing.Font("Tahoma", 14F);
			this.BarcodeTextBox.Location = new System.Drawing.Point(88, 7);
			this.BarcodeTextBox.Name = "BarcodeTextBox";
			this.BarcodeTextBox.Size = new System.Drawing.Size(145, 29);
			this.BarcodeTextBox.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 11F);
			this.label1.Location = new System.Drawing.Point(4, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(78, 20);
			this.label1.Text = "ШК/ЛК:";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 12F);
			this.label2.Location = new System.Drawing.Point(0, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(18, 20);
			this.label2.Text = "К-во:";
			// 
			// QtyTextBox
			// 
			this.QtyTextBox.Font = new System.Drawing.Font("Tahoma", 12F);
			this.QtyTextBox.Location = new System.Drawing.Point(17, 38);
			this.QtyTextBox.Name = "QtyTextBox";
			this.QtyTextBox.Size = new System.Drawing.Size(46, 26);
			this.QtyTextBox.TabIndex = 3;
			// 
			// MultiplierTextbox
			// 
			this.MultiplierTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.MultiplierTextbox.Font = new System.Drawing.Font("Tahoma", 12F);
			this.MultiplierTextbox.Location = new System.Drawing.Point(125, 38);
			this.MultiplierTextbox.Name = "MultiplierTextbox";
			this.MultiplierTextbox.ReadOnly = true;
			this.MultiplierTextbox.Size = new System.Drawing.Size(46, 26);
			this.MultiplierTextbox.TabIndex = 4;
			// 
			// MultipliedQuantityTextbox
			// 
			this.MultipliedQuantityTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.MultipliedQuantityTextbox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.MultipliedQuantityTextbox.Location = new System.Drawing.Point(191, 38);
			this.MultipliedQuantityTextbox.Name = "MultipliedQuantityTextbox";
			this.MultipliedQuantityTextbox.ReadOnly = true;
			this.MultipliedQuantityTextbox.Size = new System.Drawing.Size(46, 26);
			this.MultipliedQuantityTextbox.TabIndex = 5;
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.label3.Location = new System.Drawing.Point(107, 44);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(22, 20);
			this.label3.Text = "*";
			// 
			// label4
			// 
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.label4.Location = new System.Drawing.Point(172, 40);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(22, 20);
			this.label4.Text = "=";
			// 
			// AssortmentNameTextbox
			// 
			this.AssortmentNameTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.AssortmentNameTextbox.Font = new System.Drawing.Font("Tahoma", 12F);
			this.AssortmentNameTextbox.Location = new System.Drawing.Point(7, 134);
			this.AssortmentNameTextbox.Multiline = true;
			this.AssortmentNameTextbox.Name = "AssortmentNameTextbox";
			this.AssortmentNameTextbox.ReadOnly = true;
			this.AssortmentNameTextbox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.AssortmentNameTextbox.Size = new System.Drawing.Size(184, 61);
			this.AssortmentNameTextbox.TabIndex = 9;
			this.AssortmentNameTextbox.TabStop = false;
			// 
			// AssortmentExtCodeTitleLabel
			// 
			this.AssortmentExtCodeTitleLabel.Font = new System.Drawing.Font("Tahoma", 11F);
			this.AssortmentExtCodeTitleLabel.Location = new System.Drawing.Point(3, 198);
			this.AssortmentExtCodeTitleLabel.Name = "AssortmentExtCodeTitleLabel";
			this.AssortmentExtCodeTitleLabel.Size = new System.Drawing.Size(40, 20);
			this.AssortmentExtCodeTitleLabel.Text = "Код:";
			// 
			// AssortmentExtCodeLabel
			// 
			this.AssortmentExtCodeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.AssortmentExtCodeLabel.Font = new System.Drawing.Font("Tahoma", 11F);
			this.AssortmentExtCodeLabel.ForeColor = System.Drawing.Color.Blue;
			this.AssortmentExtCodeLabel.Location = new System.Drawing.Point(40, 196);
			this.AssortmentExtCodeLabel.Name = "AssortmentExtCodeLabel";
			this.AssortmentExtCodeLabel.Size = new System.Drawing.Size(61, 20);
			this.AssortmentExtCodeLabel.Text = "...";
			// 
			// TotalQuantityTitleLabel
			// 
			this.TotalQuantityTitleLabel.Font = new System.Drawing.Font("Tahoma", 11F);
			this.TotalQuantityTitleLabel.Location = new System.Drawing.Point(3, 242);
			this.TotalQuantityTitleLabel.Name = "TotalQuantityTitleLabel";
			this.TotalQuantityTitleLabel.Size = new System.Drawing.Size(50, 20);
			this.TotalQuantityTitleLabel.Text = "Всего:";
			// 
			// TotalQuantityLabel
			// 
			this.TotalQuantityLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.TotalQuantityLabel.Font = new System.Drawing.Font("Tahoma", 11F);
			this.TotalQuantityLabel.ForeColor = System.Drawing.Color.Blue;
			this.TotalQuantityLabel.Location = new System.Drawing.Point(53, 240);
			this.TotalQuantityLabel.Name = "TotalQuantityLabel";
			this.TotalQuantityLabel.Size = new System.Drawing.Size(67, 20);
			this.TotalQuantityLabel.Text = "...";
			// 
			// BarcodeLabel
			// 
			this.BarcodeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.BarcodeLabel.Font = new System.Drawing.Font("Tahoma", 10F);
			this.BarcodeLabel.ForeColor = System.Drawing.Color.Blue;
			this.BarcodeLabel.Location = new System.Drawing.Point(133, 200);
			this.BarcodeLabel.Name = "BarcodeLabel";
			this.BarcodeLabel.Size = new System.Drawing.Size(102, 20);
			this.BarcodeLabel.Text = "0123456789123";
			// 
			// BarcodeTitleLabel
			// 
			this.BarcodeTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.BarcodeTitleLabel.Font = new System.Drawing.Font("Tahoma", 11F);
			this.BarcodeTitleLabel.Location = new System.Drawing.Point(103, 198);
			this.BarcodeTitleLabel.Name = "BarcodeTitleLabel";
			this.BarcodeTitleLabel.Size = new System.Drawing.Size(36, 20);
			this.BarcodeTitleLabel.Text = "ШК:";
			// 
			// PositionQuantityTitleLabel
			// 
			this.PositionQuantityTitleLabel.Font = new System.Drawing.Font("Tahoma", 11F);
			this.PositionQuantityTitleLabel.Location = new System.Drawing.Point(3, 220);
			this.PositionQuantityTitleLabel.Name = "PositionQuantityTitleLabel";
			this.PositionQuantityTitleLabel.Size = new System.Drawing.Size(42, 20);
			this.PositionQuantityTitleLabel.Text = "Поз.:";
			// 
			// PositionQuantityLabel
			// 
			this.PositionQuantityLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.PositionQuantityLabel.Font = new System.Drawing.Font("Tahoma", 11F);
			this.PositionQuantityLabel.ForeColor = System.Drawing.Color.Blue;
			this.PositionQuantityLabel.Location = new System.Drawing.Point(53, 220);
			this.PositionQuantityLabel.Name = "PositionQuantityLabel";
			this.PositionQuantityLabel.Size = new System.Drawing.Size(67, 20);
			this.PositionQuantityLabel.Text = "...";
			// 
			// ItemBindingSource
			// 
			this.ItemBindingSource.DataSource = typeof(ObmeMex.Domain.Data.Incomes.IncomeItem);
			// 
			// displayNamePanel
			// 
			this.displayNamePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.displayNamePanel.Controls.Add(this.name3Rb);
			this.displayNamePanel.Controls.Add(this.name2Rb);
			this.displayNamePanel.Controls.Add(this.nameRb);
			this.displayNamePanel.Location = new System.Drawing.Point(197, 130);
			this.displayNamePanel.Name = "displayNamePanel";
			this.displayNamePanel.Size = new System.Drawing.Size(40, 65);
			// 
			// name3Rb
			// 
			this.name3Rb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.name3Rb.Location = new System.Drawing.Point(0, 42);
			this.name3Rb.Name = "name3Rb";
			this.name3Rb.Size = new System.Drawing.Size(46, 20);
			this.name3Rb.TabIndex = 2;
			this.name3Rb.TabStop = false;
			this.name3Rb.Text = "Ц2";
			// 
			// name2Rb
			// 
			this.name2Rb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.name2Rb.Location = new System.Drawing.Point(0, 21);
			this.name2Rb.Name = "name2Rb";
			this.name2Rb.Size = new System.Drawing.Size(46, 20);
			this.name2Rb.TabIndex = 1;
			this.name2Rb.TabStop = false;
			this.name2Rb.Text = "Ц1";
			// 
			// nameRb
			// 
			this.nameRb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.nameRb.Checked = true;
			this.nameRb.Location = new System.Drawing.Point(0, 0);
			this.nameRb.Name = "nameRb";
			this.nameRb.Size = new System.Drawing.Size(46, 20);
			this.nameRb.TabIndex = 0;
			this.nameRb.TabStop = false;
			this.nameRb.Text = "Н";
			// 
			// QtyNeedTitleLabel
			// 
			this.QtyNeedTitleLabel.Font = new System.Drawing.Font("Tahoma", 11F);
			this.QtyNeedTitleLabel.Location = new System.Drawing.Point(3, 67);
			this.QtyNeedTitleLabel.Name = "QtyNeedTitleLabel";
			this.QtyNeedTitleLabel.Size = new System.Drawing.Size(98, 20);
			this.QtyNeedTitleLabel.Text = "К-во заяв.:";
			// 
			// PriceLabel
			// 
			this.PriceLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.PriceLabel.Font = new System.Drawing.Font("Tahoma", 11F);
			this.PriceLabel.ForeColor = System.Drawing.Color.Blue;
			this.PriceLabel.Location = new System.Drawing.Point(83, 89);
			this.PriceLabel.Name = "PriceLabel";
			this.PriceLabel.Size = new System.Drawing.Size(0, 20);
			this.PriceLabel.Text = "...";
			// 
			// PriceTitleLabel
			// 
			this.PriceTitleLabel.Font = new System.Drawing.Font("Tahoma", 11F);
			this.PriceTitleLabel.Location = new System.Drawing.Point(3, 89);
			this.PriceTitleLabel.Name = "PriceTitleLabel";
			this.PriceTitleLabel.Size = new System.Drawing.Size(84, 20);
			this.PriceTitleLabel.Text = "Цена пр.:";
			// 
			// MppLabel
			// 
			this.MppLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.MppLabel.Font = new System.Drawing.Font("Tahoma", 11F);
			this.MppLabel.ForeColor = System.Drawing.Color.Blue;
			this.MppLabel.Location = new System.Drawing.Point(189, 67);
			this.MppLabel.Name = "MppLabel";
			this.MppLabel.Size = new System.Drawing.Size(47, 20);
			this.MppLabel.Text = "...";
			// 
			// MppTitleLabel
			// 
			this.MppTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.MppTitleLabel.Font = new System.Drawing.Font("Tahoma", 11F);
			this.MppTitleLabel.Location = new System.Drawing.Point(151, 67);
			this.MppTitleLabel.Name = "MppTitleLabel";
			this.MppTitleLabel.Size = new System.Drawing.Size(50, 20);
			this.MppTitleLabel.Text = "МПП:";
			// 
			// MeasureNameLabel
			// 
			this.MeasureNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.MeasureNameLabel.Font = new System.Drawing.Font("Tahoma", 11F);
			this.MeasureNameLabel.ForeColor = System.Drawing.Color.Blue;
			this.MeasureNameLabel.Location = new System.Drawing.Point(69, 111);
			this.MeasureNameLabel.Name = "MeasureNameLabel";
			this.MeasureNameLabel.Size = new System.Drawing.Size(0, 20);
			this.MeasureNameLabel.Text = "...";
			// 
			// MeasureNameTitleLabel
			// 
			this.MeasureNameTitleLabel.Font = new System.Drawing.Font("Tahoma", 11F);
			this.MeasureNameTitleLabel.Location = new System.Drawing.Point(3, 111);
			this.MeasureNameTitleLabel.Name = "MeasureNameTitleLabel";
			this.MeasureNameTitleLabel.Size = new System.Drawing.Size(74, 20);
			this.MeasureNameTitleLabel.Text = "Ед. изм.:";
			// 
			// SaleSpeedLabel
			// 
			this.SaleSpeedLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.SaleSpeedLabel.Font = new System.Drawing.Font("Tahoma", 11F);
			this.SaleSpeedLabel.ForeColor = System.Drawing.Color.Blue;
			this.SaleSpeedLabel.Location = new System.Drawing.Point(164, 111);
			this.SaleSpeedLabel.Name = "SaleSpeedLabel";
			this.SaleSpeedLabel.Size = new System.Drawing.Size(73, 20);
			this.SaleSpeedLabel.Text = "...";
			// 
			// SaleSpeedTitleLabel
			// 
			this.SaleSpeedTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.SaleSpeedTitleLabel.Font = new System.Drawing.Font("Tahoma", 11F);
			this.SaleSpeedTitleLabel.Location = new System.Drawing.Point(89, 111);
			this.SaleSpeedTitleLabel.Name = "SaleSpeedTitleLabel";
			this.SaleSpeedTitleLabel.Size = new System.Drawing.Size(89, 20);
			this.SaleSpeedTitleLabel.Text = "Ср. скор.:";
			// 
			// ReminderTitleLabel
			// 
			this.ReminderTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ReminderTitleLabel.Font = new System.Drawing.Font("Tahoma", 11F);
			this.ReminderTitleLabel.Location = new System.Drawing.Point(99, 89);
			this.ReminderTitleLabel.Name = "ReminderTitleLabel";
			this.ReminderTitleLabel.Size = new System.Drawing.Size(89, 20);
			this.ReminderTitleLabel.Text = "Остаток:";
			// 
			// ReminderLabel
			// 
			this.ReminderLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ReminderLabel.Font = new System.Drawing.Font("Tahoma", 11F);
			this.ReminderLabel.ForeColor = System.Drawing.Color.Blue;
			this.ReminderLabel.Location = new System.Drawing.Point(164, 89);
			this.ReminderLabel.Name = "ReminderLabel";
			this.ReminderLabel.Size = new System.Drawing.Size(73, 20);
			this.ReminderLabel.Text = "...";
			// 
			// ReplaceButton
			// 
			this.ReplaceButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ReplaceButton.ButtonTextTop = "Заменить";
			this.ReplaceButton.Font = new System.Drawing.Font("Tahoma", 10F);
			this.ReplaceButton.Location = new System.Drawing.Point(127, 237);
			this.ReplaceButton.Name = "ReplaceButton";
			this.ReplaceButton.Size = new System.Drawing.Size(110, 27);
			this.ReplaceButton.TabIndex = 23;
			this.ReplaceButton.TextColorClicked = System.Drawing.Color.White;
			this.ReplaceButton.TextColorDefault = System.Drawing.Color.Black;
			this.ReplaceButton.TextColorFocused = System.Drawing.Color.Black;
			// 
			// BackButton
			// 
			this.BackButton.ButtonTextTop = "Назад";
			this.BackButton.Font = new System.Drawing.Font("Tahoma", 10F);
			this.BackButton.Location = new System.Drawing.Point(3, 270);
			this.BackButton.Name = "BackButton";
			this.BackButton.Size = new System.Drawing.Size(110, 27);
			this.BackButton.TabIndex = 2;
			this.BackButton.TextColorClicked = System.Drawing.Color.White;
			this.BackButton.TextColorDefault = System.Drawing.Color.Black;
			this.BackButton.TextColorFocused = System.Drawing.Color.Black;
			// 
			// SubstructButton
			// 
			this.SubstructButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.SubstructButton.ButtonTextTop = "Вычесть";
			this.SubstructButton.Font = new System.Drawing.Font("Tahoma", 10F);
			this.SubstructButton.Location = new System.Drawing.Point(127, 270);
			this.SubstructButton.Name = "SubstructButton";
			this.SubstructButton.Size = new System.Drawing.Size(110, 27);
			this.SubstructButton.TabIndex = 1;
			this.SubstructButton.TextColorClicked = System.Drawing.Color.White;
			this.SubstructButton.TextColorDefault = System.Drawing.Color.Black;
			this.SubstructButton.TextColorFocused = System.Drawing.Color.Black;
			// 
			// RealQuantityLabel
			// 
			this.RealQuantityLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.RealQuantityLabel.Font = new System.Drawing.Font("Tahoma", 14F);
			this.RealQuantityLabel.Location = new System.Drawing.Point(64, 37);
			this.RealQuantityLabel.Name = "RealQuantityLabel";
			this.RealQuantityLabel.Size = new System.Drawing.Size(47, 27);
			this.RealQuantityLabel.TabIndex = 34;
			this.RealQuantityLabel.Text = "...";
			this.RealQuantityLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// QtyNeedLabel
			// 
			this.QtyNeedLabel.Location = new System.Drawing.Point(83, 69);
			this.QtyNeedLabel.Name = "QtyNeedLabel";
			this.QtyNeedLabel.Size = new System.Drawing.Size(57, 20);
			this.QtyNeedLabel.TabIndex = 35;
			this.QtyNeedLabel.Text = "...";
			// 
			// PagePersistentOrderItem
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.QtyNeedLabel);
			this.Controls.Add(this.RealQuantityLabel);
			this.Controls.Add(this.ReminderLabel);
			this.Controls.Add(this.ReminderTitleLabel);
			this.Controls.Add(this.MeasureNameLabel);
			this.Controls.Add(this.MeasureNameTitleLabel);
			this.Controls.Add(this.MppLabel);
			this.Controls.Add(this.MppTitleLabel);
			this.Controls.Add(this.PriceLabel);
			this.Controls.Add(this.PriceTitleLabel);
			this.Controls.Add(this.QtyNeedTitleLabel);
			this.Controls.Add(this.displayNamePanel);
			this.Controls.Add(this.PositionQuantityLabel);
			this.Controls.Add(this.PositionQuantityTitleLabel);
			this.Controls.Add(this.BarcodeLabel);
			this.Controls.Add(this.BarcodeTitleLabel);
			this.Controls.Add(this.ReplaceButton);
			this.Controls.Add(this.TotalQuantityLabel);
			this.Controls.Add(this.TotalQuantityTitleLabel);
			this.Controls.Add(this.AssortmentExtCodeLabel);
			this.Controls.Add(this.AssortmentExtCodeTitleLabel);
			this.Controls.Add(this.AssortmentNameTextbox);
			this.Controls.Add(this.MultipliedQuantityTextbox);
			this.Controls.Add(this.MultiplierTextbox);
			this.Controls.Add(this.QtyTextBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.BackButton);
			this.Controls.Add(this.SubstructButton);
			this.Controls.Add(this.BarcodeTextBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.SaleSpeedLabel);
			this.Controls.Add(this.SaleSpeedTitleLabel);
			this.Name = "PagePersistentOrderItem";
			this.Size = new System.Drawing.Size(240, 300);
			((System.ComponentModel.ISupportInitialize)(this.ItemBindingSource)).EndInit();
			this.displayNamePanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// This is the barcode shown in the detail label, not the text in the search field.
		/// </summary>
		public string Barcode
		{
			get { return this.BarcodeLabel.Text; }
			set { this.BarcodeLabel.Text = value; }
		}

		/// <summary>
		/// Returns null whenever DataConversion.TryConvert cannot parse the text, for example after
		/// ClearControls empties it.
		/// </summary>
		public decimal? Multiplier
		{
			get
			{
				decimal multiplier;

				if( DataConversion.TryConvert(this.MultiplierTextbox.Text, out multiplier) )
				{
					return multiplier;
				}

				return null;
			}
		}

		/// <summary>
		/// Reads through the behaviour, the same path SetQty and ClearControls write to.
		/// </summary>
		public decimal? Qty
		{
			get
			{
				decimal qty;

				if( DataConversion.TryConvert(this._qtyTextBoxBehavior.Text, out qty) )
				{
					return qty;
				}

				return null;
			}
		}

		/// <summary>
		/// Parsed back from the link label's text, which SetRealQty fills.
		/// </summary>
		public decimal? RealQty
		{
			get
			{
				decimal realQty;

				if( DataConversion.TryConvert(this.RealQuantityLabel.Text, out realQty) )
				{
					return realQty;
				}

				return null;
			}
		}

		/// <summary>
		/// The control never multiplies anything itself; this only parses what SetSummQty last
		/// wrote.
		/// </summary>
		public decimal? SumQty
		{
			get
			{
				decimal sumQty;

				if( DataConversion.TryConvert(this.MultipliedQuantityTextbox.Text, out sumQty) )
				{
					return sumQty;
				}

				return null;
			}
		}

		/// <summary>
		/// Both handlers are detached before the behaviour is disposed. The field is then nulled so
		/// a second Dispose call skips this block; this runs whatever the value of disposing.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			if( this._qtyTextBoxBehavior != null )
			{
				this._qtyTextBoxBehavior.TextChanged -= this.QtyTextBoxBehaviorTextChanged;
				this._qtyTextBoxBehavior.Barcode -= this.SuspectedBarcode;
				this._qtyTextBoxBehavior.Dispose();
				this._qtyTextBoxBehavior = null;
			}

			base.Dispose(disposing);
		}

		
		private readonly DisplayNameHelper _displayNameHelper;
		/// <summary>
		/// Not readonly because Dispose sets it to null.
		/// </summary>
		private TextBoxBehaviour _qtyTextBoxBehavior;
		/// <summary>
		/// Also serves as the DataSource of ItemBindingSource; null while no item is shown.
		/// </summary>
		private OrderItem _currentOrderItem;
		/// <summary>
		/// Subtracted from the time Enter is pressed to give the entry duration carried by
		/// BarcodeEnteredEventArgs.
		/// </summary>
		private DateTime _barcodeStartEnter;
		/// <summary>
		/// Set to true only for the span of FocusOnQty.
		/// </summary>
		private bool _focusQtyNormally;

		/// <summary>
		/// Each On method copies the delegate to a local before the null check, so a handler
		/// removed between the check and the call cannot cause a null reference.
		/// </summary>
		private void OnBackEvent()
		{
			EventHandler<EventArgs> handler = this.BackEvent;

			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Throws on null arguments before reading the handler.
		/// </summary>
		private void OnBarcodeEntered(BarcodeEnteredEventArgs e)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}

			EventHandler<BarcodeEnteredEventArgs> handler = this.BarcodeEntered;

			if( handler != null )
			{
				handler(this, e);
			}
		}

		private void OnNeedQtyClicked()
		{
			var handler = this.NeedQtyClicked;

			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		private void OnQtyChanged()
		{
			var handler = this.QtyChanged;

			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		private void OnRealQtyClicked()
		{
			var handler = this.RealQtyClicked;

			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		private void OnReplaceEvent()
		{
			EventHandler<EventArgs> handler = this.Replace;

			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		private void OnSubstructEvent()
		{
			EventHandler<EventArgs> handler = this.Substruct;

			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		private void QtyTextBoxBehaviorTextChanged(object sender, EventArgs e)
		{
			this.OnQtyChanged();
		}

		private void SetImages()
		{
			this.ReplaceButton.SetBigImages();
			this.BackButton.SetBigImages();
			this.SubstructButton.SetBigImages();
		}

		/// <summary>
		/// A barcode detected in the quantity box has no measured start, so it is raised with a
		/// zero duration.
		/// </summary>
		private void SuspectedBarcode(object sender, BarcodeEventArgs e)
		{
			this.OnBarcodeEntered(new BarcodeEnteredEventArgs(TimeSpan.FromSeconds(0), e.Barcode));
		}

		/// <summary>
		/// Called once from the constructor. The lambdas here cannot be detached later, unlike the
		/// two behaviour handlers removed in Dispose.
		/// </summary>
		private void BindEvents()
		{
			this.BackButton.Click += (s, e) => this.OnBackEvent();
			this.BarcodeTextBox.KeyUp += 
				(s, e) =>
				{
					// KeyUp fires after the text changes, so the clock restarts when the first
					// character appears. For example, if the first key comes at t=0 and Enter at
					// t=0.4s, the event reports 0.4s.
					if (string.IsNullOrEmpty(this.BarcodeTextBox.Text) || this.BarcodeTextBox.Text.Length == 1)
					{
						this._barcodeStartEnter = TimeProvider.Current.Now;
					}

					if (e.KeyCode != Keys.Enter)
					{
						return;
					}

					// Pressing Enter on an empty search field moves focus to the quantity box
					// instead of raising an event.
					if (string.IsNullOrEmpty(this.BarcodeTextBox.Text))
					{
						this.FocusOnQty();

						return;
					}

					// The duration is captured, the clock is reset for the next scan, and only
					// then are subscribers notified.
					var barcodeEnteredEventArgs = new BarcodeEnteredEventArgs(TimeProvider.Current.Now - this._barcodeStartEnter, this.BarcodeTextBox.Text);
					this._barcodeStartEnter = TimeProvider.Current.Now;
					this.OnBarcodeEntered(barcodeEnteredEventArgs);
				};
			this.SubstructButton.Click += (s, e) => this.OnSubstructEvent();
			this.ReplaceButton.Click += (s, e) => this.OnReplaceEvent();
			this.QtyTextBox.KeyUp += 
				(s, e) =>
				{
					// Enter in the quantity box sends focus back to the search field for the next
					// scan.
					if (e.KeyCode != Keys.Enter)
					{
						return;
					}

					this.FocusOnSearchField();
				};
			this.QtyTextBox.GotFocus += 
				(s, e) =>
					{
						// Queues the select-all on the thread pool, waits 250 ms, then marshals it
						// back with InvokeIfRequired, so the selection is applied after this focus
						// event has finished.
						if (!this._focusQtyNormally)
						{
							ThreadPool.QueueUserWorkItem(state =>
								{
									Thread.Sleep(250);
									QtyTextBox.InvokeIfRequired(this.QtyTextBox.SelectAll);
								});
						}
					};
			// Focusing the search field also restarts the entry clock.
			this.BarcodeTextBox.GotFocus += (s, e) => this._barcodeStartEnter = TimeProvider.Current.Now;
			this._qtyTextBoxBehavior.TextChanged += this.QtyTextBoxBehaviorTextChanged;
			this._qtyTextBoxBehavior.Barcode += this.SuspectedBarcode;
			this.RealQuantityLabel.Click += (s, e) => this.OnRealQtyClicked();
			this.QtyNeedLabel.Click += (s,e) => this.OnNeedQtyClicked();
		}

		/// <summary>
		/// Must run before BindControls; WinForms throws ArgumentException if a second binding is
		/// added for the same Text property.
		/// </summary>
		private void UnBindControls()
		{
			this.SaleSpeedLabel.DataBindings.Clear();
			this.MeasureNameLabel.DataBindings.Clear();
			this.PriceLabel.DataBindings.Clear();
			this.MppLabel.DataBindings.Clear();
			this.QtyNeedLabel.DataBindings.Clear();
			this.AssortmentExtCodeLabel.DataBindings.Clear();
			this.ReminderLabel.DataBindings.Clear();
		}

		/// <summary>
		/// Requires ItemBindingSource to hold an item. BindHelper supplies the quantity, money and
		/// string formatting for each label.
		/// </summary>
		private void BindControls()
		{
			this.SaleSpeedLabel.DataBindings.Add(BindHelper.CreateQtyBinding("Text", ItemBindingSource, "SaleSpeed"));
			this.MeasureNameLabel.DataBindings.Add(BindHelper.CreateStringBinding("Text", ItemBindingSource, "MeasureName"));
			this.PriceLabel.DataBindings.Add(BindHelper.CreateMoneyBinding("Text", ItemBindingSource, "Price"));
			this.MppLabel.DataBindings.Add(BindHelper.CreateQtyBinding("Text", ItemBindingSource, "Mpp"));
			this.QtyNeedLabel.DataBindings.Add(BindHelper.CreateQtyBinding("Text", ItemBindingSource, "QtyNeed"));
			this.AssortmentExtCodeLabel.DataBindings.Add(BindHelper.CreateStringBinding("Text", ItemBindingSource, "AssortmentExtCode"));
			this.ReminderLabel.DataBindings.Add(BindHelper.CreateQtyBinding("Text", ItemBindingSource, "Reminder"));
		}

		/// <summary>
		/// Leaves RealQuantityLabel and the display-name radio buttons untouched.
		/// </summary>
		private void ClearControls()
		{
			this.BarcodeTextBox.Text = string.Empty;
			this._qtyTextBoxBehavior.Text = string.Empty;
			this.MultiplierTextbox.Text = string.Empty;
			this.MultipliedQuantityTextbox.Text = string.Empty;
			this.AssortmentNameTextbox.Text = string.Empty;
			this.AssortmentExtCodeLabel.Text = string.Empty;

			this.BarcodeLabel.Text = string.Empty;
			this.PositionQuantityLabel.Text = string.Empty;
			this.TotalQuantityLabel.Text = string.Empty;
			
			this.SaleSpeedLabel.Text = string.Empty;
			this.MeasureNameLabel.Text = string.Empty;
			this.PriceLabel.Text = string.Empty;
			this.MppLabel.Text = string.Empty;
			this.QtyNeedLabel.Text = string.Empty;
			this.ReminderLabel.Text = string.Empty;
		}

		public event EventHandler<EventArgs> BackEvent;

		public event EventHandler<BarcodeEnteredEventArgs> BarcodeEntered;

		public event EventHandler<EventArgs> NeedQtyClicked;

		public event EventHandler<EventArgs> QtyChanged;

		public event EventHandler<EventArgs> RealQtyClicked;

		public event EventHandler<EventArgs> Replace;

		public event EventHandler<EventArgs> Substruct;

		public void ClearSearchField()
		{
			this.BarcodeTextBox.Text = string.Empty;
		}

		/// <summary>
		/// Unbinds first so the emptied labels are not refilled from the old item. Unlike SetItem,
		/// it does not pass anything to the display-name helper.
		/// </summary>
		public void ClearView()
		{
			this.UnBindControls();
			this.ClearControls();
			this._currentOrderItem = null;

			this.ItemBindingSource.DataSource = null;
		}

		/// <summary>
		/// Raising the flag makes the GotFocus handler skip its delayed select-all, because the
		/// selection is done synchronously here. The finally block lowers the flag even if Focus
		/// throws.
		/// </summary>
		public void FocusOnQty()
		{
			try
			{
				this._focusQtyNormally = true;
				this.QtyTextBox.Focus();

				this.QtyTextBox.SelectAll();
			}
			finally
			{
				this._focusQtyNormally = false;
			}
		}

		public void FocusOnSearchField()
		{
			this.BarcodeTextBox.Focus();

			this.BarcodeTextBox.SelectAll();
		}

		public void FocusOnSubstruction()
		{
			this.SubstructButton.Focus();
		}

		/// <summary>
		/// The IView entry point for focus; it always lands on the search field.
		/// </summary>
		public void SetFocus()
		{
			this.FocusOnSearchField();
		}

		/// <summary>
		/// Regular size goes to titles, values and text boxes; small size goes to the barcode
		/// label, buttons and radio buttons.
		/// </summary>
		public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
		{
			this.label1.SetFont(regularFontSize);
			this.label2.SetFont(regularFontSize);
			this.label3.SetFont(regularFontSize);
			this.label4.SetFont(regularFontSize);
			this.PositionQuantityTitleLabel.SetFont(regularFontSize);
			this.BarcodeTitleLabel.SetFont(regularFontSize);
			this.AssortmentExtCodeTitleLabel.SetFont(regularFontSize);
			this.TotalQuantityTitleLabel.SetFont(regularFontSize);
			this.AssortmentExtCodeLabel.SetFont(regularFontSize);
			this.TotalQuantityLabel.SetFont(regularFontSize);
			this.PositionQuantityLabel.SetFont(regularFontSize);
			this.BarcodeTextBox.SetFont(regularFontSize);
			this.QtyTextBox.SetFont(regularFontSize);
			this.MultiplierTextbox.SetFont(regularFontSize);
			this.MultipliedQuantityTextbox.SetFont(regularFontSize);
			this.AssortmentNameTextbox.SetFont(regularFontSize);
			this.QtyNeedTitleLabel.SetFont(regularFontSize);
			this.QtyNeedLabel.SetFont(regularFontSize);
			this.MppTitleLabel.SetFont(regularFontSize);
			this.MppLabel.SetFont(regularFontSize);
			this.PriceTitleLabel.SetFont(regularFontSize);
			this.PriceLabel.SetFont(regularFontSize);
			this.PositionQuantityTitleLabel.SetFont(regularFontSize);
			this.SaleSpeedTitleLabel.SetFont(regularFontSize);
			this.SaleSpeedLabel.SetFont(regularFontSize);
			this.MeasureNameTitleLabel.SetFont(regularFontSize);
			this.MeasureNameLabel.SetFont(regularFontSize);
			this.ReminderTitleLabel.SetFont(regularFontSize);
			this.ReminderLabel.SetFont(regularFontSize);
			this.BarcodeLabel.SetFont(smallFontSize);

			this.ReplaceButton.SetFont(smallFontSize);
			this.BackButton.SetFont(smallFontSize);
			this.SubstructButton.SetFont(smallFontSize);
			this.nameRb.SetFont(smallFontSize);
			this.name2Rb.SetFont(smallFontSize);
			this.name3Rb.SetFont(smallFontSize);
		}

		/// <summary>
		/// Controls are bound only for a non-null item, so SetItem(null) leaves them empty. The
		/// display-name helper still receives the item, even when it is null.
		/// </summary>
		public void SetItem(OrderItem orderItem)
		{
			this.UnBindControls();
			this.ClearControls();
			this._currentOrderItem = orderItem;
			this.ItemBindingSource.DataSource = this._currentOrderItem;

			if( this._currentOrderItem != null )
			{
				this.BindControls();
			}

			this._displayNameHelper.SetItem(orderItem);
		}

		/// <summary>
		/// Formats with the invariant culture, so 1.5m becomes "1.5" and null becomes an empty
		/// string.
		/// </summary>
		public void SetMultiplier(decimal? multiplier)
		{
			this.MultiplierTextbox.Text = string.Format(CultureInfo.InvariantCulture, "{0}", multiplier);
		}

		public void SetPositionQty(decimal? qty)
		{
			this.PositionQuantityLabel.Text = string.Format(CultureInfo.InvariantCulture, "{0}", qty);
		}

		public void SetQty(decimal? qty)
		{
			this._qtyTextBoxBehavior.Text = string.Format(CultureInfo.InvariantCulture, "{0}", qty);
		}

		/// <summary>
		/// Restores the normal colours that SetQtyWarningOn inverts.
		/// </summary>
		public void SetQtyWarningOff()
		{
			this.QtyTextBox.BackColor = Color.White;
			this.QtyTextBox.ForeColor = Color.Black;
		}

		public void SetQtyWarningOn()
		{
			this.QtyTextBox.BackColor = Color.Black;
			this.QtyTextBox.ForeColor = Color.White;
		}

		public void SetRealQty(decimal? realQty)
		{
			this.RealQuantityLabel.Text = string.Format(CultureInfo.InvariantCulture, "{0}", realQty);
		}

		public void SetSize(int width, int height)
		{
			this.Width = width;
			this.Height = height;
		}

		public void SetSummQty(decimal? qty)
		{
			this.MultipliedQuantityTextbox.Text = string.Format(CultureInfo.InvariantCulture, "{0}", qty);
		}

		public void SetTotalQty(decimal? qty)
		{
			this.TotalQuantityLabel.Text = string.Format(CultureInfo.InvariantCulture, "{0}", qty);
		}
		
		/// <summary>
		/// Explicit IView members forward to the Control Hide and Show methods.
		/// </summary>
		void IView.Hide()
		{
			this.Hide();
		}

		void IView.Show()
		{
			this.Show();
		}

		/// <summary>
		/// Owns ItemBindingSource and is disposed in Dispose when disposing is true.
		/// </summary>
		private IContainer components;

		private ButtonImg BackButton;
		private ButtonImg SubstructButton;
		private TextBox BarcodeTextBox;
		private Label label1;
		private Label label2;
		private TextBox QtyTextBox;
		private TextBox MultiplierTextbox;
		private TextBox MultipliedQuantityTextbox;
		private Label label3;
		private Label label4;
		private TextBox AssortmentNameTextbox;
		private Label AssortmentExtCodeTitleLabel;
		private Label AssortmentExtCodeLabel;
		private Label TotalQuantityTitleLabel;
		private Label TotalQuantityLabel;
		private BindingSource ItemBindingSource;
		private ButtonImg ReplaceButton;
		private Label BarcodeLabel;
		private Label BarcodeTitleLabel;
		private Label PositionQuantityTitleLabel;
		private Label PositionQuantityLabel;
		private Panel displayNamePanel;
		private RadioButton name3Rb;
		private RadioButton name2Rb;
		private RadioButton nameRb;
		private Label QtyNeedTitleLabel;
		private Label PriceLabel;
		private Label PriceTitleLabel;
		private Label MppLabel;
		private Label MppTitleLabel;
		private Label MeasureNameLabel;
		private Label MeasureNameTitleLabel;
		private Label SaleSpeedLabel;
		private Label SaleSpeedTitleLabel;
		private Label ReminderTitleLabel;
		private Label ReminderLabel;
		/// <summary>
		/// LinkLabels so the real and requested quantities can be tapped, raising RealQtyClicked
		/// and NeedQtyClicked.
		/// </summary>
		private LinkLabel RealQuantityLabel;
		private LinkLabel QtyNeedLabel;
	}
}
