/*
 * Tests the PayCheck object without screens: how added goods merge into lines, how the total is
 * computed and rounded, how lines are found from parsed barcodes, how they are sorted and how the
 * check is serialized. Milk is marked countable at 59.90. Cheese is priced at 799.99 and added in
 * fractions, which exercises the rounding.
 */
using System.IO;
using System.Linq;
using ObmeMex.DAL;
using ObmeMex.Domain;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.QBuster;
using ObmeMex.Domain.Data.Sprav;
using Xunit;

namespace ObmeMex.Tests.Prices
{
    public class PayCheckTests
    {
        private static readonly Assortment Milk = new Assortment { Key = new Key(10), Code = 10, ExtCode = "110", Name = "Молоко", Price = 59.90m, IsCountable = true };
        private static readonly Assortment Cheese = new Assortment { Key = new Key(20), Code = 20, ExtCode = "220", Name = "Сыр", Price = 799.99m };

        [Fact]
        public void TheSameGoodsAndBarcodeAddsToItsLineAndAnotherBarcodeMakesANewLine()
        {
            var payCheck = new PayCheck();
            payCheck.AddPayCheck(Milk, 1m, "4600000000010");
            // The same goods with the same barcode gives quantity 2 on one line.
            payCheck.AddPayCheck(Milk, 1m, "4600000000010");
            payCheck.AddPayCheck(Milk, 6m, "4600000000060");          // a pack: its own line
            payCheck.AddPayCheck(Cheese, 0.347m, "2322000003470");      // weighed goods
            // Each cheese barcode differs, so these make two more lines, four in all.
            payCheck.AddPayCheck(Cheese, 0.212m, "2322000002120");

            Assert.Equal(4, payCheck.ItemsCount);
            // The two milk lines together hold 2 + 6 = 8.
            Assert.Equal(8m, payCheck.GetPayCheckItems("110").Sum(i => i.Qty));
            Assert.True(payCheck.IsPayСheckItemExists("220"));
            Assert.False(payCheck.IsPayСheckItemExists("330"));
            // 2 x 59.90 + 6 x 59.90 + 277.60 (277.596) + 169.60 (169.597876 -> 169.5979 -> 169.60)
            Assert.Equal(119.80m + 359.40m + 277.60m + 169.60m, payCheck.TotalSum);
        }

        [Fact]
        public void DeletingALineAndChangingItsQtyChangeTheTotal()
        {
            var payCheck = new PayCheck();
            payCheck.AddPayCheck(Milk, 2m, "a");
            payCheck.AddPayCheck(Cheese, 1m, "b");
            var cheese = payCheck.GetPayCheckItems("220").Single();

            payCheck.DeletePayCheckItem(cheese);
            // Setting Qty on the returned line changes the total: 3 × 59.90 = 179.70.
            payCheck.GetPayCheckItems().Single().Qty = 3m;

            Assert.Equal(1, payCheck.ItemsCount);
            Assert.Equal(179.70m, payCheck.TotalSum);
        }

        [Fact]
        public void LinesAreFoundByGoodsByWeightCodeAndByTypedCodeOnlyWhenAllowed()
        {
            var payCheck = new PayCheck();
            payCheck.AddPayCheck(Milk, 1m, "m1");
            payCheck.AddPayCheck(Milk, 6m, "m6");
            payCheck.AddPayCheck(Cheese, 0.5m, "c1");

            // A reference-book barcode for goods 10 finds both milk lines, whatever barcode each
            // was added with.
            Assert.Equal(2, payCheck.FindItems(new SpravBarcodeData("m1", 1m, 10), false).Count());
            // A weight barcode matches by its goods code 220, so it finds line c1 even though the
            // scanned barcode is c2.
            Assert.Equal("c1", payCheck.FindItems(new WeightBarcodeData("c2", 1m, "220", 0.4m), false).Single().Barcode);
            Assert.Empty(payCheck.FindItems(new ExtCodeBarcodeData("110", 1m, "110"), false));
            // A typed ext code finds lines only when the second argument is true.
            Assert.Equal(2, payCheck.FindItems(new ExtCodeBarcodeData("110", 1m, "110"), true).Count());
            Assert.Empty(payCheck.FindItems(null, true));
        }

        [Fact]
        public void SortingKeepsEntryOrderOrOrdersByTheChosenColumn()
        {
            var payCheck = new PayCheck();
            payCheck.AddPayCheck(Cheese, 1m, "c");
            payCheck.AddPayCheck(Milk, 3m, "m");

            // StateOfItems keeps entry order: cheese, then milk.
            Assert.Equal(new[] { "220", "110" }, payCheck.GetSortedItems(PayCheckItemSortOrderParam.StateOfItems, SortOrder.Ascending).Select(i => i.Assortment.ExtCode));
            Assert.Equal(new[] { "110", "220" }, payCheck.GetSortedItems(PayCheckItemSortOrderParam.ExtCode, SortOrder.Ascending).Select(i => i.Assortment.ExtCode));
            // By sum descending, cheese at 799.99 comes before milk at 3 × 59.90 = 179.70. By qty
            // descending, milk's 3 comes before cheese's 1.
            Assert.Equal(new[] { "220", "110" }, payCheck.GetSortedItems(PayCheckItemSortOrderParam.Sum, SortOrder.Descending).Select(i => i.Assortment.ExtCode));
            Assert.Equal(new[] { "110", "220" }, payCheck.GetSortedItems(PayCheckItemSortOrderParam.Qty, SortOrder.Descending).Select(i => i.Assortment.ExtCode));
        }

        [Fact]
        public void ThePayCheckIsSerializedWithItsLinesAndTotal()
        {
            var payCheck = new PayCheck();
            payCheck.AddPayCheck(Milk, 2m, "4600000000010");
            payCheck.AddPayCheck(Cheese, 0.5m, "c1");

            DataDocument document;
            using (var stream = new MemoryStream())
            {
                Serializer.SerializePayCheck(payCheck, stream);
                stream.Position = 0;
                document = DataDocument.Load(stream);
            }

            Assert.Equal("payCheck", document.Kind);
            // 2 × 59.90 = 119.80 plus 0.5 × 799.99 = 399.995, rounded to 400.00, gives 519.80,
            // written with a point and two decimals.
            Assert.Equal("519.80", document.Params["totalSum"]);
            var rows = document.GetRows("payCheckItem");
            Assert.Equal(new[] { "10", "20" }, rows.Select(r => r["assortmentId"]));
            Assert.Equal("4600000000010", rows[0]["barcode"]);
            // The quantity keeps its own digits, 0.5, while the sum always has two decimals.
            Assert.Equal("0.5", rows[1]["qty"]);
            Assert.Equal("400.00", rows[1]["sum"]);
        }
    }
}
