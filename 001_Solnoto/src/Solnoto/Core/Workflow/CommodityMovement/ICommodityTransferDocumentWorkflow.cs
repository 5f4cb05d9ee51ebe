/*
 * Declares how a CommodityTransferDocument is built. It follows the same create, add details,
 * confirm, submit and print sequence as the release workflow, but every Add method takes both a
 * source store and a destination store. The party may be a Farmer, a Cooperative or a Hub acting
 * as producer. Each step returns the document, so callers pass it on to the next call.
 */
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.EquipmentEntities;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InventoryMovementDocuments;
using Solnoto.Core.Workflow.WorkflowShared;
using System.Collections.Generic;

namespace Solnoto.Core.Workflow.CommodityMovement
{
    public interface ICommodityTransferDocumentWorkflow
    {
        CommodityTransferDocument Create(DocumentWorkflowOriginationInfo orgInfo, string documentReference);

        /// <summary>
        /// The source and destination stores are both CostCentre values, so swapping the arguments
        /// still compiles; only the parameter order tells them apart.
        /// </summary>
        CommodityTransferDocument AddFarmerTransferDetails(DocumentWorkflowOriginationInfo orgInfo, CommodityTransferDocument doc, CostCentre sourceStore, CostCentre destStore, CommodityGrade commodityGrade, ContainerType container, int noOfContainers, Transporter transporter, Farmer farmer, CommodityUnitOfMeasure uom);

        CommodityTransferDocument AddCooperativeTransferDetails(DocumentWorkflowOriginationInfo orgInfo, CommodityTransferDocument doc, CostCentre sourceStore, CostCentre destStore, CommodityGrade commodityGrade, ContainerType container, int noOfContainers, Transporter transporter, Cooperative cooperative, CommodityUnitOfMeasure uom);

        CommodityTransferDocument AddProducerTransferDetails(DocumentWorkflowOriginationInfo orgInfo, CommodityTransferDocument doc, CostCentre sourceStore, CostCentre destStore, CommodityGrade commodityGrade, ContainerType container, int noOfContainers, Transporter transporter, Hub producer, CommodityUnitOfMeasure uom);

        CommodityTransferDocument Confirm(DocumentWorkflowOriginationInfo orgInfo, CommodityTransferDocument detailsDoc);

        void Submit(CommodityTransferDocument doc);

        /// <summary>
        /// Returns the printable transfer note for a document; the method name is spelt
        /// GenerateNotenWithReference.
        /// </summary>
        TransferNotePrintable GenerateNotenWithReference(CommodityTransferDocument document);

        /// <summary>
        /// Overload of Submit that takes a list of transfer documents.
        /// </summary>
        void Submit(List<CommodityTransferDocument> docs);

    }
}
