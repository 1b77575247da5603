namespace ObmeMex.Views.Resolution480x640.Incomes
{
    /// <summary>
    /// Страница строк накладной в виде таблицы. Страница та же, что и для 240x320.
    /// </summary>
    public sealed class PageIncomeItemList : ObmeMex.Views.Resolution240x320.Incomes.PageIncomeItemList
    {
    }
}
