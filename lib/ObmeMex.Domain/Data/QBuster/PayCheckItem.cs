using System;
using ObmeMex.Domain.Data.Sprav;

namespace ObmeMex.Domain.Data.QBuster
{
    /// <summary>
    /// Строка предварительного чека: товар, количество и штрих-код, с которым она была добавлена.
    /// </summary>
    public class PayCheckItem
    {
        public PayCheckItem(Assortment assortment, decimal qty, string barcode)
        {
            if (assortment == null) throw new ArgumentNullException("assortment");
            Assortment = assortment;
            Qty = qty;
            Barcode = barcode;
        }

        public Assortment Assortment { get; private set; }

        public decimal Qty { get; set; }

        public string Barcode { get; private set; }

        /// <summary>Сумма строки: цена × количество, до копеек.</summary>
        public decimal Sum
        {
            get { return Math.Round(Assortment.Price * Qty, 2, MidpointRounding.AwayFromZero); }
        }
    }
}
