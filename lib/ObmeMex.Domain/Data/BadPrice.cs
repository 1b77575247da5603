using System;

namespace ObmeMex.Domain.Data
{
    /// <summary>
    /// 'Плохой' ценник: товар, ценник на который надо перепечатать, в заданном формате (отчёте) и количестве.
    /// Строка определяется парой (товар, формат ценника).
    /// </summary>
    public class BadPrice
    {
        public Key Key { get; set; }

        public int AssortmentId { get; set; }

        public string AssortmentExtCode { get; set; }

        public string AssortmentName { get; set; }

        /// <summary>Когда ценник был найден.</summary>
        public DateTime Datetime { get; set; }

        /// <summary>Сколько ценников напечатать.</summary>
        public int LabelsToPrint { get; set; }

        /// <summary>Цена товара, когда ценник был найден.</summary>
        public decimal Price { get; set; }

        /// <summary>Формат ценника (BadPricesReport.Id); null - не задан.</summary>
        public int? ReportId { get; set; }
    }
}
