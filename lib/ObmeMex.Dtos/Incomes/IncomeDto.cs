/*
 * Carries one income document header as a data contract, and every property is a DataMember, so
 * each is serialized.
 */
using System;
using System.Runtime.Serialization;

namespace ObmeMex.Dtos.Incomes
{
    /// <summary>
    /// Заголовок приходной накладной, как его отдаёт сервер (список накладных на дату).
    /// </summary>
    [DataContract]
    public class IncomeDto
    {
        /// <summary>
        /// Without a Name on DataMember, the property name becomes the contract member name, so
        /// renaming a property changes the serialized name.
        /// </summary>
        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public string Number { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public long ContractorId { get; set; }

        [DataMember]
        public string ContractorName { get; set; }

        [DataMember]
        public string ContractorExtCode { get; set; }

        [DataMember]
        public string ExtCode { get; set; }

        [DataMember]
        public string Comment { get; set; }

        [DataMember]
        public string Barcode { get; set; }
    }
}
