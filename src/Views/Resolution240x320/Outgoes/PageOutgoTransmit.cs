/*
 * A Windows Forms page that lists outgo records with checkboxes so the user can choose which ones
 * to pass on, and reports Back, Next and sort-menu choices through events. A caller first calls
 * SetOutgoesShowMode to set the list layout and columns, then SetHeaders to fill the rows. Each
 * row's Tag holds its Outgo, and GetSelectedHeaders reads the checked rows back from it. The
 * header service passed to SetHeaders is kept so the label under the list can describe whichever
 * row has focus. SetSortView ticks the menu item that matches the current sort.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Outgoes;
using ObmeMex.Domain.Settings;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Views.Outgoes;
using ObmeMex.Properties;
using ObmeMex.Ui.Logic.Abstract;
using SortOrder = ObmeMex.Domain.Data.SortOrder;

namespace ObmeMex.Views.Resolution240x320.Outgoes
{
	public sealed class PageOutgoTransmit : UserControl, IPageOutgoTransmitView
	{
		#region Поля

		/// <summary>
		/// Starts as Group. SetHeaders reads it to choose the row layout, so rows only match the
		/// columns if SetOutgoesShowMode is called before SetHeaders.
		/// </summary>
		private OutgoesShowMode _outgoesShowMode;
		/// <summary>
		/// Stays null until the first SetHeaders call; while it is null, the focused-row label
		/// shows the item's Text.
		/// </summary>
		private IOutgoHeaderService _outgoHeaderService;

		#endregion
		#region Designer

		//Required by the Windows Form Designer
		private IContainer components;
		private ListView HeadersListView;
		private ButtonImg buttonBack;
		private ButtonImg buttonNext;
		private Label HeaderLabel;
		private ContextMenu SortContextMenu;
		private MenuItem WithoutSortMenuItem;
		private MenuItem InvNumAscMenuItem;
		private MenuItem DateAscMenuItem;
		private MenuItem ContrNameAscMenuItem;
		private Label SelectedItemLabel;
		private MenuItem DivisionInNameMenuItem;
		private MenuItem ContractorBuyerNameMenuItem;

		#endregion

		#region Конструктор, деструктор

		public PageOutgoTransmit()
		{
			InitializeComponent();

			_outgoesShowMode = OutgoesShowMode.Group;
			_outgoHeaderService = null;
			
			// The page starts hidden and appears only when shown through IView.Show.
			Visible = false;
			BindEvents();
			SetImages();
		}

		#endregion
		#region Методы

		private void BindEvents()
		{
			buttonBack.Click += (s, e) => OnBackEvent();
			buttonNext.Click += (s, e) => OnNextEvent();
			// Every sort item sends SortOrder.None and differs only in the parameter, so the
			// SortEvent handler decides the direction.
			WithoutSortMenuItem.Click += (s, e) => OnSortEvent(new OutgoSortEventArgs(OutgoSortOrderObject.Outgoes, OutgoSortOrderParam.WithoutSort, SortOrder.None));
			InvNumAscMenuItem.Click += (s, e) => OnSortEvent(new OutgoSortEventArgs(OutgoSortOrderObject.Outgoes, OutgoSortOrderParam.InvNum, SortOrder.None));
			DateAscMenuItem.Click += (s, e) => OnSortEvent(new OutgoSortEventArgs(OutgoSortOrderObject.Outgoes, OutgoSortOrderParam.Date, SortOrder.None));
			ContrNameAscMenuItem.Click += (s, e) => OnSortEvent(new OutgoSortEventArgs(OutgoSortOrderObject.Outgoes, OutgoSortOrderParam.ContrName, SortOrder.None));
			DivisionInNameMenuItem.Click += (s, e) => OnSortEvent(new OutgoSortEventArgs(OutgoSortOrderObject.Outgoes, OutgoSortOrderParam.DivInName, SortOrder.None));
			ContractorBuyerNameMenuItem.Click += (s, e) => OnSortEvent(new OutgoSortEventArgs(OutgoSortOrderObject.Outgoes, OutgoSortOrderParam.ContrBuyerName, SortOrder.None));
			// The label follows the focused row, not the checked ones, so ticking boxes alone does
			// not change it.
			HeadersListView.SelectedIndexChanged += (s, e) => SetSelectedItemLabel();
		}

		public void ClearView()
		{
			HeadersListView.Items.Clear();
			SelectedItemLabel.Text = string.Empty;
		}

		/// <summary>
		/// Disposes the designer container before the base control's own cleanup.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		public IEnumerable<Outgo> GetSelectedHeaders()
		{
			// ToList takes a snapshot, so a later ClearView or SetHeaders does not change a list
			// already returned. The result is empty when no row is checked.
			return HeadersListView
				.Items
				.Cast<ListViewItem>()
				.Where(listViewItem => listViewItem.Checked == true)
				.Select(listViewItem => (Outgo)listViewItem.Tag)
				.ToList();
		}

		private string GetSelectedItemLabelText()
		{
			var selectedItem = HeadersListView.FocusedItem;

			if (selectedItem == null)
				return string.Empty;

			if (_outgoHeaderService == null)
				return selectedItem.Text;

			var outgo = selectedItem.Tag as Outgo;

			// In Details mode an item's Text holds only field 0, so the service rebuilds the full
			// header for the label.
			return outgo == null ? selectedItem.Text : _outgoHeaderService.GetHeaderAsSingleString(outgo);
		}

		private void InitializeComponent()
		{
			this.HeadersListView = new System.Windows.Forms.ListView();
			this.SortContextMenu = new System.Windows.Forms.ContextMenu();
			this.WithoutSortMenuItem = new System.Windows.Forms.MenuItem();
			this.InvNumAscMenuItem = new System.Windows.Forms.MenuItem();
			this.DateAscMenuItem = new System.Windows.Forms.MenuItem();
			this.ContrNameAscMenuItem = new System.Windows.Forms.MenuItem();
			this.DivisionInNameMenuItem = new System.Windows.Forms.MenuItem();
			this.ContractorBuyerNameMenuItem = new System.Windows.Forms.MenuItem();
			this.HeaderLabel = new System.Windows.Forms.Label();
			this.buttonBack = new ObmeMex.Helpers.ButtonImg();
			this.buttonNext = new ObmeMex.Helpers.ButtonImg();
			this.SelectedItemLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			//
			// HeadersListView
			//
			this.HeadersListView.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.HeadersListView.CheckBoxes = true;
			this.HeadersListView.ContextMenu = this.SortContextMenu;
			this.HeadersListView.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.HeadersListView.FullRowSelect = true;
			this.HeadersListView.Location = new System.Drawing.Point(3, 45);
			this.HeadersListView.Name = "HeadersListView";
			this.HeadersListView.Size = new System.Drawing.Size(234, 178);
			this.HeadersListView.TabIndex = 0;
			this.HeadersListView.View = System.Windows.Forms.View.List;
			//
			// SortContextMenu
			//
			this.SortContextMenu.MenuItems.Add(this.WithoutSortMenuItem);
			this.SortContextMenu.MenuItems.Add(this.InvNumAscMenuItem);
			this.SortContextMenu.MenuItems.Add(this.DateAscMenuItem);
			this.SortContextMenu.MenuItems.Add(this.ContrNameAscMenuItem);
			this.SortContextMenu.MenuItems.Add(this.DivisionInNameMenuItem);
			this.SortContextMenu.MenuItems.Add(this.ContractorBuyerNameMenuItem);
			//
			// WithoutSortMenuItem
			//
			this.WithoutSortMenuItem.Text = "Без сортировки";
			//
			// InvNumAscMenuItem
			//
			this.InvNumAscMenuItem.Text = "По номеру накладной";
			//
			// DateAscMenuItem
			//
			this.DateAscMenuItem.Text = "По дате накладной";
			//
			// ContrNameAscMenuItem
			//
			this.ContrNameAscMenuItem.Text = "По наим. поставщика";
			//
			// DivisionInNameMenuItem
			//
			this.DivisionInNameMenuItem.Text = "По подразд.-получателю";
			//
			// ContractorBuyerNameMenuItem
			//
			this.ContractorBuyerNameMenuItem.Text = "По юр. лицу получателя";
			//
			// HeaderLabel
			//
			this.HeaderLabel.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.HeaderLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.HeaderLabel.Location = new System.Drawing.Point(3, 3);
			this.HeaderLabel.Name = "HeaderLabel";
			this.HeaderLabel.Size = new System.Drawing.Size(234, 45);
			this.HeaderLabel.Text = "Выберите расходные накладные для передачи:";
			//
			// buttonBack
			//
			this.buttonBack.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.buttonBack.ButtonTextTop = "Назад";
			this.buttonBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.buttonBack.Location = new System.Drawing.Point(3, 270);
			this.buttonBack.Name = "buttonBack";
			this.buttonBack.Size = new System.Drawing.Size(110, 27);
			this.buttonBack.TabIndex = 1;
			this.buttonBack.TextColorClicked = System.Drawing.Color.White;
			this.buttonBack.TextColorDefault = System.Drawing.Color.Black;
			this.buttonBack.TextColorFocused = System.Drawing.Color.Black;
			//
			// buttonNext
			//
			this.buttonNext.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.buttonNext.ButtonTextTop = "Передать";
			this.buttonNext.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.buttonNext.Location = new System.Drawing.Point(127, 270);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(110, 27);
			this.buttonNext.TabIndex = 2;
			this.buttonNext.TextColorClicked = System.Drawing.Color.White;
			this.buttonNext.TextColorDefault = System.Drawing.Color.Black;
			this.buttonNext.TextColorFocused = System.Drawing.Color.Black;
			//
			// SelectedItemLabel
			//
			this.SelectedItemLabel.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.SelectedItemLabel.Location = new System.Drawing.Point(0, 226);
			this.SelectedItemLabel.Name = "SelectedItemLabel";
			this.SelectedItemLabel.Size = new System.Drawing.Size(240, 45);
			this.SelectedItemLabel.Text = "...";
			//
			// PageOutgoTransmit
			//
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.HeadersListView);
			this.Controls.Add(this.HeaderLabel);
			this.Controls.Add(this.buttonBack);
			this.Controls.Add(this.buttonNext);
			this.Controls.Add(this.SelectedItemLabel);
			this.Name = "PageOutgoTransmit";
			this.Size = new System.Drawing.Size(240, 300);
			this.ResumeLayout(false);

		}

		public event EventHandler BackEvent;

		private void OnBackEvent()
		{
			// Copying the delegate to a local keeps a handler that unsubscribes between the check
			// and the call from causing a null call; the same applies below.
			var handler = BackEvent;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public event EventHandler NextEvent;

		private void OnNextEvent()
		{
			var handler = NextEvent;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public event EventHandler<OutgoSortEventArgs> SortEvent;

		private void OnSortEvent(OutgoSortEventArgs e)
		{
			var handler = SortEvent;
			if (handler != null)
				handler(this, e);
		}

		/// <summary>
		/// These explicit IView members just forward to the control's own Show, Hide and Invoke.
		/// </summary>
		void IView.Hide()
		{
			Hide();
		}

		object IView.Invoke(Delegate @delegate)
		{
			return Invoke(@delegate);
		}

		object IView.Invoke(Delegate @delegate, object[] objArray)
		{
			return Invoke(@delegate, objArray);
		}

		void IView.Show()
		{
			Show();
		}

		public void SetFocus()
		{
			buttonNext.Focus();
		}

		public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
		{
			HeaderLabel.SetFont(regularFontSize);
			HeadersListView.SetFont(regularFontSize);
			SelectedItemLabel.SetFont(smallFontSize);
			buttonBack.SetFont(smallFontSize);
			buttonNext.SetFont(smallFontSize);
		}

		/// <summary>
		/// Both arguments are checked before anything changes. Then every existing row is replaced,
		/// and each new row starts unchecked.
		/// </summary>
		public void SetHeaders([NotNull] IEnumerable<Outgo> outgoes, [NotNull] IOutgoHeaderService outgoHeaderService)
		{
			if (outgoes == null)
				throw new ArgumentNullException("outgoes");
			if (outgoHeaderService == null)
				throw new ArgumentNullException("outgoHeaderService");

			_outgoHeaderService = outgoHeaderService;

			HeadersListView.Items.Clear();
			
			foreach (var outgo in outgoes)
			{
				ListViewItem listViewItem;

				if (_outgoesShowMode != OutgoesShowMode.Group)
				{
					listViewItem = new ListViewItem
					{
						Checked = false,
						Text = outgoHeaderService.GetHeaderField(outgo, 0),
						Tag = outgo
					};

					// Field 0 is already the item Text, so subitems start at 1. With 3 fields, a
					// row gets its Text plus 2 subitems, one for each remaining column.
					for (var headerFieldIndex = 1; headerFieldIndex < outgoHeaderService.GetHeaderFieldCount(); headerFieldIndex++)
						listViewItem.SubItems.Add(outgoHeaderService.GetHeaderField(outgo, headerFieldIndex));
				}
				else
				{
					listViewItem = new ListViewItem
					{
						Checked = false,
						Text = outgoHeaderService.GetHeaderAsSingleString(outgo),
						Tag = outgo
					};
				}

				HeadersListView.Items.Add(listViewItem);
			}
		}

		private void SetImages()
		{
			buttonBack.SetBigImages();
			buttonNext.SetBigImages();
		}

		public void SetOutgoesShowMode([NotNull] IOutgoHeaderService outgoHeaderService, OutgoesShowMode outgoesShowMode)
		{
			if (outgoHeaderService == null)
				throw new ArgumentNullException("outgoHeaderService");

			_outgoesShowMode = outgoesShowMode;

			// Columns are rebuilt on each call, so switching modes never leaves stale columns
			// behind.
			HeadersListView.Columns.Clear();

			if (outgoesShowMode == OutgoesShowMode.Group)
			{
				HeadersListView.View = View.List;
			}
			else
			{
				HeadersListView.View = View.Details;
				// One column is made for each header field the service reports, named and sized
				// from that field's description.
				for (var index = 0; index < outgoHeaderService.GetHeaderFieldCount(); index++)
				{
					var headerField = outgoHeaderService.GetOutgoHeaderField(index);
					HeadersListView.Columns.Add(headerField.Name, headerField.PrefferedWidth, HorizontalAlignment.Left);
				}

				// Columns[0] needs the service to report at least one field. The extra 20 pixels
				// are added to the first column only, so a preferred width of 80 becomes 100.
				var firstColumn = HeadersListView.Columns[0];
				firstColumn.Width = firstColumn.Width + 20;
			}
		}

		private void SetSelectedItemLabel()
		{
			SelectedItemLabel.Text = GetSelectedItemLabelText();
		}

		public void SetSize(int width, int height)
		{
			Width = width;
			Height = height;
		}

		public void SetSortView(OutgoSortOrderObject sortObject, OutgoSortOrderParam sortParam, SortOrder sortOrder)
		{
			// All ticks are cleared first, so at most one item ends up checked. If the sort object
			// is not Outgoes, none is checked.
			WithoutSortMenuItem.Checked = false;
			InvNumAscMenuItem.Checked = false;
			DateAscMenuItem.Checked = false;
			ContrNameAscMenuItem.Checked = false;
			DivisionInNameMenuItem.Checked = false;
			ContractorBuyerNameMenuItem.Checked = false;

			if (sortObject != OutgoSortOrderObject.Outgoes)
				return;

			switch (sortParam)
			{
				case OutgoSortOrderParam.WithoutSort:
					WithoutSortMenuItem.Checked = true;
					break;

				case OutgoSortOrderParam.InvNum:
					InvNumAscMenuItem.Checked = true;
					break;

				case OutgoSortOrderParam.Date:
					DateAscMenuItem.Checked = true;
					break;

				case OutgoSortOrderParam.ContrName:
					ContrNameAscMenuItem.Checked = true;
					break;

				case OutgoSortOrderParam.DivInName:
					DivisionInNameMenuItem.Checked = true;
					break;

				case OutgoSortOrderParam.ContrBuyerName:
					ContractorBuyerNameMenuItem.Checked = true;
					break;
			}
		}

		#endregion
	}
}
