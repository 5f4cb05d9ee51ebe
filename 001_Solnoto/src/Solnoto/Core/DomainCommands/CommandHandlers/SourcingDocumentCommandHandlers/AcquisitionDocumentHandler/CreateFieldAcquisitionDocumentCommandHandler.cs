/*
 * Creates a new field acquisition document from a command, unless a document with the command's
 * target id is already stored. The id check runs first. When nothing is found, a fresh
 * FieldAcquisitionDocument is filled by its own Apply and handed to the handler-data object to
 * save. The field weighing-workflow handler throws when no document exists for its id, so it acts
 * on a document stored beforehand, as this handler does.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.AcquisitionDocument;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.AcquisitionDocumentHandler
{
    public class CreateFieldAcquisitionDocumentCommandHandler : ICreateFieldAcquisitionDocumentCommandHandler
    {
        private IFieldAcquisitionDocumentRepository _acquisitionDocumentRepository;
        private IFieldAcquisitionDocumentCommandHandlerData _acquisitionDocumentCommandHandlerData;

        public CreateFieldAcquisitionDocumentCommandHandler(IFieldAcquisitionDocumentRepository acquisitionDocumentRepository,
            IFieldAcquisitionDocumentCommandHandlerData acquisitionDocumentCommandHandlerData)
        {
            _acquisitionDocumentRepository = acquisitionDocumentRepository;
            _acquisitionDocumentCommandHandlerData = acquisitionDocumentCommandHandlerData;
        }

        public void Execute(CreateFieldAcquisitionDocumentCommand command)
        {
            // A non-null result means the id is taken. Only null lets creation go ahead.
            var acquisitionDocument = _acquisitionDocumentRepository.GetById(command.ApplyToDocument.Id);

            // An existing document makes the command a silent no-op: nothing is applied or saved,
            // and no exception is raised. Running the same create command twice leaves the first
            // stored document unchanged. The hub create handler throws in this case instead.
            if (acquisitionDocument != null)
            {
                return;
            }
            try
            {
                // Built with the parameterless constructor, so everything this handler saves comes
                // from Apply(command).
                var document = new FieldAcquisitionDocument();
                document.Apply(command);
                _acquisitionDocumentCommandHandlerData.Save(document);

            }
            catch (Exception e)
            {
                // The message ends with the inner exception's message when e has one. With no
                // inner exception, the ?. yields null, which string.Format writes as nothing, and
                // only the fixed text remains.
                throw new CommandHandlerException( String.Format("Error while executing handler for CreateAcquisitionDocumentCommand {0}", e.InnerException?.Message), e, command);
            }
        }
    }
}
