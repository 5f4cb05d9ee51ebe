/*
 * Generic batch of master-data items and deleted items for one entity name, stamped with the
 * server time.
 */
using System;
using System.Linq;

namespace Solnoto.Core.ClientApp.CommandResults
{
    public class SyncMasterDataInfo<T> where T : class
    {
        public string EntityName { get; set; }
        public DateTime ServerTimeStamp { get; set; }
        public T[] MasterDataItems { get; set; }
        public T[] DeletedMasterDataItems { get; set; }
        
        /// <summary>
        /// Counts only MasterDataItems, giving 0 when that array is null; deleted items are not
        /// counted.
        /// </summary>
        public int ItemCount()
        {
            if (MasterDataItems == null)
                return 0;
            return MasterDataItems.Count();
        }
    }
}
