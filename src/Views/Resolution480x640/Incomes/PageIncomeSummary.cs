namespace ObmeMex.Views.Resolution480x640.Incomes
{
	/// <summary>
	/// Страница сводки по накладной: надо и факт. Страница та же, что и для 240x320, с колонками по ширине экрана.
	/// </summary>
	public sealed class PageIncomeSummary : ObmeMex.Views.Resolution240x320.Incomes.PageIncomeSummary
	{
		/// <summary>
		/// Widens the inherited columns so they fit the wider screen. Widths are in pixels.
		/// </summary>
		public PageIncomeSummary()
		{
			NameHeader.Width = 220;
			NeedHeader.Width = 120;
			FactHeader.Width = 120;
		}
	}
}
