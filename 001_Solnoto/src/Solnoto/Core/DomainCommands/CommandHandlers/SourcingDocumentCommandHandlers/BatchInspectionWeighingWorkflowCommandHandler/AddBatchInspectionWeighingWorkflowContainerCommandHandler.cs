/*
 * Adds a container to an existing batch inspection weighing workflow document. The document is
 * loaded by the command's id and cast to the batch subtype. The command is then applied to it, and
 * the result is saved through the handler data service. Reads go through the repository and writes
 * through the separate save interface, and the load, apply and save steps run in that order once
 * per command.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.BatchInspectionWeighingWorkflowCommandHandler
{
    public class AddBatchInspectionWeighingWorkflowContainerCommandHandler : IAddBatchInspectionWeighingWorkflowContainerCommandHandler, ICommandHandler<AddBatchInspectionWeighingWorkflowContainerCommand>
    {
        private readonly IInspectionWeighingWorkflowDocumentRepository _inspectionWeighingWorkflowDocumentRepository;
        private readonly IInspectionWeighingWorkflowDocumentCommandHandlerData _inspectionWeighingWorkflowDocumentCommandHandlerData;
        public AddBatchInspectionWeighingWorkflowContainerCommandHandler(IInspectionWeighingWorkflowDocumentRepository inspectionWeighingWorkflowDocumentRepository, IInspectionWeighingWorkflowDocumentCommandHandlerData inspectionWeighingWorkflowDocumentCommandHandlerData)
        {
            _inspectionWeighingWorkflowDocumentRepository = inspectionWeighingWorkflowDocumentRepository;
            _inspectionWeighingWorkflowDocumentCommandHandlerData = inspectionWeighingWorkflowDocumentCommandHandlerData;
        }
        public void Execute(AddBatchInspectionWeighingWorkflowContainerCommand command)
        {
            // The as cast yields null both when no document has this id and when the stored
            // document is some other inspection workflow type, so the check below reports either
            // case as does not exist.
            var batchInspectionWeighingWorkflowDocument = _inspectionWeighingWorkflowDocumentRepository.GetById(command.ApplyToDocument.Id) as BatchInspectionWeighingWorkflowDocument;
            if (batchInspectionWeighingWorkflowDocument == null)
            {
                throw new CommandHandlerException(string.Format("Handler for AddBatchInspectionWeighingWorkflowContainerCommand - Document with id {0} does not exists", command.ApplyToDocument.Id),
                    command);
            }

            try
            {
                // Apply runs before Save, so if applying the command throws, nothing is saved and
                // the exception is wrapped with the command attached.
                batchInspectionWeighingWorkflowDocument.Apply(command);
                _inspectionWeighingWorkflowDocumentCommandHandlerData.Save(batchInspectionWeighingWorkflowDocument);
            }
            catch (Exception ex)
            {
                throw new CommandHandlerException("Error while executing handler for AddBatchInspectionWeighingWorkflowContainerCommand",
                    ex, command);
            }
        }
    }
}
