/*
 * Produces the three commands of a field inspection weighing workflow: one creates the workflow
 * document, one adds a weighed line item, and one confirms it. Creation stamps a new document id
 * with execution order 1. The line item and confirm commands target the existing document and take
 * the order after the last one it executed, so they must be built against the document's current
 * state. All values are copied into the commands as given.
 */
using System;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory.PurchaseNoteDCF;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Transactional;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.Domain.Master.CommodityEntities;

namespace Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory
{
    public class FieldInspectionWeighingWorkflowDocumentCommandFactory : IFieldInspectionWeighingWorkflowDocumentCommandFactory
    {
        /// <summary>
        /// The parent document, container, inspection type and batch pass through unchanged. The
        /// issuer route comes from the creation info, and both the command and document issuer
        /// fields take the generating user and cost centre.
        /// </summary>
        public CreateFieldInspectionWeighingWorkflowDocumentCommand Create(CommonCommandCreationInfo commandCreationInfo, ContainerInfo weighingContainerInfo, DocumentRef parentDocument, InspectionType inspectionType, CommodityBatch batchSubmittedForInspection)
        {
            return new CreateFieldInspectionWeighingWorkflowDocumentCommand
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = new DocumentRef(Guid.NewGuid(), DocumentType.FieldInspectionWorkflowWeighing),
                CommandGeneratedByUser = commandCreationInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commandCreationInfo.GeneratedByCostCentre,
                DocumentIssuerCostCentre = commandCreationInfo.GeneratedByCostCentre,
                DocumentIssuerRoute = commandCreationInfo.GeneratedOnRoute,
                DocIssuerUser = commandCreationInfo.GeneratedByUser,
                DocumentDateIssued = DateTime.UtcNow,
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = 1,
                ParentDocument = parentDocument,
                DocumentReference = commandCreationInfo.DocumentReference,
                WeighingContainer = weighingContainerInfo,
                InspectionType = inspectionType,
                BatchSubmittedForInspection = batchSubmittedForInspection
            };
        }

        public AddFieldInspectionWeighingWorkflowLineItemCommand CreateLineItem(FieldInspectionWeighingWorkflowDocument document, CommonCommandInfo commandInfo, CommodityUnitOfMeasure grossValue, CommodityGradeRef grade, AcquisitionDetails acquisitionDetails, ContainerInfo shippingContainerInfo, DateTime harvestDate)
        {
            // The next order follows the last executed one: with LastDocumentCommandExecutedOrder
            // at 3, the line item gets 4. Two commands built from the same document state before
            // either runs would share the same number.
            var lastExceutedCommandOrderNumber = document.LastDocumentCommandExecutedOrder + 1;

            // The command points at the existing document's ref; unlike Create, it sets no issue
            // date, document reference or issuer route.
            var cmd = new AddFieldInspectionWeighingWorkflowLineItemCommand()
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = document.GetDocumentRef(),
                CommandGeneratedByUser = commandInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = lastExceutedCommandOrderNumber,
                ShippingContainerInfo = shippingContainerInfo,
                Grade = grade,
                AcquisitionDetails = acquisitionDetails,
                WeighingGrossValue = grossValue,
                HarvestDate = harvestDate
            };

            return cmd;
        }

        public ConfirmFieldInspectionWeighingWorkflowDocumentCommand Confirm(FieldInspectionWeighingWorkflowDocument document, CommonCommandInfo commandInfo)
        {
            // Numbered the same way as CreateLineItem, so a confirm built after a line item has
            // executed comes after it; for example, last executed 4 gives 5.
            var lastExceutedCommandOrderNumber = document.LastDocumentCommandExecutedOrder + 1;

            // Only identity, generating user and cost centre, tick and order are set; confirming
            // carries no payload.
            var cmd = new ConfirmFieldInspectionWeighingWorkflowDocumentCommand
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = document.GetDocumentRef(),
                CommandGeneratedByUser = commandInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = lastExceutedCommandOrderNumber,
            };

            return cmd;
        }

    }
}
