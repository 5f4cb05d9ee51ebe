/*
 * Stores a vehicle loading record on the device and produces the matching server document.
 * GenerateServerVehicleLoadingDocument totals the net weights of the given field acquisition
 * documents and creates the server document through the workflow. It then adds all of those
 * documents as one container line item, confirms it, and records the new server id on this
 * instance. RebuildServerVehicleLoadingDocument later finds the command envelope saved under that
 * server id and replays its commands to reconstruct the document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garrafen.Core.MasterData;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Mobile.Core.Envelopes;
using Garrafen.Mobile.Services;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.UserEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleLoading;
using Solnoto.Core.DomainCommands.Commands.CommandPackage;
using Solnoto.Core.Workflow.VehicleLoad;
using Solnoto.Core.Workflow.WorkflowShared;
using Newtonsoft.Json;
using SQLiteNetExtensions.Attributes;

namespace Garrafen.Core
{
    public class MobileVehicleLoadingDocument : MobileEntity
    {
        [ForeignKey(typeof (MobileCentre))]
        public  Guid CentreId { get; set; }

        [ManyToOne]
        public MobileCentre Centre { get; set; }

        [ForeignKey(typeof (MobileTransporter))]
        public Guid TransporterId { get; set; }

        [ManyToOne]
        public MobileTransporter Transporter { get; set; }

        [ForeignKey(typeof (MobilePurchasingClerk))]
        public Guid PurchasingClerkId { get; set; }

        [ManyToOne]
        public MobilePurchasingClerk PurchasingClerk { get; set; }

        [ForeignKey(typeof (MobileUser))]
        public Guid UserId { get; set; }

        [ManyToOne]
        public MobileUser User { get; set; }

        [ForeignKey(typeof (MobileRoute))]
        public Guid RouteId { get; set; }

        [ManyToOne]
        public MobileRoute Route { get; set; }
        public decimal TotalWeight { get; set; }
        public String DocumentReference { get; set; }

        public string VehicleLoadingContent { get; set; }

        /// <summary>
        /// Parsed from VehicleLoadingContent on every read. The returned object is a fresh copy, so
        /// edits to it do not change the stored JSON.
        /// </summary>
        public VehicleLoadingDocument VehicleLoadingDocument
        {
            get { return JsonConvert.DeserializeObject<VehicleLoadingDocument>(VehicleLoadingContent); }
        }

        [ForeignKey(typeof(MobileCommodity))]
        public Guid CommodityId { get; set; }

        [ManyToOne]
        public MobileCommodity Commodity { get; set; }

        /// <summary>
        /// SQLite-Net maps property names to column names, so this spelling is also the column
        /// name, and renaming the property changes the table schema.
        /// </summary>
        [ForeignKey(typeof(MobileCommodityGrade))]
        public Guid CommodityGardeId { get; set; }

        [ManyToOne]
        public MobileCommodityGrade CommodityGrade { get; set; }

        public VehicleLoadingDocumentStatus MobileVehicleLoadingDocumentStatus { get; set; }

        public Guid ServerVehicleLoadingDocumentId { get; set; }
        public Double Longitude { get; set; }
        public Double Latitude { get; set; }


        /// <summary>
        /// Master data is read from the vehicleLoadingDocument argument, but TotalWeight, status
        /// and server id are written to this instance. Those values end up on the argument only
        /// when it is the same object the method is called on.
        /// </summary>
        public VehicleLoadingDocument GenerateServerVehicleLoadingDocument(MobileVehicleLoadingDocument vehicleLoadingDocument, IVehicleLoadingDocumentWorkflow vehicleLoadingDocumentWorkflow, List<FieldAcquisitionDocument> fieldAcquisitionDocumentList)
        {


            // For example, two field documents with net weights of 40 and 60 give a TotalWeight of
            // 100, and an empty list gives 0.
            TotalWeight = fieldAcquisitionDocumentList.Sum(p => p.NetWeight().Value);
            MobileVehicleLoadingDocumentStatus = VehicleLoadingDocumentStatus.New ;

            var documentWorkflowOriginationInfo = new  DocumentWorkflowOriginationInfo()
                {
                    CostCentre =  (PurchasingClerk)vehicleLoadingDocument.PurchasingClerk,
                    User = (User)vehicleLoadingDocument.User ,
                    Route = ((Route)vehicleLoadingDocument.Route).GetMasterDataRef()
                };
            // The reference the caller took from the clerk's loading sequence.
            string docReference = vehicleLoadingDocument.DocumentReference;

            var serverVehicleLoadingDocument = vehicleLoadingDocumentWorkflow.Create(documentWorkflowOriginationInfo, docReference,vehicleLoadingDocument.Transporter ,vehicleLoadingDocument.Route,vehicleLoadingDocument.Centre ,vehicleLoadingDocument.PurchasingClerk,vehicleLoadingDocument.Longitude ,vehicleLoadingDocument.Latitude);

            ServerVehicleLoadingDocumentId = serverVehicleLoadingDocument.Id;

            var docworkflowInfo = new DocumentWorkflowInfo()
                {
                    User = (User) vehicleLoadingDocument.User,
                    CostCentre = (PurchasingClerk) vehicleLoadingDocument.PurchasingClerk,
                };


            // All field documents become a single line item of the Container batch type. The
            // workflow returns the document with that line added, and that document is what gets
            // confirmed.
            var lineItem = vehicleLoadingDocumentWorkflow.AddLineItem(serverVehicleLoadingDocument,
                                                                                            docworkflowInfo,
                                                                                            CommodityBatchType.Container,
                                                                                            fieldAcquisitionDocumentList);


            var serverVehicleLoadingDocumentResult = vehicleLoadingDocumentWorkflow.Confirm(lineItem, docworkflowInfo);

            return serverVehicleLoadingDocumentResult;

        }

        public VehicleLoadingDocument RebuildServerVehicleLoadingDocument(MobileVehicleLoadingDocument vehicleLoadingDocument, IMobileCommandEnvelopeRepository localCommandEnvelopRepository)
        {


            // The lookup key is the argument's ServerVehicleLoadingDocumentId. Generation must
            // have set it, and the record must have been saved with that value, for the matching
            // envelope to be found.
            var localCommandEnvelop = (CommandEnvelope)localCommandEnvelopRepository.GetByDocumentId(vehicleLoadingDocument.ServerVehicleLoadingDocumentId );
            var constructServerVehicleLoadingDocument = new VehicleLoadingDocument();
            // Commands are applied in execution order to an empty document, so the result reflects
            // the state after the last stored command.
            foreach (var cmd in localCommandEnvelop.CommandsByExecutionOrder)
            {
                constructServerVehicleLoadingDocument.Apply(cmd);
            }

            return constructServerVehicleLoadingDocument;
        }
    }
}
