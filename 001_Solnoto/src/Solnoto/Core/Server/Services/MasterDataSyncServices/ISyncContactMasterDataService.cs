/*
 * Declares the contract returning Contact records for a sync query. The query type is fully
 * qualified because its namespace is not among the imports.
 */
using Solnoto.Core.ClientApp.CommandResults;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using StructureMap;
using MasterDataAllocation = Solnoto.Core.Domain.Master.MasterDataAllocation;

namespace Solnoto.Core.Server.Services.MasterDataSyncServices
{
    public interface ISyncContactMasterDataService
    {
        SyncMasterDataInfo<Contact> NewGetContact(Solnoto.Core.Utility.MasterData.QueryMasterData myQuery);
    }
}
