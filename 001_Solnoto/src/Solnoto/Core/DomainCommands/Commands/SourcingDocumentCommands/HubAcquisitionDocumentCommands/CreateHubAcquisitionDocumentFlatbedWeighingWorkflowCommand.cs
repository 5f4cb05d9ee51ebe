/*
 * Wraps a CreateFlatbedInspectionWeighingWorkflowDocumentCommand from the
 * InspectionDocumentWorkflowCommands namespace. The flatbed workflow creation is then carried
 * under the hub-acquisition-specific CommandType below.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.InspectionDocumentWorkflowCommands;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.HubAcquisitionDocumentCommands
{
    public class CreateHubAcquisitionDocumentFlatbedWeighingWorkflowCommand : Command
    {
        public CreateFlatbedInspectionWeighingWorkflowDocumentCommand DelegatedCommand { get; set; }
        public override CommandType CommandType
        {
            get
            {
                return CommandType.CreateHubAcquisitionDocumentFlatbedWeighingWorkflow;
            }
        }
    }
}
