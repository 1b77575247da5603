using System;
using System.Collections.Generic;
using System.IO;
using ObmeMex.DAL;
using ObmeMex.DatabaseCreation.SQLite;
using ObmeMex.Dtos;
using Xunit;

namespace ObmeMex.Tests.Dal
{
    public class SerializerTests : IDisposable
    {
        private readonly TestDal _dal = new TestDal();

        public void Dispose()
        {
            _dal.Dispose();
        }

        [Fact]
        public void WrittenTablesAreReadBackWithoutFilteredKeysAndNulls()
        {
            var file = _dal.File("doc.sqlite");
            _dal.DbCreator.CreateIfNotExists(file, new DbSchema("doc.sqlite",
                new DbTable("line", "id INTEGER PRIMARY KEY", "docId INTEGER", "assortmentName TEXT", "qty REAL", "note TEXT")));
            using (var context = _dal.DbCreator.Open(file))
                context.Execute("INSERT INTO line (id, docId, assortmentName, qty) VALUES (1, 7, 'Сок', 2.5), (2, 7, 'Вода', 1), (3, 8, 'Хлеб', 1)");
            var filter = new KeyedWriterFilter();
            filter.AddKey("assortmentName");
            var stream = new MemoryStream();

            using (var context = _dal.DbCreator.Open(file))
            using (var writer = new DataWriter(stream, "doc", filter))
            {
                writer.Param("print", true);
                writer.WriteTable(context, "line", "SELECT id AS lineId, qty, note, assortmentName FROM line WHERE docId = @p0 ORDER BY id", 7L);
            }
            stream.Position = 0;
            var document = DataDocument.Load(stream);

            Assert.Equal("doc", document.Kind);
            Assert.Equal("1", document.Params["print"]);
            var rows = document.GetRows("line");
            Assert.Equal(2, rows.Count);
            Assert.Equal(new Dictionary<string, string> { { "lineId", "1" }, { "qty", "2.5" } }, rows[0]);
            Assert.Empty(document.GetRows("absent"));
        }
    }
}
