/*
 * Declares the contract that answers a QueryMasterData with a SyncMasterDataInfo of
 * HubAcceptedGradeStore records, the store type kept apart from the rejected-grade and
 * pre-inspection stores.
 */
using Solnoto.Core.ClientApp.CommandResults;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Utility.MasterData;
using StructureMap;
using MasterDataAllocation = Solnoto.Core.Domain.Master.MasterDataAllocation;

namespace Solnoto.Core.Server.Services.MasterDataSyncServices
{
    public interface ISyncHubAcceptedGradeStoreMasterDataService
    {
        SyncMasterDataInfo<HubAcceptedGradeStore> GetSyncHubAcceptedGradeStore(QueryMasterData q);
    }
}
