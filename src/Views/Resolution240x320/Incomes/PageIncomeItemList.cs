using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Incomes;
using SortOrder = ObmeMex.Domain.Data.SortOrder;

namespace ObmeMex.Views.Resolution240x320.Incomes
{
	/// <summary>
	/// Страница строк накладной в виде таблицы.
	/// </summary>
	public partial class PageIncomeItemList : UserControl, IPageIncomeItemListView, IView
	{
		private readonly List<IncomeItem> _items = new List<IncomeItem>();
		private int _pendingRow = -1;

		public PageIncomeItemList()
		{
			InitializeComponent();
			Visible = false;
			BindEvents();
			SetImages();
		}

		public void ClearView()
		{
			_items.Clear();
			_pendingRow = -1;
			ItemsTable.Rows.Clear();
			IncomeNumberLabel.Text = string.Empty;
			NameLongLabel.Text = string.Empty;
		}

		public void DeleteIncomeItem(IncomeItem incomeItem)
		{
			if (incomeItem == null) throw new ArgumentNullException("incomeItem");
			var index = _items.IndexOf(incomeItem);
			if (index < 0) return;
			_items.RemoveAt(index);
			ItemsTable.Rows.RemoveAt(index);
			ShowName();
		}

		public IncomeItem GetSelectedIncomeItem()
		{
			var index = ItemsDataGrid.IsHandleCreated ? ItemsDataGrid.CurrentRowIndex : _pendingRow;
			return index >= 0 && index < _items.Count ? _items[index] : null;
		}

		public void SetFocus()
		{
			GotoButton.Focus();
		}

		public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
		{
			label1.SetFont(regularFontSize);
			IncomeNumberLabel.SetFont(regularFontSize);
			ItemsDataGrid.SetFont(regularFontSize);
			NameLongLabel.SetFont(smallFontSize);
			DiscrepancyButton.SetFont(smallFontSize);
			DeleteButton.SetFont(smallFontSize);
			BackButton.SetFont(smallFontSize);
			GotoButton.SetFont(smallFontSize);
		}

		public void SetIncome(Income income, IList<IncomeItem> incomeItems)
		{
			if (income == null) throw new ArgumentNullException("income");
			if (incomeItems == null) throw new ArgumentNullException("incomeItems");

			IncomeNumberLabel.Text = income.Number;
			_items.Clear();
			_pendingRow = -1;
			ItemsTable.BeginLoadData();
			ItemsTable.Rows.Clear();
			foreach (var item in incomeItems)
			{
				_items.Add(item);
				ItemsTable.Rows.Add(
					item.AssortmentExtCode,
					string.Format("{0:### ### ##0.00#}", item.QtyNeed),
					string.Format("{0:### ### ##0.00#}", item.QtyFact),
					item.AssortmentName,
					string.Format("{0:### ### ##0.00##}", item.PriceFact),
					string.Format("{0:### ### ##0.00##}", item.PriceFactTotal),
					string.Format("{0:### ### ##0.00##}", item.VatFact));
			}
			ItemsTable.EndLoadData();
			ShowName();
		}

		public void SetPriceInvisible()
		{
			SetPriceColumnsWidth(0);
			SortContextMenu.MenuItems.Remove(PriceMenuItem);
			SortContextMenu.MenuItems.Remove(SummaMenuItem);
		}

		public void SetPriceVisible()
		{
			SetPriceColumnsWidth(60);
			if (!SortContextMenu.MenuItems.Contains(PriceMenuItem)) SortContextMenu.MenuItems.Add(PriceMenuItem);
			if (!SortContextMenu.MenuItems.Contains(SummaMenuItem)) SortContextMenu.MenuItems.Add(SummaMenuItem);
		}

		public void SetSelectedIncomeItem(IncomeItem incomeItem)
		{
			var index = _items.IndexOf(incomeItem);
			if (index < 0) return;
			if (ItemsDataGrid.IsHandleCreated) SelectRow(index);
			else _pendingRow = index; // the grid takes a current row only once it has its window
			ShowName();
		}

		private void SelectRow(int index)
		{
			ItemsDataGrid.CurrentRowIndex = index;
			ItemsDataGrid.Select(index);
		}

		public void SetSize(int width, int height)
		{
			Width = width;
			Height = height;
		}

		public void SetSortView(IncomeItemSortOrderObject sortObject, IncomeItemSortOrderParam sortParam, SortOrder sortOrder)
		{
			foreach (MenuItem menuItem in new[] { WithoutSortMenuItem, ExtCodeMenuItem, QtyNeedMenuItem, QtyFactMenuItem, NameMenuItem, PriceMenuItem, SummaMenuItem })
				menuItem.Checked = menuItem.Tag != null && (IncomeItemSortOrderParam)menuItem.Tag == sortParam;
		}

		private void SetPriceColumnsWidth(int width)
		{
			PriceColumn.Width = width;
			PriceTotalColumn.Width = width;
			VatColumn.Width = width;
		}

		private void ShowName()
		{
			var item = GetSelectedIncomeItem();
			NameLongLabel.Text = item != null ? item.AssortmentName : string.Empty;
		}

		private void BindEvents()
		{
			BackButton.Click += (s, e) => OnEvent(BackEvent);
			DeleteButton.Click += (s, e) => OnEvent(DeleteEvent);
			GotoButton.Click += (s, e) => OnEvent(GotoEvent);
			DiscrepancyButton.Click += (s, e) => OnEvent(DiscrepancyEvent);
			ItemsDataGrid.CurrentCellChanged += (s, e) => ShowName();
			ItemsDataGrid.HandleCreated += (s, e) => ItemsDataGrid.BeginInvoke(new MethodInvoker(() =>
			{
				if (_pendingRow >= 0 && _pendingRow < _items.Count) SelectRow(_pendingRow);
				_pendingRow = -1;
			}));
			WithoutSortMenuItem.Tag = IncomeItemSortOrderParam.NoSorting;
			ExtCodeMenuItem.Tag = IncomeItemSortOrderParam.AssortmentExtCode;
			QtyNeedMenuItem.Tag = IncomeItemSortOrderParam.QtyNeed;
			QtyFactMenuItem.Tag = IncomeItemSortOrderParam.QtyFact;
			NameMenuItem.Tag = IncomeItemSortOrderParam.AssortmentName;
			PriceMenuItem.Tag = IncomeItemSortOrderParam.PriceFact;
			SummaMenuItem.Tag = IncomeItemSortOrderParam.PriceFactTotal;
			foreach (MenuItem menuItem in SortContextMenu.MenuItems)
			{
				var sortParam = (IncomeItemSortOrderParam)menuItem.Tag;
				menuItem.Click += (s, e) =>
				{
					var handler = SortEvent;
					if (handler != null)
						handler(this, new IncomeItemSortEventArgs(IncomeItemSortOrderObject.Income, sortParam, SortOrder.Ascending));
				};
			}
		}

		private void SetImages()
		{
			DiscrepancyButton.SetBigImages();
			DeleteButton.SetBigImages();
			BackButton.SetBigImages();
			GotoButton.SetBigImages();
		}

		private void OnEvent(EventHandler handler)
		{
			if (handler != null) handler(this, EventArgs.Empty);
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

		public event EventHandler BackEvent;
		public event EventHandler DeleteEvent;
		public event EventHandler GotoEvent;
		public event EventHandler DiscrepancyEvent;
		public event EventHandler<IncomeItemSortEventArgs> SortEvent;
	}
}
