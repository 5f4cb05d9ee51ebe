/*
 * Builds the commands for a batch inspection weighing workflow document: one to create it, one to
 * add a weighed container, and one to confirm it. Create starts a new document linked to its
 * parent document. The other two target an existing workflow document and use the next execution
 * order after its last executed one.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory.PurchaseNoteDCF;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.Domain.Master.EquipmentEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Services.MasterData;

namespace Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory
{
    public class BatchInspectionWeighingWorkflowDocumentCommandFactory : IBatchInspectionWeighingWorkflowDocumentCommandFactory
    {
        private readonly IMasterDataLookupService _masterDataLookupService;

        public BatchInspectionWeighingWorkflowDocumentCommandFactory(IMasterDataLookupService masterDataLookupService)
        {
            _masterDataLookupService = masterDataLookupService;
        }


        /// <summary>
        /// The only validation is that the weigh scale reference has a non-empty id. The inspection
        /// type and the submitted batch are copied as given.
        /// </summary>
        public CreateBatchInspectionWeighingWorkflowCommand Create(CommonCommandCreationInfo commonCommandCreationInfo, DocumentRef documentRef, WeighScaleRef weighingScale, InspectionType inspectionType, CommodityBatch batchSubmittedForInspection)
        {
            if (weighingScale.Id == Guid.Empty)
            {
                throw new DocumentCommandFactoryException(CommandType.BINSP_CreateBatchInspectionWeighingWorkflow, Guid.Empty, "Invalid weighing Scale passed to factory.create");
            }

            // A fresh document id with execution order 1 marks this as the creating command.
            // ParentDocument records which document submitted the batch.
            var command = new CreateBatchInspectionWeighingWorkflowCommand()
                              {
                                  CommandId = Guid.NewGuid(),
                                  ApplyToDocument = new DocumentRef(Guid.NewGuid(), Domain.Transactional.DocumentType.BatchInspectionWeighingWorkflow),
                                  CommandGenerationTick = DateTime.UtcNow.Ticks,
                                  DocumentCommandExecutionOrder = 1,
                                  CommandGeneratedByUser = commonCommandCreationInfo.GeneratedByUser,
                                  CommandGeneratedByCostCentre = commonCommandCreationInfo.GeneratedByCostCentre,
                                  DocumentReference = commonCommandCreationInfo.DocumentReference,
                                  WeighingScale = weighingScale,
                                  InspectionType = inspectionType,
                                  BatchSubmittedForInspection = batchSubmittedForInspection,
                                  DocumentIssuerCostCentre = commonCommandCreationInfo.GeneratedByCostCentre,
                                  DocumentDateIssued = DateTime.UtcNow,
                                  DocIssuerUser = commonCommandCreationInfo.GeneratedByUser,
                                  DocumentIssuerRoute = commonCommandCreationInfo.GeneratedOnRoute,
                                  ParentDocument = documentRef
                              };

            return command;
        }

        public AddBatchInspectionWeighingWorkflowContainerCommand AddBatchInspectionWeighingWorkflowContainer(BatchInspectionWeighingWorkflowDocument document, CommonCommandInfo commandInfo, ContainerInfo containerInfo, CommodityUnitOfMeasure netWeight)
        {
            // Each call adds one container and its net weight. The order is the document's last
            // executed order plus 1, so commands built from the same document state share a
            // number.
            var command = new AddBatchInspectionWeighingWorkflowContainerCommand()
                              {
                                  CommandId = Guid.NewGuid(),
                                  ApplyToDocument = document.GetDocumentRef(),
                                  CommandGenerationTick = DateTime.UtcNow.Ticks,
                                  DocumentCommandExecutionOrder = (document.LastDocumentCommandExecutedOrder + 1),
                                  CommandGeneratedByUser = commandInfo.GeneratedByUser,
                                  CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                                  ContainerInfo = containerInfo,
                                  NetWeight = netWeight
                              };

            return command;
        }

        /// <summary>
        /// Carries no payload beyond the common command fields. It targets the workflow document at
        /// its next execution order.
        /// </summary>
        public ConfirmBatchInspectionWeighingWorkflowCommand Confirm(BatchInspectionWeighingWorkflowDocument document, CommonCommandInfo commandInfo)
        {
            var command = new ConfirmBatchInspectionWeighingWorkflowCommand()
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = document.GetDocumentRef(),
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = (document.LastDocumentCommandExecutedOrder + 1),
                CommandGeneratedByUser = commandInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre
            };

            return command;
        }
    }
}
