using Solnoto.Core.ClientApp.CommandResults;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using StructureMap;
using MasterDataAllocation = Solnoto.Core.Domain.Master.MasterDataAllocation;

namespace Solnoto.Core.Server.Services.MasterDataSyncServices
{
    public interface ISyncTransporterMasterDataService
    {
        /// <summary>
        /// Transporter comes from the Solnoto.Core.Core namespace imported above. The query type
        /// is fully qualified because its namespace is not imported.
        /// </summary>
        SyncMasterDataInfo<Transporter> NewGetTransporter(Solnoto.Core.Utility.MasterData.QueryMasterData myQuery);
    }
}
