/*
 * Gives the handler for CreateCommodityTransferDocumentCommand its own interface over
 * ICommandHandler, with no added members.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.CommodityMovementCommands;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.CommodityMovementCommandHandlers
{
    public interface ITransferDocumentCreateCommandHandler : ICommandHandler<CreateCommodityTransferDocumentCommand>
    {
    }
}
