/*
 * Gives the handler for IsAliveCommand its own empty interface over ICommandHandler.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.Utility;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.Utility
{
    public interface IIsAliveCommandHandler : ICommandHandler<IsAliveCommand>
    {
    }
}
