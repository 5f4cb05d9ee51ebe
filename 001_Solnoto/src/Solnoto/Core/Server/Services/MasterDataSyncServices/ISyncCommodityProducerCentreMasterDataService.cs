/*
 * Declares the contract returning allocation records as SyncMasterDataInfo of MasterDataAllocation
 * for a sync query. The alias pins that type to Solnoto.Core.Domain.Master, and the query type is
 * fully qualified because its namespace is not imported.
 */
using Solnoto.Core.ClientApp.CommandResults;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.SupplierEntities;
using StructureMap;
using MasterDataAllocation = Solnoto.Core.Domain.Master.MasterDataAllocation;

namespace Solnoto.Core.Server.Services.MasterDataSyncServices
{
    public interface ISyncCommodityProducerCentreMasterDataService
    {
        SyncMasterDataInfo<MasterDataAllocation> NewGetCommodityProducerCentre(Solnoto.Core.Utility.MasterData.QueryMasterData myQuery);
    }
}
