/*
 * Confirms the weighing workflow on an existing hub acquisition document. The handler reads the
 * document by the command's target id, lets the document apply the confirmation, and saves it
 * through the handler-data object. Unlike the hub document confirm handler, this one passes
 * nothing to reporting or notification. Whether earlier weighs must be present before confirming
 * is decided by the document's Apply, not here.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.HubAcquisitionDocumentCommands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.HubAcquisitionDocuments;


namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.AcquisitionDocumentHandler
{
    public class HubAcquisitionDocumentConfirmWeighingWorkflowHandler : IHubAcquisitionDocumentConfirmWeighingWorkflowHandler
    {
        /// <summary>
        /// Lookup only. Writes go through the handler-data field.
        /// </summary>
        private readonly IHubAcquisitionDocumentRepository _acquisitionDocumentRepository;
        private readonly IHubAcquisitionDocumentCommandHandlerData _acquisitionDocumentCommandHandlerData;

        public HubAcquisitionDocumentConfirmWeighingWorkflowHandler(IHubAcquisitionDocumentRepository acquisitionDocumentRepository,
            IHubAcquisitionDocumentCommandHandlerData acquisitionDocumentCommandHandlerData)
        {
            _acquisitionDocumentRepository = acquisitionDocumentRepository;
            _acquisitionDocumentCommandHandlerData = acquisitionDocumentCommandHandlerData;
        }

        public void Execute(HubAcquisitionWeighingDocumentConfirmWeighingWorkflowCommand command)
        {
            // The command's ApplyToDocument.Id picks the document whose workflow is confirmed.
            var document = _acquisitionDocumentRepository.GetById(command.ApplyToDocument.Id);

            // A missing document throws before the try block, so this exception reaches the caller
            // unwrapped.
            if (document == null)
            {
                throw new CommandHandlerException(string.Format("Handler for HubAcquisitionWeighingDocumentConfirmWeighingWorkflowCommand - Document with id {0} does not exists", command.ApplyToDocument.Id), command);
            }
            try
            {
                // If Apply rejects the confirmation by throwing, Save is skipped and the catch
                // below wraps the error.
                document.Apply(command);
                _acquisitionDocumentCommandHandlerData.Save(document);

            }
            catch (Exception e)
            {
                // Wraps failures from Apply or Save with the original as the inner exception.
                throw new CommandHandlerException("Error while executing handler for HubAcquisitionWeighingDocumentConfirmWeighingWorkflowCommand", e, command);
            }
        }
    }
}
