using Solnoto.Core.Commands;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleManifest
{
    /// <summary>
    /// Wraps a CreateWeighbridgeInspectionWeighingWorkflowDocumentCommand, so creating a vehicle
    /// manifest's weighbridge workflow is carried under its own CommandType.
    /// </summary>
    public class CreateVehicleManifestWeighbridgeWeighingWorkflowCommand : Command
    {
        
        public CreateWeighbridgeInspectionWeighingWorkflowDocumentCommand DelegatedCommand { get; set; }
        public override CommandType CommandType
        {
            get {
                return CommandType.CreateVehicleManifestWeighbridgeWeighingWorkflow;
            }
        }
        
    }
}
