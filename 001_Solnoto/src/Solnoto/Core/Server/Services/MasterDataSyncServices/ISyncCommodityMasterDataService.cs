/*
 * Declares the contract that answers a QueryMasterData with a SyncMasterDataInfo of Commodity
 * records, the result shape every sync contract in this group shares.
 */
using Solnoto.Core.ClientApp.CommandResults;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Utility.MasterData;
using StructureMap;

namespace Solnoto.Core.Server.Services.MasterDataSyncServices
{
    public interface ISyncCommodityMasterDataService
    {
        SyncMasterDataInfo<Commodity> GetSyncCommodities(QueryMasterData myQuery);
    }
}
