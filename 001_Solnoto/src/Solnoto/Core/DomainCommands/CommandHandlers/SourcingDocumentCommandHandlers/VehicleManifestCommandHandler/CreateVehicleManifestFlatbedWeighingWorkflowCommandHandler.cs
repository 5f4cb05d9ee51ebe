/*
 * Starts the flatbed weighing workflow on a vehicle manifest that must already exist, so it does
 * not build a new document. Execute loads the manifest by the command's target id and throws a
 * CommandHandlerException if there is none. It then applies the command and saves the manifest. No
 * inventory workflow or reporting call is made here, and any exception from Apply or Save is
 * rethrown wrapped with the command.
 */
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VManifest;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleManifest;
using Solnoto.Core.Notifications;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;
using Solnoto.Core.Workflow;
using Solnoto.Core.Workflow.InventoryWorkflow;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.VehicleManifestCommandHandler
{
    public class CreateVehicleManifestFlatbedWeighingWorkflowCommandHandler : ICreateVehicleManifestFlatbedWeighingWorkflowCommandHandler
    {
        private readonly IVehicleManifestRepository _vehicleManifestRepository;
        private readonly IVehicleManifestCommandHandlerData _vehicleManifestCommandHandlerData;

        public CreateVehicleManifestFlatbedWeighingWorkflowCommandHandler(IVehicleManifestRepository vehicleManifestRepository, IVehicleManifestCommandHandlerData vehicleManifestCommandHandlerData)
        {
            _vehicleManifestRepository = vehicleManifestRepository;
            _vehicleManifestCommandHandlerData = vehicleManifestCommandHandlerData;
        }

        public void Execute(CreateVehicleManifestFlatbedWeighingWorkflowCommand command)
        {
            // In contrast with the reception grading create handler, which requires the id to be
            // unused, here a missing manifest is the error case.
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
                // The loaded manifest is changed in place and the same instance is saved; Save is
                // skipped if Apply throws.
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
