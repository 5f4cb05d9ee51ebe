/*
 * Confirms an existing hub acquisition document. The handler reads the document by the command's
 * target id, and the document's own Apply changes it for this command. The document is saved
 * through the handler-data object, and then the command is passed to the reporting and
 * notification engines. Unlike the field confirm handler, the reporting and notification calls
 * share one try block with Apply and Save. A failure in any of the four steps therefore reaches
 * the caller as a CommandHandlerException.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.Notifications;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.HubAcquisitionDocumentCommands;
using Solnoto.Core.Reporting;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.AcquisitionDocumentHandler
{
    public class ConfirmHubAcquisitionDocumentCommandHandler : IConfirmHubAcquisitionDocumentCommandHandler
    {
        /// <summary>
        /// Used only to find the document by id. Saving goes through the handler-data field below.
        /// </summary>
        private readonly IHubAcquisitionDocumentRepository _acquisitionDocumentRepository;
        private readonly IHubAcquisitionDocumentCommandHandlerData _acquisitionDocumentCommandHandlerData;
        /// <summary>
        /// These two engines receive the command only after Save has returned.
        /// </summary>
        private ISendToReportingEngine _sendToReportingEngine;
        private ISendToNotificationEngine _sendToNotificationEngine;

        public ConfirmHubAcquisitionDocumentCommandHandler(IHubAcquisitionDocumentRepository acquisitionDocumentRepository,
            IHubAcquisitionDocumentCommandHandlerData acquisitionDocumentCommandHandlerData,
            ISendToReportingEngine sendToReportingEngine,
            ISendToNotificationEngine sendToNotificationEngine)
        {
            _acquisitionDocumentRepository = acquisitionDocumentRepository;
            _acquisitionDocumentCommandHandlerData = acquisitionDocumentCommandHandlerData;
            _sendToReportingEngine = sendToReportingEngine;
            _sendToNotificationEngine = sendToNotificationEngine;
            
        }

        public void Execute(ConfirmHubAcquisitionDocumentCommand command)
        {
            var document = _acquisitionDocumentRepository.GetById(command.ApplyToDocument.Id);

            // A missing document throws before the try block, so this exception reaches the caller
            // unwrapped.
            if (document == null)
            {
                throw new CommandHandlerException(string.Format("Handler for ConfirmHubAcquisitionDocumentCommand - Document with id {0} does not exists", command.ApplyToDocument.Id), command);
            }
            try
            {
                // Apply runs before Save so that the saved document carries the confirmation.
                document.Apply(command);
                _acquisitionDocumentCommandHandlerData.Save(document);

                // If Send or ProcessCommand throws, Save has already been called, yet the caller
                // still gets an error for the whole command. If Send throws, ProcessCommand does
                // not run.
                _sendToReportingEngine.Send(command);
                _sendToNotificationEngine.ProcessCommand(command);
            }
            catch (Exception e)
            {
                // Wraps failures from any of the four steps and keeps the original exception as
                // the inner one.
                throw new CommandHandlerException("Error while executing handler for ConfirmHubAcquisitionDocumentCommand", e, command);
            }
        }
    }
}
