using System;

namespace ObmeMex.Domain.Data.Incomes
{
    /// <summary>
    /// Строка приходной накладной: товар, ожидаемые (Need) и фактические (Fact) количество, цена и НДС.
    /// </summary>
    public class IncomeItem
    {
        /// <summary>Ключ строки; null - строка ещё не сохранена.</summary>
        public Key Key { get; set; }

        /// <summary>Ид накладной, которой принадлежит строка.</summary>
        public long IncomeId { get; set; }

        public long AssortmentId { get; set; }

        public string AssortmentExtCode { get; set; }

        public string AssortmentName { get; set; }

        public string AssortmentName2 { get; set; }

        public string AssortmentName3 { get; set; }

        /// <summary>Дата производства (текст от поставщика).</summary>
        public string veDateBirth { get; set; }

        /// <summary>Поставка (текст от поставщика), различает строки одного товара.</summary>
        public string dPost { get; set; }

        /// <summary>Количество по документу поставщика ("Надо").</summary>
        public decimal? QtyNeed { get; set; }

        /// <summary>Принятое количество ("Факт").</summary>
        public decimal? QtyFact { get; set; }

        public decimal? PriceNeed { get; set; }

        public decimal? PriceFact { get; set; }

        public decimal? PriceFactTotal { get; set; }

        public decimal VatNeed { get; set; }

        public decimal VatFact { get; set; }

        /// <summary>Штучный (true) или весовой (false) товар.</summary>
        public bool IsCountable { get; set; }

        /// <summary>Внешний код строки (выдаётся сервером при передаче).</summary>
        public string ExtCode { get; set; }

        /// <summary>Первое и последнее изменение строки на ТСД.</summary>
        public DateTime? Fdm { get; set; }

        public DateTime? Ldm { get; set; }

        /// <summary>Расхождение факта с документом (факт минус надо); null - расхождения нет.</summary>
        public decimal? Discrepancy
        {
            get
            {
                var need = QtyNeed ?? 0;
                var fact = QtyFact ?? 0;
                return need == fact ? (decimal?) null : fact - need;
            }
        }
    }
}
