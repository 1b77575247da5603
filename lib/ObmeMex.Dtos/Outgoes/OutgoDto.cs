/*
 * Carries one outgoing invoice header through the data contract serializer as a flat record of
 * DataMember properties.
 */
using System;
using System.Runtime.Serialization;

namespace ObmeMex.Dtos.Outgoes
{
    /// <summary>
    /// Заголовок расходной накладной, как его отдаёт сервер (список накладных на дату).
    /// </summary>
    [DataContract]
    public class OutgoDto
    {
        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public string Number { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        /// <summary>
        /// ContractorId is a plain long and cannot be null. A missing value reads as zero, while
        /// the name and code strings around it can be null.
        /// </summary>
        [DataMember]
        public long ContractorId { get; set; }

        [DataMember]
        public string ContractorName { get; set; }

        [DataMember]
        public string ContractorExtCode { get; set; }

        [DataMember]
        public string DivisionInName { get; set; }

        [DataMember]
        public string ContractorBuyerName { get; set; }

        [DataMember]
        public string ExtCode { get; set; }

        [DataMember]
        public string Comment { get; set; }
    }
}
