/*
 * Builds printable receipt notes from sourcing documents: a GoodsReceivedNote from a graded
 * reception grading document, and a TransporterGRN from a confirmed hub acquisition document or a
 * weighing-confirmed vehicle manifest. Each generator first checks the source status and throws a
 * plain Exception if it does not match. It then copies clerk, date and issuing hub, and turns
 * batch line items or weighing lines into one row each. The batch or inspection workflow type
 * found at run time decides where the row weights come from. TransporterGRN records its unit of
 * measure while it is generated, and TotalWeight later sums the rows in that unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.HubAcquisitionDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.ReceptionGrading;
using Solnoto.Core.Utility;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities
{
    /// <summary>
    /// Printable goods received note; GenerateGoodsReceivedNote fills its header and rows.
    /// </summary>
    public class GoodsReceivedNote
    {
        public string AcquisitionDetailsSupplierType { get; set; }
        public string AcquisitionDetailsSupplierName { get; set; }
        public string ClerkName { get; set; }
        public string Commodity { get; set; }
        public string DriverDetails { get; set; }
        public DateTime DocumentDate { get; set; }
        public string DocumentIssuerHub { get; set; }
        public decimal NetWeight { get; set; }
        public decimal Total { get; set; }
        public List<GrnGoodsReceivedNoteLineItem> ContainerDetails { get; set; }
        public static CommodityUnitOfMeasureType UnitOfMeasureType { get; set; }
       
        public string DriverName { get; set; }
        public string GrnNumber { get; set; }

        /// <summary>
        /// Only the Graded status is accepted. The inspection batch is tried as an OwnerBatch and
        /// then as a ContainerBatch. A batch of any other type leaves NetWeight at 0, supplier and
        /// driver null, and ContainerDetails null.
        /// </summary>
        public static GoodsReceivedNote GenerateGoodsReceivedNote(ReceptionGradingDocument receptionGradingDocument)
        {
            if (receptionGradingDocument.Status != ReceptionGradingStatus.Graded)
            {
                throw new Exception("Can only generate a TransportergoodsReceivedNote from a Reception Grading Document that is graded.");
            }
            var goodsReceivedNote = new GoodsReceivedNote();
            goodsReceivedNote.ClerkName = receptionGradingDocument.Clerk.Username;
            goodsReceivedNote.DocumentDate = receptionGradingDocument.DocumentDate;
            goodsReceivedNote.DocumentIssuerHub = receptionGradingDocument.DocumentIssuerCostCentre.CostCentreName;
            goodsReceivedNote.Commodity = receptionGradingDocument.InspectedGrade.CommodityName;
            var containerDetails = new List<GrnGoodsReceivedNoteLineItem>();
            // For an owner batch, net weight, supplier and driver come from the batch itself, and
            // each line item keeps its own net weight and container number.
            var ownerBatch = receptionGradingDocument.InspectionBatch as OwnerBatch;
            if (ownerBatch != null)
            {
                goodsReceivedNote.NetWeight = ownerBatch.OverallNetWeight.Value;
                goodsReceivedNote.AcquisitionDetailsSupplierName = ownerBatch.AcquisitionDetails.Name;
                goodsReceivedNote.DriverName = ownerBatch.AcquisitionDetails.DeliveredBy;
                foreach (var ownerLineItem in ownerBatch.LineItems)
                {
                   // Every row carries the grade inspected on the document rather than the line
                   // item's own grade, while the commodity name still comes from the line item.
                   var grade =  receptionGradingDocument.InspectedGrade.CommodityGradeName;
                    var commodity = ownerLineItem.Grade.CommodityName;
                    var netweight = ownerLineItem.NetWeight;
                    var containerNo = ownerLineItem.ContainerInfo.ContainerNo;
                    containerDetails.Add(new GrnGoodsReceivedNoteLineItem()
                    {
                        Grade = grade,
                        NetWeight = netweight,
                        Commodity = commodity,
                        ContainerNo = containerNo
                    });
                }
                goodsReceivedNote.ContainerDetails = containerDetails;
            }

            var containerBatch = receptionGradingDocument.InspectionBatch as ContainerBatch;
            if (containerBatch != null)
            {
                // The weighing document is expected to be a
                // BatchInspectionWeighingWorkflowDocument; with any other type the cast gives null
                // and reading OverallNetWeight throws NullReferenceException.
                var batchInspectionWeighingWorkflowDocument =
                    receptionGradingDocument.BatchWeighingDocument as BatchInspectionWeighingWorkflowDocument;
                // Supplier and driver come from the first line item only; First throws
                // InvalidOperationException when the batch has no lines.
                var firstBatch = containerBatch.LineItems.First();

                goodsReceivedNote.NetWeight = batchInspectionWeighingWorkflowDocument.OverallNetWeight.Value;
                goodsReceivedNote.AcquisitionDetailsSupplierName = firstBatch.AcquisitionDetails.Name;
                goodsReceivedNote.DriverName = firstBatch.AcquisitionDetails.DeliveredBy;
                // Grade, commodity and container are the batch's own, while each row's weight is
                // its line's share of the weighed net weight, so the rows add up to it once. For
                // example, lines of 300 and 200 in a batch weighed at 450 print 270 and 180.
                containerBatch.LineItems.ForEach(k =>
                {
                    var grade = receptionGradingDocument.InspectedGrade.CommodityGradeName;
                    var commodity = containerBatch.Grade.CommodityName;
                    // The factor is the line's gross weight over the batch's own overall net
                    // weight; a batch net weight of 0 makes the decimal division throw
                    // DivideByZeroException.
                    var netweight = goodsReceivedNote.NetWeight * k.GrossWeight.Value / containerBatch.OverallNetWeight.Value;
                    var containerNo = containerBatch.ContainerInfo.ContainerNo;
                    containerDetails.Add(new GrnGoodsReceivedNoteLineItem()
                    {
                        Grade = grade,
                        NetWeight = netweight,
                        Commodity = commodity,
                        ContainerNo = containerNo
                    });
                });
                goodsReceivedNote.ContainerDetails = containerDetails;
            }
            return goodsReceivedNote;
        }

    }

    /// <summary>
    /// One printed row of a GoodsReceivedNote: grade, commodity, container number and that row's
    /// net weight.
    /// </summary>
    public class GrnGoodsReceivedNoteLineItem
    {
        public string Grade { get; set; }
        public decimal NetWeight { get; set; }
        public string Commodity { get; set; }
        public string ContainerNo { get; set; }

    }

    /// <summary>
    /// Transporter's receipt note; each row gives grade, commodity and container count instead of a
    /// container number.
    /// </summary>
    public class TransporterGRN
    {
        public string TransporterRegNo { get; set; }
        public string GrnNumber { get; set; }
        public string AcquisitionDetailsSupplierType { get; set; }
        public string AcquisitionDetailsSupplierName { get; set; }
        public string ClerkName { get; set; }
        public string DriverDetails { get; set; }
        public DateTime DocumentDate { get; set; }
        public string DocumentIssuerHub { get; set; }
        public List<TransporterGRNLineItem> ContainerDetails { get; set; }
        /// <summary>
        /// Static and shared: each Generate call overwrites it, while TotalWeight uses the unit
        /// that Generate stored on the note itself.
        /// </summary>
        public static CommodityUnitOfMeasureType UnitOfMeasureType { get; set; }
        /// <summary>
        /// Unit captured by the generator for this note; _hasUnitOfMeasureType records that it was
        /// set, so TotalWeight can tell it apart from the enum's default value.
        /// </summary>
        private CommodityUnitOfMeasureType _unitOfMeasureType;
        private bool _hasUnitOfMeasureType;
        public AcquisitionType AcquisitionType { get; set; }




        /// <summary>
        /// Accepts only the Confirmed status. Header details come from the document's acquisition
        /// details and transporter, and every line item of every batch becomes one row.
        /// </summary>
        public static TransporterGRN Generate(HubAcquisitionDocument hubAcquisitionDocument)
        {
            if (hubAcquisitionDocument.Status != HubAcquisitionDocumentStatus.Confirmed)
            {
                throw new Exception("Can only generate a Transporter GRN from a Hub Acquisition Document that is confirmed.");
            }
            var transporterGrn = new TransporterGRN();
            transporterGrn.TransporterRegNo = hubAcquisitionDocument.Transporter.VehicleRegistrationNo;
            transporterGrn.AcquisitionDetailsSupplierType = hubAcquisitionDocument.AcquisitionDetails.SupplierType.ToString();
            transporterGrn.AcquisitionDetailsSupplierName = hubAcquisitionDocument.AcquisitionDetails.Name;
            transporterGrn.DriverDetails = hubAcquisitionDocument.AcquisitionDetails.DeliveredBy;
            transporterGrn.ClerkName = hubAcquisitionDocument.Clerk.Username;
            transporterGrn.DocumentDate = hubAcquisitionDocument.DocumentDate;
            transporterGrn.DocumentIssuerHub = hubAcquisitionDocument.DocumentIssuerCostCentre.CostCentreName;
            transporterGrn.AcquisitionType = hubAcquisitionDocument.AcquisitionDetails.AcquisitionType;
            var containerDetails = new List<TransporterGRNLineItem>();
            // The unit is read from the first batch only and used for the whole note, so the
            // batches are taken to share one unit; an empty batch list makes First throw. The same
            // value is written to the static property, so the most recently generated note decides
            // what that property holds.
            UnitOfMeasureType = transporterGrn._unitOfMeasureType = hubAcquisitionDocument.CommodityBatches.Cast<IAcquisitionBatch>().First().OverallNetWeight.UnitOfMeasure;
            transporterGrn._hasUnitOfMeasureType = true;
            foreach (var commodityBatch in hubAcquisitionDocument.CommodityBatches)
            {
                // Every batch here must be an OwnerBatch; another type gives null and reading
                // LineItems throws NullReferenceException.
                var ownerBatch = commodityBatch as OwnerBatch;
                var lineItems = ownerBatch.LineItems;
                foreach (var ownerBatchLineItem in lineItems)
                {
                    var grade = ownerBatchLineItem.Grade.CommodityGradeName;
                    var commodity = ownerBatchLineItem.Grade.CommodityName;
                    var netWeight = ownerBatchLineItem.NetWeight;
                    // The container count is copied from each line's container info, so rows
                    // record counts rather than container numbers.
                    var total = ownerBatchLineItem.ContainerInfo.NoContainers;
                    containerDetails.Add(new TransporterGRNLineItem()
                    {
                        Grade = grade,
                        NetWeight = netWeight,
                        Commodity = commodity,
                        NoOfContainers = total
                    });
                }

            }
            transporterGrn.ContainerDetails = containerDetails;
            return transporterGrn;
        }

        /// <summary>
        /// Accepts only the WeighingConfirmed status. Supplier type, supplier name, driver details
        /// and acquisition type are not read from the manifest, so they stay null or default. The
        /// rows depend on the manifest's inspection workflow type: weighbridge, flatbed or neither,
        /// and in the last case ContainerDetails is an empty list.
        /// </summary>
        public static TransporterGRN GenerateTransporterGrn(VManifest.VehicleManifest vehicleManifest)
        {
            if (vehicleManifest.Status != VManifest.VehicleManifestStatus.WeighingConfirmed)
            {
                throw new Exception("Can only generate a Transporter GRN from a Vehicle Manifest that is confirmed.");
            }
            var transporterGrn = new TransporterGRN();
            transporterGrn.TransporterRegNo = vehicleManifest.Transporter.VehicleRegistrationNo;
            transporterGrn.ClerkName = vehicleManifest.Clerk.Username;
            transporterGrn.DocumentDate = vehicleManifest.DocumentDate;
            transporterGrn.DocumentIssuerHub = vehicleManifest.DocumentIssuerCostCentre.CostCentreName;
            UnitOfMeasureType = transporterGrn._unitOfMeasureType = vehicleManifest.CommodityBatches.Cast<IAcquisitionBatch>().First().OverallNetWeight.UnitOfMeasure;
            transporterGrn._hasUnitOfMeasureType = true;
            var containerDetails = new List<TransporterGRNLineItem>();

            var weighBridgeGate = vehicleManifest.InspectionWorkflowDocument as WeighbridgeInspectionWeighingWorkflowDocument;
            var flatbedGate = vehicleManifest.InspectionWorkflowDocument as FlatbedInspectionWeighingWorkflowDocument;
            // With no weighing line items the loop never runs, so the division by the line count
            // is never reached with 0. For example, a gate net weight of 900 over 3 lines gives
            // each row 300.
            if (weighBridgeGate != null)
            {
                // Every weighbridge line reuses the first batch's commodity and container count,
                // and the gate's overall net weight is split evenly between the lines, so the
                // total counts it once.
                foreach (var weighingWorkflowLineItem in weighBridgeGate.WeighingWorkflowLineItems)
                {
                    // The first batch is read again on every pass and cast to ContainerBatch; a
                    // first batch of another type gives null, and reading Grade then throws
                    // NullReferenceException.
                    var containerBatch =
                        vehicleManifest.CommodityBatches.First() as ContainerBatch;
                    containerDetails.Add(new TransporterGRNLineItem()
                    {
                        Commodity = containerBatch.Grade.CommodityName,
                        NoOfContainers = containerBatch.ContainerInfo.NoContainers,
                        NetWeight = weighBridgeGate.NetWeight.Value / weighBridgeGate.WeighingWorkflowLineItems.Count,
                        Grade = weighingWorkflowLineItem.Grade.CommodityGradeName
                    });

                }
            }
            // Flatbed lines are weighed one by one, so each row keeps its own commodity, container
            // count and grade. Its net weight is gross minus tare: a line at 1200 gross with a
            // tare of 200 gives 1000.
            if (flatbedGate != null)
            {
                foreach (var flatBedInspectionWeighingWorkflowLineItem in flatbedGate.WeighingWorkflowLineItems)
                {
                    containerDetails.Add(new TransporterGRNLineItem()
                    {
                        Commodity = flatBedInspectionWeighingWorkflowLineItem.Grade.CommodityName,
                        NoOfContainers = flatBedInspectionWeighingWorkflowLineItem.WeighingContainerInfo.NoContainers,
                        NetWeight = flatBedInspectionWeighingWorkflowLineItem.GrossWeight.Value - flatBedInspectionWeighingWorkflowLineItem.TareWeight,
                        Grade = flatBedInspectionWeighingWorkflowLineItem.Grade.CommodityGradeName
                    });
                }
            }
            transporterGrn.ContainerDetails = containerDetails;
            return transporterGrn;
        }

        /// <summary>
        /// Sums the line net weights in the note's unit. This throws if ContainerDetails is null,
        /// and for an empty list the sum is 0.
        /// </summary>
        public CommodityUnitOfMeasure TotalWeight()
        {
            var total = ContainerDetails.Sum(k => k.NetWeight);
            // A note built by a generator uses its own stored unit. A note built any other way has
            // _hasUnitOfMeasureType false, so it falls back to the static value left by the latest
            // Generate or GenerateTransporterGrn call.
            return  new CommodityUnitOfMeasure(_hasUnitOfMeasureType ? _unitOfMeasureType : UnitOfMeasureType,total);
        }

        /// <summary>
        /// One transporter row: grade, commodity, number of containers and net weight.
        /// </summary>
        public class TransporterGRNLineItem
        {
            public string Grade { get; set; }
            public decimal NetWeight { get; set; }
            public string Commodity { get; set; }
            public int NoOfContainers { get; set; }
        }
    }
}
