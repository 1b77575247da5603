/*
 * Shows a summary of an income document as rows of header, expected ("need") value and actual
 * ("fact") value. On activation the presenter builds an IncomeContext from the shared State,
 * recalculates the income and passes the rows to the view. Expected figures are summed from the
 * item lines, and actual figures come from the income's own totals. Each row is flagged when the
 * two values differ, except for a locally created income, which has no expected side. If the
 * context can't be built, an error is shown and the presenter moves back.
 */
using System;
using System.Collections.Generic;
using log4net;
using ObmeMex.Contexts;
using ObmeMex.Domain;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Domain.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.Incomes;
using ObmeMex.Domain.Extensions;

namespace ObmeMex.Presenters.Incomes
{
	public class PageIncomeSummaryPresenter : Presenter
	{
		private static readonly ILog Log = LogManager.GetLogger(typeof(PageIncomeSummaryPresenter));

		private readonly IPageIncomeSummaryView _currentView;
		/// <summary>
		/// Set on each activation. It keeps the previous context if creation fails, but in that
		/// case the presenter leaves the page at once.
		/// </summary>
		private IncomeContext _context;

	    public override string PageTitle
	    {
            get { return "Сводка по накладной"; }
	    }

	    public override ViewState ViewState
		{
			get { return ViewState.PageIncomeSummary; }
		}

		public PageIncomeSummaryPresenter(IPageIncomeSummaryView currentView)
			: base(currentView)
		{
			_currentView = currentView;

			BindViewEvents();
		}

		public override void Activate(ViewState viewState)
		{
			// On failure the error is logged and shown, then the page navigates back, and nothing
			// below runs.
			try
			{
				_context = IncomeContext.Create(State);
			}
			catch (Exception exception)
			{
				Log.Error(exception.Message, exception);
				DialogPresenter.ShowErrorMessage(exception.Message, "Внутренняя ошибка.");
				MoveBack();
				return;
			}

			// CalcSumms is called on the income before GetInfoRows reads its count and sum
			// properties for the fact column.
			_context.Income.CalcSumms();
			_currentView.SetInformation(GetInfoRows(_context.Income));
		}

		private void BindViewEvents()
		{
			_currentView.BackEvent += (s, e) => MoveBack();
		}

		public override void Deactivate(ViewState viewState)
		{
            _currentView.ClearView();
		}

		/// <summary>
		/// Returns an empty list for a null income. Otherwise it always returns seven rows: total
		/// quantity, weight quantity, piece quantity, three sums and the row count.
		/// </summary>
		private static IEnumerable<InfoRow> GetInfoRows(Income income)
		{
			var infoRows = new List<InfoRow>();

			if (income == null)
			{
				return infoRows;
			}

            decimal summ = 0;
            decimal summVat = 0;
            decimal summWoVat = 0;

            decimal qtyNeed = 0;
            decimal countableQtyNeed = 0;
            decimal notCountableQtyNeed = 0;
			// For a locally created income the accumulators stay zero. Each need cell then shows
			// "-" and no row is flagged, so the zeros are never displayed.
			if(!income.IsLocallyCreated)
            {
                // Example: a piece item with QtyNeed 2 and a weight item with QtyNeed null give
                // qtyNeed 2, countableQtyNeed 2 and notCountableQtyNeed 0. A null quantity counts
                // as 0.
                income.IncomeItems.Each(incomeItem =>
                {
                    // The money sums come from BuhHelper using the expected price, quantity and
                    // VAT of each line.
                    summ += BuhHelper.GetSumm(incomeItem.PriceNeed, incomeItem.QtyNeed);
                    summVat += BuhHelper.GetSummVat(incomeItem.PriceNeed, incomeItem.QtyNeed, incomeItem.VatNeed);
                    summWoVat += BuhHelper.GetSummWoVat(incomeItem.PriceNeed, incomeItem.QtyNeed, incomeItem.VatNeed);

                    qtyNeed += incomeItem.QtyNeed ?? 0;
                    countableQtyNeed += (incomeItem.IsCountable) ? incomeItem.QtyNeed ?? 0 : 0;
                    notCountableQtyNeed += !incomeItem.IsCountable ? incomeItem.QtyNeed ?? 0 : 0;
                });
            }

            // A single "-" item is shared by every row that has no expected value.
            var textInfoRowItem = new TextInfoRowItem("-");
		
            infoRows.Add(new InfoRow(
				InfoRowItems
					(
						income,
                        "Количество товара", 
                        i => (i.IsLocallyCreated) ? textInfoRowItem : new FormatInfoRowItem<decimal>("{0:### ### ##0.00#}", qtyNeed), 
                        i => new FormatInfoRowItem<decimal>("{0:### ### ##0.00#}", i.TotalCnt)
					),
					InErrorPredicate(income, qtyNeed, income.TotalCnt)
				)
            );

            infoRows.Add(new InfoRow(
				InfoRowItems(
						income, 
                        "  в т.ч. весового", 
                        i => (i.IsLocallyCreated) ? textInfoRowItem : new FormatInfoRowItem<decimal>("{0:### ### ##0.00#}", notCountableQtyNeed), 
                        i => new FormatInfoRowItem<decimal>("{0:### ### ##0.00#}", i.NotCountableCnt)), 
					InErrorPredicate(income, notCountableQtyNeed, income.NotCountableCnt))
            );

            infoRows.Add(new InfoRow(
				InfoRowItems(
						income, 
                        "  в т.ч. штучного", 
                        i => (i.IsLocallyCreated) ? textInfoRowItem : new FormatInfoRowItem<decimal>("{0:### ### ##0.00#}", countableQtyNeed), 
                        i => new FormatInfoRowItem<decimal>("{0:### ### ##0.00#}", i.CountableCnt)), 
					InErrorPredicate(income, countableQtyNeed, income.CountableCnt))
            );

            infoRows.Add(new InfoRow(
				InfoRowItems(
						income, 
                        "Сумма", 
                        i => (i.IsLocallyCreated) ? textInfoRowItem : new FormatInfoRowItem<decimal>("{0:### ### ##0.00#}", summ), 
                        i => new FormatInfoRowItem<decimal>("{0:### ### ##0.00##}", i.TotalSum)), 
					InErrorPredicate(income, summ, income.TotalSum))
            );

            infoRows.Add(new InfoRow(
				InfoRowItems(
						income, 
						"Сумма НДС", 
                        i => (i.IsLocallyCreated) ? textInfoRowItem : new FormatInfoRowItem<decimal>("{0:### ### ##0.00#}", summVat), 
                        i => new FormatInfoRowItem<decimal>("{0:### ### ##0.00##}", i.VatSum)), 
					InErrorPredicate(income, summVat, income.VatSum))
            );

            infoRows.Add(new InfoRow(
				InfoRowItems(
						income, 
						"Сумма без НДС", 
                        i => (i.IsLocallyCreated) ? textInfoRowItem : new FormatInfoRowItem<decimal>("{0:### ### ##0.00#}", summWoVat), 
                        i => new FormatInfoRowItem<decimal>("{0:### ### ##0.00##}", i.WoVatSum)), 
					InErrorPredicate(income, summWoVat, income.WoVatSum))
            );

            // The expected row count is the nullable ExpectedRowCount from the income, and the
            // actual count is the number of item lines. A null expectation never equals the count,
            // so that row is flagged.
            infoRows.Add(new InfoRow(
				InfoRowItems(
						income, 
						"Кол-во строк", 
                        i => (i.IsLocallyCreated) ? textInfoRowItem : new FormatInfoRowItem<uint?>("{0:### ### ##0}", i.ExpectedRowCount), 
                        i => new FormatInfoRowItem<int>("{0:### ### ##0}", i.IncomeItems.Count)), 
                        InErrorPredicate<uint?>(income, income.ExpectedRowCount, (uint)income.IncomeItems.Count))
            );
			
			return infoRows;
		}

		/// <summary>
		/// Compares through object.Equals, so both values are boxed and compared by value. A null
		/// on one side against a value on the other counts as a mismatch.
		/// </summary>
		private static bool InErrorPredicate<T>(Income income, T left, T right)
		{
            if (income.IsLocallyCreated)
			{
				return false;
			}
			return !Equals(left, right);
		}

                               
        /// <summary>
        /// Builds one row's three cells in display order: header text, then the need item, then the
        /// fact item, each produced by its delegate from the income.
        /// </summary>
        private static IEnumerable<InfoRowItem> InfoRowItems(Income income, string header, Func<Income, InfoRowItem> needFunc, Func<Income, InfoRowItem> factFunc)
		{
            InfoRowItem[] ret = {
                                    new TextInfoRowItem(header), 
									needFunc(income), 
									factFunc(income)
								};
		    return ret;
		}

		/// <summary>
		/// The only way this page leaves. Both the view's back event and an activation failure use
		/// it.
		/// </summary>
		private void MoveBack()
		{
			MoveNext(Command.Back);
		}
	}
}
