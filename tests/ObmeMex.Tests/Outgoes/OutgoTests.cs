/*
 * Checks the outgo document's domain logic without storage: which barcode kinds find a line, and
 * how CreateOutgoItem builds a line that is not yet added. It also checks that GetSortedItems
 * returns a new list, and how OutgoHeaderService turns the configured header fields into texts.
 * Each test builds its own three-line outgo with CreateOutgo.
 */
using System;
using System.Linq;
using ObmeMex.Domain;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Outgoes;
using ObmeMex.Domain.Settings;
using Xunit;

namespace ObmeMex.Tests.Outgoes
{
    public class OutgoTests
    {
        /// <summary>
        /// The third line has no QtyFact, and the codes "10", "9" and "100" separate numeric order
        /// from string order.
        /// </summary>
        private static Outgo CreateOutgo()
        {
            var outgo = new Outgo { Key = new Key(5), Number = "501", Date = new DateTime(2024, 5, 2), ContractorName = "Магазин 1" };
            outgo.OutgoItems.Add(new OutgoItem { AssortmentId = 10, AssortmentExtCode = "10", AssortmentName = "Сок", QtyFact = 3 });
            outgo.OutgoItems.Add(new OutgoItem { AssortmentId = 11, AssortmentExtCode = "9", AssortmentName = "Вода", QtyFact = 1 });
            outgo.OutgoItems.Add(new OutgoItem { AssortmentId = 12, AssortmentExtCode = "100", AssortmentName = "Арбуз" });
            return outgo;
        }

        [Fact]
        public void LineIsFoundByGoodsOrWeightCodeAndByLocalCodeOnlyWhenAllowed()
        {
            var outgo = CreateOutgo();

            Assert.Equal(11, outgo.FindItem(new SpravBarcodeData("460", 1, 11), false).AssortmentId);
            // A weight barcode finds its line by the goods code it carries, here "100", even with
            // local-code lookup off.
            Assert.Equal(12, outgo.FindItem(new WeightBarcodeData("2200100", 1, "100", 1.2m), false).AssortmentId);
            Assert.Null(outgo.FindItem(new ExtCodeBarcodeData("9", 1, "9"), false));
            Assert.Equal(11, outgo.FindItem(new ExtCodeBarcodeData("9", 1, "9"), true).AssortmentId);
            // Unknown goods id 99 gives null even when local codes are allowed.
            Assert.Null(outgo.FindItem(new SpravBarcodeData("461", 1, 99), true));
        }

        [Fact]
        public void NewLineIsForThisOutgoAndNotAddedUntilStored()
        {
            var outgo = CreateOutgo();

            var item = outgo.CreateOutgoItem(new Domain.Data.Sprav.Assortment { Key = new Key(13), ExtCode = "13", Name = "Хлеб", IsCountable = true });

            // The line takes OutgoId from the outgo's key 5, and AssortmentId and countability
            // from the assortment.
            Assert.Equal(5, item.OutgoId);
            Assert.Equal(13, item.AssortmentId);
            Assert.True(item.IsCountable);
            Assert.Null(item.QtyFact);
            // The count stays 3 because the new line is not added to OutgoItems here.
            Assert.Equal(3, outgo.OutgoItems.Count);
        }

        [Fact]
        public void LinesAreSortedByParameterAndDirectionInANewList()
        {
            var outgo = CreateOutgo();

            // Ordinal string order would put "10" and "100" before "9".
            Assert.Equal(new[] { "9", "10", "100" }, outgo.GetSortedItems(OutgoItemSortOrderParam.ExtCode, SortOrder.Ascending).Select(i => i.AssortmentExtCode));
            Assert.Equal(new[] { "Сок", "Вода", "Арбуз" }, outgo.GetSortedItems(OutgoItemSortOrderParam.Name, SortOrder.Descending).Select(i => i.AssortmentName));
            // Document order comes back as a copy, so removing its first entry leaves OutgoItems
            // unchanged.
            var asInDocument = outgo.GetSortedItems(OutgoItemSortOrderParam.DocSortOrder, SortOrder.Descending);
            asInDocument.RemoveAt(0);
            Assert.Equal(new long[] { 10, 11, 12 }, outgo.OutgoItems.Select(i => i.AssortmentId));
        }

        [Fact]
        public void HeaderServiceShowsUsedFieldsInTheirSortOrder()
        {
            var fields = new[]
                             {
                                 new OutgoHeaderField(OutgoHeaderFields.Num, true, 2),
                                 new OutgoHeaderField(OutgoHeaderFields.Date, true, 1),
                                 new OutgoHeaderField(OutgoHeaderFields.Supply, false, 0),
                                 new OutgoHeaderField(OutgoHeaderFields.Status, true, 3),
                             };
            // The service reads the fields through the delegate on each call, so a later change to
            // the array is picked up without a new service.
            var service = new OutgoHeaderService(() => fields);
            var outgo = CreateOutgo();

            // Supply is unused, so three of the four fields count, ordered by their sort value:
            // Date, Num, Status.
            Assert.Equal(3, service.GetHeaderFieldCount());
            Assert.Equal(OutgoHeaderFields.Date, service.GetOutgoHeaderField(0).Field);
            // Indexes count only used fields in sort order, so 0 is the date and 1 is the number.
            Assert.Equal("02.05.2024", service.GetHeaderField(outgo, 0));
            Assert.Equal("501", service.GetHeaderField(outgo, 1));
            // In the single string the date follows "от", the number follows "№", and an
            // unapproved status reads "Не утв.".
            Assert.Equal("от 02.05.2024 №501 Не утв.", service.GetHeaderAsSingleString(outgo));

            fields[0].IsUsed = fields[1].IsUsed = fields[3].IsUsed = false;
            // With no field in use, the single string falls back to the number and then the date.
            Assert.Equal("№501 от 02.05.2024", service.GetHeaderAsSingleString(outgo));
        }
    }
}
