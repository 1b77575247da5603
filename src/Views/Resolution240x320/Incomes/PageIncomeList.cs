/*
 * Shows incomes in a details list, one row per Income with the object kept in the row's Tag, and
 * turns button clicks, row activation, sort menu choices and barcode entry into events for whoever
 * drives the view. A caller fills the list with SetIncomes, marks the current sort with
 * SetSortView, and reads or sets the selection through SelectedIncome, which matches rows by
 * reference to the Income objects last passed in. Barcode entry is timed from the moment the field
 * holds zero or one character until Enter, and that elapsed time is raised together with the text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ObmeMex.Ambient;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Incomes;
using SortOrder = ObmeMex.Domain.Data.SortOrder;

namespace ObmeMex.Views.Resolution240x320.Incomes
{
	/// <summary>
	/// Страница списка приходных накладных.
	/// </summary>
	public partial class PageIncomeList : UserControl, IPageIncomeListView, IView
	{
		/// <summary>
		/// Start of the current barcode entry. It is reset while the field holds zero or one
		/// character and after each Enter, so the reported duration covers the typing of a single
		/// code.
		/// </summary>
		private DateTime _barcodeStartEnter;

		public PageIncomeList()
		{
			InitializeComponent();
			// Gives the first barcode entry a start time even before any key is pressed.
			_barcodeStartEnter = TimeProvider.Current.Now;
			Visible = false;
			BindEvents();
			SetImages();
		}

		public Income SelectedIncome
		{
			get
			{
				// Prefers the focused row and falls back to the first selected one; MultiSelect is
				// off, so at most one row is selected. Returns null when no row is chosen or the
				// row's Tag is not an Income.
				var item = IncomesListView.FocusedItem ?? IncomesListView.SelectedItems.Cast<ListViewItem>().FirstOrDefault();
				return item == null ? null : item.Tag as Income;
			}
			set
			{
				foreach (ListViewItem item in IncomesListView.Items)
				{
					// Matching is by reference, so an equal but different Income instance selects
					// nothing, and a null value clears every selection. The matching row is also
					// focused and scrolled into view.
					var selected = value != null && ReferenceEquals(item.Tag, value);
					item.Selected = selected;
					if (!selected) continue;
					item.Focused = true;
					IncomesListView.EnsureVisible(item.Index);
				}
			}
		}

		public void ClearView()
		{
			IncomesListView.Items.Clear();
			BarcodeTextBox.Text = string.Empty;
		}

		public void SetFocus()
		{
			IncomesListView.Focus();
		}

		public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
		{
			BarcodeLabel.SetFont(regularFontSize);
			BarcodeTextBox.SetFont(regularFontSize);
			IncomesListView.SetFont(regularFontSize);

			CreateButton.SetFont(smallFontSize);
			ReceiveButton.SetFont(smallFontSize);
			DeleteButton.SetFont(smallFontSize);
			TransmitButton.SetFont(smallFontSize);
			BackButton.SetFont(smallFontSize);
			NextButton.SetFont(smallFontSize);
		}

		public void SetIncomes(IList<Income> incomes)
		{
			// Null is rejected; an empty list simply leaves the view with no rows.
			if (incomes == null) throw new ArgumentNullException("incomes");

			// Redraw is suspended while the rows are rebuilt, and the finally block resumes
			// drawing even if building a row throws.
			IncomesListView.BeginUpdate();
			try
			{
				IncomesListView.Items.Clear();
				foreach (var income in incomes)
				{
					// Cells follow the designer's column order: number, date as two-digit day,
					// month and year, contractor, and "да" only for approved incomes. The Income
					// goes into Tag so that SelectedIncome can return it.
					IncomesListView.Items.Add(new ListViewItem(new[]
						{
							income.Number,
							income.Date.ToString("dd.MM.yy"),
							income.ContractorName,
							income.IsApproved ? "да" : string.Empty
						}) { Tag = income });
				}
			}
			finally
			{
				IncomesListView.EndUpdate();
			}
		}

		public void SetSize(int width, int height)
		{
			Width = width;
			Height = height;
		}

		public void SetSortView(IncomeSortOrderObject sortObject, IncomeSortOrderParam sortParam, SortOrder sortOrder)
		{
			// All four items are cleared first, so at most one stays checked. For any other sort
			// object the method returns with none checked, and any param other than the three
			// named ones checks the no-sort item.
			WithoutSortMenuItem.Checked = false;
			NumberMenuItem.Checked = false;
			DateMenuItem.Checked = false;
			ContractorMenuItem.Checked = false;
			if (sortObject != IncomeSortOrderObject.IncomeSequence) return;
			switch (sortParam)
			{
				case IncomeSortOrderParam.IncomeNumber:
					NumberMenuItem.Checked = true;
					break;
				case IncomeSortOrderParam.IncomeDate:
					DateMenuItem.Checked = true;
					break;
				case IncomeSortOrderParam.IncomeContractor:
					ContractorMenuItem.Checked = true;
					break;
				default:
					WithoutSortMenuItem.Checked = true;
					break;
			}
		}

		private void BindEvents()
		{
			NextButton.Click += (s, e) => OnEvent(NextEvent);
			BackButton.Click += (s, e) => OnEvent(BackEvent);
			CreateButton.Click += (s, e) => OnEvent(CreateEvent);
			ReceiveButton.Click += (s, e) => OnEvent(ReceiveEvent);
			DeleteButton.Click += (s, e) => OnEvent(DeleteEvent);
			TransmitButton.Click += (s, e) => OnEvent(TransmitEvent);
			// Activating a row raises the same NextEvent as the Next button.
			IncomesListView.ItemActivate += (s, e) => OnEvent(NextEvent);
			// Menu clicks only report the requested order; the checkmarks change only when the
			// caller then calls SetSortView.
			WithoutSortMenuItem.Click += (s, e) => OnSortEvent(IncomeSortOrderParam.None);
			NumberMenuItem.Click += (s, e) => OnSortEvent(IncomeSortOrderParam.IncomeNumber);
			DateMenuItem.Click += (s, e) => OnSortEvent(IncomeSortOrderParam.IncomeDate);
			ContractorMenuItem.Click += (s, e) => OnSortEvent(IncomeSortOrderParam.IncomeContractor);
			BarcodeTextBox.KeyUp += (s, e) =>
			{
				// KeyUp runs after the character is already in the box, so a length of one means a
				// new code has just started and the timer restarts there.
				if (string.IsNullOrEmpty(BarcodeTextBox.Text) || BarcodeTextBox.Text.Length == 1)
					_barcodeStartEnter = TimeProvider.Current.Now;
				if (e.KeyCode != Keys.Enter) return;
				// The duration and text are captured before the timer and the box are reset. An
				// empty text is still raised if Enter is pressed on an empty field.
				var args = new BarcodeEnteredEventArgs(TimeProvider.Current.Now - _barcodeStartEnter, BarcodeTextBox.Text);
				_barcodeStartEnter = TimeProvider.Current.Now;
				BarcodeTextBox.Text = string.Empty;
				// The handler is copied to a local, so an unsubscribe between the check and the
				// call cannot leave it null.
				var handler = BarcodeEntered;
				if (handler != null) handler(this, args);
			};
		}

		private void SetImages()
		{
			CreateButton.SetBigImages();
			ReceiveButton.SetBigImages();
			DeleteButton.SetBigImages();
			TransmitButton.SetBigImages();
			BackButton.SetBigImages();
			NextButton.SetBigImages();
		}

		private void OnSortEvent(IncomeSortOrderParam sortParam)
		{
			// Always requests ascending order on the income sequence; this view never chooses the
			// direction.
			var handler = SortEvent;
			if (handler != null)
				handler(this, new IncomeSortEventArgs(IncomeSortOrderObject.IncomeSequence, sortParam, SortOrder.Ascending));
		}

		/// <summary>
		/// Each lambda reads the event field only when it fires, so subscribers added after
		/// BindEvents are still called.
		/// </summary>
		private void OnEvent(EventHandler handler)
		{
			if (handler != null) handler(this, EventArgs.Empty);
		}

		void IView.Hide()
		{
			Hide();
		}

		/// <summary>
		/// Control.Invoke runs the delegate on the thread that owns this control and returns its
		/// result.
		/// </summary>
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

		public event EventHandler NextEvent;
		public event EventHandler BackEvent;
		public event EventHandler CreateEvent;
		public event EventHandler ReceiveEvent;
		public event EventHandler DeleteEvent;
		public event EventHandler TransmitEvent;
		public event EventHandler<IncomeSortEventArgs> SortEvent;
		public event EventHandler<BarcodeEnteredEventArgs> BarcodeEntered;
	}
}
