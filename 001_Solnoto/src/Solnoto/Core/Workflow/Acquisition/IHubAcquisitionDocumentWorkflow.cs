/*
 * Declares the steps of a hub acquisition as a contract. A HubAcquisitionDocument is started for a
 * farmer, for a cooperative or from a gate inspection document. Weights and containers are then
 * recorded through either a weighbridge path or a flatbed path, and the document is confirmed,
 * submitted and turned into printables. Every step method takes the document and returns a
 * HubAcquisitionDocument, so callers pass the returned document on to the next call. All methods
 * except SubmitChanges and the two Generate methods also take DocumentWorkflowOriginationInfo.
 */
using System;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.HubAcquisitionDocuments;
using Solnoto.Core.Workflow.WorkflowShared;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.EquipmentEntities;

namespace Solnoto.Core.Workflow.Acquisition
{
    public interface IHubAcquisitionDocumentWorkflow
    {
        /// <summary>
        /// The farmer and cooperative variants take the same arguments except the supplier, so a
        /// change to one signature usually belongs in both.
        /// </summary>
        HubAcquisitionDocument CreateForFarmer(DocumentWorkflowOriginationInfo documentOriginationInfo, AcquisitionType acquisitionType,AcquisitionPurchaseType purchaseType, string documentReference, Farmer farmer, Transporter transporter,string deliveredBy);

        HubAcquisitionDocument CreateForCoop(DocumentWorkflowOriginationInfo documentOriginationInfo, AcquisitionType acquisitionType, AcquisitionPurchaseType purchaseType, string documentReference, Cooperative cooperative, Transporter transporter, string deliveredBy);

        /// <summary>
        /// Opens the weighbridge path, which is followed by the loaded weight, unloaded weight,
        /// container and ConfirmWeighing steps below.
        /// </summary>
        HubAcquisitionDocument CreateWeighBridgeWorkflow(DocumentWorkflowOriginationInfo documentOriginationInfo, HubAcquisitionDocument hubAcquisitionDocument);

        /// <summary>
        /// Weights arrive as a CommodityUnitOfMeasure instead of a bare number, so the unit travels
        /// with the value.
        /// </summary>
        HubAcquisitionDocument CreateLoadedWeight(DocumentWorkflowOriginationInfo documentOriginationInfo, HubAcquisitionDocument hubAcquisitionDocument, CommodityUnitOfMeasure uom);

        HubAcquisitionDocument CreatedUnloadedWeight(DocumentWorkflowOriginationInfo documentOriginationInfo, HubAcquisitionDocument hubAcquisitionDocument, CommodityUnitOfMeasure uom);

        /// <summary>
        /// Records the container type, grade, container count and harvest date against the document
        /// on the weighbridge path.
        /// </summary>
        HubAcquisitionDocument ContainerInfo(DocumentWorkflowOriginationInfo documentOriginationInfo, HubAcquisitionDocument hubAcquisitionDocument, ContainerType container, CommodityGrade commodityGrade, int noOfContainers,DateTime harvestDate);

        HubAcquisitionDocument ConfirmWeighing(DocumentWorkflowOriginationInfo documentOriginationInfo, HubAcquisitionDocument hubAcquisitionDocument);


        HubAcquisitionDocument Confirm(DocumentWorkflowOriginationInfo documentOriginationInfo, HubAcquisitionDocument hubAcquisitionDocument);
        

        void SubmitChanges(HubAcquisitionDocument hubAcquisitionDocument);

        /// <summary>
        /// Opens the flatbed path, which uses AddFlatbedLineItem and ConfirmFlatbedWeighing in
        /// place of the weighbridge weighing steps.
        /// </summary>
        HubAcquisitionDocument CreateFlatbedWorkflow(DocumentWorkflowOriginationInfo documentOriginationInfo, HubAcquisitionDocument hubAcquisitionDocument);

        /// <summary>
        /// Each call adds one line carrying its own unit of measure, and callers may leave out
        /// containerNumber.
        /// </summary>
        HubAcquisitionDocument AddFlatbedLineItem(DocumentWorkflowOriginationInfo documentOriginationInfo, HubAcquisitionDocument hubAcquisitionDocument, ContainerType container, CommodityGrade commodityGrade, int noOfContainers, CommodityUnitOfMeasure uom, DateTime harvestDate, string containerNumber = "");

        HubAcquisitionDocument ConfirmFlatbedWeighing(DocumentWorkflowOriginationInfo documentOriginationInfo, HubAcquisitionDocument hubAcquisitionDocument);

        /// <summary>
        /// Takes no origination info and returns a printable ticket built from the document.
        /// </summary>
        WeighTicket GenerateWeighTicketWithReference(HubAcquisitionDocument hubAcquisitionDocument);

        TransporterGRN GenerateTransporterGrnWithReference(HubAcquisitionDocument hubAcquisitionDocument);

        /// <summary>
        /// Unlike the other factory methods, this one takes the origination info as its last
        /// parameter.
        /// </summary>
        HubAcquisitionDocument CreateFromGateInspectionDocument(GateInspectionDocument gateInspectionDocument, DocumentWorkflowOriginationInfo documentOriginationInfo);

    }
}
