namespace ObmeMex.Views.Resolution480x640.Inventories
{
	/// <summary>
	/// Страница выбора описи: ведомости с их описями. Страница та же, что и для 240x320.
	/// </summary>
	public sealed class PageInventoryList : ObmeMex.Views.Resolution240x320.Inventories.PageInventoryList
	{
	}
}
