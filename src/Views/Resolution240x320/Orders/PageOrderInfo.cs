namespace ObmeMex.Views.Resolution240x320.Orders
{
    /// <summary>
    /// Страница заказа. Страница та же, что и для 480x640, с номером и часом поставки по ширине 240 точек.
    /// </summary>
    public sealed class PageOrderInfo : ObmeMex.Views.Resolution480x640.Orders.PageOrderInfo
    {
        public PageOrderInfo()
        {
            // Narrows the number label and moves the delivery-hour caption and value left to fit
            // 240 points.
            NumberLabel.Width = 84;
            HourDeliveryTextLabel.Left = 170;
            HourDeliveryLabel.Left = 211;
            HourDeliveryLabel.Width = 26;
        }
    }
}
