/*
 * Confirms the flatbed weighing workflow on an existing hub acquisition document. The document is
 * loaded by the id the command carries, the command is applied to it, and the changed document is
 * saved through the handler data service. Reads go through the repository and writes go through a
 * separate save interface, so the constructor must be given both. A missing document, or any
 * failure while applying or saving, surfaces as a CommandHandlerException that carries the
 * command.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.HubAcquisitionDocuments;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.HubAcquisitionDocumentCommands;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.AcquisitionDocumentHandler
{
    public class ConfirmHubAcquisitionDocumentFlatbedWeighingWorkflowCommandHandler : IConfirmHubAcquisitionDocumentFlatbedWeighingWorkflowCommandHandler, ICommandHandler<HubAcquisitionWeighingDocumentConfirmFlatbedWeighingWorkflowCommand>
    {
        private readonly IHubAcquisitionDocumentRepository _acquisitionDocumentRepository;
        private readonly IHubAcquisitionDocumentCommandHandlerData _acquisitionDocumentCommandHandlerData;
        public ConfirmHubAcquisitionDocumentFlatbedWeighingWorkflowCommandHandler(IHubAcquisitionDocumentRepository acquisitionDocumentRepository, IHubAcquisitionDocumentCommandHandlerData acquisitionDocumentCommandHandlerData)
        {
            _acquisitionDocumentRepository = acquisitionDocumentRepository;
            _acquisitionDocumentCommandHandlerData = acquisitionDocumentCommandHandlerData;
        }
        public void Execute(HubAcquisitionWeighingDocumentConfirmFlatbedWeighingWorkflowCommand command)
        {
            HubAcquisitionDocument document = _acquisitionDocumentRepository.GetById(command.ApplyToDocument.Id);
            // The lookup sits outside the try block, so this not-found error reaches the caller
            // with its own message instead of being wrapped by the generic one below.
            if (document == null)
            {
                throw new CommandHandlerException(string.Format("Handler for HubAcquisitionWeighingDocumentConfirmFlatbedWeighingWorkflowCommand - Document with id {0} does not exists", command.ApplyToDocument.Id),
                    command);
            }

            try
            {
                document.Apply(command);
                _acquisitionDocumentCommandHandlerData.Save(document);
            }
            catch (Exception ex)
            {
                throw new CommandHandlerException("Error while executing handler for HubAcquisitionWeighingDocumentConfirmFlatbedWeighingWorkflowCommand",
                    ex, command);
            }
        }
    }
}
