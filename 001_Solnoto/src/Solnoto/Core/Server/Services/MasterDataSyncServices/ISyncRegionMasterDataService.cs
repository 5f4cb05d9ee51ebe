/*
 * Declares the contract that answers a QueryMasterData with a SyncMasterDataInfo of Region
 * records.
 */
using Solnoto.Core.ClientApp.CommandResults;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Utility.MasterData;
using StructureMap;

namespace Solnoto.Core.Server.Services.MasterDataSyncServices
{
    public interface ISyncRegionMasterDataService
    {
        SyncMasterDataInfo<Region> GetSyncRegions(QueryMasterData queryMasterData);
    }
}
