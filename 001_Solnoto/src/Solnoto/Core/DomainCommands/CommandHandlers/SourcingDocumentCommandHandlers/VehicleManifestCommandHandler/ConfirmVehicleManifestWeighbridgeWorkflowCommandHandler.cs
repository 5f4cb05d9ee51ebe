/*
 * Confirms the weighbridge workflow on an existing vehicle manifest and passes the confirmation to
 * reporting. Execute loads the manifest by the command's target id and throws a
 * CommandHandlerException naming that id when none is found. It then applies the command, saves
 * the manifest and sends the command to the reporting engine, all within one try block. A failure
 * in any of those three steps is wrapped with the command and stops the steps after it.
 */
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VManifest;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleManifest;
using Solnoto.Core.Notifications;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;
using Solnoto.Core.Reporting;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.VehicleManifestCommandHandler
{
    public class ConfirmVehicleManifestWeighbridgeWorkflowCommandHandler : IConfirmVehicleManifestWeighbridgeWorkflowCommandHandler
    {
        private readonly IVehicleManifestRepository _vehicleManifestRepository;
        private readonly IVehicleManifestCommandHandlerData _vehicleManifestCommandHandlerData;
        private ISendToReportingEngine _sendToReportingEngine;

        public ConfirmVehicleManifestWeighbridgeWorkflowCommandHandler(IVehicleManifestRepository vehicleManifestRepository, IVehicleManifestCommandHandlerData vehicleManifestCommandHandlerData, ISendToReportingEngine sendToReportingEngine)
        {
            _vehicleManifestRepository = vehicleManifestRepository;
            _vehicleManifestCommandHandlerData = vehicleManifestCommandHandlerData;
            _sendToReportingEngine = sendToReportingEngine;
        }

        public void Execute(ConfirmVehicleManifestWeighbridgeWorkflowCommand command)
        {
            var doc = _vehicleManifestRepository.GetById(command.ApplyToDocument.Id);
            if (doc == null)
            {
                throw new CommandHandlerException(
                    string.Format(
                        "Handler for ConfirmVehicleManifestWeighbridgeWorkflowCommand - Document with id {0} does not exists",
                        command.ApplyToDocument.Id), command);
            }
            try
            {

                // Apply before Save keeps the stored manifest in step with the confirmation, and
                // Save before Send means reporting never sees a confirmation that failed to save.
                doc.Apply(command);
                _vehicleManifestCommandHandlerData.Save(doc);
                // A send failure does not undo the save made on the line above; it is wrapped with
                // this command and rethrown.
                _sendToReportingEngine.Send(command);


            }
            catch (System.Exception x)
            {
                throw new CommandHandlerException("Error while executing handler for ConfirmVehicleManifestWeighbridgeWorkflowCommand", x, command);
            }
        }
    }
}
