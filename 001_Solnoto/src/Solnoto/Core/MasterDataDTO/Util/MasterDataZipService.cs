/*
 * Packs master data for one sync query into an in-memory zip archive of JSON text entries, one
 * entry per kind, and reads single kinds back out of such an archive. Each writer walks the kind
 * list from SyncMasterDataCollective.GetGarrafenCollective, asks the matching injected service for
 * that kind's SyncMasterDataInfo, serialises it with Json.NET and stores it under the kind's enum
 * name. Each UnZip method looks up that same enum name in the byte array, reads the entry text and
 * deserialises it into the matching SyncMasterDataInfo type. Writers and readers share no state
 * beyond the injected services. They agree only through entry names and element types, so both
 * sides must change together.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Solnoto.Core.ClientApp.CommandResults;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.EquipmentEntities;
using Solnoto.Core.Domain.Master.SettingsEntities;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Solnoto.Core.Domain.Master.UserEntities;
using Solnoto.Core.MasterDataSync;
using Solnoto.Core.Server.Services.MasterDataSyncServices;
using Solnoto.Core.Services.MasterData.Mapping;
using Solnoto.Core.Services.MasterDataSyncServices;
using Solnoto.Core.Utility.MasterData;
using Newtonsoft.Json;

namespace Solnoto.Core.MasterDataDTO.Util
{
    /// <summary>
    /// Holds one service per master data kind. All of them come from the constructor and sit in
    /// readonly fields, so an instance carries no per-call state and each archive is built from
    /// fresh service calls.
    /// </summary>
    public class MasterDataZipService : IMasterDataZipService
    {
        /// <summary>
        /// The service behind each field is called once for each time its kind comes up in the
        /// collective list, and only if the writer being run has a case for that kind.
        /// </summary>
        private readonly ISyncContactMasterDataService _syncContact;
        private readonly ISyncCountryMasterDataService _syncCountry;
        private readonly ISyncProducerMasterDataService _syncProducer;
        private readonly ISyncRegionMasterDataService _syncRegion;
        private readonly ISyncRouteCentreMasterDataService _syncRouteCentreAllocation;
        private readonly ISyncRouteCostCentreMasterDataService _syncRouteCostCentreAllocation;
        private readonly ISyncRouteMasterDataService _syncRoute;
        private readonly ISyncSettingMasterDataService _syncSetting;
        private readonly ISyncUserMasterDataService _syncUser;

        private readonly ISyncCommodityTypeMasterDataService _syncCommodityType;
        private readonly ISyncCentreMasterDataService _syncCentre;
        private readonly ISyncHubMasterDataService _syncHub;
        /// <summary>
        /// Feeds the Store kind. The constructor takes it as its last parameter, apart from the
        /// other fields' order.
        /// </summary>
        private readonly ISyncStoreMasterDataService _storeMasterDataService;
        private readonly ISyncStackMasterDataService _syncStack;
        private readonly ISyncCommodityMasterDataService _syncCommodity;
        private readonly ISyncCommodityGradeMasterDataService _syncCommodityGrade;
        private readonly ISyncCommodityProducerCentreMasterDataService _syncCommodityProducerCentre;
        private readonly ISyncFieldClerkMasterDataService _syncFieldClerk;
        private readonly ISyncContainerTypeMasterDataService _syncContainerType;
        private readonly ISyncWeighScaleMasterDataService _syncWeighScale;
        private readonly ISyncHubPreInspectionStoreMasterDataService _syncpHubPreInspectionStoreMasterDataService;
        private readonly ISyncHubAcceptedGradeStoreMasterDataService _syncHubAcceptedGradeStoreMasterDataService;
        private readonly ISyncHubRejectedGradeStoreMasterDataService _syncHubRejectedGradeStoreMasterDataService;
        private readonly ISyncHubPurchasingStoreMasterDataService _syncHubPurchasingStoreMasterDataService;
        private readonly ISyncFarmerService _syncFarmerService;
        private readonly ISyncFarmMasterDataService _syncFarmMasterDataService;
        private readonly ISyncCooperativeService _syncCooperativeService;
        private readonly ISyncTransporterMasterDataService _syncTransporterMasterDataService;
        private readonly ICommodityInspectionPropertyMasterDataSyncService _commodityInspectionPropertyMasterDataSyncService;

        /// <summary>
        /// Parameter order does not follow field order, so code that builds this by hand must match
        /// each argument by its type. No argument is checked for null, so a null service only
        /// surfaces as a NullReferenceException when its kind is written.
        /// </summary>
        public MasterDataZipService(ISyncContactMasterDataService syncContact, ISyncCountryMasterDataService syncCountry, ISyncProducerMasterDataService syncProducer, ISyncRegionMasterDataService syncRegion, ISyncRouteCentreMasterDataService syncRouteCentreAllocation, ISyncRouteCostCentreMasterDataService syncRouteCostCentreAllocation, ISyncRouteMasterDataService syncRoute, ISyncSettingMasterDataService syncSetting, ISyncUserMasterDataService syncUser, ISyncCommodityTypeMasterDataService syncCommodityType, ISyncCentreMasterDataService syncCentre, ISyncHubMasterDataService syncHub, ISyncStackMasterDataService syncStack, ISyncCommodityMasterDataService syncCommodity, ISyncCommodityProducerCentreMasterDataService syncCommodityProducerCentre, ISyncFieldClerkMasterDataService syncFieldClerk, ISyncContainerTypeMasterDataService syncContainerType, ISyncWeighScaleMasterDataService syncWeighScale, ISyncHubPreInspectionStoreMasterDataService syncpHubPreInspectionStoreMasterDataService, ISyncHubAcceptedGradeStoreMasterDataService syncHubAcceptedGradeStoreMasterDataService, ISyncHubRejectedGradeStoreMasterDataService syncHubRejectedGradeStoreMasterDataService, ISyncHubPurchasingStoreMasterDataService syncHubPurchasingStoreMasterDataService, ISyncFarmerService syncFarmerService, ISyncFarmMasterDataService syncFarmMasterDataService, ISyncCooperativeService syncCooperativeService, ISyncTransporterMasterDataService syncTransporterMasterDataService, ISyncCommodityGradeMasterDataService syncCommodityGrade, ICommodityInspectionPropertyMasterDataSyncService commodityInspectionPropertyMasterDataSyncService, ISyncStoreMasterDataService storeMasterDataService
            )
        {
            _syncContact = syncContact;
            _syncCountry = syncCountry;
            _syncProducer = syncProducer;
            _syncRegion = syncRegion;
            _syncRouteCentreAllocation = syncRouteCentreAllocation;
            _syncRouteCostCentreAllocation = syncRouteCostCentreAllocation;
            _syncRoute = syncRoute;
            _syncSetting = syncSetting;
            _syncUser = syncUser;
            _syncCommodityType = syncCommodityType;
            _syncCentre = syncCentre;
            _syncHub = syncHub;
            _syncStack = syncStack;
            _syncCommodity = syncCommodity;
            _syncCommodityProducerCentre = syncCommodityProducerCentre;
            _syncFieldClerk = syncFieldClerk;
            _syncContainerType = syncContainerType;
            _syncWeighScale = syncWeighScale;
            _syncpHubPreInspectionStoreMasterDataService = syncpHubPreInspectionStoreMasterDataService;
            _syncHubAcceptedGradeStoreMasterDataService = syncHubAcceptedGradeStoreMasterDataService;
            _syncHubRejectedGradeStoreMasterDataService = syncHubRejectedGradeStoreMasterDataService;
            _syncHubPurchasingStoreMasterDataService = syncHubPurchasingStoreMasterDataService;
            _syncFarmerService = syncFarmerService;
            _syncFarmMasterDataService = syncFarmMasterDataService;
            _syncCooperativeService = syncCooperativeService;
            _syncTransporterMasterDataService = syncTransporterMasterDataService;
            _syncCommodityGrade = syncCommodityGrade;
            _commodityInspectionPropertyMasterDataSyncService = commodityInspectionPropertyMasterDataSyncService;
            _storeMasterDataService =  storeMasterDataService;
        }

        /// <summary>
        /// Writes one entry for each kind that GetGarrafenCollective yields and that has a case
        /// below. A kind missing from that list never reaches the archive, even though it has a
        /// case here.
        /// </summary>
        public byte[] CreateGarrafenZipArchive(QueryMasterData query)
        {
            // The stream outlives the archive. Its bytes are copied out only after the inner using
            // has disposed the archive.
            using (var currentStream = new MemoryStream())
            {
                // ZipArchive writes the zip central directory only when it is disposed, so the
                // stream holds a complete zip only after this using ends. leaveOpen true keeps
                // currentStream usable for the ToArray below.
                using (var archive = new ZipArchive(currentStream, ZipArchiveMode.Create, true))
                {
                    // Entries are written in the order the list yields kinds, and the services are
                    // called in that same order. An exception from any service leaves through both
                    // usings, and no bytes are returned. A kind listed twice would be fetched and
                    // written twice under one name, and the reader takes only the first.
                    foreach (var masterDataType in SyncMasterDataCollective.GetGarrafenCollective())
                    {
                        // The enum member name becomes the entry name. For example
                        // MasterDataCollective.Country gives an entry called Country, which is the
                        // exact string UnZipCountry looks up.
                        var className = masterDataType.ToString();
                        // With no default branch, a kind that has no case adds nothing and raises
                        // no error.
                        switch (masterDataType)
                        {
                            case MasterDataCollective.Country:
                                // Every case follows the same three steps: fetch the kind with the
                                // caller's query, serialise it with Json.NET's default settings,
                                // and write the text as an entry. If a service returns null,
                                // SerializeObject yields the text null, and the reader later gets
                                // the same result as for a missing entry.
                                SyncMasterDataInfo<Country> countries = _syncCountry.GetSyncCountries(query);
                                var countriesSerializedObject = JsonConvert.SerializeObject(countries);
                                AddToArchive(archive, className, countriesSerializedObject);
                                break;
                            case MasterDataCollective.Region:
                                // Region, like Country, is written only by this full archive.
                                SyncMasterDataInfo<Region> regions = _syncRegion.GetSyncRegions(query);
                                var regionSerializedObject = JsonConvert.SerializeObject(regions);
                                AddToArchive(archive, className, regionSerializedObject);
                                break;
                            case MasterDataCollective.CommodityType:
                                // The CommodityType service is reached through its NewGet method.
                                // The element type written here must match the one
                                // UnZipCommodityType deserialises.
                                SyncMasterDataInfo<CommodityType> commodityTypes = _syncCommodityType.NewGetCommodityType(query);
                                var commodityTypeSerializedObject = JsonConvert.SerializeObject(commodityTypes);
                                AddToArchive(archive, className, commodityTypeSerializedObject);
                                break;
                            case MasterDataCollective.Commodity:
                                SyncMasterDataInfo<Commodity> commodities = _syncCommodity.GetSyncCommodities(query);
                                var commoditySerializedObject = JsonConvert.SerializeObject(commodities);
                                AddToArchive(archive, className, commoditySerializedObject);
                                break;
                            case MasterDataCollective.CommodityGrade:
                                // Grades come from their own service and go into their own
                                // CommodityGrade entry, separate from Commodity.
                                SyncMasterDataInfo<CommodityGrade> commodityGrade = _syncCommodityGrade.GetSyncCommodityGrades(query);
                                var commodityGradeSerializedObject = JsonConvert.SerializeObject(commodityGrade);
                                AddToArchive(archive, className, commodityGradeSerializedObject);
                                break;
                            case MasterDataCollective.Setting:
                                // Written under the name Setting. UnZipSettings reads that name
                                // back into SyncMasterDataInfo<AppSettings>.
                                SyncMasterDataInfo<AppSettings> settings = _syncSetting.NewGetAppSettings(query);
                                var settingSerializedObject = JsonConvert.SerializeObject(settings);
                                AddToArchive(archive, className, settingSerializedObject);
                                break;
                            case MasterDataCollective.User:
                                SyncMasterDataInfo<User> users = _syncUser.NewGetUser(query);
                                var userSerializedObject = JsonConvert.SerializeObject(users);
                                AddToArchive(archive, className, userSerializedObject);
                                break;
                            case MasterDataCollective.CommodityProducerCentreAllocation:
                                // The three allocation kinds all produce
                                // SyncMasterDataInfo<MasterDataAllocation>. Only the entry name
                                // tells them apart, so each case label must stay paired with its
                                // own service.
                                SyncMasterDataInfo<MasterDataAllocation> commodityProducerCentreAllocation = _syncCommodityProducerCentre.NewGetCommodityProducerCentre(query);
                                var commodityProducerCentreAllocationSerializedObject = JsonConvert.SerializeObject(commodityProducerCentreAllocation);
                                AddToArchive(archive, className, commodityProducerCentreAllocationSerializedObject);
                                break;
                            case MasterDataCollective.RouteCentreAllocation:
                                SyncMasterDataInfo<MasterDataAllocation> routeCentreAllocation = _syncRouteCentreAllocation.NewGetRouteCentre(query);
                                var routeCentreAllocationSerializedObject = JsonConvert.SerializeObject(routeCentreAllocation);
                                AddToArchive(archive, className, routeCentreAllocationSerializedObject);
                                break;
                            case MasterDataCollective.RouteCostCentreAllocation:
                                SyncMasterDataInfo<MasterDataAllocation> masterDataInfoRouteCostCentreAllocation = _syncRouteCostCentreAllocation.NewGetRouteCostCentre(query);
                                var masterDataInfoRouteCostCentreAllocationSerializedObject = JsonConvert.SerializeObject(masterDataInfoRouteCostCentreAllocation);
                                AddToArchive(archive, className, masterDataInfoRouteCostCentreAllocationSerializedObject);
                                break;
                            case MasterDataCollective.Contact:
                                // Contact is written only here. The handheld archive has no
                                // Contact entry.
                                SyncMasterDataInfo<Contact> contact = _syncContact.NewGetContact(query);
                                var contactSerializedObject = JsonConvert.SerializeObject(contact);
                                AddToArchive(archive, className, contactSerializedObject);
                                break;
                            case MasterDataCollective.Hub:
                                SyncMasterDataInfo<Hub> hub = _syncHub.NewGetHub(query);
                                var hubSerializedObject = JsonConvert.SerializeObject(hub);
                                AddToArchive(archive, className, hubSerializedObject);
                                break;
                            case MasterDataCollective.Producer:
                                // Producer entries come from the producer service. They are
                                // separate from the CommodityProducerCentreAllocation entry above.
                                SyncMasterDataInfo<Producer> producer = _syncProducer.NewGetProducer(query);
                                var producerSerializedObject = JsonConvert.SerializeObject(producer);
                                AddToArchive(archive, className, producerSerializedObject);
                                break;
                            case MasterDataCollective.FieldClerk:
                                // The FieldClerk entry carries PurchasingClerk data, and
                                // UnZipPurchasingClerk reads it back under the FieldClerk name.
                                SyncMasterDataInfo<PurchasingClerk> purchasingClerks = _syncFieldClerk.NewGetFieldClerk(query);
                                var purchasingClerkSerializedObject = JsonConvert.SerializeObject(purchasingClerks);
                                AddToArchive(archive, className, purchasingClerkSerializedObject);
                                break;
                            case MasterDataCollective.Store:
                                // The Store kind is the one served by _storeMasterDataService.
                                SyncMasterDataInfo<Store> stores = _storeMasterDataService.GetSyncStores(query);
                                var storeSerializedObject = JsonConvert.SerializeObject(stores);
                                AddToArchive(archive, className, storeSerializedObject);
                                break;
                            case MasterDataCollective.Stack:
                                // Stack is a separate entry from Store, with its own service and
                                // element type.
                                SyncMasterDataInfo<Stack> stacks = _syncStack.GetSyncStacks(query);
                                var stackSerializedObject = JsonConvert.SerializeObject(stacks);
                                AddToArchive(archive, className, stackSerializedObject);
                                break;
                            case MasterDataCollective.PreInspectionStore:
                                // The four hub store kinds each pair with one reader.
                                // PreInspectionStore, AcceptedGradeStore, RejectedGradeStore and
                                // HubPurchasingStore are read by UnZipPreInspectionStore,
                                // UnZipHubAcceptedGrade, UnZipHubRejectedStore and
                                // UnZipHubPurchasingStore.
                                SyncMasterDataInfo<HubPreInspectionStore> hubPreInspectionStore = _syncpHubPreInspectionStoreMasterDataService.GetSyncHubPreInspectionStore(query);
                                var hubPreInspectionStoreSerializedObject = JsonConvert.SerializeObject(hubPreInspectionStore);
                                AddToArchive(archive, className, hubPreInspectionStoreSerializedObject);
                                break;
                            case MasterDataCollective.AcceptedGradeStore:
                                SyncMasterDataInfo<HubAcceptedGradeStore> hubAcceptedGradeStore = _syncHubAcceptedGradeStoreMasterDataService.GetSyncHubAcceptedGradeStore(query);
                                var hubAcceptedGradeStoreSerializedObject = JsonConvert.SerializeObject(hubAcceptedGradeStore);
                                AddToArchive(archive, className, hubAcceptedGradeStoreSerializedObject);
                                break;
                            case MasterDataCollective.RejectedGradeStore:
                                SyncMasterDataInfo<HubRejectedGradeStore> hubRejectedGradeStore = _syncHubRejectedGradeStoreMasterDataService.GetSyncHubRejectedGradeStore(query);
                                var hubRejectedGradeStoreSerializedObject = JsonConvert.SerializeObject(hubRejectedGradeStore);
                                AddToArchive(archive, className, hubRejectedGradeStoreSerializedObject);
                                break;
                            case MasterDataCollective.HubPurchasingStore:
                                SyncMasterDataInfo<HubPurchasingStore> hubPurchasingStore = _syncHubPurchasingStoreMasterDataService.GetSyncHubPurchasingStore(query);
                                var hubPurchasingStoreSerializedObject = JsonConvert.SerializeObject(hubPurchasingStore);
                                AddToArchive(archive, className, hubPurchasingStoreSerializedObject);
                                break;
                            case MasterDataCollective.Route:
                                // Route and Centre both go into both archives. Their cases here
                                // and in the handheld writer call the same service methods.
                                SyncMasterDataInfo<Route> routes = _syncRoute.GetSyncRoutes(query);
                                var routeSerializedObject = JsonConvert.SerializeObject(routes);
                                AddToArchive(archive, className, routeSerializedObject);
                                break;
                            case MasterDataCollective.Centre:
                                SyncMasterDataInfo<Centre> center = _syncCentre.GetSyncCentres(query);
                                var centerSerializedObject = JsonConvert.SerializeObject(center);
                                AddToArchive(archive, className, centerSerializedObject);
                                break;
                            case MasterDataCollective.ContainerType:
                                SyncMasterDataInfo<ContainerType> containerType = _syncContainerType.GetSyncContainerType(query);
                                var containerTypeSerializedObject = JsonConvert.SerializeObject(containerType);
                                AddToArchive(archive, className, containerTypeSerializedObject);
                                break;
                            case MasterDataCollective.WeighScale:
                                // The weigh scale data is fetched through NewGetWeighScale, the
                                // same call the handheld writer makes.
                                SyncMasterDataInfo<WeighScale> weighScale = _syncWeighScale.NewGetWeighScale(query);
                                var weighScaleSerializedObject = JsonConvert.SerializeObject(weighScale);
                                AddToArchive(archive, className, weighScaleSerializedObject);
                                break;
                            case MasterDataCollective.Farmer:
                                SyncMasterDataInfo<Farmer> farmer = _syncFarmerService.GetSyncFarmers(query);
                                var farmerSerializedObject = JsonConvert.SerializeObject(farmer);
                                AddToArchive(archive, className, farmerSerializedObject);
                                break;
                            case MasterDataCollective.Farm:
                                // Farm has a case only in this writer. Farmer, just above, is also
                                // written to the handheld archive.
                                SyncMasterDataInfo<Farm> farm = _syncFarmMasterDataService.NewGetFarm(query);
                                var farmSerializedObject = JsonConvert.SerializeObject(farm);
                                AddToArchive(archive, className, farmSerializedObject);
                                break;
                            case MasterDataCollective.Cooperative:
                                SyncMasterDataInfo<Cooperative> cooperative = _syncCooperativeService.GetSyncCooperatives(query);
                                var cooperativeSerializedObject = JsonConvert.SerializeObject(cooperative);
                                AddToArchive(archive, className, cooperativeSerializedObject);
                                break;
                            case MasterDataCollective.Transporter:
                                // The Transporter type is named fully qualified, and
                                // UnZipTransporter names the same CostCentreEntities type, so the
                                // JSON written here has the shape that reader expects.
                                SyncMasterDataInfo<Core.Domain.Master.CostCentreEntities.Transporter> transporter = _syncTransporterMasterDataService.NewGetTransporter(query);
                                var transporterSerializedObject = JsonConvert.SerializeObject(transporter);
                                AddToArchive(archive, className, transporterSerializedObject);
                                break;
                            case MasterDataCollective.CommodityInspectionProperty:
                                // CommodityInspectionProperty has a case only here, so the kind
                                // never appears in a handheld archive.
                                SyncMasterDataInfo<CommodityInspectionProperty> commodityInspectionProperty = _commodityInspectionPropertyMasterDataSyncService.NewGetCommodityInspectionProperty(query);
                                var commodityInspectionPropertySerializedObject = JsonConvert.SerializeObject(commodityInspectionProperty);
                                AddToArchive(archive, className, commodityInspectionPropertySerializedObject);
                                break;
                        }
                    }
                }
                // Runs after the archive is disposed, so the array holds a complete zip. If the
                // list yields no handled kind, the result is still a readable empty zip of 22
                // bytes, which is the end-of-central-directory record alone.
                return currentStream.ToArray();
            }
        }

        /// <summary>
        /// Handheld variant. It walks the same collective list but handles only commodities,
        /// grades, settings, users, hubs, field clerks, routes, centres, container types, weigh
        /// scales, farmers, cooperatives and transporters. Every other kind in the list is skipped
        /// with no entry. UnZip calls for those kinds on this archive find nothing and return null.
        /// </summary>
        public byte[] CreateMobileGarrafenZipArchive(QueryMasterData query)
        {
            // Built the same way as the full archive: the memory stream stays open past the
            // archive's disposal so its finished bytes can be copied.
            using (var currentStream = new MemoryStream())
            {
                // leaveOpen true keeps currentStream open after the central directory is written
                // on dispose.
                using (var archive = new ZipArchive(currentStream, ZipArchiveMode.Create, true))
                {
                    // This list must keep yielding the kinds handled below. Dropping one from
                    // GetGarrafenCollective also drops it from the handheld archive.
                    foreach (var masterDataType in SyncMasterDataCollective.GetGarrafenCollective())
                    {
                        // Entry names come from the same enum names as in the full archive, so the
                        // UnZip methods read entries from either archive alike.
                        var className = masterDataType.ToString();
                        // Kinds without a case here fall through silently. Shared kinds use the
                        // same service calls and serialisation as the full writer, so their
                        // entries have the same layout in both archives.
                        switch (masterDataType)
                        {
                            // Kinds in the list that have no case below get no entry here, so
                            // their readers miss on a handheld archive.
                            case MasterDataCollective.Commodity:
                                SyncMasterDataInfo<Commodity> commodities = _syncCommodity.GetSyncCommodities(query);
                                var commoditySerializedObject = JsonConvert.SerializeObject(commodities);
                                AddToArchive(archive, className, commoditySerializedObject);
                                break;
                            case MasterDataCollective.CommodityGrade:
                                SyncMasterDataInfo<CommodityGrade> commodityGrade = _syncCommodityGrade.GetSyncCommodityGrades(query);
                                var commodityGradeSerializedObject = JsonConvert.SerializeObject(commodityGrade);
                                AddToArchive(archive, className, commodityGradeSerializedObject);
                                break;
                            case MasterDataCollective.Setting:
                                SyncMasterDataInfo<AppSettings> settings = _syncSetting.NewGetAppSettings(query);
                                var settingSerializedObject = JsonConvert.SerializeObject(settings);
                                AddToArchive(archive, className, settingSerializedObject);
                                break;
                            case MasterDataCollective.User:
                                SyncMasterDataInfo<User> users = _syncUser.NewGetUser(query);
                                var userSerializedObject = JsonConvert.SerializeObject(users);
                                AddToArchive(archive, className, userSerializedObject);
                                break;
                            case MasterDataCollective.Hub:
                                SyncMasterDataInfo<Hub> hub = _syncHub.NewGetHub(query);
                                var hubSerializedObject = JsonConvert.SerializeObject(hub);
                                AddToArchive(archive, className, hubSerializedObject);
                                break;
                            case MasterDataCollective.FieldClerk:
                                SyncMasterDataInfo<PurchasingClerk> purchasingClerks = _syncFieldClerk.NewGetFieldClerk(query);
                                var purchasingClerkSerializedObject = JsonConvert.SerializeObject(purchasingClerks);
                                AddToArchive(archive, className, purchasingClerkSerializedObject);
                                break;
                            case MasterDataCollective.Route:
                                SyncMasterDataInfo<Route> routes = _syncRoute.GetSyncRoutes(query);
                                var routeSerializedObject = JsonConvert.SerializeObject(routes);
                                AddToArchive(archive, className, routeSerializedObject);
                                break;
                            case MasterDataCollective.Centre:
                                SyncMasterDataInfo<Centre> center = _syncCentre.GetSyncCentres(query);
                                var centerSerializedObject = JsonConvert.SerializeObject(center);
                                AddToArchive(archive, className, centerSerializedObject);
                                break;
                            case MasterDataCollective.ContainerType:
                                SyncMasterDataInfo<ContainerType> containerType = _syncContainerType.GetSyncContainerType(query);
                                var containerTypeSerializedObject = JsonConvert.SerializeObject(containerType);
                                AddToArchive(archive, className, containerTypeSerializedObject);
                                break;
                            case MasterDataCollective.WeighScale:
                                SyncMasterDataInfo<WeighScale> weighScale = _syncWeighScale.NewGetWeighScale(query);
                                var weighScaleSerializedObject = JsonConvert.SerializeObject(weighScale);
                                AddToArchive(archive, className, weighScaleSerializedObject);
                                break;
                            case MasterDataCollective.Farmer:
                                SyncMasterDataInfo<Farmer> farmer = _syncFarmerService.GetSyncFarmers(query);
                                var farmerSerializedObject = JsonConvert.SerializeObject(farmer);
                                AddToArchive(archive, className, farmerSerializedObject);
                                break;
                            case MasterDataCollective.Cooperative:
                                SyncMasterDataInfo<Cooperative> cooperative = _syncCooperativeService.GetSyncCooperatives(query);
                                var cooperativeSerializedObject = JsonConvert.SerializeObject(cooperative);
                                AddToArchive(archive, className, cooperativeSerializedObject);
                                break;
                            case MasterDataCollective.Transporter:
                                SyncMasterDataInfo<Core.Domain.Master.CostCentreEntities.Transporter> transporter = _syncTransporterMasterDataService.NewGetTransporter(query);
                                var transporterSerializedObject = JsonConvert.SerializeObject(transporter);
                                AddToArchive(archive, className, transporterSerializedObject);
                                break;
                        }
                    }
                }
                // Copied only after the inner using has written the central directory. A list
                // holding none of these kinds still gives an empty but readable zip.
                return currentStream.ToArray();
            }
        }
        /// <summary>
        /// Adds one entry named fileName that holds content as text. The entry uses the archive's
        /// default compression. The StreamWriter writes UTF-8 without a byte order mark, which the
        /// StreamReader in GetUnzippedJson reads back as UTF-8.
        /// </summary>
        private static void AddToArchive(ZipArchive archive, string fileName, string content)
        {
            // CreateEntry does not look for an existing entry of the same name, so two calls with
            // one name leave two entries in the archive.
            var fileInArchive = archive.CreateEntry(fileName);
            // Disposing the writer flushes its buffered text into the entry and closes the entry
            // stream before the next CreateEntry. Without that disposal the tail of the JSON could
            // be lost.
            using (var entryStream = fileInArchive.Open())
                using (var streamWriter = new StreamWriter(entryStream))
                    streamWriter.Write(content);
        }

        /// <summary>
        /// Returns the text of the first entry whose FullName equals lookup exactly, matching case.
        /// Returns the JSON null when there is no such entry, for example "Farm" in a handheld
        /// archive.
        /// </summary>
        private static string GetUnzippedJson(byte[] zippedBytes, string lookup)
        {
            // A null array makes the MemoryStream constructor throw ArgumentNullException. Bytes
            // that are not a zip make the ZipArchive constructor below throw InvalidDataException,
            // so neither case reaches the null fallback.
            var stream = new MemoryStream(zippedBytes);
            // Read mode with leaveOpen true: disposing the archive leaves the memory stream open.
            using(var archive = new ZipArchive(stream, ZipArchiveMode.Read, true))
            {
                // FullName is compared ordinally and with case, and only the first match is used.
                // The writers put each entry at the archive root under the bare enum name, so
                // FullName equals the lookup exactly.
                var file = archive.Entries.FirstOrDefault(n => n.FullName == lookup);
                if (file == null)
                {
                    // A missing kind is reported as the JSON null rather than as an exception, so
                    // each UnZip method's JsonConvert call returns null for it.
                    return "null";
                }

                // Opens the entry for reading. Its data is decompressed as the reader pulls from
                // it.
                using (var steam = file.Open())
                {
                    using (var sr = new StreamReader(steam))
                    {
                        // Reads the whole entry into one string, so a large kind's full JSON text
                        // is held in memory before it is deserialised.
                        return sr.ReadToEnd();
                    }
                }
            }
        }

        /// <summary>
        /// Every UnZip method below takes its kind's enum name, fetches that entry's text and
        /// deserialises it with Json.NET defaults into SyncMasterDataInfo of the element type. Each
        /// call reopens and scans the whole archive, so reading ten kinds parses the zip directory
        /// ten times.
        /// </summary>
        public SyncMasterDataInfo<Country> UnZipCountry(byte[] zippedBytes)
        {
            // Country is written only by the full archive, so on a handheld archive this lookup
            // misses.
            var lookup = MasterDataCollective.Country.ToString();
            var jsonContent = GetUnzippedJson(zippedBytes, lookup);
            // The element type named here must match the type the writer serialised under this
            // name. The lookup itself checks only the entry name, never the type.
            var countries = JsonConvert.DeserializeObject<SyncMasterDataInfo<Country>>(jsonContent);
            return countries;
        }

        public SyncMasterDataInfo<Region> UnZipRegion(byte[] zippedBytes)
        {
            // Region, like Country, appears only in the full archive.
            var lookup = MasterDataCollective.Region.ToString();
            var jsonContent = GetUnzippedJson(zippedBytes, lookup);
            var regions = JsonConvert.DeserializeObject<SyncMasterDataInfo<Region>>(jsonContent);
            return regions;
        }

        public SyncMasterDataInfo<CommodityType> UnZipCommodityType(byte[] zippedBytes)
        {
            // CommodityType is absent from the handheld archive, so there this method yields the
            // deserialised JSON null.
            var lookup = MasterDataCollective.CommodityType.ToString();
            var jsonContent = GetUnzippedJson(zippedBytes, lookup);
            var commodityTypes = JsonConvert.DeserializeObject<SyncMasterDataInfo<CommodityType>>(jsonContent);
            return commodityTypes;
        }
        public SyncMasterDataInfo<Commodity> UnZipCommodity(byte[] zippedBytes)
        {
            // Commodity is written by both archives, so this finds an entry in either, as long as
            // the collective list yields Commodity.
            var lookup = MasterDataCollective.Commodity.ToString();
            var jsonContent = GetUnzippedJson(zippedBytes, lookup);
            var commodities = JsonConvert.DeserializeObject<SyncMasterDataInfo<Commodity>>(jsonContent);
            return commodities;
        }
        public SyncMasterDataInfo<CommodityGrade> UnZipCommodityGrade(byte[] zippedBytes)
        {
            // CommodityGrade is in both archives under its own name, separate from Commodity.
            var lookup = MasterDataCollective.CommodityGrade.ToString();
            var jsonContent = GetUnzippedJson(zippedBytes, lookup);
            var commodityGrade = JsonConvert.DeserializeObject<SyncMasterDataInfo<CommodityGrade>>(jsonContent);
            return commodityGrade;
        }
        public SyncMasterDataInfo<AppSettings> UnZipSettings(byte[] zippedBytes)
        {
            // The method is named for settings, but it looks up Setting, the entry name the
            // writers take from MasterDataCollective.Setting.
            var lookup = MasterDataCollective.Setting.ToString();
            var jsonContent = GetUnzippedJson(zippedBytes, lookup);
            var settings = JsonConvert.DeserializeObject<SyncMasterDataInfo<AppSettings>>(jsonContent);
            return settings;
        }
        public SyncMasterDataInfo<User> UnZipUser(byte[] zippedBytes)
        {
            // User is written by both archives.
            var lookup = MasterDataCollective.User.ToString();
            var jsonContent = GetUnzippedJson(zippedBytes, lookup);
            var user = JsonConvert.DeserializeObject<SyncMasterDataInfo<User>>(jsonContent);
            return user;
        }
        public SyncMasterDataInfo<MasterDataAllocation> UnZipCommodityProducerCentreAllocation(byte[] zippedBytes)
        {
            // All three allocation readers return SyncMasterDataInfo<MasterDataAllocation>, and
            // only the entry name picks the set. Calling the route-centre reader where the
            // cost-centre set is wanted gives the wrong allocations without any error.
            var lookup = MasterDataCollective.CommodityProducerCentreAllocation.ToString();
            var jsonContent = GetUnzippedJson(zippedBytes, lookup);
            var commodityProducerCentreAllocation = JsonConvert.DeserializeObject<SyncMasterDataInfo<MasterDataAllocation>>(jsonContent);
            return commodityProducerCentreAllocation;
        }
        public SyncMasterDataInfo<MasterDataAllocation> UnZipMasterDataInfoRouteCentreAllocation(byte[] zippedBytes)
        {
            // Reads the RouteCentreAllocation entry, which only the full archive writes.
            var lookup = MasterDataCollective.RouteCentreAllocation.ToString();
            var jsonContent = GetUnzippedJson(zippedBytes, lookup);
            var routeCentreAllocation = JsonConvert.DeserializeObject<SyncMasterDataInfo<MasterDataAllocation>>(jsonContent);
            return routeCentreAllocation;
        }
        public SyncMasterDataInfo<MasterDataAllocation> UnZipRouteCostCentreAllocation(byte[] zippedBytes)
        {
            // Reads the RouteCostCentreAllocation entry, which is also written only by the full
            // archive.
            var lookup = MasterDataCollective.RouteCostCentreAllocation.ToString();
            var jsonContent = GetUnzippedJson(zippedBytes, lookup);
            var routeCostCentreAllocation = JsonConvert.DeserializeObject<SyncMasterDataInfo<MasterDataAllocation>>(jsonContent);
            return routeCostCentreAllocation;
        }
        public SyncMasterDataInfo<Contact> UnZipContact(byte[] zippedBytes)
        {
            // Contact exists only in the full archive.
            var lookup = MasterDataCollective.Contact.ToString();
            var jsonContent = GetUnzippedJson(zippedBytes, lookup);
            var contact = JsonConvert.DeserializeObject<SyncMasterDataInfo<Contact>>(jsonContent);
            return contact;
        }
        public SyncMasterDataInfo<Hub> UnZipHub(byte[] zippedBytes)
        {
            // Hub is written by both archives. The hub store kinds are separate entries that are
            // read further down.
            var lookup = MasterDataCollective.Hub.ToString();
            var jsonContent = GetUnzippedJson(zippedBytes, lookup);
            var masterDataInfoHubs = JsonConvert.DeserializeObject<SyncMasterDataInfo<Hub>>(jsonContent);
            return masterDataInfoHubs;
        }
        public SyncMasterDataInfo<Producer> UnZipProducer(byte[] zippedBytes)
        {
            // Producer exists only in the full archive.
            var lookup = MasterDataCollective.Producer.ToString();
            var jsonContent = GetUnzippedJson(zippedBytes, lookup);
            var producer = JsonConvert.DeserializeObject<SyncMasterDataInfo<Producer>>(jsonContent);
            return producer;
        }
        public SyncMasterDataInfo<PurchasingClerk> UnZipPurchasingClerk(byte[] zippedBytes)
        {
            // Looks up FieldClerk, the entry both writers fill with PurchasingClerk data from the
            // field clerk service.
            var lookup = MasterDataCollective.FieldClerk.ToString();
            var jsonContent = GetUnzippedJson(zippedBytes, lookup);
            var purchasingClerk = JsonConvert.DeserializeObject<SyncMasterDataInfo<PurchasingClerk>>(jsonContent);
            return purchasingClerk;
        }
        public SyncMasterDataInfo<Stack> UnZipStack(byte[] zippedBytes)
        {
            // Stack is written only by the full archive.
            var lookup = MasterDataCollective.Stack.ToString();
            var jsonContent = GetUnzippedJson(zippedBytes, lookup);
            var stack = JsonConvert.DeserializeObject<SyncMasterDataInfo<Stack>>(jsonContent);
            return stack;
        }
        public SyncMasterDataInfo<Store> UnZipStore(byte[] zippedBytes)
        {
            // Store is written only by the full archive.
            var lookup = MasterDataCollective.Store.ToString();
            var jsonContent = GetUnzippedJson(zippedBytes, lookup);
            var store = JsonConvert.DeserializeObject<SyncMasterDataInfo<Store>>(jsonContent);
            return store;
        }
        public SyncMasterDataInfo<HubPreInspectionStore> UnZipPreInspectionStore(byte[] zippedBytes)
        {
            // The four hub store readers each look up their own enum name. None of these entries
            // is in the handheld archive.
            var lookup = MasterDataCollective.PreInspectionStore.ToString();
            var jsonContent = GetUnzippedJson(zippedBytes, lookup);
            var hubPreInspectionStore = JsonConvert.DeserializeObject<SyncMasterDataInfo<HubPreInspectionStore>>(jsonContent);
            return hubPreInspectionStore;
        }
        public SyncMasterDataInfo<HubAcceptedGradeStore> UnZipHubAcceptedGrade(byte[] zippedBytes)
        {
            // The method name leaves out Store, but the lookup is AcceptedGradeStore, the name the
            // full archive writes under.
            var lookup = MasterDataCollective.AcceptedGradeStore.ToString();
            var jsonContent = GetUnzippedJson(zippedBytes, lookup);
            var hubAcceptedGradeStore = JsonConvert.DeserializeObject<SyncMasterDataInfo<HubAcceptedGradeStore>>(jsonContent);
            return hubAcceptedGradeStore;
        }
        public SyncMasterDataInfo<HubRejectedGradeStore> UnZipHubRejectedStore(byte[] zippedBytes)
        {
            // Looks up RejectedGradeStore, whatever the shorter method name suggests.
            var lookup = MasterDataCollective.RejectedGradeStore.ToString();
            var jsonContent = GetUnzippedJson(zippedBytes, lookup);
            var hubRejectedGradeStore = JsonConvert.DeserializeObject<SyncMasterDataInfo<HubRejectedGradeStore>>(jsonContent);
            return hubRejectedGradeStore;
        }
        public SyncMasterDataInfo<HubPurchasingStore> UnZipHubPurchasingStore(byte[] zippedBytes)
        {
            // HubPurchasingStore is both the enum name and the entry name here.
            var lookup = MasterDataCollective.HubPurchasingStore.ToString();
            var jsonContent = GetUnzippedJson(zippedBytes, lookup);
            var hubPurchasingStore = JsonConvert.DeserializeObject<SyncMasterDataInfo<HubPurchasingStore>>(jsonContent);
            return hubPurchasingStore;
        }
        public SyncMasterDataInfo<Route> UnZipRoute(byte[] zippedBytes)
        {
            // Route is in both archives.
            var lookup = MasterDataCollective.Route.ToString();
            var jsonContent = GetUnzippedJson(zippedBytes, lookup);
            var route = JsonConvert.DeserializeObject<SyncMasterDataInfo<Route>>(jsonContent);
            return route;
        }
        public SyncMasterDataInfo<Centre> UnZipCentre(byte[] zippedBytes)
        {
            // Centre is in both archives.
            var lookup = MasterDataCollective.Centre.ToString();
            var jsonContent = GetUnzippedJson(zippedBytes, lookup);
            var centers = JsonConvert.DeserializeObject<SyncMasterDataInfo<Centre>>(jsonContent);
            return centers;
        }
        public SyncMasterDataInfo<ContainerType> UnZipContainerType(byte[] zippedBytes)
        {
            // ContainerType is in both archives.
            var lookup = MasterDataCollective.ContainerType.ToString();
            var jsonContent = GetUnzippedJson(zippedBytes, lookup);
            var containerType = JsonConvert.DeserializeObject<SyncMasterDataInfo<ContainerType>>(jsonContent);
            return containerType;
        }
        public SyncMasterDataInfo<WeighScale> UnZipWeighScale(byte[] zippedBytes)
        {
            // WeighScale is in both archives.
            var lookup = MasterDataCollective.WeighScale.ToString();
            var jsonContent = GetUnzippedJson(zippedBytes, lookup);
            var weighScale = JsonConvert.DeserializeObject<SyncMasterDataInfo<WeighScale>>(jsonContent);
            return weighScale;
        }
        public SyncMasterDataInfo<Farmer> UnZipFarmer(byte[] zippedBytes)
        {
            // Farmer is written to both archives, unlike Farm.
            var lookup = MasterDataCollective.Farmer.ToString();
            var jsonContent = GetUnzippedJson(zippedBytes, lookup);
            var farmer = JsonConvert.DeserializeObject<SyncMasterDataInfo<Farmer>>(jsonContent);
            return farmer;
        }
        /// <summary>
        /// Farm is written only to the full archive. On a handheld archive this lookup finds
        /// nothing and the result is null.
        /// </summary>
        public SyncMasterDataInfo<Farm> UnZipFarm(byte[] zippedBytes)
        {
            var lookup = MasterDataCollective.Farm.ToString();
            var jsonContent = GetUnzippedJson(zippedBytes, lookup);
            var farm = JsonConvert.DeserializeObject<SyncMasterDataInfo<Farm>>(jsonContent);
            return farm;
        }
        public SyncMasterDataInfo<Cooperative> UnZipCooperative(byte[] zippedBytes)
        {
            // Cooperative is in both archives.
            var lookup = MasterDataCollective.Cooperative.ToString();
            var jsonContent = GetUnzippedJson(zippedBytes, lookup);
            var cooperative = JsonConvert.DeserializeObject<SyncMasterDataInfo<Cooperative>>(jsonContent);
            return cooperative;
        }
        public SyncMasterDataInfo<Core.Domain.Master.CostCentreEntities.Transporter> UnZipTransporter(byte[] zippedBytes)
        {
            var lookup = MasterDataCollective.Transporter.ToString();
            var jsonContent = GetUnzippedJson(zippedBytes, lookup);
            // Names the CostCentreEntities Transporter type to match what both writers serialise.
            var transporter = JsonConvert.DeserializeObject<SyncMasterDataInfo<Core.Domain.Master.CostCentreEntities.Transporter>>(jsonContent);
            return transporter;
        }

        public SyncMasterDataInfo<CommodityInspectionProperty> UnZipCommodityInspectionProperty(byte[] zippedBytes)
        {
            // Only the full archive writes this entry, so on a handheld archive the lookup misses
            // and the JSON null is deserialised.
            var lookup = MasterDataCollective.CommodityInspectionProperty.ToString();
            var jsonContent = GetUnzippedJson(zippedBytes, lookup);
            var commodityInspectionProperty = JsonConvert.DeserializeObject<SyncMasterDataInfo<CommodityInspectionProperty>>(jsonContent);
            return commodityInspectionProperty;
        }
    }
}
