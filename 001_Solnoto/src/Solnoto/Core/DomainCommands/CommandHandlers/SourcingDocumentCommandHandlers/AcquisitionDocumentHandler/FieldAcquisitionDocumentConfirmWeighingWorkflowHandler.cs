/*
 * Applies a confirm-weighing command to an existing field acquisition document and stores the
 * result. Execute looks the document up by the id the command carries and rejects a missing one.
 * It then lets the document apply the command to itself and passes the changed document to the
 * handler-data object for saving.
 */
using System;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.AcquisitionDocument;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.AcquisitionDocumentHandler
{
    public class FieldAcquisitionDocumentConfirmWeighingWorkflowHandler : IFieldAcquisitionDocumentConfirmWeighingWorkflowHandler
    {
        private IFieldAcquisitionDocumentRepository _acquisitionDocumentRepository;
        private IFieldAcquisitionDocumentCommandHandlerData _acquisitionDocumentCommandHandlerData;

        public FieldAcquisitionDocumentConfirmWeighingWorkflowHandler(IFieldAcquisitionDocumentRepository acquisitionDocumentRepository,
            IFieldAcquisitionDocumentCommandHandlerData acquisitionDocumentCommandHandlerData)
        {
            _acquisitionDocumentRepository = acquisitionDocumentRepository;
            _acquisitionDocumentCommandHandlerData = acquisitionDocumentCommandHandlerData;
        }


        public void Execute(FieldAcquisitionDocumentConfirmWeighingWorkflowCommand command)
        {
            var document = _acquisitionDocumentRepository.GetById(command.ApplyToDocument.Id);

            // A null lookup means no document has this id. The check sits outside the try, so its
            // exception reaches the caller unwrapped.
            if(document == null)
            {
                throw new CommandHandlerException(string.Format("Handler for AcquisitionDocumentConfirmWeighingWorkflow - Document with id {0} does not exists", command.ApplyToDocument.Id), command);
            }

            try
            {
                // Apply runs before Save so the saved state includes the command's changes. If
                // Apply throws, Save is skipped.
                document.Apply(command);
                _acquisitionDocumentCommandHandlerData.Save(document);
            }
            catch (Exception ex)
            {
                // Any failure from Apply or Save is rethrown as one CommandHandlerException that
                // carries the command and the original exception.
                throw new CommandHandlerException("Error while executing handler for AcquisitionDocumentConfirmWeighingWorkflow", ex, command);
            }
        }
    }
}
