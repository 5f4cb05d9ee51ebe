/*
 * Wraps a CreateBatchInspectionWeighingWorkflowCommand, so creating reception grading's batch
 * inspection weighing is carried under CommandType
 * ReceptionGrading_BatchInspectionWeighing_Create.
 */
using Solnoto.Core.Commands;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.ReceptionGrading
{
    public class ReceptionGrading_BatchInspectionWeighing_Create_Command : Command
    {
        public CreateBatchInspectionWeighingWorkflowCommand DelegatedCommand { get; set; }
        public override CommandType CommandType
        {
            get
            {
                return CommandType.ReceptionGrading_BatchInspectionWeighing_Create;
            }
        }
    }
}
