/*
 * Answers a liveness command by forwarding it to the reporting engine and then to the notification
 * engine, without loading or saving any document; if the reporting send throws, the notification
 * step does not run and the exception is not wrapped.
 */
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.Utility;
using Solnoto.Core.Notifications;
using Solnoto.Core.Repository;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;
using Solnoto.Core.Reporting;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.Utility
{
    public class IsAliveCommandHandler : IIsAliveCommandHandler
    {
        private ISendToReportingEngine _sendToReportingEngine;
        private ISendToNotificationEngine _sendToNotificationEngine;

        public IsAliveCommandHandler(ISendToReportingEngine sendToReportingEngine, ISendToNotificationEngine sendToNotificationEngine)
        {
            _sendToReportingEngine = sendToReportingEngine;
            _sendToNotificationEngine = sendToNotificationEngine;
        }

        public void Execute(IsAliveCommand command)
        {
            _sendToReportingEngine.Send(command);
            _sendToNotificationEngine.ProcessCommand(command);
        }
    }
}
