/*
 * Turns zipped master-data payloads into typed sync results through one UnZip method per entity.
 * Each method takes the compressed bytes and returns a SyncMasterDataInfo for that entity type.
 * Two similarly named CostCentreEntities namespaces are both imported, so aliases fix which
 * PurchasingClerk, Transporter and Route the signatures use. The file also defines a
 * namespace-local update delegate and ISyncStatusWatcher, which exposes a read-only pause flag.
 */
using Solnoto.Core.ClientApp.CommandResults;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.EquipmentEntities;
using Solnoto.Core.Domain.Master.SettingsEntities;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Solnoto.Core.Domain.Master.UserEntities;
using PurchasingClerk = Solnoto.Core.Domain.Master.CostCentreEntities.PurchasingClerk;
using Transporter = Solnoto.Core.Core.Domain.Master.CostCentreEntities.Transporter;
using Route = Solnoto.Core.Domain.Master.CostCentreEntities.Route;

namespace Garrafen.Mobile.Core.Sync
{
    /// <summary>
    /// Delegate taking one object argument. The delegate of the same shape in
    /// Garrafen.Mobile.Sync.Outgoing is a distinct type, so a delegate instance of one cannot be
    /// assigned to the other without wrapping.
    /// </summary>
    public delegate void EventHandler(object update);


    public interface IMobileMasterDataZipService 
    {
        SyncMasterDataInfo<Country> UnZipCountry(byte[] zippedBytes);

        SyncMasterDataInfo<Region> UnZipRegion(byte[] zippedBytes);

        SyncMasterDataInfo<CommodityType> UnZipCommodityType(byte[] zippedBytes);

        SyncMasterDataInfo<Commodity> UnZipCommodity(byte[] zippedBytes);

        SyncMasterDataInfo<AppSettings> UnZipSettings(byte[] zippedBytes);

        SyncMasterDataInfo<User> UnZipUser(byte[] zippedBytes);

        /// <summary>
        /// Three unzip methods share the MasterDataAllocation result type, so callers tell the
        /// allocation sets apart by which method they call, not by the type that comes back.
        /// </summary>
        SyncMasterDataInfo<MasterDataAllocation> UnZipCommodityProducerCentreAllocation(byte[] zippedBytes);

        SyncMasterDataInfo<MasterDataAllocation> UnZipMasterDataInfoRouteCentreAllocation(byte[] zippedBytes);

        SyncMasterDataInfo<MasterDataAllocation> UnZipRouteCostCentreAllocation(byte[] zippedBytes);

        SyncMasterDataInfo<Contact> UnZipContact(byte[] zippedBytes);

        SyncMasterDataInfo<Hub> UnZipHub(byte[] zippedBytes);

        SyncMasterDataInfo<Producer> UnZipProducer(byte[] zippedBytes);

        /// <summary>
        /// PurchasingClerk and Route resolve through this file's aliases to
        /// Solnoto.Core.Domain.Master.CostCentreEntities.
        /// </summary>
        SyncMasterDataInfo<PurchasingClerk> UnZipPurchasingClerk(byte[] zippedBytes);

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

        /// <summary>
        /// Transporter is the alias to Solnoto.Core.Core.Domain.Master.CostCentreEntities, a
        /// different namespace from the other aliases.
        /// </summary>
        SyncMasterDataInfo<Transporter> UnZipTransporter(byte[] zippedBytes);

        SyncMasterDataInfo<CommodityGrade> UnZipCommodityGrade(byte[] zippedBytes);

        SyncMasterDataInfo<FarmerCentre> UnZipFarmerCentre(byte[] zippedBytes);
    }

    /// <summary>
    /// Exposes only a getter for the pause flag, so implementers own that state and callers cannot
    /// change it through this interface.
    /// </summary>
    public interface ISyncStatusWatcher
    {
        bool IsPaused { get; }
    }
}
