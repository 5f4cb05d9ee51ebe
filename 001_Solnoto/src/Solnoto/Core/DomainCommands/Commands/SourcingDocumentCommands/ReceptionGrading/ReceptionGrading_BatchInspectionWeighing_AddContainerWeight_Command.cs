/*
 * Wraps an AddBatchInspectionWeighingWorkflowContainerCommand, carrying a container weight for
 * reception grading's batch inspection weighing under its own CommandType.
 */
using Solnoto.Core.Commands;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.ReceptionGrading
{
    public class ReceptionGrading_BatchInspectionWeighing_AddContainerWeight_Command : Command
    {
        public AddBatchInspectionWeighingWorkflowContainerCommand DelegatedCommand { get; set; }
        public override CommandType CommandType
        {
            get { 
                return CommandType.ReceptionGrading_BatchInspectionWeighing_AddContainerWeight;
            }
        }
    }
}
