/*
 * Builds the create, add-line-item and confirm commands for a flatbed inspection weighing
 * workflow, validating inputs first and throwing DocumentCommandFactoryException when a rule
 * fails. Creation accepts two inspection types. Hub reception weighing needs a batched batch,
 * while hub acquisition weighing needs an owner batch with acquisition details and a supplier that
 * the injected master data lookup service can resolve. Line items and confirmation are allowed
 * only while the document is still New, and each takes the execution order after the document's
 * last executed command.
 */
using System;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.InspectionDocumentWorkflowCommands;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Solnoto.Core.Domain.Transactional;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.Commands;
using System.Linq;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Services.MasterData;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory.PurchaseNoteDCF;

namespace Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory {

    public class FlatbedInspectionWeighingWorkflowDocumentCommandFactory : IFlatbedInspectionWeighingWorkflowDocumentCommandFactory
    {
        /// <summary>
        /// Used only in Create, to resolve a farmer or cooperative supplier from acquisition
        /// details.
        /// </summary>
        private readonly IMasterDataLookupService _masterDataLookupService;

        public FlatbedInspectionWeighingWorkflowDocumentCommandFactory(IMasterDataLookupService masterDataLookupService)
        {
            _masterDataLookupService = masterDataLookupService;
        }

        /// <summary>
        /// Each accepted branch checks the batch against the parent document before the command is
        /// built; any other inspection type is rejected. Exceptions here carry Guid.Empty because
        /// the document does not exist yet.
        /// </summary>
        public CreateFlatbedInspectionWeighingWorkflowDocumentCommand Create(CommonCommandCreationInfo commandCreationInfo, DocumentRef parentDocument, InspectionType inspectionType, CommodityBatch batchSubmittedForInspection, AcquisitionDetails acquisitionDetails)
        {
            if (inspectionType == InspectionType.HubReceptionWeighing_Flatbed)
            {
                // This is an exact runtime type comparison, so a type derived from BatchedBatch
                // fails too. ThrowCreateExc always throws, so the cast below cannot yield null.
                if (typeof(BatchedBatch) != batchSubmittedForInspection.GetType())
                   ThrowCreateExc(string.Format("Inspection type {0} requires a commodity batch of type batched batch", inspectionType));
                
                BatchedBatch batchedBatch = batchSubmittedForInspection as BatchedBatch;

                // The batch must belong to the same parent document the workflow is being created
                // under.
                if (!batchedBatch.ParentDocument.Equals(parentDocument))
                    ThrowCreateExc("invalid parent document on commodity batch");
                
                // A batched batch must hold at least one line item and at least one commodity
                // batch; either empty collection stops creation.
                if(!batchedBatch.LineItems.Any())
                    ThrowCreateExc("Batched batch should have at least one line item");
                
                if (!batchedBatch.CommodityBatches.Any())
                    ThrowCreateExc("Batched batch should have at least one commodity batch");

            }
            else if (inspectionType == InspectionType.HubAcquisitionWeighing_Flatbed)
            {
                // Same exact-type rule as the reception branch, here requiring OwnerBatch.
                if (typeof(OwnerBatch) != batchSubmittedForInspection.GetType())
                    ThrowCreateExc(string.Format("Inspection type {0} requires a commodity batch of type Ownerbatch", inspectionType));

                OwnerBatch ownerBatch = batchSubmittedForInspection as OwnerBatch;

                if (!ownerBatch.ParentDocument.Equals(parentDocument))
                    ThrowCreateExc("invalid parent document on commodity batch");

                // The batch's own acquisition details must be non-empty, as judged by IsEmpty.
                if(ownerBatch.AcquisitionDetails.IsEmpty())
                    ThrowCreateExc("invalid acquisition details on commodity batch");

                object supplier = null;
                // The supplier is resolved from the acquisitionDetails argument according to its
                // supplier type. Any type other than farmer or cooperative throws a plain
                // Exception rather than the factory exception.
                switch (acquisitionDetails.SupplierType)
                {
                    case SupplierType.Farmer:
                        supplier = _masterDataLookupService.GetSupplier<FarmerRef>(acquisitionDetails);
                        break;
                    case SupplierType.Cooperative:
                        supplier = _masterDataLookupService.GetSupplier<CooperativeRef>(acquisitionDetails);
                        break;
                    default:
                        throw new Exception("Invalid supplier type in acquisition details for Hub Acquisition Document");
                }

                // A lookup that returns null is reported under the CreateHubAcquisitionDocument
                // command type, not the flatbed create type.
                if (supplier == null)
                    throw new DocumentCommandFactoryException(CommandType.CreateHubAcquisitionDocument, Guid.Empty, "Hub Acquisition Document must have a valid supplier");
            }
            else
            {
                ThrowCreateExc("Invalid inspection type");
            }

            // The issuer route is always empty here, whatever route the creation info carries.
            var emptyRouteRef = RouteRef.CreateEmpty();
            
            // Order 1 marks the new document's first command. Acquisition details are placed on
            // the command for both inspection types.
            return new CreateFlatbedInspectionWeighingWorkflowDocumentCommand
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = new DocumentRef(Guid.NewGuid(), DocumentType.FlatbedInspectionWorkflowWeighing),
                CommandGeneratedByUser = commandCreationInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commandCreationInfo.GeneratedByCostCentre,
                DocumentIssuerCostCentre = commandCreationInfo.GeneratedByCostCentre,
                DocumentIssuerRoute = emptyRouteRef,
                DocIssuerUser = commandCreationInfo.GeneratedByUser,
                DocumentDateIssued = DateTime.UtcNow,
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = 1,
                ParentDocument = parentDocument,
                DocumentReference = commandCreationInfo.DocumentReference,
                InspectionType = inspectionType,
                BatchSubmittedForInspection = batchSubmittedForInspection,
                AcquisitionDetails = acquisitionDetails
            };
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure throws: New status, gross weight in
        /// kilos, a nonzero value, valid container info, at least one container, then a valid
        /// grade. Each failure is tagged with the add-line-item command type and the document id.
        /// </summary>
        public AddFlatbedInspectionWeighingWorkflowLineItemCommand AddLineItemCommand(FlatbedInspectionWeighingWorkflowDocument document, CommonCommandInfo commandCreationInfo, CommodityUnitOfMeasure grossValue, CommodityGradeRef grade, AcquisitionDetails acquisitionDetails, ContainerInfo weighingContainerInfo, DateTime harvestDate)
        {
            if (document.Status != InspectionWorkflowDocumentStatus.New)
                throw new DocumentCommandFactoryException(CommandType.FBINSP_AddFlatbedInspectionWeighingWorkflowLineItem, document.Id, "Invalid document status");

            if (grossValue.UnitOfMeasure != CommodityUnitOfMeasureType.Kilos)
                throw new DocumentCommandFactoryException(CommandType.FBINSP_AddFlatbedInspectionWeighingWorkflowLineItem, document.Id, "Loaded weight must be in kilos");

            if (grossValue.Value == Decimal.Zero)
                throw new DocumentCommandFactoryException(CommandType.FBINSP_AddFlatbedInspectionWeighingWorkflowLineItem, document.Id, "Invalid loaded weight");

            // IsValid returns a tuple whose Item1 is the pass flag and whose Item2 is the message
            // used as the exception text.
            var containerInfoValidationResult = weighingContainerInfo.IsValid();
            if (!containerInfoValidationResult.Item1)
            {
                throw new DocumentCommandFactoryException(CommandType.FBINSP_AddFlatbedInspectionWeighingWorkflowLineItem, document.Id, weighingContainerInfo.IsValid().Item2);
            }

            // Passing container validation is not enough; a container count of zero is rejected
            // separately.
            if (weighingContainerInfo.NoContainers == 0)
                throw new DocumentCommandFactoryException(CommandType.FBINSP_AddFlatbedInspectionWeighingWorkflowLineItem, document.Id, "must be at least one container");

            // Same tuple convention as the container check: Item2 supplies the failure message.
            var gradeValidationResult = grade.IsValid();
            if (!gradeValidationResult.Item1)
                throw new DocumentCommandFactoryException(CommandType.FBINSP_AddFlatbedInspectionWeighingWorkflowLineItem, document.Id,
                    grade.IsValid().Item2);
       
            // The next order follows the last executed command; for example, last executed 5 gives
            // this line item 6.
            return new AddFlatbedInspectionWeighingWorkflowLineItemCommand
                {
                    CommandId = Guid.NewGuid(),
                    ApplyToDocument = document.GetDocumentRef(),
                    CommandGeneratedByUser = commandCreationInfo.GeneratedByUser,
                    CommandGeneratedByCostCentre = commandCreationInfo.GeneratedByCostCentre,
                    CommandGenerationTick = DateTime.UtcNow.Ticks,
                    DocumentCommandExecutionOrder = document.LastDocumentCommandExecutedOrder + 1,
                    Grade = grade,
                    WeighingContainerInfo = weighingContainerInfo,
                    WeighingGrossValue = grossValue,
                    HarvestDate = harvestDate
                };

        }

        public ConfirmFlatbedInspectionWeighingWorkflowCommand ConfirmCommand(FlatbedInspectionWeighingWorkflowDocument document, CommonCommandInfo commandInfo)
        {
            // Confirming is only allowed on a New document. The command carries just identity,
            // issuer and order; for example, last executed 2 gives 3.
            if (document.Status != InspectionWorkflowDocumentStatus.New)
                throw  new DocumentCommandFactoryException(CommandType.FBINSP_ConfirmFlatbedInspectionWeighingWorkflow, document.Id, "Invalid documentument status");

            var cmd = new ConfirmFlatbedInspectionWeighingWorkflowCommand
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = document.GetDocumentRef(),
                CommandGeneratedByUser = commandInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = document.LastDocumentCommandExecutedOrder + 1
            };

            return cmd;
        }

        /// <summary>
        /// Always throws, tagged with the flatbed create command type and Guid.Empty because the
        /// document does not yet exist; callers rely on it never returning.
        /// </summary>
        private void ThrowCreateExc(string message)
        {
            throw new DocumentCommandFactoryException(CommandType.FBINSP_CreateFlatbedInspectionWeighingWorkflow, Guid.Empty, message);
        }

    }
}
