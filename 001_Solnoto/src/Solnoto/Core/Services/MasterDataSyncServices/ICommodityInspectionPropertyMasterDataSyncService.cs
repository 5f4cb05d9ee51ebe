using Solnoto.Core.ClientApp.CommandResults;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Utility.MasterData;
using StructureMap;
using MasterDataAllocation = Solnoto.Core.Domain.Master.MasterDataAllocation;

namespace Solnoto.Core.Services.MasterDataSyncServices
{
    /// <summary>
    /// Also declared in Solnoto.Core.Services.MasterDataSyncServices rather than the Server
    /// namespace. Returns inspection properties for a sync query.
    /// </summary>
    public interface ICommodityInspectionPropertyMasterDataSyncService
    {
        SyncMasterDataInfo<CommodityInspectionProperty> NewGetCommodityInspectionProperty(QueryMasterData myQuery);
    }
}
