/*
 * Applies the flatbed weighing-workflow command to a hub acquisition document that must already
 * exist. The handler reads the document by the command's target id, lets the document apply the
 * command, and saves it through the handler-data object. Nothing is sent to reporting or
 * notification. The flatbed add-line-item handler acts on documents found by the same id lookup
 * and takes a separate command type.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.HubAcquisitionDocumentCommands;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.AcquisitionDocumentHandler
{
    public class CreateHubAcquisitionDocumentFlatbedWeighingWorkflowCommandHandler : ICreateHubAcquisitionDocumentFlatbedWeighingWorkflowCommandHandler
    {
        /// <summary>
        /// Lookup only. Writes go through the handler-data field.
        /// </summary>
        private readonly IHubAcquisitionDocumentRepository _acquisitionDocumentRepository;
        private readonly IHubAcquisitionDocumentCommandHandlerData _acquisitionDocumentCommandHandlerData;


        public CreateHubAcquisitionDocumentFlatbedWeighingWorkflowCommandHandler(IHubAcquisitionDocumentRepository acquisitionDocumentRepository,
            IHubAcquisitionDocumentCommandHandlerData acquisitionDocumentCommandHandlerData)
        {
            _acquisitionDocumentRepository = acquisitionDocumentRepository;
            _acquisitionDocumentCommandHandlerData = acquisitionDocumentCommandHandlerData;
        }

        public void Execute(CreateHubAcquisitionDocumentFlatbedWeighingWorkflowCommand command)
        {
            // The command's ApplyToDocument.Id picks the target document.
            var document = _acquisitionDocumentRepository.GetById(command.ApplyToDocument.Id);

            // Despite the Create in its name, this handler never builds a document. An unknown id
            // throws outside the try block, so the exception is not wrapped again.
            if (document == null)
            {
                throw new CommandHandlerException(string.Format("Handler for CreateHubAcquisitionDocumentFlatbedWeighingWorkflowCommand - Document with id {0} does not exists", command.ApplyToDocument.Id), command);
            }
            try
            {
                // Apply comes before Save so the workflow change is part of what gets stored. If
                // Apply throws, nothing is saved.
                document.Apply(command);
                _acquisitionDocumentCommandHandlerData.Save(document);

            }
            catch (Exception e)
            {
                // Wraps any failure from Apply or Save and attaches the command.
                throw new CommandHandlerException("Error while executing handler for CreateHubAcquisitionDocumentFlatbedWeighingWorkflowCommand", e, command);
            }
        }
    }
}
