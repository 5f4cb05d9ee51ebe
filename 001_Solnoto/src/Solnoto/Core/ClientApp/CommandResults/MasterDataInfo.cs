/*
 * Pairs a master-data entity name with the timestamp of its last sync.
 */
using System;

namespace Solnoto.Core.ClientApp.CommandResults
{
    public class MasterDataInfo
    {
        public DateTime LastSyncTimeStamp { get; set; }
        public string EntityName { get; set; }
    }
}
