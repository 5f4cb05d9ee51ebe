/*
 * Wraps an AddWeighbridgeInspectionWorkflowContainerInfoCommand, carrying container information
 * for a vehicle manifest's weighbridge workflow.
 */
using Solnoto.Core.Commands;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleManifest
{
    public class AddVehicleManifestWeighbridgeWorkflowContainerInfoCommand : Command
    {
        public AddWeighbridgeInspectionWorkflowContainerInfoCommand DelegatedCommand { get; set; }
        public override CommandType CommandType
        {
            get { return CommandType.AddVehicleManifestWeighbridgeWorkflowContainerInfo; }
        }
    }
}
