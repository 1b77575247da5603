/*
 * Carries one supplier order header through the data contract serializer. Each property is a
 * DataMember, so the whole header goes over the wire as one flat record.
 */
using System;
using System.Runtime.Serialization;

namespace ObmeMex.Dtos.Orders
{
    /// <summary>
    /// Заголовок заказа поставщику, как его отдаёт сервер (список заказов на дату).
    /// </summary>
    [DataContract]
    public class OrderDto
    {
        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public string Number { get; set; }

        [DataMember]
        public DateTime DateOrder { get; set; }

        /// <summary>
        /// DateDelivery and HourDelivery are nullable, so a header can arrive with no delivery date
        /// or hour at all.
        /// </summary>
        [DataMember]
        public DateTime? DateDelivery { get; set; }

        [DataMember]
        public int? HourDelivery { get; set; }

        [DataMember]
        public string ContractorName { get; set; }

        [DataMember]
        public string DivisionName { get; set; }

        [DataMember]
        public string AgreementName { get; set; }
    }
}
