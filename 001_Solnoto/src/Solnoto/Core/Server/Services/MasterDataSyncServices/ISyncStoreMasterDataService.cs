/*
 * Declares the contract that answers a QueryMasterData with a SyncMasterDataInfo of Store records,
 * which is separate from the more specific hub store contracts.
 */
using Solnoto.Core.ClientApp.CommandResults;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Utility.MasterData;
using StructureMap;
using MasterDataAllocation = Solnoto.Core.Domain.Master.MasterDataAllocation;

namespace Solnoto.Core.Server.Services.MasterDataSyncServices
{
    public interface ISyncStoreMasterDataService
    {
        SyncMasterDataInfo<Store> GetSyncStores(QueryMasterData q);
    }
}
