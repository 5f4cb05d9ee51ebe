/*
 * Signals confirmation of a flatbed inspection weighing workflow. It has no fields and reports
 * CommandType.FBINSP_ConfirmFlatbedInspectionWeighingWorkflow.
 */
using Solnoto.Core.Commands;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.InspectionDocumentWorkflowCommands
{
    public class ConfirmFlatbedInspectionWeighingWorkflowCommand : Command
    {
        public override CommandType CommandType
        {
            get {
                return CommandType.FBINSP_ConfirmFlatbedInspectionWeighingWorkflow;
            }
        }
    }
}
