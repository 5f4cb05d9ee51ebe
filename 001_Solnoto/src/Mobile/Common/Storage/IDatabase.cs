using System;

namespace Mobile.Common.Storage
{
    /// <summary>
    /// The app's local database, as the framework sees it.
    /// </summary>
    public interface IDatabase
    {
        int DeleteAll(Type type);

        void RunInTransaction(Action action);
    }
}
