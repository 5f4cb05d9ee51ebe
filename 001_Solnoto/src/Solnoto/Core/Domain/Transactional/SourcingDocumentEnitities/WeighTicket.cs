/*
 * Builds a weigh ticket for a weighbridge weighing, either from a hub acquisition document that is
 * still New or from a vehicle manifest. Both generators reject any other weigh method and copy
 * clerk, date, hub and vehicle registration. They take container count, pre-grade and commodity
 * from the first weighbridge line item. Total simply returns FirstWeight.
 */
using System;
using System.Linq;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.HubAcquisitionDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.Utility;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities
{
    public class WeighTicket
    {
        public string PreGrade { get; set; }
        public string Commodity { get; set; }
        public int NumberOfContainers { get; set; }
        public decimal FirstWeight { get; set; }
        public string DriverId { get; set; }
        public string DriverName { get; set; }
        public string VehicleRegistrationNo { get; set; }
        public string ClerkName { get; set; }
        public DateTime DocumentDate { get; set; }
        public string HubName { get; set; }


        /// <summary>
        /// Read-only and always equal to FirstWeight; the ticket holds no second weight.
        /// </summary>
        public decimal Total
        {
            get { return FirstWeight; }
           
        }

        public string WeighTicketNumber { get; set; }

        /// <summary>
        /// The document must use the weighbridge method and still be New; once its status has moved
        /// on, no ticket can be produced from it.
        /// </summary>
        public static WeighTicket GenerateFromHubAcquisitionDocument(HubAcquisitionDocument hubAcquisitionDocument)
        {
            if (hubAcquisitionDocument.WeighMethod() != WeighType.WeighBridge)
            {
                throw new Exception("Can only generate a weigh ticket from weighbridge workflow.");
            }
            if (hubAcquisitionDocument.Status != HubAcquisitionDocumentStatus.New)
            {
                throw new Exception("Cannot generate weigh ticket when document is confirmed.");
            }
            var weighTicket = new WeighTicket();
            weighTicket.ClerkName = hubAcquisitionDocument.Clerk.Username;
            weighTicket.DocumentDate = hubAcquisitionDocument.DocumentDate;
            weighTicket.HubName = hubAcquisitionDocument.AcquisitionHub.CostCentreName;
            var driver = hubAcquisitionDocument.AcquisitionDetails.DeliveredBy;
            // DeliveredBy is expected as a name, a hyphen and an id: "A-12" gives DriverName "A"
            // and DriverId "12". Text with no hyphen splits into one part, and reading index 1
            // throws IndexOutOfRangeException. With extra hyphens only the first two parts are
            // used, so "A-B-12" gives "A" and "B".
            var splitDriver = driver.Split('-');
            weighTicket.DriverName = splitDriver[0];
            weighTicket.DriverId = splitDriver[1];
            weighTicket.VehicleRegistrationNo = hubAcquisitionDocument.Transporter.VehicleRegistrationNo;
            if (hubAcquisitionDocument.WeighMethod() == WeighType.WeighBridge)
            {
                // Only the first inspection workflow document is read, and it must be a
                // WeighbridgeInspectionWeighingWorkflowDocument; another type gives null and the
                // next read throws NullReferenceException. Its first line item supplies the
                // container count, pre-grade and commodity.
                var weighBridgeLineItem =
                    hubAcquisitionDocument.InspectionWorkflowDocuments.First() as WeighbridgeInspectionWeighingWorkflowDocument;
                var weighBridgeBatchInspectionCriteria =  weighBridgeLineItem.WeighingWorkflowLineItems.First();
                weighTicket.NumberOfContainers = weighBridgeBatchInspectionCriteria.ShippingContainerInfo.NoContainers;
                weighTicket.PreGrade = weighBridgeBatchInspectionCriteria.Grade.CommodityGradeName;
                weighTicket.Commodity = weighBridgeBatchInspectionCriteria.Grade.CommodityName;
                weighTicket.FirstWeight = hubAcquisitionDocument.LoadedWeight();
            }
            return weighTicket;


        }

        /// <summary>
        /// Unlike the hub acquisition path, this path does not check the manifest's status and does
        /// not set the driver name and id, so they stay null.
        /// </summary>
        public static WeighTicket GenerateFromVehicleManifest(VManifest.VehicleManifest vehicleManifest)
        {
           
            if(vehicleManifest.WeighMethod() != WeighType.WeighBridge)
            {
                throw new Exception("Can only generate a weigh ticket from weighbridge workflow.");
            }
            var weighTicket = new WeighTicket();
            weighTicket.ClerkName = vehicleManifest.Clerk.Username;
            weighTicket.DocumentDate = vehicleManifest.DocumentDate;
            weighTicket.HubName = vehicleManifest.DocumentIssuerCostCentre.CostCentreName;
            weighTicket.VehicleRegistrationNo = vehicleManifest.Transporter.VehicleRegistrationNo;
            if (vehicleManifest.WeighMethod() == WeighType.WeighBridge)
            {
                var inspectionWorkflow = vehicleManifest.InspectionWorkflowDocument as WeighbridgeInspectionWeighingWorkflowDocument;
                // If the workflow document is not a weighbridge document, container count,
                // pre-grade and commodity stay at their defaults, but FirstWeight is still filled
                // from the manifest weight.
                if (inspectionWorkflow != null)
                {
                    var weighBridgeBatchInspectionCriteria = inspectionWorkflow.WeighingWorkflowLineItems.First();
                    weighTicket.NumberOfContainers = weighBridgeBatchInspectionCriteria.ShippingContainerInfo.NoContainers;
                    weighTicket.PreGrade = weighBridgeBatchInspectionCriteria.Grade.CommodityGradeName;
                    weighTicket.Commodity = weighBridgeBatchInspectionCriteria.Grade.CommodityName;

                }
                weighTicket.FirstWeight = vehicleManifest.ManifestWeight.Value;
            }
            
            return weighTicket;
            
            
        }
    }
}
