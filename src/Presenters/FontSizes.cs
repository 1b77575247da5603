namespace ObmeMex.Presenters
{
	/// <summary>
	/// Размеры шрифтов
	/// </summary>
	public enum FontSizes
	{
		/// <summary>
		/// Title is 0, so an unset FontSizes value means Title.
		/// </summary>
		Title,
		Control,
		Small
	}
}
