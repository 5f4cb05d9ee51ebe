/*
 * Declares the steps for a VehicleManifest: creation for a transporter, attaching loading and
 * unloading documents, two weighing paths each with its own confirmation, overall confirmation,
 * submission, and generation of a TransporterGRN and a WeighTicket. Most steps take a
 * DocumentWorkflowInfo and the manifest and return a manifest. Only creation takes
 * DocumentWorkflowOriginationInfo, although the later steps reuse the parameter name
 * documentOriginationInfo for the DocumentWorkflowInfo type.
 */
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.EquipmentEntities;
using Solnoto.Core.Domain.Transactional;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VManifest;
using Solnoto.Core.Workflow.WorkflowShared;
using System.Collections.Generic;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleLoading;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleUnloading;

namespace Solnoto.Core.Workflow
{
    public interface IVehicleManifestDocumentWorkflow
    {
        /// <summary>
        /// The destination is given as a CostCentreRef rather than a hub entity. The coordinates
        /// are nullable, so a manifest can start without a position.
        /// </summary>
        VehicleManifest CreateForTranporter(DocumentWorkflowOriginationInfo documentOriginationInfo,
                                               Transporter transporter, CostCentreRef destinationHub, string documentReference, double? longitude, double? lattitude);

        /// <summary>
        /// Takes a TransporterRef rather than the Transporter entity and returns a list, while
        /// CreateLoadingBatchWorkflow accepts one loading document per call.
        /// </summary>
        List<VehicleLoadingDocument> GetVehicleLoadingDocuments(TransporterRef tranporter);

        /// <summary>
        /// Takes a single VehicleLoadingDocument, so attaching several loading documents needs one
        /// call each.
        /// </summary>
        VehicleManifest CreateLoadingBatchWorkflow(DocumentWorkflowInfo documentOriginationInfo,
            VehicleManifest vehicleManifest, VehicleLoadingDocument vehicleLoadingDocument);

        /// <summary>
        /// Overall confirmation of the manifest, separate from the confirm step of each weighing
        /// path.
        /// </summary>
        VehicleManifest Confirm(DocumentWorkflowInfo documentOriginationInfo,
            VehicleManifest vehicleManifest);

        /// <summary>
        /// Entry point of the weighing path whose weights, container details and
        /// ConfirmWeighingWorkflow are declared after it.
        /// </summary>
        VehicleManifest CreateWeighingWorkflow(DocumentWorkflowInfo documentOriginationInfo,
            VehicleManifest vehicleManifest);

        /// <summary>
        /// Loaded and unloaded weights are separate calls with the same shape, each taking one
        /// CommodityUnitOfMeasure.
        /// </summary>
        VehicleManifest CreateLoadedWeight(DocumentWorkflowInfo documentOriginationInfo,
            VehicleManifest vehicleManifest, CommodityUnitOfMeasure uom);

        VehicleManifest CreateUnloadedWeight(DocumentWorkflowInfo documentOriginationInfo,
            VehicleManifest vehicleManifest, CommodityUnitOfMeasure uom);

        /// <summary>
        /// Despite its property-like name, this is a method that returns the manifest. It records
        /// the container type, grade, container count as an int and the harvest date, but no
        /// weight, unlike AddFlatbedLineItem.
        /// </summary>
        VehicleManifest ContainerInfo(DocumentWorkflowInfo documentOriginationInfo, VehicleManifest vehicleManifest,
            ContainerType container, CommodityGrade commodityGrade, int noOfContainers, System.DateTime harvestDate);
            
        VehicleManifest ConfirmWeighingWorkflow(DocumentWorkflowInfo documentOriginationInfo,
            VehicleManifest vehicleManifest);

        /// <summary>
        /// Entry point of the flatbed path, which is closed by ConfirmFlatbedWeighing.
        /// </summary>
        VehicleManifest CreateFlatbedWorkflow(DocumentWorkflowInfo documentOriginationInfo,
            VehicleManifest vehicleManifest);

        /// <summary>
        /// Each flatbed line carries its own weight along with the container type, grade, count and
        /// harvest date, so each line item needs its own call.
        /// </summary>
        VehicleManifest AddFlatbedLineItem(DocumentWorkflowInfo documentOriginationInfo,
            VehicleManifest vehicleManifest, ContainerType container, CommodityGrade commodityGrade, int noOfContainers, CommodityUnitOfMeasure uom, System.DateTime harvestDate);

        VehicleManifest ConfirmFlatbedWeighing(DocumentWorkflowInfo documentOriginationInfo,
            VehicleManifest vehicleManifest);
        /// <summary>
        /// The only member returning nothing, so it takes the manifest without returning a further
        /// one.
        /// </summary>
        void SubmitChanges(VehicleManifest vehicleManifest);

        /// <summary>
        /// Takes only the manifest, with no DocumentWorkflowInfo, and returns a TransporterGRN
        /// rather than the manifest.
        /// </summary>
        TransporterGRN GenerateTransporterGrnWithReference(VehicleManifest vehicleManifest);

        /// <summary>
        /// Like the GRN generator, it takes only the manifest (here named doc) and returns a
        /// separate WeighTicket document.
        /// </summary>
        WeighTicket GenerateWeighTicketWithReference(VehicleManifest doc);

        /// <summary>
        /// Attaches one VehicleUnloadingDocument, the unloading counterpart of
        /// CreateLoadingBatchWorkflow.
        /// </summary>
        VehicleManifest CreateUnLoadingDetailsWorkflow(DocumentWorkflowInfo documentOriginationInfo,
            VehicleManifest vehicleManifest, VehicleUnloadingDocument vehicleUnLoadingDocument);
    }
}
