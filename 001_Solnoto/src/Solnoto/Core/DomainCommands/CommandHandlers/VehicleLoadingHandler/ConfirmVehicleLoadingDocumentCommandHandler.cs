/*
 * Confirms an existing vehicle loading document and forwards the confirm command to the reporting
 * engine. The document is loaded by the command's document id, the command is applied, the
 * document is saved, and only then is the command sent on.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleLoadingCommands;
using Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers;
using Solnoto.Core.Reporting;
using Solnoto.Core.Repository.Transactional;

namespace Solnoto.Core.DomainCommands.CommandHandlers.VehicleLoadingHandler
{
    public class ConfirmVehicleLoadingDocumentCommandHandler : IConfirmVehicleLoadingDocumentCommandHandler, ICommandHandler<ConfirmVehicleLoadingDocumentCommand>
    {

        private IVehicleLoadingDocumentRepository _vehicleLoadingDocumentRepository;
        private IVehicleLoadingDocumentCommandHandlerData _vehicleLoadingDocumentCommandHandlerData;
        private ISendToReportingEngine _sendToReportingEngine;

        public ConfirmVehicleLoadingDocumentCommandHandler(IVehicleLoadingDocumentRepository vehicleLoadingDocumentRepository, IVehicleLoadingDocumentCommandHandlerData vehicleLoadingDocumentCommandHandlerData, ISendToReportingEngine sendToReportingEngine)
        {
            _vehicleLoadingDocumentRepository = vehicleLoadingDocumentRepository;
            _vehicleLoadingDocumentCommandHandlerData = vehicleLoadingDocumentCommandHandlerData;
            _sendToReportingEngine = sendToReportingEngine;
        }

        public void Execute(ConfirmVehicleLoadingDocumentCommand command)
        {
            var doc = _vehicleLoadingDocumentRepository.GetById(command.ApplyToDocument.Id);

            // A missing document is thrown outside the try, so reporting is never reached and the
            // exception is not re-wrapped.
            if (doc == null)
                throw new CommandHandlerException(string.Format("Handler for ConfirmVehicleLoadingDocumentCommand - Document with id {0} does not exists", command.ApplyToDocument.Id), command);

            try
            {
                doc.Apply(command);
                _vehicleLoadingDocumentCommandHandlerData.Save(doc);
                // Send runs only after Save returns, so a failed Apply or Save never reaches
                // reporting. If Send itself throws, the catch still wraps it as a handler failure
                // even though Save has already completed.
                _sendToReportingEngine.Send(command);
            }
            catch (Exception ex)
            {
                throw new CommandHandlerException("Error while executing handler for ConfirmVehicleLoadingDocumentCommand", ex, command);
            }
        }
    }
}
