/*
 * Confirms an existing batch inspection weighing workflow document. It loads the document through
 * the repository, applies the confirm command to it and passes the result to the handler data
 * service to be saved. The handler keeps no state between calls beyond the two injected services.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.BatchInspectionWeighingWorkflowCommandHandler
{
    public class ConfirmBatchInspectionWeighingWorkflowCommandHandler : IConfirmBatchInspectionWeighingWorkflowCommandHandler , ICommandHandler<ConfirmBatchInspectionWeighingWorkflowCommand>
    {
        private readonly IInspectionWeighingWorkflowDocumentRepository _inspectionWeighingWorkflowDocumentRepository;
        private readonly IInspectionWeighingWorkflowDocumentCommandHandlerData _inspectionWeighingWorkflowDocumentCommandHandlerData;
        public ConfirmBatchInspectionWeighingWorkflowCommandHandler(IInspectionWeighingWorkflowDocumentRepository inspectionWeighingWorkflowDocumentRepository, IInspectionWeighingWorkflowDocumentCommandHandlerData inspectionWeighingWorkflowDocumentCommandHandlerData)
        {
            _inspectionWeighingWorkflowDocumentRepository = inspectionWeighingWorkflowDocumentRepository;
            _inspectionWeighingWorkflowDocumentCommandHandlerData = inspectionWeighingWorkflowDocumentCommandHandlerData;
        }
        public void Execute(ConfirmBatchInspectionWeighingWorkflowCommand command)
        {
            // GetById returns the base inspection workflow type, and the as cast turns a document
            // of any other subtype into null. The check below treats that the same as a missing
            // id.
            var batchInspectionWeighingWorkflowDocument = _inspectionWeighingWorkflowDocumentRepository.GetById(command.ApplyToDocument.Id) as BatchInspectionWeighingWorkflowDocument;
            if (batchInspectionWeighingWorkflowDocument == null)
            {
                throw new CommandHandlerException(string.Format("Handler for ConfirmBatchInspectionWeighingWorkflowCommand - Document with id {0} does not exists", command.ApplyToDocument.Id),
                    command);
            }

            // Any exception from Apply or Save is rethrown as CommandHandlerException, with the
            // original as the inner exception and the command attached, so callers handle one
            // exception type.
            try
            {
                batchInspectionWeighingWorkflowDocument.Apply(command);
                _inspectionWeighingWorkflowDocumentCommandHandlerData.Save(batchInspectionWeighingWorkflowDocument);
            }
            catch (Exception ex)
            {
                throw new CommandHandlerException("Error while executing handler for ConfirmBatchInspectionWeighingWorkflowCommand",
                    ex, command);
            }
        }
    }
}
