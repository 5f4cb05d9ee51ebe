/*
 * Contract for building the commands of a field acquisition. It covers creating the document,
 * opening its weighing workflow, adding weighed line items, confirming that workflow and
 * confirming the document. Only creation takes CommonCommandCreationInfo. Every other method takes
 * an existing FieldAcquisitionDocument plus CommonCommandInfo, so those calls need a document
 * instance already at hand.
 */
using System;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.EquipmentEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.ReceptionGrading;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleLoading;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory.PurchaseNoteDCF;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.AcquisitionDocument;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.ReceptionGrading;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleLoadingCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.WarehouseReceipt;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.WarehouseReceiptDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;

namespace Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory
{
    public interface IAcquistionDocumentCommandFactory
    {
        /// <summary>
        /// Longitude and latitude are nullable, so the command can be built without a position.
        /// Route, centre and acquisition cost centre are passed as references.
        /// </summary>
        CreateFieldAcquisitionDocumentCommand Create(CommonCommandCreationInfo commandCreationInfo,
            AcquisitionDetails acquisitionDetails, RouteRef routeId, CentreRef centreId, CostCentreRef acquisitionCc,
            double? longitude, double? latitude);

        /// <summary>
        /// Takes the container used for weighing, which is separate from the shipping container
        /// given with each line item.
        /// </summary>
        CreateFieldAcquisitionDocumentWeighingWorkflowCommand CreateWeighWorkflowCommand(
            FieldAcquisitionDocument document, CommonCommandInfo commandInfo, ContainerInfo weighingContainerInfo);
        /// <summary>
        /// Each call describes one weighed line through its gross value, grade, shipping container
        /// and harvest date.
        /// </summary>
        FieldAcquisitionDocumentAddInspectionWeighingWorkflowLineItemCommand WeighingWorkflowLineItemCommand(
                      FieldAcquisitionDocument document, CommonCommandInfo commandInfo, 
                      CommodityUnitOfMeasure grossValue, CommodityGradeRef grade, ContainerInfo shippingContainerInfo, DateTime harvestDate);
        FieldAcquisitionDocumentConfirmWeighingWorkflowCommand ConfirmWeighingWorkflowCommand(
            FieldAcquisitionDocument document, CommonCommandInfo commandInfo);

        ConfirmFieldAcquisitionDocumentCommand ConfirmCommand(
            FieldAcquisitionDocument document, CommonCommandInfo commandInfo);
    }
}
