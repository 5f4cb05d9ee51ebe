/*
 * Declares the contract returning route and cost centre allocations as MasterDataAllocation for a
 * sync query. The alias pins that type, and the query type is fully qualified.
 */
using Solnoto.Core.ClientApp.CommandResults;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using StructureMap;
using MasterDataAllocation = Solnoto.Core.Domain.Master.MasterDataAllocation;

namespace Solnoto.Core.Server.Services.MasterDataSyncServices
{
    public interface ISyncRouteCostCentreMasterDataService
    {
        SyncMasterDataInfo<MasterDataAllocation> NewGetRouteCostCentre(Solnoto.Core.Utility.MasterData.QueryMasterData myQuery);
    }
}
