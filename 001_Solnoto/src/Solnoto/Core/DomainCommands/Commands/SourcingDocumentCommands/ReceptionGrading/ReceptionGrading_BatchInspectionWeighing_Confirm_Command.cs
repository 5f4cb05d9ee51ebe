/*
 * Wraps a ConfirmBatchInspectionWeighingWorkflowCommand, so confirming reception grading's batch
 * inspection weighing is carried under CommandType
 * ReceptionGrading_BatchInspectionWeighing_Confirm.
 */
using Solnoto.Core.Commands;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.ReceptionGrading
{
    public class ReceptionGrading_BatchInspectionWeighing_Confirm_Command : Command
    {
        public ConfirmBatchInspectionWeighingWorkflowCommand DelegatedCommand { get; set; }
        public override CommandType CommandType
        {
            get
            {
                return CommandType.ReceptionGrading_BatchInspectionWeighing_Confirm;
            }
        }
    }
}
