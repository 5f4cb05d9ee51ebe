/*
 * Contract for the flatbed inspection weighing workflow. Create works against a parent document
 * and takes an inspection type, the submitted batch and acquisition details. Line items are then
 * added, and the workflow is confirmed. Unlike the field variant, no weighing container is fixed
 * at creation; each line item supplies its own.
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
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.InspectionDocumentWorkflowCommands;

namespace Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory
{
    public interface IFlatbedInspectionWeighingWorkflowDocumentCommandFactory
    {
        CreateFlatbedInspectionWeighingWorkflowDocumentCommand Create(CommonCommandCreationInfo commandCreationInfo, DocumentRef parentDocument,
            InspectionType inspectionType, CommodityBatch batchSubmittedForInspection, AcquisitionDetails acquisitionDetails);

        /// <summary>
        /// Acquisition details are passed again with each line, in addition to those given at
        /// creation, so a line can carry its own.
        /// </summary>
        AddFlatbedInspectionWeighingWorkflowLineItemCommand AddLineItemCommand(FlatbedInspectionWeighingWorkflowDocument document
            , CommonCommandInfo commandCreationInfo, CommodityUnitOfMeasure grossValue
            , CommodityGradeRef grade, AcquisitionDetails acquisitionDetails, ContainerInfo weighingContainerInfo, DateTime harvestDate);

        ConfirmFlatbedInspectionWeighingWorkflowCommand ConfirmCommand(FlatbedInspectionWeighingWorkflowDocument document, CommonCommandInfo commandInfo);
    }
}
