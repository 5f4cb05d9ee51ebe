using Solnoto.Core.ClientApp.CommandResults;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Solnoto.Core.Domain.Master.UserEntities;
using Solnoto.Core.Domain.Transactional;
using Solnoto.Core.Utility.MasterData;
using StructureMap;
using MasterDataAllocation = Solnoto.Core.Domain.Master.MasterDataAllocation;

namespace Solnoto.Core.Services.MasterDataSyncServices
{
    /// <summary>
    /// Lives in Solnoto.Core.Services.MasterDataSyncServices, not the Server namespace most sync
    /// contracts use, so callers need that namespace imported.
    /// </summary>
    public interface ISyncCommodityGradeMasterDataService
    {
        SyncMasterDataInfo<CommodityGrade> GetSyncCommodityGrades(QueryMasterData myQuery);
    }
}
