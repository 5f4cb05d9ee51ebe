/*
 * Declares the reception grading steps. Grading documents are generated as a list from a hub
 * acquisition document, an inspected hub acquisition document or a vehicle manifest. Each document
 * then has inspection properties added, runs a batch weighing sequence of create, weigh container
 * and confirm, and is graded. After that it is submitted and printed as an inspection note or
 * owner GRN.
 */
using System.Collections.Generic;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.EquipmentEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.HubAcquisitionDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.ReceptionGrading;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VManifest;
using Solnoto.Core.Workflow.WorkflowShared;

namespace Solnoto.Core.Workflow.ReceptionGrading
{
    public interface IReceptionGradingWorkflow
    {
        /// <summary>
        /// Returns a list, so one source document can yield several grading documents.
        /// </summary>
        List<ReceptionGradingDocument> GenerateFromHubAcquisitionDocument(DocumentWorkflowOriginationInfo originationInfo, HubAcquisitionDocument document, string documentReference);

        /// <summary>
        /// Builds grading documents from a vehicle manifest in place of a hub acquisition document.
        /// </summary>
        List<ReceptionGradingDocument> GenerateFromVehicleManifest(DocumentWorkflowOriginationInfo originationInfo, VehicleManifest vehicleManifest, string documentReference);

        ReceptionGradingDocument AddInspectionProperty(DocumentWorkflowOriginationInfo documentOriginationInfo, ReceptionGradingDocument document, CommodityInspectionPropertyRef inspectionProperty, string value);

        /// <summary>
        /// Opens batch weighing against a weighing scale; containers are then weighed one call at a
        /// time and the batch is confirmed.
        /// </summary>
        ReceptionGradingDocument CreateBatchWeighingWorkflow(DocumentWorkflowOriginationInfo documentOriginationInfo, ReceptionGradingDocument document, WeighScaleRef weighingScale, string documentReference);
        /// <summary>
        /// Each call records the net weight of one container.
        /// </summary>
        ReceptionGradingDocument BatchWeighingWorkflowWeighContainer(DocumentWorkflowOriginationInfo documentOriginationInfo, ReceptionGradingDocument document, ContainerInfo container, CommodityUnitOfMeasure netWeight);
        ReceptionGradingDocument ConfirmBatchWeighingWorkflow(DocumentWorkflowOriginationInfo documentOriginationInfo, ReceptionGradingDocument document);
        /// <summary>
        /// gradingStatus is nullable and defaults to true when omitted, so a caller can also pass
        /// null.
        /// </summary>
        ReceptionGradingDocument Grade(DocumentWorkflowOriginationInfo documentOriginationInfo, ReceptionGradingDocument document, CommodityGradeRef grade, bool? gradingStatus = true);
        void SubmitChanges(ReceptionGradingDocument document);
        InspectionPropertiesNote GenerateInspectionDocumentWithReference(ReceptionGradingDocument document);
        GoodsReceivedNote GenerateOwnerGrnWithReference(ReceptionGradingDocument document);

        /// <summary>
        /// Has the same signature as GenerateFromHubAcquisitionDocument, but takes an inspected
        /// acquisition document.
        /// </summary>
        List<ReceptionGradingDocument> GenerateFromInspectedHubAcqiusitionDocument(DocumentWorkflowOriginationInfo originationInfo, HubAcquisitionDocument document, string documentReference);
    }
}
