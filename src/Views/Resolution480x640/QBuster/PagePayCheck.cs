namespace ObmeMex.Views.Resolution480x640.QBuster
{
    /// <summary>
    /// Предварительный чек: сумма, строки, режим ввода количества. Страница та же, что и для 240x320.
    /// </summary>
    public sealed class PagePayCheck : ObmeMex.Views.Resolution240x320.QBuster.PagePayCheck
    {
    }
}
