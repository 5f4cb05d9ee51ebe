/*
 * Declares a factory for the commands of a weighbridge inspection weighing workflow document: one
 * creates it, three add data to an existing document (the loaded vehicle weight, the unloaded
 * vehicle weight and the container info) and one confirms it. Creation ties the document to an
 * inspection type, a transporter, a parent document, the commodity batch submitted for inspection
 * and its acquisition details. Each later command takes the document and a CommonCommandInfo
 * instead of creation info.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory.PurchaseNoteDCF;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.EquipmentEntities;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Solnoto.Core.Domain.Transactional;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Services.MasterData;

namespace Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory
{
    public interface IWeighbridgeInspectionWeighingWorkflowCommandFactory
    {
        CreateWeighbridgeInspectionWeighingWorkflowDocumentCommand Create(CommonCommandCreationInfo commandCreationInfo, InspectionType inspectionType, TransporterRef transporter, DocumentRef parentDocument, CommodityBatch batchSubmittedForInspection, AcquisitionDetails acquisitionDetails);

        AddWeighbridgeInspectionWeighingWorkflowLoadedVehicleWeightCommand LoadedVehicleWeight(WeighbridgeInspectionWeighingWorkflowDocument doc, CommonCommandInfo commandInfo, CommodityUnitOfMeasure loadedWeight);

        AddWeighbridgeInspectionWeighingWorkflowUnloadedVehicleWeightCommand UnloadedVehicleWeight(WeighbridgeInspectionWeighingWorkflowDocument doc, CommonCommandInfo commandInfo, CommodityUnitOfMeasure unloadedWeight);

        /// <summary>
        /// Container info also carries the grade of the commodity in the containers and a harvest
        /// date, which as a plain DateTime cannot be left out.
        /// </summary>
        AddWeighbridgeInspectionWorkflowContainerInfoCommand ContainerInfo(WeighbridgeInspectionWeighingWorkflowDocument doc, CommonCommandInfo commandInfo, ContainerInfo containerInfo, CommodityGradeRef commodityGrade, DateTime harvestDate);

        ConfirmWeighbridgeInspectionWeighingWorkflowCommand Confirm(WeighbridgeInspectionWeighingWorkflowDocument doc, CommonCommandInfo commandInfo);
    }
}
