/*
 * Declares the contract returning Farm records for a sync query. The query type is fully qualified
 * because its namespace is not imported.
 */
using Solnoto.Core.ClientApp.CommandResults;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.SupplierEntities;
using StructureMap;
using MasterDataAllocation = Solnoto.Core.Domain.Master.MasterDataAllocation;

namespace Solnoto.Core.Server.Services.MasterDataSyncServices
{
    public interface ISyncFarmMasterDataService
    {
        SyncMasterDataInfo<Farm> NewGetFarm(Solnoto.Core.Utility.MasterData.QueryMasterData myQuery);
    }
}
