/*
 * Confirms an existing field acquisition document. The handler loads the document by the id the
 * command carries, and the document applies the command to itself. The document is then saved
 * through the handler-data object, and the same command goes on to the reporting and notification
 * engines. Reads go through the repository and writes through the handler-data object, so one
 * instance passes between the two collaborators. Reporting and notification run only after the
 * save, and a failure in either of them cannot fail the confirmation.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.Notifications;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.AcquisitionDocument;
using Solnoto.Core.Reporting;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.AcquisitionDocumentHandler
{
    public class ConfirmFieldAcquisitionDocumentCommandHandler : IConfirmFieldAcquisitionDocumentCommandHandler
    {
        /// <summary>
        /// Used only for the lookup by id. The changed document is written through the handler-data
        /// field, not through this repository.
        /// </summary>
        private IFieldAcquisitionDocumentRepository _acquisitionDocumentRepository;
        private IFieldAcquisitionDocumentCommandHandlerData _acquisitionDocumentCommandHandlerData;
        private ISendToReportingEngine _sendToReportingEngine;
        private ISendToNotificationEngine _sendToNotificationEngine;

        public ConfirmFieldAcquisitionDocumentCommandHandler(IFieldAcquisitionDocumentRepository acquisitionDocumentRepository,
        IFieldAcquisitionDocumentCommandHandlerData acquisitionDocumentCommandHandlerData,
            ISendToReportingEngine sendToReportingEngine,
            ISendToNotificationEngine sendToNotificationEngine)
        {
            _acquisitionDocumentRepository = acquisitionDocumentRepository;
            _acquisitionDocumentCommandHandlerData = acquisitionDocumentCommandHandlerData;
            _sendToReportingEngine = sendToReportingEngine;
            _sendToNotificationEngine = sendToNotificationEngine;
        }

        public void Execute(ConfirmFieldAcquisitionDocumentCommand command)
        {
            // The target is chosen by command.ApplyToDocument.Id. A missing document is an error
            // here, not a no-op.
            var document = _acquisitionDocumentRepository.GetById(command.ApplyToDocument.Id);

            if (document == null)
            {
                // Thrown before the try block, so the caller gets this exception as is and the
                // outer catch does not wrap it again.
                throw new CommandHandlerException(string.Format("Handler for ConfirmAcquisitionDocumentCommand - Document with id {0} does not exists", command.ApplyToDocument.Id), command);
            }
            try
            {

                // Apply must come before Save so that the stored state includes the confirmation.
                // If Apply throws, nothing is saved by this handler.
                document.Apply(command);
                _acquisitionDocumentCommandHandlerData.Save(document);

                // This try is nested so that an exception from Send or ProcessCommand is printed
                // to the console and swallowed. The outer catch never sees it, and Execute returns
                // normally after the save. If Send throws, ProcessCommand is skipped.
                try
                {
                    _sendToReportingEngine.Send(command);
                    _sendToNotificationEngine.ProcessCommand(command);
                }
                catch (Exception ee)
                {
                    Console.WriteLine(ee);
                }
                
            }
            catch (Exception e)
            {
                // Wraps any failure from Apply or Save. The original exception becomes the inner
                // exception, and the command is attached.
                throw new CommandHandlerException("Error while executing handler for ConfirmAcquisitionDocumentCommand", e, command);
            }
        }
    }
}
