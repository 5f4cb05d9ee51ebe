/*
 * Records weigh-bridge container information from an inspection on an existing hub acquisition
 * document. The document is looked up by the command's target id, changed by its own Apply, and
 * saved through the handler-data object. No reporting or notification takes place. The class name
 * says Add, while the command type does not. What the document does with repeated container info
 * is decided in Apply, not here.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.HubAcquisitionDocumentCommands;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.AcquisitionDocumentHandler
{
    public class HubAcquisitionDocumentAddInspectionWeighBridgeContainerInfoCommandHandler : IHubAcquisitionDocumentAddInspectionWeighBridgeContainerInfoCommandHandler
    {
        /// <summary>
        /// Lookup only. The handler-data field is the one that saves.
        /// </summary>
        private readonly IHubAcquisitionDocumentRepository _acquisitionDocumentRepository;
        private readonly IHubAcquisitionDocumentCommandHandlerData _acquisitionDocumentCommandHandlerData;

        public HubAcquisitionDocumentAddInspectionWeighBridgeContainerInfoCommandHandler(IHubAcquisitionDocumentRepository acquisitionDocumentRepository,
            IHubAcquisitionDocumentCommandHandlerData acquisitionDocumentCommandHandlerData)
        {
            _acquisitionDocumentRepository = acquisitionDocumentRepository;
            _acquisitionDocumentCommandHandlerData = acquisitionDocumentCommandHandlerData;
        }

        public void Execute(HubAcquisitionDocumentInspectionWeighBridgeContainerInfoCommand command)
        {
            // The command's ApplyToDocument.Id selects which document gets the container info.
            var document = _acquisitionDocumentRepository.GetById(command.ApplyToDocument.Id);

            // An unknown id throws outside the try block, so the caller gets this exception
            // unwrapped.
            if (document == null)
            {
                throw new CommandHandlerException(string.Format("Handler for HubAcquisitionDocumentInspectionWeighBridgeContainerInfoCommand - Document with id {0} does not exists", command.ApplyToDocument.Id), command);
            }
            try
            {
                // Apply must come before Save. If Apply throws, Save is skipped and nothing is
                // written by this handler.
                document.Apply(command);
                _acquisitionDocumentCommandHandlerData.Save(document);

            }
            catch (Exception e)
            {
                // Wraps failures from Apply or Save and keeps the original as the inner exception.
                throw new CommandHandlerException("Error while executing handler for HubAcquisitionDocumentInspectionWeighBridgeContainerInfoCommand", e, command);
            }
        }
    }
}
