/*
 * Declares the workflow for vehicle loading documents. A caller creates a document with
 * transporter, route, centre, clerk and an optional position, adds line items, confirms it, and
 * passes it to SubmitChanges. Each step before SubmitChanges returns a VehicleLoadingDocument.
 */
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleLoading;
using Solnoto.Core.Workflow.WorkflowShared;
using System.Collections.Generic;

namespace Solnoto.Core.Workflow.VehicleLoad
{
    public interface IVehicleLoadingDocumentWorkflow
    {

        /// <summary>
        /// Longitude and lattitude are nullable, so a document can be created without a position.
        /// </summary>
        VehicleLoadingDocument Create(DocumentWorkflowOriginationInfo originationInfo, string documentReference, Transporter transporter, Route route, Centre centre, PurchasingClerk clerk, double? longitude, double? lattitude);

        /// <summary>
        /// One line item pairs a commodity batch type with a list of field acquisition documents to
        /// load.
        /// </summary>
        VehicleLoadingDocument AddLineItem(VehicleLoadingDocument vehicleLoadingDocument,
            DocumentWorkflowInfo documentWorkflowInfo, CommodityBatchType commodityBatchType, List<FieldAcquisitionDocument> acquisitionDocumentsToLoad);

        VehicleLoadingDocument Confirm(VehicleLoadingDocument vehicleLoadingDocument,
           DocumentWorkflowInfo documentWorkflowInfo);

        void SubmitChanges(VehicleLoadingDocument vehicleLoadingDocument);

    }
}
