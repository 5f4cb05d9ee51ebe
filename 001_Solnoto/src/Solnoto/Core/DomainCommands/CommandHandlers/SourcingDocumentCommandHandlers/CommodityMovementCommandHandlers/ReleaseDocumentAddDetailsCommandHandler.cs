/*
 * Adds details to an existing commodity release document. The document is looked up by the
 * command's id through the release document repository, the command is applied to it, and the
 * document is saved through the release handler data service.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.CommodityMovementCommands;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.CommodityMovementCommandHandlers
{
    public class ReleaseDocumentAddDetailsCommandHandler : IReleaseDocumentAddDetailsCommandHandler, ICommandHandler<AddCommodityReleaseDocumentDetails>
    {
        private readonly IReleaseDocumentCommandHandlerData _releaseDocumentCommandHandlerData;
        private readonly IReleaseDocumentRepository _releaseDocumentRepository;
        public ReleaseDocumentAddDetailsCommandHandler(IReleaseDocumentCommandHandlerData releaseDocumentCommandHandlerData, IReleaseDocumentRepository releaseDocumentRepository)
        {
            _releaseDocumentCommandHandlerData = releaseDocumentCommandHandlerData;
            _releaseDocumentRepository = releaseDocumentRepository;
        }
        public void Execute(AddCommodityReleaseDocumentDetails command)
        {
            var document = _releaseDocumentRepository.GetById(command.ApplyToDocument.Id);
            // This check comes before the try block, so a missing id is reported with its own
            // message and is not rewrapped by the catch below.
            if (document == null)
            {
                throw new CommandHandlerException(string.Format("Handler for AddCommodityReleaseDocumentDetails - Document with id {0} does not exists", command.ApplyToDocument.Id),
                    command);
            }

            try
            {
                // Apply comes before Save, so a failure while applying leaves nothing saved. The
                // exception is then wrapped, with the original as the inner exception and the
                // command attached.
                document.Apply(command);
                _releaseDocumentCommandHandlerData.Save(document);
            }
            catch (Exception ex)
            {
                throw new CommandHandlerException("Error while executing handler for AddCommodityReleaseDocumentDetails",
                    ex, command);
            }
        }
    }
}
