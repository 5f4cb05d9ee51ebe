/*
 * Applies the weigh-bridge weighing-workflow command to an existing hub acquisition document. The
 * document is read by the command's target id, updated by its own Apply, and saved through the
 * handler-data object. The handled command type is the weigh-bridge one, which the class name
 * leaves out. The flatbed workflow command is handled by a different class.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.HubAcquisitionDocumentCommands;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.AcquisitionDocumentHandler
{
    public class CreateHubAcquisitionDocumentWeighingWorkflowCommandHandler : ICreateHubAcquisitionDocumentWeighingWorkflowCommandHandler
    {
        /// <summary>
        /// Lookup only. The handler-data field does the saving.
        /// </summary>
        private readonly IHubAcquisitionDocumentRepository _acquisitionDocumentRepository;
        private readonly IHubAcquisitionDocumentCommandHandlerData _acquisitionDocumentCommandHandlerData;

        public CreateHubAcquisitionDocumentWeighingWorkflowCommandHandler(IHubAcquisitionDocumentRepository acquisitionDocumentRepository,
            IHubAcquisitionDocumentCommandHandlerData acquisitionDocumentCommandHandlerData)
        {
            _acquisitionDocumentRepository = acquisitionDocumentRepository;
            _acquisitionDocumentCommandHandlerData = acquisitionDocumentCommandHandlerData;
        }


        /// <summary>
        /// The parameter type is what ties this class to the weigh-bridge path. Its name and the
        /// messages below refer to that command.
        /// </summary>
        public void Execute(CreateHubAcquisitionDocumentWeighBridgeWeighingWorkflowCommand command)
        {
            var document = _acquisitionDocumentRepository.GetById(command.ApplyToDocument.Id);

            // A missing document throws before the try block, so it is not rewrapped. This handler
            // does not create documents.
            if (document == null)
            {
                throw new CommandHandlerException(string.Format("Handler for CreateHubAcquisitionDocumentWeighBridgeWeighingWorkflowCommand - Document with id {0} does not exists", command.ApplyToDocument.Id), command);
            }
            try
            {
                // If Apply throws, Save is skipped and nothing is written by this handler.
                document.Apply(command);
                _acquisitionDocumentCommandHandlerData.Save(document);

            }
            catch (Exception e)
            {
                // Wraps failures from Apply or Save with the original exception as the inner one.
                throw new CommandHandlerException("Error while executing handler for CreateHubAcquisitionDocumentWeighBridgeWeighingWorkflowCommand", e, command);
            }
        }
    }
}
