using System;
using System.Linq;
using ObmeMex.DAL.DataSource.SQLite;
using Xunit;

namespace ObmeMex.Tests.Dal
{
    public class DivisionDataSourceTests : IDisposable
    {
        private readonly TestDal _dal = new TestDal();

        public void Dispose()
        {
            _dal.Dispose();
        }

        [Fact]
        public void GetDivisions_IsEmptyBeforeTheListIsReceived()
        {
            var dataSource = new DivisionDataSourceSqlite(_dal.DbCreator, _dal.File("divisions.sqlite"));

            Assert.Empty(dataSource.GetDivisions());
            Assert.False(dataSource.IsExists());
        }

        [Fact]
        public void ReceivedDivisionsAreReadAndDeleted()
        {
            var file = _dal.File("divisions.sqlite");
            _dal.DbCreator.CreateIfNotExists(file, DivisionDataSourceSqlite.Schema);
            using (var context = _dal.DbCreator.Open(file))
                context.Execute("INSERT INTO division (id, name, extCode) VALUES (1, 'Склад', '001'), (2, 'Магазин', '002')");
            var dataSource = new DivisionDataSourceSqlite(_dal.DbCreator, file);

            var divisions = dataSource.GetDivisions();
            dataSource.DeleteDivision(2);

            Assert.Equal(new[] { "Магазин", "Склад" }, divisions.Select(d => d.Name));
            Assert.Equal("002", divisions[0].ExtCode);
            Assert.Equal(2L, divisions[0].Id);
            Assert.Equal(new[] { 1L }, dataSource.GetDivisions().Select(d => d.Id));
        }
    }
}
