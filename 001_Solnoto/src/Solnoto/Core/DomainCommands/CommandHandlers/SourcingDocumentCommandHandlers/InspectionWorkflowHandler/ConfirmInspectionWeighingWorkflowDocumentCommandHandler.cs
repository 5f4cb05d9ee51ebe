/*
 * Handles the confirm command for field inspection weighing workflow documents. Execute loads the
 * document from the shared inspection weighing workflow repository and casts it to the field type.
 * It throws when nothing usable comes back, and otherwise lets the document apply the confirm
 * command before saving it with the handler-data object. Failures during apply or save are wrapped
 * with the command.
 */
using System;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.InspectionWorkflowHandler
{
    /// <summary>
    /// Confirms an existing field inspection weighing workflow document.
    /// </summary>
    public class ConfirmInspectionWeighingWorkflowDocumentCommandHandler : IConfirmInspectionWeighingWorkflowDocumentCommandHandler
    {
        private IInspectionWeighingWorkflowDocumentRepository _inspectionWeighingWorkflowDocumentRepository;
        private IInspectionWeighingWorkflowDocumentCommandHandlerData _documentCommandHandlerData;

        public ConfirmInspectionWeighingWorkflowDocumentCommandHandler(IInspectionWeighingWorkflowDocumentRepository inspectionWeighingWorkflowDocumentRepository,
                                                                       IInspectionWeighingWorkflowDocumentCommandHandlerData documentCommandHandlerData)
        {
            _inspectionWeighingWorkflowDocumentRepository = inspectionWeighingWorkflowDocumentRepository;
            _documentCommandHandlerData = documentCommandHandlerData;
        }


        public void Execute(ConfirmFieldInspectionWeighingWorkflowDocumentCommand command)
        {
            // The cast gives null for a weighbridge document with the same id, so confirming
            // through this handler works only on field inspection documents.
            var document = _inspectionWeighingWorkflowDocumentRepository.GetById(command.ApplyToDocument.Id) as FieldInspectionWeighingWorkflowDocument;

            // Both an absent record and a document of the wrong kind end here. This throw sits
            // outside the try below.
            if(document == null)
            {
                throw new CommandHandlerException(string.Format("Handler for ConfirmInspectionWeighingWorkflowDocumentCommand - Document with id {0} does not exists", command.ApplyToDocument.Id), command);
            }

            try
            {
                // The document itself applies the confirmation, and this handler only persists
                // what Apply produced. Save is not reached when Apply throws.
                document.Apply(command);
                _documentCommandHandlerData.Save(document);
            }
            catch (Exception ex)
            {
                // The inner exception keeps the real cause of a failed confirmation.
                throw new CommandHandlerException("Error while executing handler for ConfirmInspectionWeighingWorkflowDocumentCommand", ex, command);
            }
        }
    }
}
