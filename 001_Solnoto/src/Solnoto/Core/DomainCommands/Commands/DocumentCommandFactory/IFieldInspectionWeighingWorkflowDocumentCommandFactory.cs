/*
 * Contract for the field inspection weighing workflow. Create works against a parent document and
 * takes a weighing container, an inspection type and the submitted batch. Line items are then
 * added, and the workflow is confirmed. Create takes CommonCommandCreationInfo, while the other
 * two methods take the existing document and CommonCommandInfo.
 */
using System;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory.PurchaseNoteDCF;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;

namespace Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory
{
    public interface IFieldInspectionWeighingWorkflowDocumentCommandFactory
    {
        CreateFieldInspectionWeighingWorkflowDocumentCommand Create(CommonCommandCreationInfo commandCreationInfo, ContainerInfo weighingContainerInfo
            , DocumentRef parentDocument, InspectionType inspectionType, CommodityBatch batchSubmittedForInspection);

        /// <summary>
        /// Each line carries its own gross value, grade, acquisition details, shipping container
        /// and harvest date, so lines in one document may differ in grade or source.
        /// </summary>
        AddFieldInspectionWeighingWorkflowLineItemCommand CreateLineItem(FieldInspectionWeighingWorkflowDocument document
            , CommonCommandInfo commandCreationInfo, CommodityUnitOfMeasure grossValue
            , CommodityGradeRef grade, AcquisitionDetails acquisitionDetails, ContainerInfo shippingContainerInfo, DateTime harvestDate);

        ConfirmFieldInspectionWeighingWorkflowDocumentCommand Confirm(FieldInspectionWeighingWorkflowDocument document, CommonCommandInfo commandInfo);
    }
}
