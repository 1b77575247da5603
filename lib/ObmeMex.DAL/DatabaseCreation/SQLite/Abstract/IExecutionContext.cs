using System;
using System.Collections.Generic;
using System.Data;

namespace ObmeMex.DatabaseCreation.SQLite.Abstract
{
    /// <summary>
    /// An open connection to one SQLite file. SQL arguments are bound in order to @p0, @p1, ...
    /// (long/int/bool/decimal/double/string/DateTime/null; a DateTime is stored as "yyyy-MM-dd HH:mm:ss.fff" text,
    /// a bool as 0/1, a decimal as REAL).
    /// </summary>
    public interface IExecutionContext : IDisposable
    {
        string FullFileName { get; }

        /// <summary>Runs a statement; returns the number of rows changed.</summary>
        int Execute(string sql, params object[] args);

        /// <summary>The first column of the first row, or null.</summary>
        object Scalar(string sql, params object[] args);

        /// <summary>Maps every row of the result.</summary>
        IList<T> Query<T>(string sql, Func<IDataRecord, T> map, params object[] args);

        /// <summary>The rowid of the last row inserted through this context.</summary>
        long LastInsertRowId { get; }

        /// <summary>Runs the action in one transaction: committed when it returns, rolled back when it throws.</summary>
        void InTransaction(Action action);
    }
}
