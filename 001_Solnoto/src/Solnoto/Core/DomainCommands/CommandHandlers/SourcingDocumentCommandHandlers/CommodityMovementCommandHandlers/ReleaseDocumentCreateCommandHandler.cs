/*
 * Creates a commodity release document. If the release repository already holds a document under
 * the command's id, the request is refused. Otherwise a new CommodityReleaseDocument is built, the
 * create command is applied to it, and it is saved through the release handler data service.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InventoryMovementDocuments;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.CommodityMovementCommands;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.CommodityMovementCommandHandlers
{
    public class ReleaseDocumentCreateCommandHandler : IReleaseDocumentCreateCommandHandler, ICommandHandler<CreateCommodityReleaseDocumentCommand>
    {
        private readonly IReleaseDocumentCommandHandlerData _releaseDocumentCommandHandlerData;

        private readonly IReleaseDocumentRepository _releaseDocumentRepository;
        public ReleaseDocumentCreateCommandHandler(IReleaseDocumentCommandHandlerData releaseDocumentCommandHandlerData, IReleaseDocumentRepository releaseDocumentRepository)
        {
            _releaseDocumentCommandHandlerData = releaseDocumentCommandHandlerData;
            _releaseDocumentRepository = releaseDocumentRepository;
        }
        public void Execute(CreateCommodityReleaseDocumentCommand command)
        {
            var document = _releaseDocumentRepository.GetById(command.ApplyToDocument.Id);
            // A duplicate id fails here, outside the try block, so the already-exists message
            // reaches the caller unwrapped.
            if (document != null)
            {
                throw new CommandHandlerException(string.Format("Handler for CreateCommodityReleaseDocumentCommand - Document with id {0} already exists", command.ApplyToDocument.Id),
                    command);
            }

            try
            {
                // The fresh document is empty until Apply copies the command's data into it. If
                // Apply throws, Save is not called and the error is wrapped with the command.
                var Releasedocument = new CommodityReleaseDocument();
                Releasedocument.Apply(command);
                _releaseDocumentCommandHandlerData.Save(Releasedocument);
            }
            catch (Exception ex)
            {
                throw new CommandHandlerException("Error while executing handler for CreateCommodityReleaseDocumentCommand",
                    ex, command);
            }
        }
    }
}
