/*
 * Wraps one open SQLite connection. Each call builds a command through CreateCommand, which
 * converts the arguments with ToDbValue and binds them as @p0, @p1, … in order. The command also
 * joins whatever transaction InTransaction holds. Execute, Scalar and Query dispose their command
 * and reader before returning, so only the connection stays open between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Mono.Data.Sqlite;
using ObmeMex.DatabaseCreation.SQLite.Abstract;

namespace ObmeMex.DAL.DataSource.SQLite
{
    /// <summary>An open Mono.Data.Sqlite connection to one file; see <see cref="IExecutionContext"/>.</summary>
    public class SqLiteExecutionContext : IExecutionContext
    {
        /// <summary>
        /// Text form of stored DateTime values; DataWriter uses it too, so dates in sent documents
        /// match the stored text.
        /// </summary>
        public const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss.fff";

        /// <summary>
        /// Null after Dispose; CreateCommand checks it and throws ObjectDisposedException.
        /// </summary>
        private SqliteConnection _connection;
        /// <summary>
        /// Non-null only while an outermost InTransaction call runs; every command built in that
        /// time is enlisted in it.
        /// </summary>
        private SqliteTransaction _transaction;

        public SqLiteExecutionContext(string fullFileName)
        {
            if (fullFileName == null) throw new ArgumentNullException("fullFileName");
            FullFileName = fullFileName;
            _connection = new SqliteConnection(string.Format("Data Source={0};Version=3", fullFileName));
            // Opened in the constructor, so a new context is ready for SQL at once and must be
            // disposed.
            _connection.Open();
        }

        public string FullFileName { get; private set; }

        public long LastInsertRowId
        {
            get { return Convert.ToInt64(Scalar("SELECT last_insert_rowid()"), CultureInfo.InvariantCulture); }
        }

        public int Execute(string sql, params object[] args)
        {
            using (var command = CreateCommand(sql, args))
            {
                return command.ExecuteNonQuery();
            }
        }

        public object Scalar(string sql, params object[] args)
        {
            using (var command = CreateCommand(sql, args))
            {
                var value = command.ExecuteScalar();
                // A SQL NULL comes back as null, the same as a query that returns no row.
                return value == DBNull.Value ? null : value;
            }
        }

        public IList<T> Query<T>(string sql, Func<IDataRecord, T> map, params object[] args)
        {
            if (map == null) throw new ArgumentNullException("map");
            var result = new List<T>();
            using (var command = CreateCommand(sql, args))
            using (var reader = command.ExecuteReader())
            {
                // map sees the reader positioned on each row in turn and must copy values out,
                // because the reader is disposed before the list is returned.
                while (reader.Read())
                    result.Add(map(reader));
            }
            return result;
        }

        public void InTransaction(Action action)
        {
            if (action == null) throw new ArgumentNullException("action");
            // A nested call just runs the action inside the outer transaction, so its exception
            // propagates and the outermost call rolls back everything.
            if (_transaction != null)
            {
                action();
                return;
            }

            _transaction = _connection.BeginTransaction();
            try
            {
                action();
                _transaction.Commit();
            }
            catch
            {
                _transaction.Rollback();
                throw;
            }
            finally
            {
                // Cleared in every case, so the next call begins a fresh transaction.
                _transaction.Dispose();
                _transaction = null;
            }
        }

        public void Dispose()
        {
            if (_connection == null)
                return;
            _connection.Dispose();
            _connection = null;
        }

        private SqliteCommand CreateCommand(string sql, object[] args)
        {
            if (_connection == null) throw new ObjectDisposedException("SqLiteExecutionContext");
            var command = _connection.CreateCommand();
            command.CommandText = sql;
            command.Transaction = _transaction;
            if (args != null)
            {
                for (var i = 0; i < args.Length; i++)
                    command.Parameters.AddWithValue("@p" + i.ToString(CultureInfo.InvariantCulture), ToDbValue(args[i]));
            }
            return command;
        }

        /// <summary>
        /// Maps CLR values to what SQLite stores: null becomes NULL, DateTime becomes
        /// DateTimeFormat text, bool becomes 1L or 0L, decimal becomes double (REAL), and an enum
        /// becomes its integer value, so a member with value 3 binds as 3L. Anything else is passed
        /// unchanged.
        /// </summary>
        private static object ToDbValue(object value)
        {
            if (value == null)
                return DBNull.Value;
            if (value is DateTime)
                return ((DateTime)value).ToString(DateTimeFormat, CultureInfo.InvariantCulture);
            if (value is bool)
                return (bool)value ? 1L : 0L;
            if (value is decimal)
                return (double)(decimal)value;
            if (value is Enum)
                return Convert.ToInt64(value, CultureInfo.InvariantCulture);
            return value;
        }
    }
}
