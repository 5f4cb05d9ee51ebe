/*
 * Reply for one master-data sync step: the entity info, whether the sync is complete, and the ids
 * of deleted items; the constructor starts that id list empty.
 */
using System;
using System.Collections.Generic;

namespace Solnoto.Core.ClientApp.CommandResults
{
    public class ResponseMasterDataInfo : ResponseBase
    {
        public ResponseMasterDataInfo()
        {
            DeletedItems = new List<Guid>();
        }

        public MasterDataInfo MasterData { get; set; }
        public bool SyncIsComplete { get; set; }
        public List<Guid> DeletedItems { get; set; }
    }
}
