namespace ObmeMex.Views.Resolution480x640.Orders
{
    /// <summary>
    /// Страница списка заказов подразделения. Страница та же, что и для 240x320.
    /// </summary>
    public sealed class PageOrderList : ObmeMex.Views.Resolution240x320.Orders.PageOrderList
    {
    }
}
