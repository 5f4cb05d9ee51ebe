using System;
using Garrafen.Core.Storage;

namespace Garrafen.Mobile.Core.Sync
{
    public class SyncLogRepository
    {
        private readonly Database _database;

        public SyncLogRepository(Database database)
        {
            _database = database;
        }

        /// <summary>
        /// Records that the given kind of data was synced now.
        /// </summary>
        public void UpdateLastSyncTime(Type syncedType)
        {
            _database.InsertOrReplace(new SyncLog { EntityName = syncedType.Name, LastSyncTime = DateTime.Now });
        }
    }
}
