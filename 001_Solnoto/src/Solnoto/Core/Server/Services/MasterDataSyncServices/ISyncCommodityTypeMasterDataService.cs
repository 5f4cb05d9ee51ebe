/*
 * Declares the contract returning CommodityType records for a sync query. The query type is
 * written fully qualified because Solnoto.Core.Utility.MasterData is not imported here.
 */
using Solnoto.Core.ClientApp.CommandResults;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.CommodityEntities;
using StructureMap;
using MasterDataAllocation = Solnoto.Core.Domain.Master.MasterDataAllocation;

namespace Solnoto.Core.Server.Services.MasterDataSyncServices
{
    public interface ISyncCommodityTypeMasterDataService
    {
        SyncMasterDataInfo<CommodityType> NewGetCommodityType(Solnoto.Core.Utility.MasterData.QueryMasterData myQuery);
    }
}
