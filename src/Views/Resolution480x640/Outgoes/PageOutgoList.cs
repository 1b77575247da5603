namespace ObmeMex.Views.Resolution480x640.Outgoes
{
    /// <summary>
    /// Страница списка расходных накладных. Страница та же, что и для 240x320.
    /// </summary>
    public sealed class PageOutgoList : ObmeMex.Views.Resolution240x320.Outgoes.PageOutgoList
    {
    }
}
