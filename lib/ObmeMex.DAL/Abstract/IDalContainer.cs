/*
 * Resolves the data layer's services: for divisions a data source by file path, for reference
 * books, bad prices, incomes, outgoes, inventories and orders a data source bound to a division,
 * plus the database commands, creator, key provider and execution context factory.
 */
using ObmeMex.DatabaseCreation.SQLite.Abstract;
using ObmeMex.Domain.Data.Sprav;

namespace ObmeMex.DAL.Abstract
{
    public interface IDalContainer
    {
        IDivisionDataSource ResolveDivisionDataSource(string fullFileName);

        ISpravDataSource ResolveSpravDataSource(Division division);

        IBadPriceDataSource ResolveBadPriceDataSource(Division division);

        IIncomeDataSource ResolveIncomeDataSource(Division division);

        IOutgoDataSource ResolveOutgoDataSource(Division division);

        IInventoryDataSource ResolveInventoryDataSource(Division division);

        IOrderDataSource ResolveOrderDataSource(Division division);

        IDbCommands ResolveDbCommands();

        IDbCreator ResolveDbCreator();

        IKeyProvider ResolveKeyProvider();

        IExecutionContextFactory ResolveExecutionContextFactory();
    }
}
