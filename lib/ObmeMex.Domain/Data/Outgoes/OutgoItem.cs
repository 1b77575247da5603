using System;

namespace ObmeMex.Domain.Data.Outgoes
{
    /// <summary>
    /// Строка (товар) расходной накладной.
    /// </summary>
    public class OutgoItem
    {
        public Key Key { get; set; }

        /// <summary>Накладная, которой принадлежит строка.</summary>
        public long OutgoId { get; set; }

        public long AssortmentId { get; set; }

        public string AssortmentExtCode { get; set; }

        public string AssortmentName { get; set; }

        public string AssortmentName2 { get; set; }

        public string AssortmentName3 { get; set; }

        /// <summary>Введённое количество.</summary>
        public decimal? QtyFact { get; set; }

        /// <summary>Ожидаемое количество.</summary>
        public decimal? QtyNeed { get; set; }

        /// <summary>Штучный товар (иначе весовой).</summary>
        public bool IsCountable { get; set; }

        /// <summary>Код строки на сервере.</summary>
        public string ExtCode { get; set; }

        /// <summary>Время первого изменения.</summary>
        public DateTime? Fdm { get; set; }

        /// <summary>Время последнего изменения.</summary>
        public DateTime? Ldm { get; set; }
    }
}
