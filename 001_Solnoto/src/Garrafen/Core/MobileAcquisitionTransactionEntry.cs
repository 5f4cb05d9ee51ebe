/*
 * Holds one locally stored weighing record from a field purchase, and turns a batch of such
 * records into a confirmed server-side field acquisition document. Related master data (commodity,
 * grade, route, centre, farmer, cooperative, clerk, user) is kept as a Guid column plus a
 * navigation property that SQLite-Net Extensions fills when the entry is read with its children.
 * GenerateServerFieldAcquisitionDocument takes the header details from one entry and creates the
 * document through the workflow. It then runs each entry through a begin, record and confirm
 * weighing sequence, and finally confirms the whole document. Each workflow call returns the
 * updated document, which is passed into the next call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Solnoto.Core.Domain.Master.UserEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments;
using Solnoto.Core.Workflow.Acquisition;
using Solnoto.Core.Workflow.WorkflowShared;
using Solnoto.Core.Domain.InventoryEntities;
using Garrafen.Mobile.Services;
using Garrafen.Core.MasterData;
using Garrafen.Core.MasterData.Entities;
using Newtonsoft.Json;
using SQLiteNetExtensions.Attributes;
namespace Garrafen.Core
{
    public class MobileAcquisitionTransactionEntry : MobileEntity
    {
        /// <summary>
        /// The Guid is the stored column. The ManyToOne property below is filled only when the row
        /// is loaded with its children, so code that reads Commodity needs a with-children read.
        /// </summary>
        [ForeignKey(typeof(MobileCommodity))]
        public Guid CommodityId { get; set; }

        [ManyToOne]
        public MobileCommodity Commodity { get; set; }

        [ForeignKey(typeof(MobileContainerType))]
        public Guid WeighingContainerTypeId { get; set; }

        [ManyToOne]
        public MobileContainerType WeighingContainerType { get; set; }


        public AcquisitionPurchaseType AcquisitionPurchaseType { get; set; }
        /// <summary>
        /// Unlike the other ids, this one has no foreign key attribute, so no navigation property
        /// is loaded for it. It is passed straight into the shipping container info when weighings
        /// are recorded.
        /// </summary>
        public Guid ShippingContainerTypeId { get; set; }

        public int NumberOfContainers { get; set; }

        public string FieldAquisitionContent { get; set; }
        public string FarmerName { get; set; }

        /// <summary>
        /// Each read parses FieldAquisitionContent afresh, so changes made to the returned object
        /// are not written back to the stored JSON.
        /// </summary>
        public FieldAcquisitionDocument FieldAcquisitionDocument
        {
            get
            {
                return JsonConvert.DeserializeObject<FieldAcquisitionDocument>(FieldAquisitionContent);
            }
            
        }
        public string ShippingContainerName { get; set; }
        public decimal ShippingContainerWeight { get; set; }


        [ForeignKey(typeof(MobileCommodityGrade))]
        public Guid CommodityGradeId { get; set; }

        [ManyToOne]
        public MobileCommodityGrade CommodityGrade { get; set; }

        [ForeignKey(typeof(MobileRoute))]
        public Guid RouteId { get; set; }

        [ManyToOne]
        public MobileRoute Route { get; set; }

        [ForeignKey(typeof(MobileCentre))]
        public Guid CentreId { get; set; }

        [ManyToOne]
        public MobileCentre Centre { get; set; }

        [ForeignKey(typeof(MobileFarmer))]
        public Guid FarmerId { get; set; }

        [ManyToOne]
        public MobileFarmer Farmer { get; set; }

        [ForeignKey(typeof(MobileCooperative))]
        public Guid CooperativeId { get; set; }

        [ManyToOne]
        public MobileCooperative Cooperative { get; set; }

        [ForeignKey(typeof(MobilePurchasingClerk))]
        public Guid PurchasingClerkId { get; set; }

        [ManyToOne]
        public MobilePurchasingClerk PurchasingClerk { get; set; }

        [ForeignKey(typeof(MobileUser))]
        public Guid UserId { get; set; }

        [ManyToOne]
        public MobileUser User { get; set; }

        public AcquisitionType AcquisitionType { get; set; }
        public DateTime HarvestDate { get; set; }
        public string ContainerNumber { get; set; }

        public decimal Weight { get; set; }

        public decimal TareWeight { get; set; }

        public double Longitude { get; set; }

        public String DocumentRef { get; set; }
        public double Latitude { get; set; }
        public MobileFieldAcquisitionDocumentStatus MobileFieldAcquisitionDocumentStatus { get; set; }
        public SupplierType Supplier { get; set; }

        /// <summary>
        /// Derived on every read and never stored. For example, a Weight of 52.5 and a TareWeight
        /// of 2.5 give 50.
        /// </summary>
        public decimal NetWeight
        {
            get { return Weight - TareWeight; }
        }
        public Guid ServerFieldAcquisitionDocumentId { get; set; }

        public static FieldAcquisitionDocument GenerateServerFieldAcquisitionDocument(IFieldAcquisitionDocumentWorkflow workflow, List<MobileAcquisitionTransactionEntry> documents, DateTime harvestDate, AcquisitionType acquisitionType, AcquisitionPurchaseType purchaseType, string reference)
        {
            // The header details (user, clerk, route, centre, supplier and location) come from the
            // first entry whose user has a non-empty username. The other entries add only their
            // weighings.
            var item = documents.Where(i => string.IsNullOrEmpty(i.User.Username)  == false ).ToList().FirstOrDefault();
            RouteRef route = ((Route)item.Route).GetMasterDataRef();

            // The origination info carries the route reference and is used only for creation. The
            // later weighing and confirm steps use the lighter workflow info, which has no route.
            var documentWorkflowOriginationInfo = new DocumentWorkflowOriginationInfo()
            {
                CostCentre = (PurchasingClerk)item.PurchasingClerk,
                User = (User)item.User,
                Route = route
            };


            var documentWorkflowInfo = new DocumentWorkflowInfo()
            {
                CostCentre = (PurchasingClerk)item.PurchasingClerk,
                User = (User)item.User
            };

            FieldAcquisitionDocument serverFieldAcquisitionDocument = null;

            // Only Farmer and Cooperative suppliers create a document. Any other supplier type
            // leaves it null, and the check below throws.
            if (item.Supplier == SupplierType.Farmer)
            {
                 serverFieldAcquisitionDocument = workflow.CreateForFarmer(documentWorkflowOriginationInfo, reference, (Farmer)item.Farmer, (Route)item.Route, (Solnoto.Core.Domain.Master.CentreEntity.Centre)item.Centre, (PurchasingClerk)item.PurchasingClerk, item.User.Username, acquisitionType, purchaseType, item.Longitude, item.Latitude);
            }
            if (item.Supplier == SupplierType.Cooperative)
            {
                 serverFieldAcquisitionDocument = workflow.CreateForCoop(documentWorkflowOriginationInfo, item.Id.ToString(), (Cooperative)item.Cooperative, (Route)item.Route, (Solnoto.Core.Domain.Master.CentreEntity.Centre)item.Centre, (PurchasingClerk)item.PurchasingClerk, item.User.Username, acquisitionType, purchaseType, item.Longitude, item.Latitude);
            }

            if (serverFieldAcquisitionDocument == null)
            {
                throw new Exception("Unknow supplier type.");
            }
            
            

                foreach (var entry in documents)
                {
                    // Each entry's Weight is recorded in kilos as the weighed amount, while its
                    // TareWeight travels separately in the container info.
                    var commodityUnitOfMeasure =  UnitOfMeasureFactory.Instantiate(CommodityUnitOfMeasureType.Kilos, entry.Weight);

                    var tareContainer = new ContainerInfo
                        {
                            ContainerNo = string.Empty,
                            ContainerTypeId = entry.WeighingContainerType.Id,
                           NoContainers = 1,
                            ContainerTareValueKilos = entry.TareWeight
                        };

                    var shippingContainer = new ContainerInfo
                    {
                        ContainerNo = entry.ContainerNumber,
                        ContainerTypeId = entry.ShippingContainerTypeId,
                        NoContainers = 1,
                        ContainerTareValueKilos = entry.TareWeight
                    };


                    // These three calls must run in this order for each entry, and each one
                    // receives the document returned by the call before it. Every entry is stamped
                    // with the harvestDate argument converted to UTC, not with its own
                    // HarvestDate.
                    serverFieldAcquisitionDocument = workflow.BeginCommodityWeighing(serverFieldAcquisitionDocument, documentWorkflowInfo, tareContainer);
                    serverFieldAcquisitionDocument = workflow.RecordCommodityWeighing(serverFieldAcquisitionDocument, documentWorkflowInfo, entry.CommodityGrade , commodityUnitOfMeasure, shippingContainer, harvestDate.ToUniversalTime() );
                    serverFieldAcquisitionDocument = workflow.ConfirmCommodityWeighing(serverFieldAcquisitionDocument, documentWorkflowInfo);
                }

                // Confirmation runs once, after every entry has been weighed, and the confirmed
                // document is what the caller receives.
                serverFieldAcquisitionDocument = workflow.Confirm(serverFieldAcquisitionDocument, documentWorkflowInfo);


            return serverFieldAcquisitionDocument;
        }

    }
}
