/*
 * Adds a line item to an existing field inspection weighing workflow document. Execute reads the
 * document from the inspection weighing workflow repository and narrows it to the field variant.
 * It fails when that yields nothing, has the document apply the command, and then saves it through
 * the handler-data object. Any error after the lookup is wrapped together with the command.
 */
using System;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.InspectionWorkflowHandler
{
    public class AddInspectionWeighingWorkflowLineItemCommandHandler : IAddInspectionWeighingWorkflowLineItemCommandHandler
    {
        private IInspectionWeighingWorkflowDocumentRepository _inspectionWeighingWorkflowDocumentRepository;
        private IInspectionWeighingWorkflowDocumentCommandHandlerData _documentCommandHandlerData;

        public AddInspectionWeighingWorkflowLineItemCommandHandler(IInspectionWeighingWorkflowDocumentRepository inspectionWeighingWorkflowDocumentRepository,
                                                                   IInspectionWeighingWorkflowDocumentCommandHandlerData documentCommandHandlerData)
        {
            _inspectionWeighingWorkflowDocumentRepository = inspectionWeighingWorkflowDocumentRepository;
            _documentCommandHandlerData = documentCommandHandlerData;
        }


        public void Execute(AddFieldInspectionWeighingWorkflowLineItemCommand command)
        {
            // The repository returns the general workflow document type. The `as` cast gives null
            // when the stored document is a different kind, such as a weighbridge document, so
            // that case is also reported as a missing document.
            var document = _inspectionWeighingWorkflowDocumentRepository.GetById(command.ApplyToDocument.Id) as FieldInspectionWeighingWorkflowDocument;

            if(document == null)
            {
                throw new CommandHandlerException(string.Format("Handler for AddInspectionWeighingWorkflowLineItemCommand - Document with id {0} does not exists", command.ApplyToDocument.Id), command);
            }

            try
            {
                // Apply must come before Save. A throw from Apply leaves the save unreached.
                document.Apply(command);
                _documentCommandHandlerData.Save(document);
            }
            catch (Exception ex)
            {
                // Errors from Apply and Save both end up here as a CommandHandlerException that
                // keeps the original exception.
                throw new CommandHandlerException("Error while executing handler for AddInspectionWeighingWorkflowLineItemCommand", ex, command);
            }
        }
    }
}
