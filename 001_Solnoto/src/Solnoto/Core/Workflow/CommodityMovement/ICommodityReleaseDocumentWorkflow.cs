/*
 * Declares how a CommodityReleaseDocument is built. The document is created with a reference, then
 * gets release details for a farmer, a cooperative or a Hub acting as producer. Each set of
 * details names the source store, grade, container type and count, transporter and unit of
 * measure. The document is then confirmed, submitted singly or as a list, and printed as a release
 * note.
 */
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InventoryMovementDocuments;
using Solnoto.Core.Workflow.WorkflowShared;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.EquipmentEntities;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using System.Collections.Generic;

namespace Solnoto.Core.Workflow.CommodityMovement
{
    public interface ICommodityReleaseDocumentWorkflow
    {
        CommodityReleaseDocument Create(DocumentWorkflowOriginationInfo orgInfo, string documentReference);

        /// <summary>
        /// The three Add methods differ only in the party type, Farmer, Cooperative or Hub, so
        /// changes to the shared parameters should be made to all of them.
        /// </summary>
        CommodityReleaseDocument AddFarmerReleaseDetails(DocumentWorkflowOriginationInfo orgInfo, CommodityReleaseDocument doc, CostCentre sourceStore, CommodityGrade commodityGrade, ContainerType container, int noOfContainers, Transporter transporter, Farmer farmer, CommodityUnitOfMeasure uom);

        CommodityReleaseDocument AddCooperativeReleaseDetails(DocumentWorkflowOriginationInfo orgInfo, CommodityReleaseDocument doc, CostCentre sourceStore, CommodityGrade commodityGrade, ContainerType container, int noOfContainers, Transporter transporter, Cooperative cooperative, CommodityUnitOfMeasure uom);

        CommodityReleaseDocument AddProducerReleaseDetails(DocumentWorkflowOriginationInfo orgInfo, CommodityReleaseDocument doc, CostCentre sourceStore, CommodityGrade commodityGrade, ContainerType container, int noOfContainers, Transporter transporter, Hub producer, CommodityUnitOfMeasure uom);

        CommodityReleaseDocument Confirm(DocumentWorkflowOriginationInfo orgInfo, CommodityReleaseDocument detailsDoc);
        
        /// <summary>
        /// Submit is overloaded: this form takes one document and the form below takes a list.
        /// </summary>
        void Submit(CommodityReleaseDocument doc);

        ReleaseNotePrintable GenerateNoteWithReference(CommodityReleaseDocument document);

        /// <summary>
        /// The list overload submits several release documents in one call.
        /// </summary>
        void Submit(List<CommodityReleaseDocument> docs);
    }
}
