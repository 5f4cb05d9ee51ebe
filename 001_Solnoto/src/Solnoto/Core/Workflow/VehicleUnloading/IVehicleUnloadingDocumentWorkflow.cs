/*
 * Declares the workflow for vehicle unloading documents. A caller creates a document for a sale,
 * another vehicle or another hub, adds unloading details, confirms it, and passes it to
 * SubmitChanges.
 */
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleUnloading;
using Solnoto.Core.Workflow.WorkflowShared;

namespace Solnoto.Core.Workflow.VehicleUnloading
{
    public interface IVehicleUnloadingDocumentWorkflow
    {
        /// <summary>
        /// The three Create methods take identical parameters and differ only by the destination
        /// their names give, with an optional position.
        /// </summary>
        VehicleUnloadingDocument CreateForSale(DocumentWorkflowOriginationInfo originationInfo, string documentReference, Transporter transporter, PurchasingClerk clerk, double? longitude, double? lattitude);

        VehicleUnloadingDocument CreateForOtherVehicle(DocumentWorkflowOriginationInfo originationInfo, string documentReference, Transporter transporter, PurchasingClerk clerk, double? longitude, double? lattitude);

        VehicleUnloadingDocument CreateForOtherHub(DocumentWorkflowOriginationInfo originationInfo, string documentReference, Transporter transporter, PurchasingClerk clerk, double? longitude, double? lattitude);

        /// <summary>
        /// Records a gross quantity with its unit of measure and a grade. The price may be null,
        /// and comment defaults to an empty string when omitted.
        /// </summary>
        VehicleUnloadingDocument AddVehicleUnloadingDetails(VehicleUnloadingDocument vehicleUnloadingDocument,
            DocumentWorkflowInfo documentWorkflowInfo, CommodityUnitOfMeasure grossValue, CommodityGradeRef grade, decimal? price, string comment = "");

        VehicleUnloadingDocument Confirm(VehicleUnloadingDocument document, DocumentWorkflowInfo documentWorkflowInfo);

        void SubmitChanges(VehicleUnloadingDocument vehicleUnloadingDocument);
    }
}
