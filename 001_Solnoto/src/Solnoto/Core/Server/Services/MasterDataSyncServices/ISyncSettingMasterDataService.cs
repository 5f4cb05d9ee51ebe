/*
 * Declares the contract that answers a QueryMasterData with a SyncMasterDataInfo of AppSettings
 * records for synchronisation.
 */
using Solnoto.Core.ClientApp.CommandResults;
using Solnoto.Core.Domain.Master.SettingsEntities;
using Solnoto.Core.Utility.MasterData;
using StructureMap;

namespace Solnoto.Core.Server.Services.MasterDataSyncServices
{
    public interface ISyncSettingMasterDataService
    {
        SyncMasterDataInfo<AppSettings> NewGetAppSettings(QueryMasterData myQuery);
    }
}
