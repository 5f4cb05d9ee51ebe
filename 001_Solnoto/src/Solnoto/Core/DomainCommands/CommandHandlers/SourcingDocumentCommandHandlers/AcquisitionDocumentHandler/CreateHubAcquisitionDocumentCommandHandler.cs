/*
 * Creates a hub acquisition document and refuses when a document with the command's target id is
 * already stored. A fresh HubAcquisitionDocument is filled by its own Apply and saved through the
 * handler-data object. The hub workflow, inspection, confirm and line-item handlers throw when no
 * document exists for their id. They depend on a document stored beforehand, as this handler does.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.HubAcquisitionDocumentCommands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.HubAcquisitionDocuments;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.AcquisitionDocumentHandler
{
    public class CreateHubAcquisitionDocumentCommandHandler : ICreateHubAcquisitionDocumentCommandHandler
    {
        /// <summary>
        /// Used only to check whether the id is already taken.
        /// </summary>
        private readonly IHubAcquisitionDocumentRepository _acquisitionDocumentRepository;
        private readonly IHubAcquisitionDocumentCommandHandlerData _acquisitionDocumentCommandHandlerData;

        public CreateHubAcquisitionDocumentCommandHandler(IHubAcquisitionDocumentRepository acquisitionDocumentRepository,
            IHubAcquisitionDocumentCommandHandlerData acquisitionDocumentCommandHandlerData)
        {
            _acquisitionDocumentRepository = acquisitionDocumentRepository;
            _acquisitionDocumentCommandHandlerData = acquisitionDocumentCommandHandlerData;
        }


        public void Execute(CreateHubAcquisitionDocumentCommand command)
        {
            // The lookup here decides between creating the document and rejecting the command.
            var acquisitionDocument = _acquisitionDocumentRepository.GetById(command.ApplyToDocument.Id);

            // A duplicate id fails loudly, unlike the field create handler, which returns
            // silently. The check sits outside the try block, so the caller gets this exception
            // unwrapped.
            if (acquisitionDocument != null)
            {
                throw new CommandHandlerException(string.Format("Handler for CreateHubAcquisitionDocumentCommand - Document with id {0} already exists", command.ApplyToDocument.Id), command);
            }
            try
            {
                // Starts empty. The saved state is whatever Apply sets from the command.
                var hubAcquisitionDocument = new HubAcquisitionDocument();
                hubAcquisitionDocument.Apply(command);
                _acquisitionDocumentCommandHandlerData.Save(hubAcquisitionDocument);

            }
            catch (Exception e)
            {
                // Wraps failures from Apply or Save, keeping the original as the inner exception.
                throw new CommandHandlerException("Error while executing handler for CreateHubAcquisitionDocumentCommand", e, command);
            }
        }
    }
}
