/*
 * Wraps an AddWeighbridgeInspectionWeighingWorkflowUnloadedVehicleWeightCommand, carrying the
 * unloaded weight for a vehicle manifest's weighbridge workflow.
 */
using Solnoto.Core.Commands;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleManifest
{
    public class AddVehicleManifestWeighbridgeWeighingWorkflowUnloadedWeightCommand : Command
    {
        public AddWeighbridgeInspectionWeighingWorkflowUnloadedVehicleWeightCommand DelegatedCommand { get; set; }

        public override CommandType CommandType
        {
            get { return CommandType.AddVehicleManifestWeighbridgeWeighingWorkflowUnloadedWeight; }
        }       
    }
}
