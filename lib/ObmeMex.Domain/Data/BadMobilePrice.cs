using System;

namespace ObmeMex.Domain.Data
{
    /// <summary>
    /// Строка пополнения: товар и количество для печати. Одна строка на товар; отчёт для печати выбирается
    /// один на весь список.
    /// </summary>
    public class BadMobilePrice
    {
        public long AssortmentId { get; set; }

        public string AssortmentExtCode { get; set; }

        public string AssortmentName { get; set; }

        /// <summary>Количество (может быть дробным для весового товара).</summary>
        public decimal LabelsToPrint { get; set; }

        public decimal Price { get; set; }

        /// <summary>Когда товар был добавлен (последний раз).</summary>
        public DateTime Datetime { get; set; }
    }
}
