/*
 * Handles the confirm command for weighbridge inspection weighing workflow documents. Execute
 * loads the document through the shared inspection weighing workflow repository and narrows it to
 * the weighbridge type. It rejects a null result, has the document apply the confirm command, and
 * saves it with the handler-data object. The lookup failure is reported on its own, and any later
 * failure is wrapped with the command.
 */
using System;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.InspectionWorkflowHandler
{
    public class ConfirmWeighbridgeInspectionWeighingWorkflowCommandHandler
        : IConfirmWeighbridgeInspectionWeighingWorkflowCommandHandler
    {
        private IInspectionWeighingWorkflowDocumentRepository _inspectionWeighingWorkflowDocumentRepository;
        private IInspectionWeighingWorkflowDocumentCommandHandlerData _documentCommandHandlerData;

        public ConfirmWeighbridgeInspectionWeighingWorkflowCommandHandler(
            IInspectionWeighingWorkflowDocumentRepository inspectionWeighingWorkflowDocumentRepository,
            IInspectionWeighingWorkflowDocumentCommandHandlerData documentCommandHandlerData)
        {
            _inspectionWeighingWorkflowDocumentRepository = inspectionWeighingWorkflowDocumentRepository;
            _documentCommandHandlerData = documentCommandHandlerData;
        }

        public void Execute(ConfirmWeighbridgeInspectionWeighingWorkflowCommand command)
        {
            // A field inspection document with this id becomes null through the `as` cast. This
            // handler never confirms a document of that kind.
            var document =
                _inspectionWeighingWorkflowDocumentRepository.GetById(command.ApplyToDocument.Id) as
                WeighbridgeInspectionWeighingWorkflowDocument;

            // This check runs before the try, so the not-found exception goes out as is.
            if (document == null)
            {
                throw new CommandHandlerException(
                    string.Format("Handler for ConfirmWeighbridgeInspectionWeighingWorkflowCommand - Document with id {0} does not exists",
                                  command.ApplyToDocument.Id), command);
            }

            try
            {
                // The document changes its own state from the command, and Save writes that state.
                // If the order were reversed, the stored document would stay unconfirmed.
                document.Apply(command);
                _documentCommandHandlerData.Save(document);
            }
            catch (Exception ex)
            {
                // Exceptions from both Apply and Save arrive here and are rethrown as one type
                // with the inner cause kept.
                throw new CommandHandlerException("Error while executing handler for ConfirmWeighbridgeInspectionWeighingWorkflowCommand", ex, command);
            }
        }
    }
}
