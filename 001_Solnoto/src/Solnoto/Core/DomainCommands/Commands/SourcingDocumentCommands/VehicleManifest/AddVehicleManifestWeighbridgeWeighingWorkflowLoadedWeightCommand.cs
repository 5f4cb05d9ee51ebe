/*
 * Wraps an AddWeighbridgeInspectionWeighingWorkflowLoadedVehicleWeightCommand, carrying the loaded
 * weight for a vehicle manifest's weighbridge workflow.
 */
using Solnoto.Core.Commands;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleManifest
{
    public class AddVehicleManifestWeighbridgeWeighingWorkflowLoadedWeightCommand : Command
    {
        public AddWeighbridgeInspectionWeighingWorkflowLoadedVehicleWeightCommand DelegatedCommand { get; set; }

        public override CommandType CommandType
        {
            get { return CommandType.AddVehicleManifestWeighbridgeWeighingWorkflowLoadedWeight; }
        }
    }
}
