/*
 * Wraps a CreateFieldInspectionWeighingWorkflowDocumentCommand in DelegatedCommand, so the inner
 * creation request is carried under this outer command's own CommandType value.
 */
using Solnoto.Core.Commands;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.AcquisitionDocument
{
    public class CreateFieldAcquisitionDocumentWeighingWorkflowCommand : Command
    {
        public CreateFieldInspectionWeighingWorkflowDocumentCommand DelegatedCommand { get; set; }
        public override CommandType CommandType
        {
            get { return CommandType.CreateFieldAcquisitionDocumentWeighingWorkflow; }
        }
    }
}
