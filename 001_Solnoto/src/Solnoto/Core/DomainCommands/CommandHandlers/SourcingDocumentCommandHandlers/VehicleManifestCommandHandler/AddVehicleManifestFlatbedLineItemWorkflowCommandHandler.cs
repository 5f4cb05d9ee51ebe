/*
 * Adds a line item to the flatbed weighing workflow of an existing vehicle manifest. Execute loads
 * the manifest by the command's target id and throws a CommandHandlerException if none exists. It
 * then applies the command to the manifest and saves it through the handler-data service. Line
 * items can only be added to a manifest that GetById can find.
 */
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VManifest;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleManifest;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.VehicleManifestCommandHandler
{
    public class AddVehicleManifestFlatbedLineItemWorkflowCommandHandler : IAddVehicleManifestFlatbedLineItemWorkflowCommandHandler
    {
        private readonly IVehicleManifestRepository _vehicleManifestRepository;
        private readonly IVehicleManifestCommandHandlerData _vehicleManifestCommandHandlerData;

        public AddVehicleManifestFlatbedLineItemWorkflowCommandHandler(IVehicleManifestRepository vehicleManifestRepository, IVehicleManifestCommandHandlerData vehicleManifestCommandHandlerData)
        {
            _vehicleManifestRepository = vehicleManifestRepository;
            _vehicleManifestCommandHandlerData = vehicleManifestCommandHandlerData;
        }

        public void Execute(VehicleManifestFlatbedWeighingWorkflowAddLineItemCommand command)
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
                // Errors from Apply or Save are rethrown as a CommandHandlerException that keeps
                // the original exception and this command; if Apply throws, Save is not reached.
                doc.Apply(command);
                _vehicleManifestCommandHandlerData.Save(doc);


            }
            catch (System.Exception x)
            {
                throw new CommandHandlerException("Error while executing handler for CreateVehicleManifestFlatbedWeighingWorkflowCommand", x, command);
            }
        }
    }
}
