using System;
using System.IO;
using System.Linq;
using ObmeMex.DAL.DataSource.SQLite;
using ObmeMex.DatabaseCreation.SQLite;
using Xunit;

namespace ObmeMex.Tests.Dal
{
    public class DbCreatorTests : IDisposable
    {
        private static readonly DbSchema Schema = new DbSchema("test.sqlite",
            new DbTable("doc", "id INTEGER PRIMARY KEY", "name TEXT", "sum REAL", "date TEXT", "isApproved INTEGER NOT NULL DEFAULT 0"),
            new DbTable("line", "id INTEGER PRIMARY KEY", "docId INTEGER"))
            .Index("CREATE INDEX IF NOT EXISTS ix_line_docId ON line (docId)");

        private readonly TestDal _dal = new TestDal();

        public void Dispose()
        {
            _dal.Dispose();
        }

        [Fact]
        public void CreateIfNotExists_CreatesMissingFileWithSchemaAndCurrentVersion()
        {
            var file = _dal.File(@"sub/test.sqlite");

            _dal.DbCreator.CreateIfNotExists(file, Schema);

            Assert.True(File.Exists(file));
            Assert.Equal(_dal.DbCreator.DbCommands.Version, _dal.DbCreator.GetSchemaVersion(file));
            using (var context = _dal.DbCreator.Open(file))
                Assert.Equal(0L, Convert.ToInt64(context.Scalar("SELECT COUNT(*) FROM line")));
        }

        [Fact]
        public void CreateIfNotExists_LeavesAnExistingFileAlone()
        {
            var file = _dal.File("test.sqlite");
            _dal.DbCreator.CreateIfNotExists(file, Schema);
            using (var context = _dal.DbCreator.Open(file))
                context.Execute("INSERT INTO doc (id, name) VALUES (1, 'a')");

            _dal.DbCreator.CreateIfNotExists(file, Schema);

            using (var context = _dal.DbCreator.Open(file))
                Assert.Equal("a", context.Scalar("SELECT name FROM doc WHERE id = 1"));
        }

        [Fact]
        public void Upgrade_AddsMissingTablesAndColumnsKeepsRowsAndRaisesVersion()
        {
            var file = _dal.File("old.sqlite");
            Directory.CreateDirectory(_dal.Directory);
            using (var context = _dal.DbCreator.Open(file))
            {
                context.Execute("CREATE TABLE doc (id INTEGER PRIMARY KEY, name TEXT)");
                context.Execute("INSERT INTO doc (id, name) VALUES (5, 'old')");
            }
            Assert.Equal(new Version(0, 0), _dal.DbCreator.GetSchemaVersion(file));

            _dal.DbCreator.Upgrade(file, Schema);

            Assert.Equal(_dal.DbCreator.DbCommands.Version, _dal.DbCreator.GetSchemaVersion(file));
            using (var context = _dal.DbCreator.Open(file))
            {
                var row = context.Query("SELECT name, isApproved, sum FROM doc WHERE id = 5",
                    r => new { Name = r.GetText("name"), IsApproved = r.GetBool("isApproved"), Sum = r.GetDecOrNull("sum") }).Single();
                Assert.Equal("old", row.Name);
                Assert.False(row.IsApproved);
                Assert.Null(row.Sum);
                context.Execute("INSERT INTO line (id, docId) VALUES (1, 5)");
            }
        }

        [Fact]
        public void Upgrade_DoesNotLowerANewerVersionNorCreateAMissingFile()
        {
            var file = _dal.File("test.sqlite");
            _dal.DbCreator.Upgrade(file, Schema);
            Assert.False(File.Exists(file));

            _dal.DbCreator.CreateIfNotExists(file, Schema);
            using (var context = _dal.DbCreator.Open(file))
                _dal.DbCreator.SetInfo(context, "schemaVersion", "99.0");
            _dal.DbCreator.Upgrade(file, Schema);

            Assert.Equal(new Version(99, 0), _dal.DbCreator.GetSchemaVersion(file));
        }

        [Fact]
        public void StoredValuesComeBack()
        {
            var file = _dal.File("test.sqlite");
            _dal.DbCreator.CreateIfNotExists(file, Schema);
            var date = new DateTime(2024, 2, 29, 13, 45, 7, 123);

            using (var context = _dal.DbCreator.Open(file))
            {
                context.Execute("INSERT INTO doc (id, name, sum, date, isApproved) VALUES (@p0, @p1, @p2, @p3, @p4)", 7L, "Накладная", 1234.56m, date, true);
                context.Execute("INSERT INTO doc (id, name, sum, date) VALUES (@p0, @p1, @p2, @p3)", 8L, null, null, null);

                var rows = context.Query("SELECT * FROM doc ORDER BY id", r => new
                {
                    Id = r.GetLong("id"), Name = r.GetText("name"), Sum = r.GetDecOrNull("sum"),
                    Date = r.GetDateOrNull("date"), IsApproved = r.GetBool("isApproved")
                });

                Assert.Equal(7L, rows[0].Id);
                Assert.Equal("Накладная", rows[0].Name);
                Assert.Equal(1234.56m, rows[0].Sum);
                Assert.Equal(date, rows[0].Date);
                Assert.True(rows[0].IsApproved);
                Assert.Null(rows[1].Name);
                Assert.Null(rows[1].Sum);
                Assert.Null(rows[1].Date);
            }
        }

        [Fact]
        public void InTransaction_RollsBackWhenTheActionThrows()
        {
            var file = _dal.File("test.sqlite");
            _dal.DbCreator.CreateIfNotExists(file, Schema);

            using (var context = _dal.DbCreator.Open(file))
            {
                Assert.Throws<InvalidOperationException>(() => context.InTransaction(() =>
                {
                    context.Execute("INSERT INTO doc (id) VALUES (1)");
                    throw new InvalidOperationException();
                }));
                Assert.Equal(0L, Convert.ToInt64(context.Scalar("SELECT COUNT(*) FROM doc")));
            }
        }

        [Fact]
        public void NewKey_IsAboveEveryKeyAndNotReusedAfterDelete()
        {
            var file = _dal.File("test.sqlite");
            _dal.DbCreator.CreateIfNotExists(file, Schema);

            using (var context = _dal.DbCreator.Open(file))
            {
                context.Execute("INSERT INTO doc (id) VALUES (41)");
                var first = _dal.DbCreator.KeyProvider.NewKey(context, "doc");
                context.Execute("INSERT INTO doc (id) VALUES (@p0)", first);
                context.Execute("DELETE FROM doc WHERE id = @p0", first);
                var second = _dal.DbCreator.KeyProvider.NewKey(context, "doc");

                Assert.Equal(42L, first);
                Assert.Equal(43L, second);
            }
        }

        [Fact]
        public void Merge_CopiesReceivedRowsReplacingSameKeys()
        {
            var target = _dal.File("target.sqlite");
            var received = _dal.File("received.sqlite");
            _dal.DbCreator.CreateIfNotExists(target, Schema);
            _dal.DbCreator.CreateIfNotExists(received, Schema);
            using (var context = _dal.DbCreator.Open(target))
                context.Execute("INSERT INTO doc (id, name) VALUES (1, 'mine'), (2, 'old')");
            using (var context = _dal.DbCreator.Open(received))
                context.Execute("INSERT INTO doc (id, name) VALUES (2, 'new'), (3, 'added')");

            _dal.DbCreator.Merge(target, received, Schema);

            using (var context = _dal.DbCreator.Open(target))
                Assert.Equal(new[] { "mine", "new", "added" }, context.Query("SELECT name FROM doc ORDER BY id", r => r.GetText("name")));
        }
    }
}
