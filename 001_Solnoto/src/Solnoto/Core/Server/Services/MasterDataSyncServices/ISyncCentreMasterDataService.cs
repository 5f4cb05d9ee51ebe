/*
 * Declares the contract that answers a QueryMasterData with a SyncMasterDataInfo of Centre records
 * for synchronisation.
 */
using Solnoto.Core.ClientApp.CommandResults;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.Utility.MasterData;
using StructureMap;

namespace Solnoto.Core.Server.Services.MasterDataSyncServices
{
public interface ISyncCentreMasterDataService
	{
        SyncMasterDataInfo<Centre> GetSyncCentres(QueryMasterData q);
	}
}
