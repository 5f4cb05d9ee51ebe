/*
 * Records container information on an existing weighbridge inspection weighing workflow document.
 * Execute loads the document through the inspection weighing workflow repository and narrows it to
 * the weighbridge variant. It rejects the command when that fails, applies the command to the
 * document, and then saves the document with the handler-data object. The field and weighbridge
 * handlers share one repository and one saver, and the cast alone decides which kind of document
 * this handler accepts.
 */
using System;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.InspectionWorkflowHandler
{
    public class AddWeighbridgeInspectionWeighingWorkflowContainerInfoCommandHandler
        : IAddWeighbridgeInspectionWeighingWorkflowContainerInfoCommandHandler
    {
        private IInspectionWeighingWorkflowDocumentRepository _inspectionWeighingWorkflowDocumentRepository;
        private IInspectionWeighingWorkflowDocumentCommandHandlerData _documentCommandHandlerData;

        public AddWeighbridgeInspectionWeighingWorkflowContainerInfoCommandHandler(
            IInspectionWeighingWorkflowDocumentRepository inspectionWeighingWorkflowDocumentRepository,
            IInspectionWeighingWorkflowDocumentCommandHandlerData documentCommandHandlerData)
        {
            _inspectionWeighingWorkflowDocumentRepository = inspectionWeighingWorkflowDocumentRepository;
            _documentCommandHandlerData = documentCommandHandlerData;
        }


        public void Execute(AddWeighbridgeInspectionWorkflowContainerInfoCommand command)
        {
            // The `as` cast turns a field inspection document with this id into null, so this
            // handler acts only on weighbridge documents.
            var document =
                _inspectionWeighingWorkflowDocumentRepository.GetById(command.ApplyToDocument.Id) as
                WeighbridgeInspectionWeighingWorkflowDocument;

            // This branch covers both an unknown id and a document of the wrong kind. The message
            // names only the first case.
            if(document == null)
            {
                throw new CommandHandlerException(
                    string.Format("Handler for AddWeighbridgeInspectionWorkflowContainerInfoCommand - Document with id {0} does not exists",
                                  command.ApplyToDocument.Id), command);
            }

            try
            {
                // The document takes the container information first, and Save then writes the
                // updated document. A throw from Apply leaves nothing for this handler to save.
                document.Apply(command);
                _documentCommandHandlerData.Save(document);
            }
            catch(Exception ex)
            {
                // All failures inside the try are wrapped together with the command.
                throw new CommandHandlerException("Error while executing handler for AddWeighbridgeInspectionWorkflowContainerInfoCommand", ex,
                                                  command);
            }
        }
    }
}
