/*
 * Records the loaded weigh from a weigh-bridge inspection on an existing hub acquisition document.
 * The handler reads the document by the command's target id, lets the document apply the command,
 * and saves it through the handler-data object. The unloaded weigh has its own handler and command
 * of the same shape. Neither handler checks the order of the two weighs, so any rule on order is
 * left to the document's Apply.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.HubAcquisitionDocumentCommands;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.AcquisitionDocumentHandler
{
    public class HubAcquisitionDocumentAddInspectionWeighBridgeLoadedCommandHandler : IHubAcquisitionDocumentAddInspectionWeighBridgeLoadedCommandHandler
    {
        /// <summary>
        /// Lookup only. Saving goes through the handler-data field.
        /// </summary>
        private readonly IHubAcquisitionDocumentRepository _acquisitionDocumentRepository;
        private readonly IHubAcquisitionDocumentCommandHandlerData _acquisitionDocumentCommandHandlerData;

        public HubAcquisitionDocumentAddInspectionWeighBridgeLoadedCommandHandler(IHubAcquisitionDocumentRepository acquisitionDocumentRepository,
            IHubAcquisitionDocumentCommandHandlerData acquisitionDocumentCommandHandlerData)
        {
            _acquisitionDocumentRepository = acquisitionDocumentRepository;
            _acquisitionDocumentCommandHandlerData = acquisitionDocumentCommandHandlerData;
        }


        public void Execute(HubAcquisitionDocumentInspectionWeighBridgeLoadedWeighCommand command)
        {
            // The command's ApplyToDocument.Id picks the document that receives the loaded weigh.
            var document = _acquisitionDocumentRepository.GetById(command.ApplyToDocument.Id);

            // A missing document throws before the try block and is not wrapped again.
            if (document == null)
            {
                throw new CommandHandlerException(string.Format("Handler for HubAcquisitionDocumentInspectionWeighBridgeLoadedWeighCommand - Document with id {0} does not exists", command.ApplyToDocument.Id), command);
            }
            try
            {
                // If Apply throws, Save is skipped and the stored document is left as it was by
                // this handler.
                document.Apply(command);
                _acquisitionDocumentCommandHandlerData.Save(document);

            }
            catch (Exception e)
            {
                // Wraps failures from Apply or Save with the original as the inner exception.
                throw new CommandHandlerException("Error while executing handler for HubAcquisitionDocumentInspectionWeighBridgeLoadedWeighCommand", e, command);
            }
        }
    }
}
