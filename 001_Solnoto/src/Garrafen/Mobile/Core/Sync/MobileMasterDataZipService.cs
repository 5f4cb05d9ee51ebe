/*
 * Extracts master data from a zip archive received as a byte array, one JSON entry per kind of
 * master data. Each UnZip method names its entry by calling ToString on a MasterDataCollective
 * value, asks GetUnzippedJson for that entry's text, and deserializes it with Newtonsoft.Json into
 * a SyncMasterDataInfo wrapper for the matching entity type. The service holds no state, so each
 * call opens the archive again from the bytes it is given and methods can be called in any order.
 * When the entry is missing, GetUnzippedJson returns null and that null is what the method hands
 * to the deserializer.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using Solnoto.Core.ClientApp.CommandResults;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.EquipmentEntities;
using Solnoto.Core.Domain.Master.SettingsEntities;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Solnoto.Core.Domain.Master.UserEntities;
using Solnoto.Core.Utility;
using Newtonsoft.Json;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;

namespace Garrafen.Mobile.Core.Sync
{
    /// <summary>
    /// Registered in MasterDataModule as the implementation of IMobileMasterDataZipService.
    /// </summary>
    public class MobileMasterDataZipService : IMobileMasterDataZipService
    {
        public MobileMasterDataZipService()
        {
           
        }

        /// <summary>
        /// Opens zippedBytes as a read-only zip archive and returns the full text of the entry
        /// whose FullName equals lookup, or null if there is no such entry.
        /// </summary>
        private static string GetUnzippedJson(byte[] zippedBytes,string  lookup)
        {
            // The byte array is wrapped without copying into a new buffer, so the archive reads
            // straight from the caller's bytes.
            MemoryStream ms = new MemoryStream(zippedBytes);

            // leaveOpen: true means disposing the archive does not close the MemoryStream.
            using (ZipArchive archive = new ZipArchive(ms, ZipArchiveMode.Read, leaveOpen: true))
            {
                // The match is an ordinal, case-sensitive string comparison on the full path
                // inside the archive, so an entry stored under a folder or with a file extension
                // (for example "Country.json" instead of "Country") is not found; with duplicate
                // names the first entry wins.
                var contactEntry = archive.Entries.FirstOrDefault(n => n.FullName == lookup);

                if (contactEntry == null)
                {
                    return null;
                }
                else
                {

                    // Both the entry stream and the reader are disposed before the archive's using
                    // block ends, and the text is returned from inside them.
                    using (Stream stream = contactEntry.Open())
                    {
                        using (var reader = new StreamReader(stream))
                        {
                            // StreamReader defaults to UTF-8 and honours a byte order mark if the
                            // entry starts with one.
                            return reader.ReadToEnd();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Enum ToString gives the member name, so this reads the entry named "Country"; every
        /// UnZip method below follows the same three steps with its own entry name and type.
        /// </summary>
        public SyncMasterDataInfo<Country> UnZipCountry(byte[] zippedBytes)
        {
            var lookup = MasterDataCollective.Country.ToString();
            var json = GetUnzippedJson(zippedBytes, lookup);
            var res = JsonConvert.DeserializeObject<SyncMasterDataInfo<Country>>(json);
            return res;
        }

        public SyncMasterDataInfo<Region> UnZipRegion(byte[] zippedBytes)
        {
            var lookup = MasterDataCollective.Region.ToString();

            var json = GetUnzippedJson(zippedBytes, lookup);

            return JsonConvert.DeserializeObject<SyncMasterDataInfo<Region>>(json);
        }


        /// <summary>
        /// Commodity types, commodities and grades each have their own entry, so unpacking one
        /// leaves the others unread.
        /// </summary>
        public SyncMasterDataInfo<CommodityType> UnZipCommodityType(byte[] zippedBytes)
        {
            var lookup = MasterDataCollective.CommodityType.ToString();

            var json = GetUnzippedJson(zippedBytes, lookup);

            return JsonConvert.DeserializeObject<SyncMasterDataInfo<CommodityType>>(json);
        }

        public SyncMasterDataInfo<Commodity> UnZipCommodity(byte[] zippedBytes)
        {
            var lookup = MasterDataCollective.Commodity.ToString();
            var json = GetUnzippedJson(zippedBytes, lookup);

            return JsonConvert.DeserializeObject<SyncMasterDataInfo<Commodity>>(json);
        }
          
        public SyncMasterDataInfo<CommodityGrade> UnZipCommodityGrade(byte[] zippedBytes)
        {            
           var lookup = MasterDataCollective.CommodityGrade.ToString();
            var json = GetUnzippedJson(zippedBytes, lookup);

            return JsonConvert.DeserializeObject<SyncMasterDataInfo<CommodityGrade>>(json);
        }

        /// <summary>
        /// The entry name comes from MasterDataCollective.Setting, and its contents are
        /// deserialized as AppSettings.
        /// </summary>
        public SyncMasterDataInfo<AppSettings> UnZipSettings(byte[] zippedBytes)
        {
            var lookup = MasterDataCollective.Setting.ToString();
            var json = GetUnzippedJson(zippedBytes, lookup);
            return JsonConvert.DeserializeObject<SyncMasterDataInfo<AppSettings>>(json);
        }
        

        public SyncMasterDataInfo<User> UnZipUser(byte[] zippedBytes)
        {
            var lookup = MasterDataCollective.User.ToString();
            var json = GetUnzippedJson(zippedBytes, lookup);

            return JsonConvert.DeserializeObject<SyncMasterDataInfo<User>>(json);
        }
        

        /// <summary>
        /// Unlike the entity methods, the three allocation methods all deserialize into
        /// MasterDataAllocation and differ only in which entry they read.
        /// </summary>
        public SyncMasterDataInfo< MasterDataAllocation> UnZipCommodityProducerCentreAllocation(byte[] zippedBytes)
        {
            var lookup = MasterDataCollective.CommodityProducerCentreAllocation.ToString();
            var json = GetUnzippedJson(zippedBytes, lookup);            
            return JsonConvert.DeserializeObject<SyncMasterDataInfo<MasterDataAllocation>>(json);
        }


        /// <summary>
        /// Reads the RouteCentreAllocation entry, which is separate from the
        /// RouteCostCentreAllocation entry read by the next method.
        /// </summary>
        public SyncMasterDataInfo<MasterDataAllocation> UnZipMasterDataInfoRouteCentreAllocation(byte[] zippedBytes)
        {
            var lookup = MasterDataCollective.RouteCentreAllocation.ToString();
            var json = GetUnzippedJson(zippedBytes, lookup);

            return JsonConvert.DeserializeObject<SyncMasterDataInfo<MasterDataAllocation>>(json);
        }


        public SyncMasterDataInfo<MasterDataAllocation> UnZipRouteCostCentreAllocation(byte[] zippedBytes)
        {
            var lookup = MasterDataCollective.RouteCostCentreAllocation.ToString();
            var json = GetUnzippedJson(zippedBytes, lookup);

            return JsonConvert.DeserializeObject<SyncMasterDataInfo<MasterDataAllocation>>(json);
        }



        public SyncMasterDataInfo<Contact> UnZipContact(byte[] zippedBytes)
        {
            var lookup = MasterDataCollective.Contact.ToString();
            var json = GetUnzippedJson(zippedBytes, lookup);
            return JsonConvert.DeserializeObject<SyncMasterDataInfo<Contact>>(json);
        }


        public SyncMasterDataInfo<Hub> UnZipHub(byte[] zippedBytes)
        {
            var lookup = MasterDataCollective.Hub.ToString();
            var json = GetUnzippedJson(zippedBytes, lookup);
            return JsonConvert.DeserializeObject<SyncMasterDataInfo<Hub>>(json);
        }



        public SyncMasterDataInfo<Producer> UnZipProducer(byte[] zippedBytes)
        {
            var lookup = MasterDataCollective.Producer.ToString();
            var json = GetUnzippedJson(zippedBytes, lookup);

            return JsonConvert.DeserializeObject<SyncMasterDataInfo<Producer>>(json);
        }


        /// <summary>
        /// Purchasing clerks are stored under the FieldClerk entry name, matching the FieldClerk
        /// case in MobileMasterDataLookupService.
        /// </summary>
        public SyncMasterDataInfo<PurchasingClerk> UnZipPurchasingClerk(byte[] zippedBytes)
        {
            var lookup = MasterDataCollective.FieldClerk.ToString();
            var json = GetUnzippedJson(zippedBytes, lookup);
            var res = JsonConvert.DeserializeObject<SyncMasterDataInfo<PurchasingClerk>>(json);
            return res;
        }
       

        public SyncMasterDataInfo<Store> UnZipStore(byte[] zippedBytes)
        {
            var lookup = MasterDataCollective.Store.ToString();
            var json = GetUnzippedJson(zippedBytes, lookup);

            return JsonConvert.DeserializeObject<SyncMasterDataInfo<Store>>(json);
        }


        /// <summary>
        /// The hub store methods read entries named PreInspectionStore, AcceptedGradeStore,
        /// RejectedGradeStore and HubPurchasingStore, so the method names do not match the entry
        /// names one to one.
        /// </summary>
        public SyncMasterDataInfo<HubPreInspectionStore> UnZipPreInspectionStore(byte[] zippedBytes)
        {
            var lookup = MasterDataCollective.PreInspectionStore.ToString();
            var json = GetUnzippedJson(zippedBytes, lookup);

            return JsonConvert.DeserializeObject<SyncMasterDataInfo<HubPreInspectionStore>>(json);
        }


        /// <summary>
        /// Reads the AcceptedGradeStore entry and deserializes it as HubAcceptedGradeStore records.
        /// </summary>
        public SyncMasterDataInfo<HubAcceptedGradeStore> UnZipHubAcceptedGrade(byte[] zippedBytes)
        {
            var lookup = MasterDataCollective.AcceptedGradeStore.ToString();
            var json = GetUnzippedJson(zippedBytes, lookup);

            return JsonConvert.DeserializeObject<SyncMasterDataInfo<HubAcceptedGradeStore>>(json);
        }



        /// <summary>
        /// Reads the RejectedGradeStore entry and deserializes it as HubRejectedGradeStore records.
        /// </summary>
        public SyncMasterDataInfo<HubRejectedGradeStore> UnZipHubRejectedStore(byte[] zippedBytes)
        {
            var lookup = MasterDataCollective.RejectedGradeStore.ToString();
            var json = GetUnzippedJson(zippedBytes, lookup);

            return JsonConvert.DeserializeObject<SyncMasterDataInfo<HubRejectedGradeStore>>(json);
        }




        public SyncMasterDataInfo<HubPurchasingStore> UnZipHubPurchasingStore(byte[] zippedBytes)
        {
            var lookup = MasterDataCollective.HubPurchasingStore.ToString();
            var json = GetUnzippedJson(zippedBytes, lookup);

            return JsonConvert.DeserializeObject<SyncMasterDataInfo<HubPurchasingStore>>(json);
        }



        public SyncMasterDataInfo<Route> UnZipRoute(byte[] zippedBytes)
        {
            var lookup = MasterDataCollective.Route.ToString();
            var json = GetUnzippedJson(zippedBytes, lookup);

            return JsonConvert.DeserializeObject<SyncMasterDataInfo<Route>>(json);
        }


        public SyncMasterDataInfo<Centre> UnZipCentre(byte[] zippedBytes)
        {
            var lookup = MasterDataCollective.Centre.ToString();
            var json = GetUnzippedJson(zippedBytes, lookup);

            return JsonConvert.DeserializeObject<SyncMasterDataInfo<Centre>>(json);
        }



        /// <summary>
        /// Container types unpacked here are the same kind of record that GetEntity later looks up
        /// by Id through the container type repository.
        /// </summary>
        public SyncMasterDataInfo<ContainerType> UnZipContainerType(byte[] zippedBytes)
        {
            var lookup = MasterDataCollective.ContainerType.ToString();
            var json = GetUnzippedJson(zippedBytes, lookup);

            return JsonConvert.DeserializeObject<SyncMasterDataInfo<ContainerType>>(json);
        }



        public SyncMasterDataInfo<WeighScale> UnZipWeighScale(byte[] zippedBytes)
        {
            var lookup = MasterDataCollective.WeighScale.ToString();
            var json = GetUnzippedJson(zippedBytes, lookup);

            return JsonConvert.DeserializeObject<SyncMasterDataInfo<WeighScale>>(json);
        }

        /// <summary>
        /// Reads the Farmer entry and deserializes it into Farmer records.
        /// </summary>
        public SyncMasterDataInfo<Farmer> UnZipFarmer(byte[] zippedBytes)
        {
            var lookup = MasterDataCollective.Farmer.ToString();
            var json = GetUnzippedJson(zippedBytes, lookup);

            return JsonConvert.DeserializeObject<SyncMasterDataInfo<Farmer>>(json);
        }
      
        public SyncMasterDataInfo<FarmerCentre> UnZipFarmerCentre(byte[] zippedBytes)
        {
            var lookup = MasterDataCollective.Farmer.ToString();
            var json = GetUnzippedJson(zippedBytes, lookup);
            var res = JsonConvert.DeserializeObject<SyncMasterDataInfo<FarmerCentre>>(json);
            return res;
        }

        public SyncMasterDataInfo<Farm> UnZipFarm(byte[] zippedBytes)
        {
            var lookup = MasterDataCollective.Farm.ToString();
            var json = GetUnzippedJson(zippedBytes, lookup);

            return JsonConvert.DeserializeObject<SyncMasterDataInfo<Farm>>(json);
        }

        public SyncMasterDataInfo<Cooperative> UnZipCooperative(byte[] zippedBytes)
        {
            var lookup = MasterDataCollective.Cooperative.ToString();
            var json = GetUnzippedJson(zippedBytes, lookup);

            return JsonConvert.DeserializeObject<SyncMasterDataInfo<Cooperative>>(json);
        }

        /// <summary>
        /// Transporter here is the type from the Solnoto.Core.Core namespace imported at the top of
        /// this file.
        /// </summary>
        public SyncMasterDataInfo<Transporter> UnZipTransporter(byte[] zippedBytes)
        {
            var lookup = MasterDataCollective.Transporter.ToString();
            var json = GetUnzippedJson(zippedBytes, lookup);

            return JsonConvert.DeserializeObject<SyncMasterDataInfo<Transporter>>(json);
        }

       
    }
}
