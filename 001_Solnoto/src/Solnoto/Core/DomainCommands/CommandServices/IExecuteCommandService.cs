/*
 * Contract with one method that takes a Command and returns nothing.
 */
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;

namespace Solnoto.Core.DomainCommands.CommandServices
{
    public interface IExecuteCommandService
    {
        void Execute(Command command);
    }
}
