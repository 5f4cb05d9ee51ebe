/*
 * Adds details to an existing commodity transfer document. It loads the document through the
 * transfer repository, applies the command to it and saves it through the transfer handler data
 * service.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.CommodityMovementCommands;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.CommodityMovementCommandHandlers
{
    public class TransferDocumentAddDetailsCommandHandler : ITransferDocumentAddDetailsCommandHandler, ICommandHandler<AddCommodityTransferDocumentDetails>
    {
        private readonly ITransferDocumentCommandHandlerData _transferDocumentCommandHandlerData;
        private readonly ITransferDocumentRepository _transferDocumentRepository;
        public TransferDocumentAddDetailsCommandHandler(ITransferDocumentCommandHandlerData transferDocumentCommandHandlerData, ITransferDocumentRepository transferDocumentRepository)
        {
            _transferDocumentCommandHandlerData = transferDocumentCommandHandlerData;
            _transferDocumentRepository = transferDocumentRepository;
        }
        public void Execute(AddCommodityTransferDocumentDetails command)
        {
            var document = _transferDocumentRepository.GetById(command.ApplyToDocument.Id);
            // The not-found exception is thrown before the try block, so it carries this specific
            // message rather than the generic handler error.
            if (document == null)
            {
                throw new CommandHandlerException(string.Format("Handler for AddCommodityTransferDocumentDetails - Document with id {0} does not exists", command.ApplyToDocument.Id),
                    command);
            }

            try
            {
                // Because Save follows Apply, an exception from Apply skips the save. An exception
                // from either step is wrapped, with the original as the inner exception and the
                // command attached.
                document.Apply(command);
                _transferDocumentCommandHandlerData.Save(document);
            }
            catch (Exception ex)
            {
                throw new CommandHandlerException("Error while executing handler for AddCommodityTransferDocumentDetails",
                    ex, command);
            }
        }
    }
}
