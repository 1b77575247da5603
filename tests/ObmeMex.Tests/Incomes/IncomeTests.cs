/*
 * Pins the Income document's behaviour on a three-line sample built by NewIncome. It covers
 * finding lines by goods barcode, weight barcode or external code, and natural sorting of lines.
 * It also covers fact totals with VAT included in the price, and change notification on the
 * header. Each test builds its own sample, so no state passes between tests.
 */
using System.Linq;
using ObmeMex.Domain;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Domain.Extensions;
using Xunit;

namespace ObmeMex.Tests.Incomes
{
    public class IncomeTests
    {
        private static Income NewIncome()
        {
            var income = new Income();
            income.IncomeItems.Add(new IncomeItem { AssortmentId = 10, AssortmentExtCode = "10", AssortmentName = "Молоко", QtyNeed = 5, QtyFact = 5, PriceFact = 50, VatFact = 10, IsCountable = true });
            income.IncomeItems.Add(new IncomeItem { AssortmentId = 11, AssortmentExtCode = "9", AssortmentName = "Сыр", QtyNeed = 1.5m, QtyFact = 1.25m, PriceFact = 400, VatFact = 20 });
            income.IncomeItems.Add(new IncomeItem { AssortmentId = 10, AssortmentExtCode = "10", AssortmentName = "Молоко", QtyNeed = 2, dPost = "партия 2" });
            return income;
        }

        [Fact]
        public void ItemsAreFoundByGoodsBarcodeAndByCodeOnlyWhereAllowed()
        {
            var income = NewIncome();

            Assert.Equal(2, income.FindItems(new SpravBarcodeData("46001", 1, 10), false).Count);
            Assert.Same(income.IncomeItems[1], income.FindItem(new WeightBarcodeData("2209", 1, "9", 1.25m), false));
            Assert.Null(income.FindItem(new ExtCodeBarcodeData("9", 1, "9"), false));
            Assert.Same(income.IncomeItems[1], income.FindItem(new ExtCodeBarcodeData("9", 1, "9"), true));
            Assert.Same(income.IncomeItems[1], income.IncomeItems.Where(i => i.Discrepancy.HasValue).FindItem(new SpravBarcodeData("2", 1, 11), false));
        }

        [Fact]
        public void ItemsSortByCodeNaturallyAndKeepDocumentOrderUnsorted()
        {
            var income = NewIncome();

            // Codes sort naturally: as plain strings "10" would come before "9", but here 9 comes
            // first.
            Assert.Equal(new[] { "9", "10", "10" }, income.GetSortedItems(IncomeItemSortOrderParam.AssortmentExtCode, SortOrder.Ascending).Select(i => i.AssortmentExtCode));
            Assert.Equal(new decimal?[] { 5, 2, 1.5m }, income.GetSortedItems(IncomeItemSortOrderParam.QtyNeed, SortOrder.Descending).Select(i => i.QtyNeed));
            // Sorting by location keeps the lines in their document order, whichever direction is
            // asked for.
            Assert.Equal(income.IncomeItems, income.GetSortedItems(IncomeItemSortOrderParam.Location, SortOrder.Descending));
        }

        [Fact]
        public void FactTotalsIncludeVatInThePrice()
        {
            var income = NewIncome();

            income.CalcSumms();

            Assert.Equal(6.25m, income.TotalCnt);
            Assert.Equal(5m, income.CountableCnt);
            Assert.Equal(1.25m, income.NotCountableCnt);
            Assert.Equal(750m, income.TotalSum);
            // VAT is taken out of a VAT-inclusive amount: 250*10/110 = 250/11 and 500*20/120 =
            // 500/6.
            Assert.Equal(250m / 11 + 500m / 6, income.VatSum);
            Assert.Equal(750m - income.VatSum, income.WoVatSum);
            Assert.Null(income.IncomeItems[0].Discrepancy);
            Assert.Equal(-0.25m, income.IncomeItems[1].Discrepancy);
        }

        [Fact]
        public void EveryHeaderChangeIsAnnounced()
        {
            var income = new Income();
            var changed = new System.Collections.Generic.List<string>();
            income.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            income.IsApproved = true;
            // Setting the same value again must raise nothing, so IsApproved is announced only
            // once.
            income.IsApproved = true;
            income.Number = "1";

            Assert.Equal(new[] { "IsApproved", "Number" }, changed);
        }
    }
}
