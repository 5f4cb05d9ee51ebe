/*
 * Wraps a CreateFlatbedInspectionWeighingWorkflowDocumentCommand from the
 * InspectionDocumentWorkflowCommands namespace. Creating a vehicle manifest's flatbed weighing
 * workflow is carried under CommandType CreateVehicleManifestFlatbedWeighingWorkflow.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.InspectionDocumentWorkflowCommands;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleManifest
{
    public class CreateVehicleManifestFlatbedWeighingWorkflowCommand : Command
    {
        public CreateFlatbedInspectionWeighingWorkflowDocumentCommand DelegatedCommand { get; set; }
        public override CommandType CommandType
        {
            get
            {
                return CommandType.CreateVehicleManifestFlatbedWeighingWorkflow;
            }
        }
    }
}
