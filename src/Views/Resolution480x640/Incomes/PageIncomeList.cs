namespace ObmeMex.Views.Resolution480x640.Incomes
{
	/// <summary>
	/// Страница списка приходных накладных. Страница та же, что и для 240x320, с колонками по ширине экрана.
	/// </summary>
	public sealed class PageIncomeList : ObmeMex.Views.Resolution240x320.Incomes.PageIncomeList
	{
		/// <summary>
		/// Widens the columns inherited from the 240x320 page so they fit the wider screen. Widths
		/// are in pixels.
		/// </summary>
		public PageIncomeList()
		{
			NumberHeader.Width = 90;
			DateHeader.Width = 100;
			ContractorHeader.Width = 220;
			ApprovedHeader.Width = 50;
		}
	}
}
