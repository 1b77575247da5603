/*
 * Tests the SQLite income source, which keeps a received reference file beside a local file of
 * what the terminal enters. The constructor writes a received file with two incomes, using the
 * DAL's own schema, and then opens a source over it and its local file. Tests change data through
 * the source and then build a fresh one with NewSource, so each assertion reads what reached disk
 * and not objects still in memory. Loaded must go through GetIncomes first, because LoadIncome
 * fills the lines of an income object it is given.
 */
using System;
using System.IO;
using System.Linq;
using ObmeMex.DAL;
using ObmeMex.DAL.DataSource.SQLite;
using ObmeMex.Domain;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Dtos;
using ObmeMex.Tests.Dal;
using Xunit;

namespace ObmeMex.Tests.Incomes
{
    public class IncomeDataSourceTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so every test gets its own TestDal and
        /// its own pair of files.
        /// </summary>
        private readonly TestDal _dal = new TestDal();
        private readonly string _file;
        private readonly string _localFile;
        /// <summary>
        /// Not readonly: tests assign a new source over the same two files to prove that changes
        /// persisted.
        /// </summary>
        private IncomeDataSourceSqlite _source;

        public IncomeDataSourceTests()
        {
            _file = _dal.File("income.sqlite");
            _localFile = _dal.File("income.local.sqlite");
            // Milk need is 5 here, which the discrepancy check relies on: 4 entered minus 5 gives
            // -1.
            WriteReceivedFile(_file, 5m);
            _source = NewSource();
            // Run after the received file is written; the replace test shows this call creates the
            // local file when it is missing.
            _source.CreateIfNotExists();
        }

        public void Dispose()
        {
            _dal.Dispose();
        }

        private IncomeDataSourceSqlite NewSource()
        {
            return new IncomeDataSourceSqlite(_dal.DbCreator, _file, _localFile);
        }

        // As the back office writes the file the terminal downloads: the DAL's schema, then rows.
        private void WriteReceivedFile(string file, decimal milkQty, bool secondIncome = true)
        {
            _dal.DbCreator.CreateIfNotExists(file, IncomeDataSourceSqlite.Schema);
            using (var context = _dal.DbCreator.Open(file))
            {
                context.Execute("INSERT INTO income (id, number, date, contractorId, contractorName, extCode, barcode, expectedRowCount) " +
                                "VALUES (7, '101', '2024-03-01 00:00:00.000', 3, 'Молокозавод', 'S-7', '4600007', 2)");
                // Milk's qtyNeed comes from @p0, so the merge and replace tests can send another
                // need (9) and see which value wins; cheese is the uncountable line, with need
                // 1.5.
                context.Execute("INSERT INTO incomeItem (id, incomeId, assortmentId, assortmentExtCode, assortmentName, qtyNeed, priceNeed, vatNeed, isCountable) " +
                                "VALUES (70, 7, 10, '10', 'Молоко', @p0, 50, 10, 1), (71, 7, 11, '11', 'Сыр', 1.5, 400, 10, 0)", milkQty);
                context.Execute("INSERT INTO incomeBarcode (id, incomeId, barcode, assortmentId, multiplier) VALUES (1, 7, '2900001', 10, 6)");
                // The merge and replace tests pass false to get a file holding only income 7, so
                // they can check what becomes of income 8, which that file lacks.
                if (!secondIncome) return;
                context.Execute("INSERT INTO income (id, number, date, contractorId, contractorName) VALUES (8, '102', '2024-03-02 00:00:00.000', 4, 'Хлебозавод')");
                context.Execute("INSERT INTO incomeItem (id, incomeId, assortmentId, assortmentExtCode, assortmentName, qtyNeed, priceNeed, vatNeed) " +
                                "VALUES (80, 8, 20, '20', 'Хлеб', 10, 30, 10)");
            }
        }

        private Income Loaded(long id)
        {
            // Single throws when the key is absent, as it would be after a delete.
            var income = _source.GetIncomes().Single(i => i.Key.GetLongValue() == id);
            _source.LoadIncome(income);
            return income;
        }

        [Fact]
        public void EnteredFactsAndApprovalComeBackOverTheReceivedIncome()
        {
            var income = Loaded(7);
            var milk = income.IncomeItems.Single(i => i.AssortmentId == 10);
            milk.QtyFact = 4m;
            milk.PriceFact = 55m;
            milk.PriceFactTotal = 220m;
            _source.UpdateIncomeItem(milk);
            income.IsApproved = true;
            income.Comment = "без одной";
            _source.UpdateIncome(income);

            // A fresh source over the same files: what follows is read back from disk.
            _source = NewSource();
            var read = Loaded(7);

            Assert.True(read.IsApproved);
            Assert.False(read.IsLocallyCreated);
            Assert.Equal("без одной", read.Comment);
            Assert.Equal("4600007", read.Barcode);
            Assert.Equal(2u, read.ExpectedRowCount);
            Assert.Equal(new[] { 70L, 71L }, read.IncomeItems.Select(i => i.Key.GetLongValue()));
            Assert.Equal(4m, read.IncomeItems[0].QtyFact);
            Assert.Equal(5m, read.IncomeItems[0].QtyNeed);
            // Discrepancy is fact minus need: 4 - 5 = -1.
            Assert.Equal(-1m, read.IncomeItems[0].Discrepancy);
            Assert.Null(read.IncomeItems[1].QtyFact);
            Assert.Equal(10m, read.IncomeItems[1].VatFact);
            Assert.Equal(400m, read.IncomeItems[1].PriceFact); // a line not entered: the planned price and VAT
            Assert.False(Loaded(8).IsApproved);
            // 220 and 4 are the milk line's entered total and quantity alone; the cheese line has
            // no fact and adds nothing, whereas counting its planned 1.5 at 400 would make the sum
            // 820.
            Assert.Equal(220m, _source.GetInvoiceItemSum(7));
            Assert.Equal(4m, _source.GetInvoiceItemCount(7));
        }

        [Fact]
        public void IncomeCreatedOnTheTerminalGetsKeysNoReceivedIncomeHas()
        {
            var income = new Income { Number = "Т-1", Date = new DateTime(2024, 3, 5), ContractorId = 3, ContractorName = "Молокозавод", CanAddAssortments = true };
            // CreateIncome gives the income the key read just below, so the new line can point at
            // it.
            _source.CreateIncome(income);
            var line = new IncomeItem { IncomeId = income.Key.GetLongValue(), AssortmentId = 20, AssortmentName = "Хлеб", QtyFact = 2m };
            _source.CreateIncomeItem(line);

            var incomes = NewSource().GetIncomes().ToList();

            Assert.Equal(3, incomes.Count);
            var created = incomes.Single(i => i.Number == "Т-1");
            Assert.True(created.IsLocallyCreated);
            Assert.True(created.CanAddAssortments);
            // Keys of incomes made on the terminal must not collide with the received ids 7 and 8.
            Assert.DoesNotContain(incomes.Where(i => i != created), i => i.Key == created.Key);
            Assert.Equal(2m, _source.GetIncomeItem(created, line.Key.GetLongValue()).QtyFact);
            // Bread (assortment 20) is on income 8 and on the created income; descending order
            // puts 8 first, so the created key is below 8.
            Assert.Equal(new[] { 8L, created.Key.GetLongValue() }, _source.GetIncomeKeysByAssortmentKey(20).OrderByDescending(k => k));
        }

        [Fact]
        public void IncomeBarcodesFindTheirIncome()
        {
            var barcode = _source.GetBarcode(7, "2900001");

            Assert.Equal(10, barcode.AssortmentId);
            Assert.Equal(6m, barcode.Multiplier);
            // Barcode lookup is scoped to one income: the same code under income 8 gives null.
            Assert.Null(_source.GetBarcode(8, "2900001"));
            Assert.Equal(new[] { 7L }, _source.GetIncomeKeysByIncomeItemBarcode("2900001"));
        }

        [Fact]
        public void DeletedIncomesAndLinesStayDeleted()
        {
            var income = Loaded(7);
            income.IncomeItems[0].QtyFact = 1m;
            // The line is saved with a fact before it is removed, so removal must also drop an
            // entry already in the local file.
            _source.UpdateIncomeItem(income.IncomeItems[0]);
            _source.RemoveIncomeItem(income.IncomeItems[0]);
            _source.DeleteIncome(8);

            _source = NewSource();

            Assert.Equal(new[] { 7L }, _source.GetIncomes().Select(i => i.Key.GetLongValue()));
            Assert.Equal(new[] { 71L }, Loaded(7).IncomeItems.Select(i => i.Key.GetLongValue()));
        }

        [Fact]
        public void MergingAReceivedFileReplacesItsIncomesAndKeepsWhatWasEntered()
        {
            var income = Loaded(7);
            income.IncomeItems[0].QtyFact = 3m;
            _source.UpdateIncomeItem(income.IncomeItems[0]);
            var received = _dal.File("received.sqlite");
            // The new received file has milk need 9, no income 8 and, after the delete below, no
            // cheese line.
            WriteReceivedFile(received, 9m, false);
            using (var context = _dal.DbCreator.Open(received))
                context.Execute("DELETE FROM incomeItem WHERE id = 71");

            _source.Merge(received);

            Assert.Equal(new[] { 7L, 8L }, _source.GetIncomes().Select(i => i.Key.GetLongValue()).OrderBy(k => k));
            var merged = Loaded(7);
            Assert.Equal(new[] { 70L }, merged.IncomeItems.Select(i => i.Key.GetLongValue()));
            Assert.Equal(3m, merged.IncomeItems[0].QtyFact);
        }

        [Fact]
        public void ReplacingTheReceivedFileDropsWhatWasEntered()
        {
            var income = Loaded(7);
            income.IsApproved = true;
            _source.UpdateIncome(income);
            var received = _dal.File("received.sqlite");
            WriteReceivedFile(received, 9m, false);

            // "Заменить все" as PageIncomeReceiveDatePresenter does it.
            File.Delete(_source.ReferenceFullFileName);
            File.Move(received, _source.ReferenceFullFileName);
            File.Delete(_source.LocalFullFileName);
            _source.CreateIfNotExists();

            var read = Loaded(7);
            Assert.Equal(new[] { 7L }, _source.GetIncomes().Select(i => i.Key.GetLongValue()));
            Assert.False(read.IsApproved);
            Assert.Equal(9m, read.IncomeItems[0].QtyNeed);
            Assert.True(_source.IsLocalExists());
        }

        [Fact]
        public void SerializedIncomeHoldsTheEnteredLinesWithoutFilteredKeys()
        {
            var income = Loaded(7);
            income.IncomeItems[0].QtyFact = 4m;
            _source.UpdateIncomeItem(income.IncomeItems[0]);
            // Keys added to the filter are left out of each serialized row, as the last two
            // assertions check.
            var filter = new KeyedWriterFilter();
            filter.AddKey("assortmentName");
            filter.AddKey("incomeId");

            DataDocument document;
            using (var stream = new MemoryStream())
            {
                _source.SerializeIncome(7, filter, stream);
                // Rewound so DataDocument reads from the start of what was written.
                stream.Position = 0;
                document = DataDocument.Load(stream);
            }

            Assert.Equal("income", document.Kind);
            Assert.Equal("S-7", document.GetRows("income").Single()["extCode"]);
            var lines = document.GetRows("incomeItem");
            // Both lines are written, cheese included though it has no fact; values come back as
            // strings, so 4m reads "4".
            Assert.Equal(new[] { "70", "71" }, lines.Select(r => r["id"]));
            Assert.Equal("4", lines[0]["qtyFact"]);
            Assert.False(lines[0].ContainsKey("assortmentName"));
            Assert.False(lines[0].ContainsKey("incomeId"));
        }
    }
}
