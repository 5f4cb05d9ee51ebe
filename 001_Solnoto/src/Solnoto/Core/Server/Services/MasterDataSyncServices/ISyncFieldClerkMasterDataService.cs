/*
 * Declares the contract whose NewGetFieldClerk method returns PurchasingClerk records for a sync
 * query. The query type is fully qualified because its namespace is not imported.
 */
using Solnoto.Core.ClientApp.CommandResults;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using StructureMap;
using MasterDataAllocation = Solnoto.Core.Domain.Master.MasterDataAllocation;

namespace Solnoto.Core.Server.Services.MasterDataSyncServices
{
    public interface ISyncFieldClerkMasterDataService
    {
        SyncMasterDataInfo<PurchasingClerk> NewGetFieldClerk(Solnoto.Core.Utility.MasterData.QueryMasterData q);
    }
}
