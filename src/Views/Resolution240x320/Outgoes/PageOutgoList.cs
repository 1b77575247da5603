/*
 * Shows a list of outgo headers and reports the user's actions to whoever subscribes to the page's
 * events. Each button and each sort-menu item only raises an event; the page does no sorting or
 * data work itself. Items are drawn in one of two shapes, set by SetOutgoesShowMode. Group mode
 * shows one joined string per outgo, and any other mode shows one column per header field. Call
 * SetOutgoesShowMode before SetOutgoes, because SetOutgoes shapes items by the stored mode and
 * fills the columns built by SetOutgoesShowMode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data.Outgoes;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Views.Outgoes;
using ObmeMex.Ui.Logic.Abstract;
using SortOrder = ObmeMex.Domain.Data.SortOrder;

namespace ObmeMex.Views.Resolution240x320.Outgoes
{
	public class PageOutgoList : UserControl, IPageOutgoListView
	{
		#region Поля

		/// <summary>
		/// Starts as Group in the constructor and is changed only by SetOutgoesShowMode. Items
		/// already in the list keep their old shape until SetOutgoes rebuilds them.
		/// </summary>
		private OutgoesShowMode _outgoesShowMode;
		/// <summary>
		/// Holds the service passed to the last SetOutgoes call. It stays null until that call, and
		/// while it is null the label shows only the outgo's Number.
		/// </summary>
		private IOutgoHeaderService _outgoHeaderService;

		#endregion
		#region Designer

		//Required by the Windows Form Designer
		private IContainer components;
		private ListView HeadersListView;
		private ButtonImg buttonBack;
		private ButtonImg buttonNext;
		private ButtonImg buttonCreate;
		private ButtonImg buttonReceive;
		private ButtonImg buttonDelete;
		private ButtonImg buttonTransmit;
		private ContextMenu SortContextMenu;
		private MenuItem WithoutSortMenuItem;
		private MenuItem NumberMenuItem;
		private MenuItem DateMenuItem;
		private MenuItem ContractorNameMenuItem;
		private MenuItem DivisionInNameMenuItem;
		private MenuItem ContractorBuyerNameMenuItem;
		private Label SelectedItemLabel;

		#endregion

		#region Конструктор, деструктор

		public PageOutgoList()
		{
			InitializeComponent();

			_outgoesShowMode = OutgoesShowMode.Group;
			_outgoHeaderService = null;

			// The page starts hidden and becomes visible through IView.Show.
			Visible = false;
			// This must run after InitializeComponent, because the handlers attach to the controls
			// that method creates.
			BindEvents();
			SetImages();
		}

		#endregion
		#region Свойства

		public Outgo SelectedOutgo
		{
			get
			{
				// Uses the first selected index if there is one. If nothing is selected it falls
				// back to the focused item, so a row that has focus but no selection still counts.
				var selectedItem = HeadersListView.SelectedIndices.Count > 0
					? HeadersListView.Items[HeadersListView.SelectedIndices[0]]
					: HeadersListView.FocusedItem;

				// Yields null for an empty list, and also when the item's Tag is not an Outgo.
				return selectedItem == null ? null : selectedItem.Tag as Outgo;
			}
			set
			{
				// Matches rows by reference, not by equality. Passing null, or an outgo that is
				// not in the list, deselects every row. A matching row is also focused and
				// scrolled into view.
				foreach (ListViewItem listViewItem in HeadersListView.Items)
				{
					var isSelected = value != null && ReferenceEquals(listViewItem.Tag, value);
					listViewItem.Selected = isSelected;

					if (isSelected)
					{
						listViewItem.Focused = true;
						HeadersListView.EnsureVisible(listViewItem.Index);
					}
				}

				// Updates the label for the new selection.
				SetSelectedItemLabel();
			}
		}

		#endregion
		#region Методы

		private void BindEvents()
		{
			buttonBack.Click += (s, e) => OnEvent(BackEvent);
			buttonNext.Click += (s, e) => OnEvent(NextEvent);
			buttonCreate.Click += (s, e) => OnEvent(CreateEvent);
			buttonReceive.Click += (s, e) => OnEvent(ReceiveEvent);
			buttonDelete.Click += (s, e) => OnEvent(DeleteEvent);
			buttonTransmit.Click += (s, e) => OnEvent(TransmitEvent);
			// Every sort item sends sort object None and Ascending, and only the field differs.
			// This matches SetSortView, which checks a menu item only when the sort object is
			// None.
			WithoutSortMenuItem.Click += (s, e) => OnSortEvent(new OutgoSortEventArgs(OutgoSortOrderObject.None, OutgoSortOrderParam.None, SortOrder.Ascending));
			NumberMenuItem.Click += (s, e) => OnSortEvent(new OutgoSortEventArgs(OutgoSortOrderObject.None, OutgoSortOrderParam.Number, SortOrder.Ascending));
			DateMenuItem.Click += (s, e) => OnSortEvent(new OutgoSortEventArgs(OutgoSortOrderObject.None, OutgoSortOrderParam.Date, SortOrder.Ascending));
			ContractorNameMenuItem.Click += (s, e) => OnSortEvent(new OutgoSortEventArgs(OutgoSortOrderObject.None, OutgoSortOrderParam.ContractorName, SortOrder.Ascending));
			DivisionInNameMenuItem.Click += (s, e) => OnSortEvent(new OutgoSortEventArgs(OutgoSortOrderObject.None, OutgoSortOrderParam.DivisionInName, SortOrder.Ascending));
			ContractorBuyerNameMenuItem.Click += (s, e) => OnSortEvent(new OutgoSortEventArgs(OutgoSortOrderObject.None, OutgoSortOrderParam.ContractorBuyerName, SortOrder.Ascending));
			// Keeps the label in step with selection changes made by the user.
			HeadersListView.SelectedIndexChanged += (s, e) => SetSelectedItemLabel();
		}

		public void ClearView()
		{
			HeadersListView.Items.Clear();
			SelectedItemLabel.Text = string.Empty;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		private string GetSelectedItemLabelText()
		{
			var outgo = SelectedOutgo;

			if (outgo == null)
				return string.Empty;

			// For example, before any SetOutgoes call a selected outgo shows just its Number.
			// After that call it shows the full single-line header.
			return _outgoHeaderService == null ? outgo.Number : _outgoHeaderService.GetHeaderAsSingleString(outgo);
		}

		private void InitializeComponent()
		{
			this.HeadersListView = new System.Windows.Forms.ListView();
			this.SortContextMenu = new System.Windows.Forms.ContextMenu();
			this.WithoutSortMenuItem = new System.Windows.Forms.MenuItem();
			this.NumberMenuItem = new System.Windows.Forms.MenuItem();
			this.DateMenuItem = new System.Windows.Forms.MenuItem();
			this.ContractorNameMenuItem = new System.Windows.Forms.MenuItem();
			this.DivisionInNameMenuItem = new System.Windows.Forms.MenuItem();
			this.ContractorBuyerNameMenuItem = new System.Windows.Forms.MenuItem();
			this.SelectedItemLabel = new System.Windows.Forms.Label();
			this.buttonCreate = new ObmeMex.Helpers.ButtonImg();
			this.buttonReceive = new ObmeMex.Helpers.ButtonImg();
			this.buttonDelete = new ObmeMex.Helpers.ButtonImg();
			this.buttonTransmit = new ObmeMex.Helpers.ButtonImg();
			this.buttonBack = new ObmeMex.Helpers.ButtonImg();
			this.buttonNext = new ObmeMex.Helpers.ButtonImg();
			this.SuspendLayout();
			//
			// HeadersListView
			//
			this.HeadersListView.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.HeadersListView.ContextMenu = this.SortContextMenu;
			this.HeadersListView.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.HeadersListView.FullRowSelect = true;
			this.HeadersListView.HideSelection = false;
			this.HeadersListView.Location = new System.Drawing.Point(3, 3);
			this.HeadersListView.MultiSelect = false;
			this.HeadersListView.Name = "HeadersListView";
			this.HeadersListView.Size = new System.Drawing.Size(234, 152);
			this.HeadersListView.TabIndex = 0;
			this.HeadersListView.View = System.Windows.Forms.View.List;
			//
			// SortContextMenu
			//
			this.SortContextMenu.MenuItems.Add(this.WithoutSortMenuItem);
			this.SortContextMenu.MenuItems.Add(this.NumberMenuItem);
			this.SortContextMenu.MenuItems.Add(this.DateMenuItem);
			this.SortContextMenu.MenuItems.Add(this.ContractorNameMenuItem);
			this.SortContextMenu.MenuItems.Add(this.DivisionInNameMenuItem);
			this.SortContextMenu.MenuItems.Add(this.ContractorBuyerNameMenuItem);
			//
			// WithoutSortMenuItem
			//
			this.WithoutSortMenuItem.Text = "Без сортировки";
			//
			// NumberMenuItem
			//
			this.NumberMenuItem.Text = "По номеру накладной";
			//
			// DateMenuItem
			//
			this.DateMenuItem.Text = "По дате накладной";
			//
			// ContractorNameMenuItem
			//
			this.ContractorNameMenuItem.Text = "По наим. поставщика";
			//
			// DivisionInNameMenuItem
			//
			this.DivisionInNameMenuItem.Text = "По подразд.-получателю";
			//
			// ContractorBuyerNameMenuItem
			//
			this.ContractorBuyerNameMenuItem.Text = "По юр. лицу получателя";
			//
			// SelectedItemLabel
			//
			this.SelectedItemLabel.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.SelectedItemLabel.Location = new System.Drawing.Point(0, 157);
			this.SelectedItemLabel.Name = "SelectedItemLabel";
			this.SelectedItemLabel.Size = new System.Drawing.Size(240, 43);
			this.SelectedItemLabel.Text = "...";
			//
			// buttonCreate
			//
			this.buttonCreate.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.buttonCreate.ButtonTextTop = "Создать";
			this.buttonCreate.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.buttonCreate.Location = new System.Drawing.Point(3, 203);
			this.buttonCreate.Name = "buttonCreate";
			this.buttonCreate.Size = new System.Drawing.Size(110, 27);
			this.buttonCreate.TabIndex = 1;
			this.buttonCreate.TextColorClicked = System.Drawing.Color.White;
			this.buttonCreate.TextColorDefault = System.Drawing.Color.Black;
			this.buttonCreate.TextColorFocused = System.Drawing.Color.Black;
			//
			// buttonReceive
			//
			this.buttonReceive.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.buttonReceive.ButtonTextTop = "Получить";
			this.buttonReceive.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.buttonReceive.Location = new System.Drawing.Point(127, 203);
			this.buttonReceive.Name = "buttonReceive";
			this.buttonReceive.Size = new System.Drawing.Size(110, 27);
			this.buttonReceive.TabIndex = 2;
			this.buttonReceive.TextColorClicked = System.Drawing.Color.White;
			this.buttonReceive.TextColorDefault = System.Drawing.Color.Black;
			this.buttonReceive.TextColorFocused = System.Drawing.Color.Black;
			//
			// buttonDelete
			//
			this.buttonDelete.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.buttonDelete.ButtonTextTop = "Удалить";
			this.buttonDelete.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.buttonDelete.Location = new System.Drawing.Point(3, 237);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(110, 27);
			this.buttonDelete.TabIndex = 3;
			this.buttonDelete.TextColorClicked = System.Drawing.Color.White;
			this.buttonDelete.TextColorDefault = System.Drawing.Color.Black;
			this.buttonDelete.TextColorFocused = System.Drawing.Color.Black;
			//
			// buttonTransmit
			//
			this.buttonTransmit.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.buttonTransmit.ButtonTextTop = "Передать";
			this.buttonTransmit.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.buttonTransmit.Location = new System.Drawing.Point(127, 237);
			this.buttonTransmit.Name = "buttonTransmit";
			this.buttonTransmit.Size = new System.Drawing.Size(110, 27);
			this.buttonTransmit.TabIndex = 4;
			this.buttonTransmit.TextColorClicked = System.Drawing.Color.White;
			this.buttonTransmit.TextColorDefault = System.Drawing.Color.Black;
			this.buttonTransmit.TextColorFocused = System.Drawing.Color.Black;
			//
			// buttonBack
			//
			this.buttonBack.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.buttonBack.ButtonTextTop = "Назад";
			this.buttonBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.buttonBack.Location = new System.Drawing.Point(3, 270);
			this.buttonBack.Name = "buttonBack";
			this.buttonBack.Size = new System.Drawing.Size(110, 27);
			this.buttonBack.TabIndex = 5;
			this.buttonBack.TextColorClicked = System.Drawing.Color.White;
			this.buttonBack.TextColorDefault = System.Drawing.Color.Black;
			this.buttonBack.TextColorFocused = System.Drawing.Color.Black;
			//
			// buttonNext
			//
			this.buttonNext.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.buttonNext.ButtonTextTop = "Показать";
			this.buttonNext.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.buttonNext.Location = new System.Drawing.Point(127, 270);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(110, 27);
			this.buttonNext.TabIndex = 6;
			this.buttonNext.TextColorClicked = System.Drawing.Color.White;
			this.buttonNext.TextColorDefault = System.Drawing.Color.Black;
			this.buttonNext.TextColorFocused = System.Drawing.Color.Black;
			//
			// PageOutgoList
			//
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.HeadersListView);
			this.Controls.Add(this.SelectedItemLabel);
			this.Controls.Add(this.buttonCreate);
			this.Controls.Add(this.buttonReceive);
			this.Controls.Add(this.buttonDelete);
			this.Controls.Add(this.buttonTransmit);
			this.Controls.Add(this.buttonBack);
			this.Controls.Add(this.buttonNext);
			this.Name = "PageOutgoList";
			this.Size = new System.Drawing.Size(240, 300);
			this.ResumeLayout(false);

		}

		public event EventHandler NextEvent;

		public event EventHandler BackEvent;

		public event EventHandler CreateEvent;

		public event EventHandler ReceiveEvent;

		public event EventHandler DeleteEvent;

		public event EventHandler TransmitEvent;

		/// <summary>
		/// The event's current delegate is passed in as an argument. The null check therefore tests
		/// that captured value, and no subscriber means nothing happens.
		/// </summary>
		private void OnEvent(EventHandler handler)
		{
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
			HeadersListView.Focus();
		}

		public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
		{
			// The list gets the regular size, and the label and every button get the small size.
			HeadersListView.SetFont(regularFontSize);
			SelectedItemLabel.SetFont(smallFontSize);
			buttonCreate.SetFont(smallFontSize);
			buttonReceive.SetFont(smallFontSize);
			buttonDelete.SetFont(smallFontSize);
			buttonTransmit.SetFont(smallFontSize);
			buttonBack.SetFont(smallFontSize);
			buttonNext.SetFont(smallFontSize);
		}

		public void SetOutgoes(IEnumerable<Outgo> outgoes, IOutgoHeaderService outgoHeaderService)
		{
			if (outgoes == null)
				throw new ArgumentNullException("outgoes");
			if (outgoHeaderService == null)
				throw new ArgumentNullException("outgoHeaderService");

			// The service is stored before the list is rebuilt, so label text for later selections
			// uses this same service.
			_outgoHeaderService = outgoHeaderService;

			// Clearing the items also drops the previous selection, so the label refreshed at the
			// end reflects the new list.
			HeadersListView.Items.Clear();

			foreach (var outgo in outgoes)
			{
				ListViewItem listViewItem;

				// In a non-Group mode, field 0 becomes the item text and fields 1 to count-1
				// become subitems, which line up with the columns from SetOutgoesShowMode. With 3
				// fields, for example, field 0 is the text and fields 1 and 2 are subitems.
				if (_outgoesShowMode != OutgoesShowMode.Group)
				{
					listViewItem = new ListViewItem
					{
						Text = outgoHeaderService.GetHeaderField(outgo, 0),
						Tag = outgo
					};

					// Each item keeps its Outgo in Tag so that SelectedOutgo can recover it.
					for (var headerFieldIndex = 1; headerFieldIndex < outgoHeaderService.GetHeaderFieldCount(); headerFieldIndex++)
						listViewItem.SubItems.Add(outgoHeaderService.GetHeaderField(outgo, headerFieldIndex));
				}
				else
				{
					listViewItem = new ListViewItem
					{
						Text = outgoHeaderService.GetHeaderAsSingleString(outgo),
						Tag = outgo
					};
				}

				HeadersListView.Items.Add(listViewItem);
			}

			SetSelectedItemLabel();
		}

		private void SetImages()
		{
			buttonCreate.SetBigImages();
			buttonReceive.SetBigImages();
			buttonDelete.SetBigImages();
			buttonTransmit.SetBigImages();
			buttonBack.SetBigImages();
			buttonNext.SetBigImages();
		}

		public void SetOutgoesShowMode(IOutgoHeaderService outgoHeaderService, OutgoesShowMode outgoesShowMode)
		{
			if (outgoHeaderService == null)
				throw new ArgumentNullException("outgoHeaderService");

			_outgoesShowMode = outgoesShowMode;

			// Existing items are not rebuilt here, so follow this call with SetOutgoes to get
			// items of the new shape.
			HeadersListView.Columns.Clear();

			if (outgoesShowMode == OutgoesShowMode.Group)
			{
				// Group mode uses List view, which has no columns.
				HeadersListView.View = View.List;
			}
			else
			{
				HeadersListView.View = View.Details;
				for (var index = 0; index < outgoHeaderService.GetHeaderFieldCount(); index++)
				{
					var headerField = outgoHeaderService.GetOutgoHeaderField(index);
					// Each column takes the header field's name and its preferred width.
					HeadersListView.Columns.Add(headerField.Name, headerField.PrefferedWidth, HorizontalAlignment.Left);
				}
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
			// All items are unchecked first, so at most one stays checked.
			WithoutSortMenuItem.Checked = false;
			NumberMenuItem.Checked = false;
			DateMenuItem.Checked = false;
			ContractorNameMenuItem.Checked = false;
			DivisionInNameMenuItem.Checked = false;
			ContractorBuyerNameMenuItem.Checked = false;

			// A sort object other than None leaves every item unchecked, and so does a field the
			// switch does not handle.
			if (sortObject != OutgoSortOrderObject.None)
				return;

			switch (sortParam)
			{
				case OutgoSortOrderParam.None:
					WithoutSortMenuItem.Checked = true;
					break;

				case OutgoSortOrderParam.Number:
					NumberMenuItem.Checked = true;
					break;

				case OutgoSortOrderParam.Date:
					DateMenuItem.Checked = true;
					break;

				case OutgoSortOrderParam.ContractorName:
					ContractorNameMenuItem.Checked = true;
					break;

				case OutgoSortOrderParam.DivisionInName:
					DivisionInNameMenuItem.Checked = true;
					break;

				case OutgoSortOrderParam.ContractorBuyerName:
					ContractorBuyerNameMenuItem.Checked = true;
					break;
			}
		}

		#endregion
	}
}
