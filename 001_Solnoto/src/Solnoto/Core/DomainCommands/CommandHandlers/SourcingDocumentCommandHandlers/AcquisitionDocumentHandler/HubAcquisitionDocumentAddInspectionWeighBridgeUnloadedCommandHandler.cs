/*
 * Records the unloaded weigh from a weigh-bridge inspection on an existing hub acquisition
 * document. The document is fetched by the command's target id, updated by its own Apply, and
 * saved through the handler-data object. This handler matches the loaded-weigh handler step for
 * step and differs only in its command type. Any rule tying the two weighs together lives in the
 * document's Apply, not in either handler.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.HubAcquisitionDocumentCommands;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.AcquisitionDocumentHandler
{
    public class HubAcquisitionDocumentAddInspectionWeighBridgeUnloadedCommandHandler : IHubAcquisitionDocumentAddInspectionWeighBridgeUnloadedCommandHandler
    {
        /// <summary>
        /// Lookup only. The handler-data field performs the save.
        /// </summary>
        private readonly IHubAcquisitionDocumentRepository _acquisitionDocumentRepository;
        private readonly IHubAcquisitionDocumentCommandHandlerData _acquisitionDocumentCommandHandlerData;

        public HubAcquisitionDocumentAddInspectionWeighBridgeUnloadedCommandHandler(IHubAcquisitionDocumentRepository acquisitionDocumentRepository,
            IHubAcquisitionDocumentCommandHandlerData acquisitionDocumentCommandHandlerData)
        {
            _acquisitionDocumentRepository = acquisitionDocumentRepository;
            _acquisitionDocumentCommandHandlerData = acquisitionDocumentCommandHandlerData;
        }

        public void Execute(HubAcquisitionDocumentInspectionWeighBridgeUnloadedWeighCommand command)
        {
            // The command's ApplyToDocument.Id selects the document that receives the unloaded
            // weigh.
            var document = _acquisitionDocumentRepository.GetById(command.ApplyToDocument.Id);

            // An unknown id throws outside the try block, so the caller gets the exception
            // unwrapped.
            if (document == null)
            {
                throw new CommandHandlerException(string.Format("Handler for HubAcquisitionDocumentInspectionWeighBridgeUnloadedWeighCommand - Document with id {0} does not exists", command.ApplyToDocument.Id), command);
            }
            try
            {
                // Apply runs before Save. A throw from Apply means Save is skipped.
                document.Apply(command);
                _acquisitionDocumentCommandHandlerData.Save(document);

            }
            catch (Exception e)
            {
                // Wraps failures from Apply or Save and attaches the command for the caller.
                throw new CommandHandlerException("Error while executing handler for HubAcquisitionDocumentInspectionWeighBridgeUnloadedWeighCommand", e, command);
            }
        }
    }
}
