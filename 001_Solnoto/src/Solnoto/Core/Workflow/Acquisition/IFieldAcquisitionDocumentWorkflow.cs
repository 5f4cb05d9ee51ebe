/*
 * Declares the steps that build a FieldAcquisitionDocument: creation for a cooperative or a
 * farmer, then weighing, confirmation and submission. Every step after creation takes the document
 * and returns a FieldAcquisitionDocument, and the interface does not say whether the argument is
 * changed in place. Passing the returned document on to the next step therefore works either way.
 * Route is written fully qualified, which pins it to Solnoto.Core.Domain.Master.CostCentreEntities
 * even though the Solnoto.Core.Core namespace is also imported.
 */
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.EquipmentEntities;
using Solnoto.Core.Domain.Master.UserEntities;
using Solnoto.Core.Domain.Transactional;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments;
using Solnoto.Core.Workflow.WorkflowShared;
using Solnoto.Core.Domain.Master.CentreEntity;

namespace Solnoto.Core.Workflow.Acquisition
{
    public interface IFieldAcquisitionDocumentWorkflow
    {
        /// <summary>
        /// Takes a Cooperative as the supplier, in the parameter named farmer. Longitude and
        /// latitude are nullable, so a document can be created without a position.
        /// </summary>
        FieldAcquisitionDocument CreateForCoop(DocumentWorkflowOriginationInfo originationInfo,
                                               string documentReference, Cooperative farmer, Solnoto.Core.Domain.Master.CostCentreEntities.Route route, Centre centre, PurchasingClerk purchasingClerk, string deliveredBy,
                                               AcquisitionType acquisitionType, AcquisitionPurchaseType purchaseType, double? longitude, double? latitude);

        /// <summary>
        /// Same parameter order as CreateForCoop, with a Farmer as the supplier. Both creation
        /// methods take DocumentWorkflowOriginationInfo, while every later step takes
        /// DocumentWorkflowInfo.
        /// </summary>
        FieldAcquisitionDocument CreateForFarmer(DocumentWorkflowOriginationInfo originationInfo,
                                                 string documentReference, Farmer farmer, Solnoto.Core.Domain.Master.CostCentreEntities.Route route, Centre centre, PurchasingClerk purchasingClerk, string deliveredBy, AcquisitionType acquisitionType,
                                                 AcquisitionPurchaseType purchaseType, double? longitude, double? latitude);

        /// <summary>
        /// Takes the container used for weighing, which is separate from the shipping container
        /// passed to RecordCommodityWeighing.
        /// </summary>
        FieldAcquisitionDocument BeginCommodityWeighing(FieldAcquisitionDocument acquisitionDocument,
            DocumentWorkflowInfo documentWorkflowInfo, ContainerInfo weighingContainerInfo);

        /// <summary>
        /// Records a weighing with its grade, its gross weight as a CommodityUnitOfMeasure, the
        /// shipping container and a harvest date. The harvest date is a non-nullable DateTime, so a
        /// value must always be supplied.
        /// </summary>
        FieldAcquisitionDocument RecordCommodityWeighing(FieldAcquisitionDocument acquisitionDocument,
            DocumentWorkflowInfo documentWorkflowInfo, CommodityGrade commodityGrade, CommodityUnitOfMeasure grossWeight, ContainerInfo shippingContainerInfo, System.DateTime harvestDate);

        /// <summary>
        /// Takes only the document and workflow info, so everything this confirmation acts on must
        /// already be recorded on the document.
        /// </summary>
        FieldAcquisitionDocument ConfirmCommodityWeighing(FieldAcquisitionDocument acquisitionDocument,
            DocumentWorkflowInfo documentWorkflowInfo);

        /// <summary>
        /// Confirms the document as a whole, as a separate call from ConfirmCommodityWeighing.
        /// </summary>
        FieldAcquisitionDocument Confirm(FieldAcquisitionDocument acquisitionDocument,
                                         DocumentWorkflowInfo documentWorkflowInfo);

        /// <summary>
        /// The only member here that returns nothing, so it ends the chain of returned documents.
        /// </summary>
        void SubmitChanges(FieldAcquisitionDocument acquisitionDocument);
    }
}
