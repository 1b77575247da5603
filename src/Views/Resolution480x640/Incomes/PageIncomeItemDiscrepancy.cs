namespace ObmeMex.Views.Resolution480x640.Incomes
{
    /// <summary>
    /// Страница строк накладной с расхождением в виде таблицы. Страница та же, что и для 240x320.
    /// </summary>
    public sealed class PageIncomeItemDiscrepancy : ObmeMex.Views.Resolution240x320.Incomes.PageIncomeItemDiscrepancy
    {
    }
}
