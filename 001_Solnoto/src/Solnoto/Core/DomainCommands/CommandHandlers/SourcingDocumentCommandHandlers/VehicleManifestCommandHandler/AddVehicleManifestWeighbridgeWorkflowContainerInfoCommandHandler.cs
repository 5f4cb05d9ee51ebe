/*
 * Adds container information to the weighbridge workflow of an existing vehicle manifest. Execute
 * fetches the manifest through the repository and stops with a CommandHandlerException naming the
 * id when it is missing. It then applies the command and saves the manifest through the
 * handler-data service. That save is the only side effect; no inventory or reporting call is made
 * for this step.
 */
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VManifest;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleManifest;
using Solnoto.Core.Notifications;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.VehicleManifestCommandHandler
{
    public class AddVehicleManifestWeighbridgeWorkflowContainerInfoCommandHandler : IAddVehicleManifestWeighbridgeWorkflowContainerInfoCommandHandler
    {
        private readonly IVehicleManifestRepository _vehicleManifestRepository;
        private readonly IVehicleManifestCommandHandlerData _vehicleManifestCommandHandlerData;

        public AddVehicleManifestWeighbridgeWorkflowContainerInfoCommandHandler(IVehicleManifestRepository vehicleManifestRepository, IVehicleManifestCommandHandlerData vehicleManifestCommandHandlerData)
        {
            _vehicleManifestRepository = vehicleManifestRepository;
            _vehicleManifestCommandHandlerData = vehicleManifestCommandHandlerData;
        }

        public void Execute(AddVehicleManifestWeighbridgeWorkflowContainerInfoCommand command)
        {
            // The lookup is outside the try block, so the missing-manifest exception is passed up
            // as is instead of being wrapped.
            var doc = _vehicleManifestRepository.GetById(command.ApplyToDocument.Id);
            if (doc == null)
            {
                throw new CommandHandlerException(
                    string.Format(
                        "Handler for AddVehicleManifestWeighbridgeWorkflowContainerInfoCommand - Document with id {0} does not exists",
                        command.ApplyToDocument.Id), command);
            }
            try
            {
                // Apply changes the loaded manifest in place, and Save is reached only if Apply
                // completes; failures from either are wrapped with the command attached.
                doc.Apply(command);
                _vehicleManifestCommandHandlerData.Save(doc);
            }
            catch (System.Exception x)
            {
                throw new CommandHandlerException("Error while executing handler for AddVehicleManifestWeighbridgeWorkflowContainerInfoCommand", x, command);
            }
        }
    }
}
