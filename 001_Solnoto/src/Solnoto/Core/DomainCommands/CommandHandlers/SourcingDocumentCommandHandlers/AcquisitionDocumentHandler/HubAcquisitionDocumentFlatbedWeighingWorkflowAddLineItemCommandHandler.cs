/*
 * Adds a line item to the flatbed weighing workflow of an existing hub acquisition document. The
 * document is looked up by the command's target id, changed by its own Apply, and saved through
 * the handler-data object, with no reporting or notification. Each call handles one command.
 * Whether a repeated command adds a second item is decided by the document's Apply, not by this
 * handler. Other handlers store the document and start its flatbed workflow. Without a stored
 * document this handler throws.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.HubAcquisitionDocumentCommands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.HubAcquisitionDocuments;
using Solnoto.Core.Utility;
using Solnoto.Core.Domain.Transactional;


namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.AcquisitionDocumentHandler
{
    public class HubAcquisitionDocumentFlatbedWeighingWorkflowAddLineItemCommandHandler : IHubAcquisitionDocumentFlatbedWeighingWorkflowAddLineItemCommandHandler
    {
        /// <summary>
        /// Lookup only. The handler-data field does the saving.
        /// </summary>
        private readonly IHubAcquisitionDocumentRepository _acquisitionDocumentRepository;
        private readonly IHubAcquisitionDocumentCommandHandlerData _acquisitionDocumentCommandHandlerData;

        public HubAcquisitionDocumentFlatbedWeighingWorkflowAddLineItemCommandHandler(IHubAcquisitionDocumentRepository acquisitionDocumentRepository,
            IHubAcquisitionDocumentCommandHandlerData acquisitionDocumentCommandHandlerData)
        {
            _acquisitionDocumentRepository = acquisitionDocumentRepository;
            _acquisitionDocumentCommandHandlerData = acquisitionDocumentCommandHandlerData;
        }


        public void Execute(HubAcquisitionDocumentFlatbedWeighingWorkflowAddLineItemCommand command)
        {
            // The command's ApplyToDocument.Id selects the document that receives the line item.
            var document = _acquisitionDocumentRepository.GetById(command.ApplyToDocument.Id);

            // An unknown id throws outside the try block and is not rewrapped.
            if (document == null)
            {
                throw new CommandHandlerException(string.Format("Handler for HubAcquisitionDocumentFlatbedWeighingWorkflowAddLineItemCommand - Document with id {0} does not exists", command.ApplyToDocument.Id), command);
            }
            try
            {
                // Apply must run before Save so that the new line item is part of the stored
                // document. If Apply throws, Save is skipped.
                document.Apply(command);
                _acquisitionDocumentCommandHandlerData.Save(document);

            }
            catch (Exception e)
            {
                // Wraps failures from Apply or Save, keeping the original as the inner exception
                // and attaching the command.
                throw new CommandHandlerException("Error while executing handler for HubAcquisitionDocumentFlatbedWeighingWorkflowAddLineItemCommand", e, command);
            }
        }




    }

}
