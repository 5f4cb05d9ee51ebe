/*
 * Contravariant handler that executes one TCommand, constrained to Command subclasses, and returns
 * nothing.
 */
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;

namespace Solnoto.Core.Commands
{
    public interface ICommandHandler<in TCommand> where TCommand : Command
    {
        void Execute(TCommand command);
    }
}
