using System;
using SQLite.Net.Attributes;

namespace Garrafen.Mobile.Core.Sync
{
    /// <summary>
    /// When one kind of data was last synced.
    /// </summary>
    public class SyncLog
    {
        [PrimaryKey]
        public string EntityName { get; set; }

        public DateTime LastSyncTime { get; set; }
    }
}
