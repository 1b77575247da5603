/*
 * Holds a catalog item's data and contains no logic of its own. Price is not nullable and feeds
 * the check line sums in PayCheckItem and the price sort in PayCheck. IsSameAssortment compares
 * Key to merge check lines, and an item without a Key matches only itself there.
 */
namespace ObmeMex.Domain.Data.Sprav
{
    /// <summary>
    /// Товар справочника.
    /// </summary>
    public class Assortment
    {
        public Key Key { get; set; }

        public long AssortmentGroupId { get; set; }

        public int Code { get; set; }

        public string ExtCode { get; set; }

        public string Name { get; set; }

        public string Name2 { get; set; }

        public string Name3 { get; set; }

        public string MeasureName { get; set; }

        public string IsCountableStr { get; set; }

        /// <summary>Штучный товар (не весовой).</summary>
        public bool IsCountable { get; set; }

        public decimal Price { get; set; }

        public decimal? PriceDiscount { get; set; }

        public decimal? RestQty { get; set; }

        public decimal? InTransitQty { get; set; }

        public int? ReportId { get; set; }

        /// <summary>Приход товара запрещён.</summary>
        public bool IsDenyIncome { get; set; }
    }
}
