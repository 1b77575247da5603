using System.Collections.Generic;
using ObmeMex.Domain.Data.Orders;

namespace ObmeMex.DAL.Abstract
{
    /// <summary>
    /// Заказы поставщикам подразделения (order.sqlite): файл получается с сервера целиком, на терминале
    /// вводится фактическое количество строк, заказ утверждается и передаётся обратно.
    /// </summary>
    public interface IOrderDataSource : IDbFileDataSource
    {
        /// <summary>Заголовки всех заказов (без строк).</summary>
        IEnumerable<Order> GetOrders();

        /// <summary>Заполняет строки заказа.</summary>
        void LoadOrder(Order order);

        /// <summary>Удаляет заказ с его строками и штрих-кодами.</summary>
        void DeleteOrder(long orderId);

        /// <summary>Сохраняет изменяемые на терминале поля заголовка (утверждение, примечание, внешний код).</summary>
        void UpdateOrder(Order order);

        /// <summary>Добавляет строку в заказ и присваивает ей ключ.</summary>
        void CreateOrderItem(OrderItem orderItem);

        /// <summary>Сохраняет изменяемые на терминале поля строки (факт, сумма, внешний код).</summary>
        void UpdateOrderItem(OrderItem orderItem);

        /// <summary>Штрих-код, известный только в этом заказе, или null.</summary>
        OrderBarcode GetBarcode(long orderId, string barcode);

        /// <summary>Сумма строк заказа (по факту).</summary>
        decimal GetOrderItemSum(long orderId);

        /// <summary>Количество товара в заказе (по факту).</summary>
        decimal GetOrderItemQty(long orderId);
    }
}
