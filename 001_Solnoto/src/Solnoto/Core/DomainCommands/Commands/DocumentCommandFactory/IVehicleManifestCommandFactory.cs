/*
 * Contract for building vehicle manifest commands, one command type per method. Create alone
 * starts from CommonCommandCreationInfo plus a transporter, a receiving hub and optional
 * coordinates. Every other method takes an existing VehicleManifest and a CommonCommandInfo. By
 * their return types, the methods attach loading batches and unloading details, drive a
 * weighbridge workflow (create, loaded and unloaded weights, container info, confirm) and a
 * flatbed workflow (create, line item, confirm), and confirm the manifest itself. Nothing in the
 * interface fixes the order of calls.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleLoading;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleUnloading;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory.PurchaseNoteDCF;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleManifest;
using Solnoto.Core.Services.MasterData;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VManifest;
using Newtonsoft.Json;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.InspectionDocumentWorkflowCommands;

namespace Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory
{
    public interface IVehicleManifestCommandFactory
    {
        /// <summary>
        /// Longitude and lattitude are nullable, so a position may be left out; the receiving hub
        /// is passed as a CostCentreRef.
        /// </summary>
        CreateVehicleManifestIICommand Create(CommonCommandCreationInfo commandCreationInfo, TransporterRef transporter, CostCentreRef hubReceivedAt, double? longitude, double? lattitude);

        AddVehicleManifestIIVehicleLoadingBatchCommand AddVehicleLoadingBatch(VehicleManifest document, CommonCommandInfo commandInfo, VehicleLoadingDocument vehicleLoadingDocument);

        AddVehicleManifestIIVehicleUnLoadingDetailsCommand AddVehicleUnLoadingDetails(VehicleManifest document, CommonCommandInfo commandInfo, VehicleUnloadingDocument vehicleUnLoadingDocument);

        CreateVehicleManifestWeighbridgeWeighingWorkflowCommand CreateWeighbridgeWorkflow(VehicleManifest document, CommonCommandInfo commandInfo);

        /// <summary>
        /// Weights arrive as CommodityUnitOfMeasure values. Loaded and unloaded weights have
        /// separate methods and separate command types.
        /// </summary>
        AddVehicleManifestWeighbridgeWeighingWorkflowLoadedWeightCommand AddWeighbridgeLoadedWeight(VehicleManifest document, CommonCommandInfo commandinfo, CommodityUnitOfMeasure loadedWeight);

        AddVehicleManifestWeighbridgeWeighingWorkflowUnloadedWeightCommand AddweighbridgeUnloadedWeight(VehicleManifest document, CommonCommandInfo commandInfo, CommodityUnitOfMeasure unloadedWeight);

        /// <summary>
        /// harvestDate is a non-nullable DateTime, so a value must always be supplied with the
        /// container info.
        /// </summary>
        AddVehicleManifestWeighbridgeWorkflowContainerInfoCommand AddWeighbridgeContainerInfo(VehicleManifest document, CommonCommandInfo commandInfo, ContainerInfo containerInfo, DateTime harvestDate);

        ConfirmVehicleManifestWeighbridgeWorkflowCommand ConfirmWeighbrigeWorkflow(VehicleManifest document, CommonCommandInfo commandInfo);

        CreateVehicleManifestFlatbedWeighingWorkflowCommand CreateFlatbedWorkflow(VehicleManifest document, CommonCommandInfo commandInfo);

        /// <summary>
        /// Takes the most inputs of any method: besides the manifest and command info, it needs
        /// acquisition details, container, grade, unit of measure and harvest date for a single
        /// line item.
        /// </summary>
        VehicleManifestFlatbedWeighingWorkflowAddLineItemCommand AddFlatbedLineItem(VehicleManifest document, CommonCommandInfo commandInfo, AcquisitionDetails acquisitionDetails, ContainerInfo containerInfo, CommodityGradeRef commodityGrade, CommodityUnitOfMeasure uom, DateTime harvestDate);

        VehicleManifestConfirmFlatbedWeighingWorkflowCommand ConfirmFlatbed(VehicleManifest document, CommonCommandInfo commandInfo);

        /// <summary>
        /// Returns ConfirmVehicleManifestCommand, the same command type that
        /// IConfirmVehicleManifestIICommandHandler handles.
        /// </summary>
        ConfirmVehicleManifestCommand Confirm(VehicleManifest document, CommonCommandInfo commonCommandInfo);
    }
}
