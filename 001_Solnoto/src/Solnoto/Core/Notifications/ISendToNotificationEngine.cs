/*
 * Declares one entry point that hands a Command to notification processing.
 */
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;

namespace Solnoto.Core.Notifications
{
    public interface ISendToNotificationEngine
    {
        void ProcessCommand(Command command);
    }
}
