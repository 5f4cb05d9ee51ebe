/*
 * Contract for hub acquisition commands. The document is created with acquisition details, a hub
 * and a transporter. It is weighed through a weighbridge workflow or a flatbed workflow, each with
 * its own create and confirm commands, and the document itself has a separate Confirm. Every
 * method after Create takes the existing HubAcquisitionDocument plus CommonCommandInfo.
 */
using System;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.EquipmentEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.HubAcquisitionDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.ReceptionGrading;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleLoading;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VManifest;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory.PurchaseNoteDCF;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.AcquisitionDocument;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.ReceptionGrading;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleLoadingCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.WarehouseReceipt;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.WarehouseReceiptDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleManifest;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.HubAcquisitionDocumentCommands;

namespace Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory
{
    public interface IHubAcquisitionDocumentCommandFactory
    {
        CreateHubAcquisitionDocumentCommand Create(PurchaseNoteDCF.CommonCommandCreationInfo commandCreationInfo, Domain.Transactional.SourcingDocumentEnitities.AcquisitionDetails acquisitionDetails, CostCentreRef hub, Core.Domain.Master.CostCentreEntities.TransporterRef transporter);

        /// <summary>
        /// Opens the weighbridge path. It takes no container or grade; those are supplied later
        /// through WeighBridgeContainerInfo.
        /// </summary>
        CreateHubAcquisitionDocumentWeighBridgeWeighingWorkflowCommand CreateWeighBridgeWorkflow(HubAcquisitionDocument document, PurchaseNoteDCF.CommonCommandInfo commandInfo);
        /// <summary>
        /// Supplies the container, grade and harvest date for the weighbridge path, separately from
        /// any weight.
        /// </summary>
        HubAcquisitionDocumentInspectionWeighBridgeContainerInfoCommand WeighBridgeContainerInfo(HubAcquisitionDocument document, PurchaseNoteDCF.CommonCommandInfo commandInfo, ContainerInfo containerInfo, CommodityGradeRef commodityGrade, DateTime harvestDate);
        /// <summary>
        /// Loaded and unloaded readings are separate commands, each carrying its own
        /// unit-of-measure value, so a weighbridge weighing records two readings.
        /// </summary>
        HubAcquisitionDocumentInspectionWeighBridgeLoadedWeighCommand WeighBridgeLoadedWeight(HubAcquisitionDocument document, PurchaseNoteDCF.CommonCommandInfo commandInfo, CommodityUnitOfMeasure uom);
        HubAcquisitionDocumentInspectionWeighBridgeUnloadedWeighCommand WeighBridgeUnloadedWeight(HubAcquisitionDocument document, PurchaseNoteDCF.CommonCommandInfo commandInfo, CommodityUnitOfMeasure uom);
        /// <summary>
        /// Closes the weighbridge workflow. This is distinct from Confirm, which targets the
        /// acquisition document itself.
        /// </summary>
        HubAcquisitionWeighingDocumentConfirmWeighingWorkflowCommand ConfirmWeighbridgeWorkflow(HubAcquisitionDocument document, PurchaseNoteDCF.CommonCommandInfo commandInfo);

        ConfirmHubAcquisitionDocumentCommand Confirm(HubAcquisitionDocument document, PurchaseNoteDCF.CommonCommandInfo commandInfo);

        /// <summary>
        /// Opens the flatbed path. Like the weighbridge path, it needs only the document and the
        /// command info.
        /// </summary>
        CreateHubAcquisitionDocumentFlatbedWeighingWorkflowCommand CreateFlatbedWorkflow(HubAcquisitionDocument document,
            PurchaseNoteDCF.CommonCommandInfo commandInfo);

        /// <summary>
        /// Unlike the weighbridge path, a flatbed line bundles acquisition details, container,
        /// grade, weight and harvest date into one command.
        /// </summary>
        HubAcquisitionDocumentFlatbedWeighingWorkflowAddLineItemCommand AddFlatbedLineItem(HubAcquisitionDocument document, PurchaseNoteDCF.CommonCommandInfo commandInfo, AcquisitionDetails acquisitionDetails, ContainerInfo containerInfo, CommodityGradeRef commodityGrade, CommodityUnitOfMeasure uom, DateTime harvestDate);

        /// <summary>
        /// Closes the flatbed workflow, again separately from the document Confirm.
        /// </summary>
        HubAcquisitionWeighingDocumentConfirmFlatbedWeighingWorkflowCommand ConfirmFlatbed(HubAcquisitionDocument document, PurchaseNoteDCF.CommonCommandInfo commandInfo);
    }
}
