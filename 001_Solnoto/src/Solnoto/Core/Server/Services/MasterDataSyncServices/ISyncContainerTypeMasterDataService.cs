/*
 * Declares the contract that answers a QueryMasterData with a SyncMasterDataInfo of ContainerType
 * records.
 */
using Solnoto.Core.ClientApp.CommandResults;
using Solnoto.Core.Domain.Master.EquipmentEntities;
using Solnoto.Core.Utility.MasterData;
using StructureMap;

namespace Solnoto.Core.Server.Services.MasterDataSyncServices
{
    public interface ISyncContainerTypeMasterDataService
    {
        SyncMasterDataInfo<ContainerType> GetSyncContainerType(QueryMasterData myQuery);
    }
}
