/*
 * Serves one query's rows to a list a page at a time. Each fetch reruns the whole query with the
 * stored arguments and pages the result in memory.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Mobile.Common.Core.Data;

namespace Garrafen.Core.Storage
{
    /// <summary>
    /// The rows of one query, a page at a time for a list.
    /// </summary>
    public class SqliteDataSource<T> : IDataSource<T>
    {
        private readonly Database _database;
        private readonly string _sql;
        private readonly object[] _args;

        public SqliteDataSource(Database database, string sql, params object[] args)
        {
            _database = database;
            _sql = sql;
            _args = args;
        }

        public List<T> Fetch(int offset, int pageSize)
        {
            // Offset counts pages, not rows: offset 2 with pageSize 20 skips 40 rows and returns
            // rows 41 to 60, or fewer at the end.
            return _database.Query<T>(_sql, _args).Skip(offset * pageSize).Take(pageSize).ToList();
        }

        public Task<List<T>> FetchAsync(int offset, int pageSize)
        {
            // The fetch runs on the caller's thread, and its result is wrapped in a task that has
            // already completed.
            return Task.FromResult(Fetch(offset, pageSize));
        }
    }
}
