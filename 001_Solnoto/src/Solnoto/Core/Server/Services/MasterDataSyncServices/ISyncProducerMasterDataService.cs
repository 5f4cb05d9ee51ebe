/*
 * Declares the contract returning Producer records for a sync query. The query type is fully
 * qualified because its namespace is not imported.
 */
using Solnoto.Core.ClientApp.CommandResults;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using StructureMap;
using MasterDataAllocation = Solnoto.Core.Domain.Master.MasterDataAllocation;

namespace Solnoto.Core.Server.Services.MasterDataSyncServices
{
    public interface ISyncProducerMasterDataService
    {
        SyncMasterDataInfo<Producer> NewGetProducer(Solnoto.Core.Utility.MasterData.QueryMasterData myQuery);
    }
}
