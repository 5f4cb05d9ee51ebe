/*
 * Confirms the flatbed weighing workflow on an existing vehicle manifest and reports the
 * confirmation. Execute loads the manifest and throws if it is missing. It then applies the
 * command, saves the manifest, and sends the command to the reporting engine, in that order and
 * inside one try block. Because reporting comes last, a command is only reported after the
 * confirmed manifest has been saved.
 */
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VManifest;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleManifest;
using Solnoto.Core.Notifications;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;
using Solnoto.Core.Reporting;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.VehicleManifestCommandHandler
{
    public class ConfirmVehicleManifestFlatbedWeighingWorkflowCommandHandler : IConfirmVehicleManifestFlatbedWeighingWorkflowCommandHandler
    {
        private readonly IVehicleManifestRepository _vehicleManifestRepository;
        private readonly IVehicleManifestCommandHandlerData _vehicleManifestCommandHandlerData;
        /// <summary>
        /// Unlike the two fields above it is not readonly, but it is only assigned in the
        /// constructor.
        /// </summary>
        private ISendToReportingEngine _sendToReportingEngine;

        public ConfirmVehicleManifestFlatbedWeighingWorkflowCommandHandler(IVehicleManifestRepository vehicleManifestRepository, IVehicleManifestCommandHandlerData vehicleManifestCommandHandlerData, ISendToReportingEngine sendToReportingEngine)
        {
            _vehicleManifestRepository = vehicleManifestRepository;
            _vehicleManifestCommandHandlerData = vehicleManifestCommandHandlerData;
            _sendToReportingEngine = sendToReportingEngine;
        }

        public void Execute(VehicleManifestConfirmFlatbedWeighingWorkflowCommand command)
        {
            var doc = _vehicleManifestRepository.GetById(command.ApplyToDocument.Id);
            if (doc == null)
            {
                throw new CommandHandlerException(
                    string.Format(
                        "Handler for CreateVehicleManifestFlatbedWeighingWorkflowCommand - Document with id {0} does not exists",
                        command.ApplyToDocument.Id), command);
            }
            try
            {
                doc.Apply(command);
                _vehicleManifestCommandHandlerData.Save(doc);
                // If the send fails, the confirmed manifest stays saved and the failure is
                // rethrown as a CommandHandlerException carrying the command.
                _sendToReportingEngine.Send(command);


            }
            catch (System.Exception x)
            {
                throw new CommandHandlerException("Error while executing handler for CreateVehicleManifestFlatbedWeighingWorkflowCommand", x, command);
            }
        }
    }
}
