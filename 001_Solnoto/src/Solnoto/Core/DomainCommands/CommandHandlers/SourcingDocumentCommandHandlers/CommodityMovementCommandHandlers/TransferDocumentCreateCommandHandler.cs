/*
 * Creates a commodity transfer document. The transfer repository is first checked for the
 * command's id. Only when nothing is found is a new CommodityTransferDocument built, filled by
 * applying the create command, and saved through the transfer handler data service.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InventoryMovementDocuments;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.CommodityMovementCommands;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.CommodityMovementCommandHandlers
{
    public class TransferDocumentCreateCommandHandler : ITransferDocumentCreateCommandHandler, ICommandHandler<CreateCommodityTransferDocumentCommand>
    {
        private readonly ITransferDocumentCommandHandlerData _transferDocumentCommandHandlerData;

        private readonly ITransferDocumentRepository _transferDocumentRepository;
        public TransferDocumentCreateCommandHandler(ITransferDocumentCommandHandlerData transferDocumentCommandHandlerData, ITransferDocumentRepository transferDocumentRepository)
        {
            _transferDocumentCommandHandlerData = transferDocumentCommandHandlerData;
            _transferDocumentRepository = transferDocumentRepository;
        }
        public void Execute(CreateCommodityTransferDocumentCommand command)
        {
            var document = _transferDocumentRepository.GetById(command.ApplyToDocument.Id);
            // An existing document with this id stops creation here, before the try block, so the
            // already-exists message is not replaced by the generic handler error.
            if (document != null)
            {
                throw new CommandHandlerException(string.Format("Handler for CreateCommodityTransferDocumentCommand - Document with id {0} already exists", command.ApplyToDocument.Id),
                    command);
            }

            try
            {
                // The new document has no data until Apply runs. It is passed to Save only after
                // Apply returns without throwing.
                var Transferdocument = new CommodityTransferDocument();
                Transferdocument.Apply(command);
                _transferDocumentCommandHandlerData.Save(Transferdocument);
            }
            catch (Exception ex)
            {
                throw new CommandHandlerException("Error while executing handler for CreateCommodityTransferDocumentCommand",
                    ex, command);
            }
        }
    }
}
