/*
 * Declares the contract that answers a QueryMasterData with a SyncMasterDataInfo of Farmer
 * records.
 */
using Solnoto.Core.ClientApp.CommandResults;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Solnoto.Core.Utility.MasterData;
using StructureMap;

namespace Solnoto.Core.Server.Services.MasterDataSyncServices
{
    public interface ISyncFarmerService
    {
        SyncMasterDataInfo<Farmer> GetSyncFarmers(QueryMasterData myQuery);
    }
}
