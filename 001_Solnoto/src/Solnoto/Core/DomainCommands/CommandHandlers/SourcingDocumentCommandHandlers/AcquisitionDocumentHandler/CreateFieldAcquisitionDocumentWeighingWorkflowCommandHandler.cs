/*
 * Applies the weighing-workflow command to a field acquisition document that must already exist.
 * The document is fetched by the command's target id, updated by its own Apply, and saved through
 * the handler-data object. Nothing is sent to reporting or notification here. The create handler
 * therefore has to have stored a document for this id first, or the command fails.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.AcquisitionDocument;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.AcquisitionDocumentHandler
{
    public class CreateFieldAcquisitionDocumentWeighingWorkflowCommandHandler : ICreateFieldAcquisitionDocumentWeighingWorkflowCommandHandler
    {
        /// <summary>
        /// Serves only the lookup by id. The handler-data field performs the save.
        /// </summary>
        private IFieldAcquisitionDocumentRepository _acquisitionDocumentRepository;
        private IFieldAcquisitionDocumentCommandHandlerData _acquisitionDocumentCommandHandlerData;

        public CreateFieldAcquisitionDocumentWeighingWorkflowCommandHandler(IFieldAcquisitionDocumentRepository acquisitionDocumentRepository,
            IFieldAcquisitionDocumentCommandHandlerData acquisitionDocumentCommandHandlerData)
        {
            _acquisitionDocumentRepository = acquisitionDocumentRepository;
            _acquisitionDocumentCommandHandlerData = acquisitionDocumentCommandHandlerData;
        }

        public void Execute(CreateFieldAcquisitionDocumentWeighingWorkflowCommand command)
        {
            // The command's ApplyToDocument.Id selects which stored document receives the
            // workflow.
            var document = _acquisitionDocumentRepository.GetById(command.ApplyToDocument.Id);

            // Although the command name starts with Create, this handler never builds a document.
            // An unknown id throws before the try block, so the exception is not wrapped again.
            if (document == null)
            {
                throw new CommandHandlerException(String.Format("Handler for CreateAcquisitionDocumentWeighingWorkflowCommand - Document with id {0} does not exists", command.ApplyToDocument.Id), command);
            }
            try
            {
                // If Apply throws, Save is skipped and this handler writes nothing.
                document.Apply(command);
                _acquisitionDocumentCommandHandlerData.Save(document);

            }
            catch (Exception e)
            {
                // Wraps failures from Apply or Save with the original as the inner exception and
                // attaches the command.
                throw new CommandHandlerException("Error while executing handler for CreateAcquisitionDocumentWeighingWorkflowCommand", e, command);
            }
        }
    }
}
