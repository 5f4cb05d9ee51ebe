/*
 * Creates a new weighbridge inspection weighing workflow document from a create command. Execute
 * checks the shared repository for any document with the command's target id and throws when one
 * exists. It then constructs a blank weighbridge document, applies the command so the document
 * takes its content from it, and stores the document through the handler-data object. Any
 * exception raised from construction through saving is wrapped with the command.
 */
using System;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.InspectionWorkflowHandler
{
    public class CreateWeighbridgeInspectionWorkflowDocumentCommandHandler : ICreateWeighbridgeInspectionWorkflowDocumentCommandHandler
    {
        private IInspectionWeighingWorkflowDocumentRepository _inspectionWeighingWorkflowDocumentRepository;
        private IInspectionWeighingWorkflowDocumentCommandHandlerData _documentCommandHandlerData;

        public CreateWeighbridgeInspectionWorkflowDocumentCommandHandler(IInspectionWeighingWorkflowDocumentRepository inspectionWeighingWorkflowDocumentRepository,
                                                                        IInspectionWeighingWorkflowDocumentCommandHandlerData documentCommandHandlerData)
        {
            _inspectionWeighingWorkflowDocumentRepository = inspectionWeighingWorkflowDocumentRepository;
            _documentCommandHandlerData = documentCommandHandlerData;
        }


        public void Execute(CreateWeighbridgeInspectionWeighingWorkflowDocumentCommand command)
        {
            // The existence check uses the general document type, so a field inspection document
            // with the same id also blocks this create.
            if(_inspectionWeighingWorkflowDocumentRepository.GetById(command.ApplyToDocument.Id) != null)
            {
                throw new CommandHandlerException(string.Format("Handler for CreateWeighbridgeInspectionWeighingWorkflowDocumentCommand - Document with id {0} already exists", command.ApplyToDocument.Id), command);

            }

            try
            {
                // Save must follow Apply. Saving first would store a document that has not yet
                // taken its content from the command.
                var document = new WeighbridgeInspectionWeighingWorkflowDocument();
                document.Apply(command);
                _documentCommandHandlerData.Save(document);
            }
            catch (Exception ex)
            {
                // The caller gets one exception type, with the real cause kept as the inner
                // exception.
                throw new CommandHandlerException("Error while executing handler for CreateWeighbridgeInspectionWeighingWorkflowDocumentCommand", ex, command);
            }
        }
    }
}
