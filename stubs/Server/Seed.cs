// Stand-in for the Garrafen back end: its master data, read from seed.json. Each list is named after
// the MasterDataCollective member whose zip entry it fills, and holds Solnoto.Core entities.
using System.Collections.Generic;
using System.IO;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.EquipmentEntities;
using Solnoto.Core.Domain.Master.SettingsEntities;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Solnoto.Core.Domain.Master.UserEntities;
using Newtonsoft.Json;
using Transporter = Solnoto.Core.Core.Domain.Master.CostCentreEntities.Transporter;

namespace Garrafen.Server
{
    public class Seed
    {
        public List<Region> Region { get; set; } = new List<Region>();
        public List<Contact> Contact { get; set; } = new List<Contact>();
        public List<Hub> Hub { get; set; } = new List<Hub>();
        public List<HubAcceptedGradeStore> AcceptedGradeStore { get; set; } = new List<HubAcceptedGradeStore>();
        public List<HubRejectedGradeStore> RejectedGradeStore { get; set; } = new List<HubRejectedGradeStore>();
        public List<Stack> Stack { get; set; } = new List<Stack>();
        public List<Route> Route { get; set; } = new List<Route>();
        public List<Centre> Centre { get; set; } = new List<Centre>();
        public List<Farmer> Farmer { get; set; } = new List<Farmer>();
        public List<Cooperative> Cooperative { get; set; } = new List<Cooperative>();
        public List<CommodityType> CommodityType { get; set; } = new List<CommodityType>();
        public List<Commodity> Commodity { get; set; } = new List<Commodity>();
        public List<CommodityGrade> CommodityGrade { get; set; } = new List<CommodityGrade>();
        public List<CommodityInspectionProperty> CommodityInspectionProperty { get; set; } = new List<CommodityInspectionProperty>();
        public List<ContainerType> ContainerType { get; set; } = new List<ContainerType>();
        public List<WeighScale> WeighScale { get; set; } = new List<WeighScale>();
        public List<Transporter> Transporter { get; set; } = new List<Transporter>();
        public List<AppSettings> Setting { get; set; } = new List<AppSettings>();
        public List<PurchasingClerk> FieldClerk { get; set; } = new List<PurchasingClerk>();
        public List<User> User { get; set; } = new List<User>();

        /// <summary>
        /// Newtonsoft skips the comment at the top of the file.
        /// </summary>
        public static Seed Load(string path)
        {
            return JsonConvert.DeserializeObject<Seed>(File.ReadAllText(path));
        }
    }
}
