/*
 * Creates a new field inspection weighing workflow document from a create command. Execute first
 * asks the repository whether any document already has the command's target id and refuses to
 * create a duplicate. It then builds an empty field document, lets the document fill itself from
 * the command, and saves it through the handler-data object. Errors from building, applying or
 * saving are wrapped together with the command.
 */
using System;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.InspectionWorkflowHandler
{
    public class CreateInspectionWeighingWorkflowDocumentCommandHandler : ICreateInspectionWeighingWorkflowDocumentCommandHandler
    {
        private IInspectionWeighingWorkflowDocumentRepository _inspectionWeighingWorkflowDocumentRepository;
        private IInspectionWeighingWorkflowDocumentCommandHandlerData _documentCommandHandlerData;

        public CreateInspectionWeighingWorkflowDocumentCommandHandler(IInspectionWeighingWorkflowDocumentRepository inspectionWeighingWorkflowDocumentRepository,
                                                                       IInspectionWeighingWorkflowDocumentCommandHandlerData documentCommandHandlerData)
        {
            _inspectionWeighingWorkflowDocumentRepository = inspectionWeighingWorkflowDocumentRepository;
            _documentCommandHandlerData = documentCommandHandlerData;
        }


        public void Execute(CreateFieldInspectionWeighingWorkflowDocumentCommand command)
        {
            // No cast is made here, so an existing document of any kind with this id, weighbridge
            // included, blocks creation.
            if(_inspectionWeighingWorkflowDocumentRepository.GetById(command.ApplyToDocument.Id) != null)
            {
                throw new CommandHandlerException(string.Format("Handler for CreateInspectionWeighingWorkflowDocumentCommand - Document with id {0} already exists", command.ApplyToDocument), command);

            }

            try
            {
                // The new document starts empty. Apply must run before Save, because the
                // document's content comes from the command.
                var document = new FieldInspectionWeighingWorkflowDocument();
                document.Apply(command);
                _documentCommandHandlerData.Save(document);
            }
            catch (Exception ex)
            {
                // A failed Apply or Save is wrapped, and the original exception is kept as the
                // inner exception.
                throw new CommandHandlerException("Error while executing handler for CreateInspectionWeighingWorkflowDocumentCommand", ex, command);
            }
        }
    }
}
