/*
 * Pairs each synchronised master data type with an UnZip method that turns a byte array back into
 * a SyncMasterDataInfo of that type. It also builds archives from a QueryMasterData in two
 * variants. Nothing in the signatures ties a byte array to an entity type, so the caller must pick
 * the UnZip method that matches what the bytes were produced for. Each UnZip method covers one
 * type, so supporting a new synchronised type means adding a method here.
 */
using Solnoto.Core.ClientApp.CommandResults;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.EquipmentEntities;
using Solnoto.Core.Domain.Master.SettingsEntities;
using Solnoto.Core.Domain.Master.UserEntities;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Solnoto.Core.Utility.MasterData;

namespace Solnoto.Core.Services.MasterData.Mapping
{
    public interface IMasterDataZipService
    {
        /// <summary>
        /// Reads zipped bytes back into Country sync data. The other UnZip members have the same
        /// shape, each for its own entity type.
        /// </summary>
        SyncMasterDataInfo<Country> UnZipCountry(byte[] zippedBytes);
        SyncMasterDataInfo<Region> UnZipRegion(byte[] zippedBytes);
        SyncMasterDataInfo<CommodityType> UnZipCommodityType(byte[] zippedBytes);
        SyncMasterDataInfo<Commodity> UnZipCommodity(byte[] zippedBytes);
        SyncMasterDataInfo<AppSettings> UnZipSettings(byte[] zippedBytes);
        SyncMasterDataInfo<User> UnZipUser(byte[] zippedBytes);
        /// <summary>
        /// This method and the next both return the same MasterDataAllocation type, so which kind
        /// of allocation the bytes hold is known only from the method called, not from the result
        /// type.
        /// </summary>
        SyncMasterDataInfo<MasterDataAllocation> UnZipCommodityProducerCentreAllocation(byte[] zippedBytes);
        SyncMasterDataInfo<MasterDataAllocation> UnZipMasterDataInfoRouteCentreAllocation(byte[] zippedBytes);
        SyncMasterDataInfo<Contact> UnZipContact(byte[] zippedBytes);
        SyncMasterDataInfo<Hub> UnZipHub(byte[] zippedBytes);
        SyncMasterDataInfo<Producer> UnZipProducer(byte[] zippedBytes);
        SyncMasterDataInfo<PurchasingClerk> UnZipPurchasingClerk(byte[] zippedBytes);
        SyncMasterDataInfo<Stack> UnZipStack(byte[] zippedBytes);
        SyncMasterDataInfo<Store> UnZipStore(byte[] zippedBytes);
        SyncMasterDataInfo<HubPreInspectionStore> UnZipPreInspectionStore(byte[] zippedBytes);
        SyncMasterDataInfo<HubAcceptedGradeStore> UnZipHubAcceptedGrade(byte[] zippedBytes);
        SyncMasterDataInfo<HubRejectedGradeStore> UnZipHubRejectedStore(byte[] zippedBytes);
        SyncMasterDataInfo<HubPurchasingStore> UnZipHubPurchasingStore(byte[] zippedBytes);
        SyncMasterDataInfo<Route> UnZipRoute(byte[] zippedBytes);
        SyncMasterDataInfo<Centre> UnZipCentre(byte[] zippedBytes);
        SyncMasterDataInfo<ContainerType> UnZipContainerType(byte[] zippedBytes);
        SyncMasterDataInfo<WeighScale> UnZipWeighScale(byte[] zippedBytes);
        SyncMasterDataInfo<Farmer> UnZipFarmer(byte[] zippedBytes);
        SyncMasterDataInfo<Farm> UnZipFarm(byte[] zippedBytes);
        SyncMasterDataInfo<Cooperative> UnZipCooperative(byte[] zippedBytes);
        SyncMasterDataInfo<Transporter> UnZipTransporter(byte[] zippedBytes);
        /// <summary>
        /// One of two members that go from a query to bytes rather than from bytes to entities. The
        /// other is the mobile variant declared last.
        /// </summary>
        byte[] CreateGarrafenZipArchive(QueryMasterData query);
        SyncMasterDataInfo<CommodityGrade> UnZipCommodityGrade(byte[] zippedBytes);
        SyncMasterDataInfo<CommodityInspectionProperty> UnZipCommodityInspectionProperty(byte[] zippedBytes);
        /// <summary>
        /// Takes the same query type as CreateGarrafenZipArchive, so the method called is what
        /// selects the archive variant.
        /// </summary>
        byte[] CreateMobileGarrafenZipArchive(QueryMasterData query);
    }
}
