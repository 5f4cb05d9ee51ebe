// Stand-in for SQLite.Net-PCL, written from the app's callers: the connection the app's Database
// class derives from, storing rows through Microsoft.Data.Sqlite.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SQLite.Net
{
    /// <summary>
    /// One open SQLite database file. Every call is serialised on this object, so the connection
    /// can be shared between threads. SQL parameters are '?' placeholders, filled in order from the
    /// arguments, which are stored the same way as property values (Guid as text, DateTime as ticks,
    /// enums and bool as integers).
    /// </summary>
    public class SQLiteConnection
    {
        private readonly object _lock = new object();
        private readonly SqliteConnection _connection;
        private SqliteTransaction _transaction;

        public SQLiteConnection(string databasePath)
        {
            DatabasePath = databasePath;
            var builder = new SqliteConnectionStringBuilder { DataSource = databasePath };
            _connection = new SqliteConnection(builder.ToString());
            _connection.Open();
        }

        public string DatabasePath { get; private set; }

        public int CreateTable<T>()
        {
            return CreateTable(typeof(T));
        }

        /// <summary>
        /// Creates the class's table unless it already exists.
        /// </summary>
        public int CreateTable(Type type)
        {
            var mapping = TableMapping.Get(type);
            var columns = string.Join(", ", mapping.Columns.Select(c => c.Declaration));
            return Execute("CREATE TABLE IF NOT EXISTS \"" + mapping.TableName + "\" (" + columns + ")");
        }

        /// <summary>
        /// All rows of the class's table, read again each time it is enumerated.
        /// </summary>
        public TableQuery<T> Table<T>()
        {
            return new TableQuery<T>(this);
        }

        /// <summary>
        /// Maps each result column to the property of that column name (case-insensitive); columns
        /// with no such property are skipped.
        /// </summary>
        public List<T> Query<T>(string sql, params object[] args)
        {
            return Query(typeof(T), sql, args).Cast<T>().ToList();
        }

        public T FindWithQuery<T>(string sql, params object[] args)
        {
            var rows = Query(typeof(T), sql, args);
            return rows.Count == 0 ? default(T) : (T)rows[0];
        }

        /// <summary>
        /// The row whose primary key equals pk, or null.
        /// </summary>
        public T Find<T>(object pk)
        {
            var row = Find(typeof(T), pk);
            return row == null ? default(T) : (T)row;
        }

        public int Execute(string sql, params object[] args)
        {
            lock (_lock)
            {
                using (var command = CreateCommand(sql, args))
                {
                    return command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// The first column of the first row, converted to T; default(T) when there is none (for
        /// example for an UPDATE).
        /// </summary>
        public T ExecuteScalar<T>(string sql, params object[] args)
        {
            lock (_lock)
            {
                using (var command = CreateCommand(sql, args))
                {
                    return (T)StorageConverter.FromStorage(command.ExecuteScalar(), typeof(T));
                }
            }
        }

        /// <summary>
        /// Inserts a row. An [AutoIncrement] key is assigned by SQLite and written back to obj.
        /// </summary>
        public int Insert(object obj)
        {
            return Insert(obj, "INSERT");
        }

        /// <summary>
        /// Inserts a row, replacing the row with the same primary key. An [AutoIncrement] key that is
        /// still 0 is assigned by SQLite, as with Insert.
        /// </summary>
        public int InsertOrReplace(object obj)
        {
            return Insert(obj, "INSERT OR REPLACE");
        }

        public int InsertOrReplaceAll(IEnumerable objects)
        {
            var count = 0;
            RunInTransaction(() =>
            {
                foreach (var obj in objects)
                {
                    count += InsertOrReplace(obj);
                }
            });
            return count;
        }

        /// <summary>
        /// Rewrites every column of the row with obj's primary key.
        /// </summary>
        public int Update(object obj)
        {
            if (obj == null)
            {
                return 0;
            }

            var mapping = TableMapping.Get(obj.GetType());
            var key = mapping.RequirePrimaryKey();
            var columns = mapping.Columns.Where(c => c != key).ToList();
            if (columns.Count == 0)
            {
                return 0;
            }

            var args = columns.Select(c => c.GetStoredValue(obj)).ToList();
            args.Add(key.GetStoredValue(obj));
            var sql = "UPDATE \"" + mapping.TableName + "\" SET "
                + string.Join(", ", columns.Select(c => "\"" + c.Name + "\" = ?"))
                + " WHERE \"" + key.Name + "\" = ?";
            return Execute(sql, args.ToArray());
        }

        /// <summary>
        /// Deletes the row with obj's primary key.
        /// </summary>
        public int Delete(object obj)
        {
            if (obj == null)
            {
                return 0;
            }

            var mapping = TableMapping.Get(obj.GetType());
            var key = mapping.RequirePrimaryKey();
            return Execute("DELETE FROM \"" + mapping.TableName + "\" WHERE \"" + key.Name + "\" = ?", key.GetStoredValue(obj));
        }

        public int DeleteAll<T>()
        {
            return DeleteAll(typeof(T));
        }

        public int DeleteAll(Type type)
        {
            return Execute("DELETE FROM \"" + TableMapping.Get(type).TableName + "\"");
        }

        internal List<object> Query(Type type, string sql, object[] args)
        {
            var mapping = TableMapping.Get(type);
            var rows = new List<object>();
            lock (_lock)
            {
                using (var command = CreateCommand(sql, args))
                using (var reader = command.ExecuteReader())
                {
                    var columns = new ColumnMapping[reader.FieldCount];
                    for (var i = 0; i < columns.Length; i++)
                    {
                        columns[i] = mapping.FindColumn(reader.GetName(i));
                    }

                    while (reader.Read())
                    {
                        var row = mapping.CreateInstance();
                        for (var i = 0; i < columns.Length; i++)
                        {
                            if (columns[i] != null)
                            {
                                columns[i].SetStoredValue(row, reader.GetValue(i));
                            }
                        }

                        rows.Add(row);
                    }
                }
            }

            return rows;
        }

        internal object Find(Type type, object pk)
        {
            var mapping = TableMapping.Get(type);
            var key = mapping.RequirePrimaryKey();
            var rows = Query(type, "SELECT * FROM \"" + mapping.TableName + "\" WHERE \"" + key.Name + "\" = ?", new[] { pk });
            return rows.Count == 0 ? null : rows[0];
        }

        /// <summary>
        /// Runs action in one transaction, or inside the one already open.
        /// </summary>
        public void RunInTransaction(Action action)
        {
            lock (_lock)
            {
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
                    _transaction.Dispose();
                    _transaction = null;
                }
            }
        }

        private int Insert(object obj, string verb)
        {
            if (obj == null)
            {
                return 0;
            }

            var mapping = TableMapping.Get(obj.GetType());
            var key = mapping.PrimaryKey;
            var assignKey = key != null && key.IsAutoIncrement
                && (verb == "INSERT" || Convert.ToInt64(key.Property.GetValue(obj)) == 0);
            var columns = mapping.Columns.Where(c => !(assignKey && c == key)).ToList();
            var sql = verb + " INTO \"" + mapping.TableName + "\" ("
                + string.Join(", ", columns.Select(c => "\"" + c.Name + "\""))
                + ") VALUES (" + string.Join(", ", columns.Select(c => "?")) + ")";
            var args = columns.Select(c => c.GetStoredValue(obj)).ToArray();
            lock (_lock)
            {
                var count = Execute(sql, args);
                if (assignKey)
                {
                    key.SetStoredValue(obj, ExecuteScalar<long>("SELECT last_insert_rowid()"));
                }

                return count;
            }
        }

        private SqliteCommand CreateCommand(string sql, object[] args)
        {
            var command = _connection.CreateCommand();
            command.Transaction = _transaction;
            if (args == null || args.Length == 0)
            {
                command.CommandText = sql;
                return command;
            }

            command.CommandText = NumberPlaceholders(sql);
            for (var i = 0; i < args.Length; i++)
            {
                command.Parameters.AddWithValue("?" + (i + 1), StorageConverter.ToStorage(args[i]));
            }

            return command;
        }

        /// <summary>
        /// Microsoft.Data.Sqlite binds parameters by name only, so each bare '?' outside quotes
        /// becomes '?1', '?2', ... in order.
        /// </summary>
        private static string NumberPlaceholders(string sql)
        {
            var result = new StringBuilder(sql.Length + 8);
            var number = 0;
            var closingQuote = '\0';
            for (var i = 0; i < sql.Length; i++)
            {
                var c = sql[i];
                if (closingQuote != '\0')
                {
                    if (c == closingQuote)
                    {
                        closingQuote = '\0';
                    }
                }
                else if (c == '\'' || c == '"' || c == '`')
                {
                    closingQuote = c;
                }
                else if (c == '[')
                {
                    closingQuote = ']';
                }
                else if (c == '?' && (i + 1 == sql.Length || !char.IsDigit(sql[i + 1])))
                {
                    result.Append('?').Append(++number);
                    continue;
                }

                result.Append(c);
            }

            return result.ToString();
        }
    }

    /// <summary>
    /// The rows of one table, for LINQ (FirstOrDefault, Where, ToList, Count).
    /// </summary>
    public class TableQuery<T> : IEnumerable<T>
    {
        private readonly SQLiteConnection _connection;

        internal TableQuery(SQLiteConnection connection)
        {
            _connection = connection;
        }

        public IEnumerator<T> GetEnumerator()
        {
            var table = TableMapping.Get(typeof(T)).TableName;
            return _connection.Query<T>("SELECT * FROM \"" + table + "\"").GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
