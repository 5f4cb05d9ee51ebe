/*
 * Declares the contract that answers a QueryMasterData with a SyncMasterDataInfo of
 * HubPreInspectionStore records, one of several hub store types that are each synchronised
 * separately.
 */
using Solnoto.Core.ClientApp.CommandResults;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Utility.MasterData;
using StructureMap;
using MasterDataAllocation = Solnoto.Core.Domain.Master.MasterDataAllocation;

namespace Solnoto.Core.Server.Services.MasterDataSyncServices
{
    public interface ISyncHubPreInspectionStoreMasterDataService
    {
        SyncMasterDataInfo<HubPreInspectionStore> GetSyncHubPreInspectionStore(QueryMasterData q);
    }
}
