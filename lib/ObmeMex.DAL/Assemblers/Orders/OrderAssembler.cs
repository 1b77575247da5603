/*
 * Maps an order header between the server's OrderDto and the domain Order in both directions,
 * field for field: the Id and Key, the number, the order and delivery dates, the delivery hour and
 * the contractor, division and agreement names.
 */
using System;
using ObmeMex.Domain;
using ObmeMex.Domain.Data.Orders;
using ObmeMex.Dtos.Orders;

namespace ObmeMex.DAL.Assemblers.Orders
{
    /// <summary>
    /// Заголовок заказа: из вида сервера в доменный и обратно.
    /// </summary>
    public static class OrderAssembler
    {
        /// <summary>
        /// The dto's Id becomes the order's Key, so every order built here has one; a null dto
        /// throws ArgumentNullException.
        /// </summary>
        public static Order Create(OrderDto dto)
        {
            if (dto == null) throw new ArgumentNullException("dto");
            return new Order
                       {
                           Key = new Key(dto.Id),
                           Number = dto.Number,
                           DateOrder = dto.DateOrder,
                           DateDelivery = dto.DateDelivery,
                           HourDelivery = dto.HourDelivery,
                           ContractorName = dto.ContractorName,
                           DivisionName = dto.DivisionName,
                           AgreementName = dto.AgreementName,
                       };
        }

        /// <summary>
        /// The order must already have a Key: it is read with no null check, so a null Key fails
        /// with NullReferenceException instead of giving Id 0.
        /// </summary>
        public static OrderDto Create(Order order)
        {
            if (order == null) throw new ArgumentNullException("order");
            return new OrderDto
                       {
                           Id = order.Key.GetLongValue(),
                           Number = order.Number,
                           DateOrder = order.DateOrder,
                           DateDelivery = order.DateDelivery,
                           HourDelivery = order.HourDelivery,
                           ContractorName = order.ContractorName,
                           DivisionName = order.DivisionName,
                           AgreementName = order.AgreementName,
                       };
        }
    }
}
