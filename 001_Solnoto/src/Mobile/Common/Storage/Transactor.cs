using System;
using Mobile.Common.Util;

namespace Mobile.Common.Storage
{
    /// <summary>
    /// Runs work in one database transaction: all of it is kept, or none of it when it throws.
    /// </summary>
    public class Transactor
    {
        private readonly IDatabase _database;

        public Transactor(IDatabase database)
        {
            _database = database;
        }

        public Result<object> Transact(Action action)
        {
            try
            {
                _database.RunInTransaction(action);
                return Result<object>.Success(null);
            }
            catch (Exception e)
            {
                return Result<object>.Failure(e, e.Message);
            }
        }
    }
}
