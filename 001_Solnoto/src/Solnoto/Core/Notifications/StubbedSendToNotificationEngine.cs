/*
 * Accepts notification commands and discards them, doing no work at all.
 */
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;

namespace Solnoto.Core.Notifications
{
    public class StubbedSendToNotificationEngine : ISendToNotificationEngine
    {
        public void ProcessCommand(Command command)
        {
        }
    }
}
