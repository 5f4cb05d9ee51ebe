using System.Collections.Generic;
using System.Linq;
using Mobile.Common.Storage;
using SQLite.Net;

namespace Garrafen.Core.Storage
{
    /// <summary>
    /// The app's one SQLite database, in the file the platform names; every persisted type has its
    /// table from the start.
    /// </summary>
    public class Database : SQLiteConnection, IDatabase
    {
        public Database(IFileSystemLocations fileSystemLocations)
            : base(fileSystemLocations.DatabaseLocation)
        {
            foreach (var type in DatabaseConfig.GetPersistentTypes().Distinct())
                CreateTable(type);
        }

        public List<T> GetAll<T>()
        {
            return Table<T>().ToList();
        }
    }
}
