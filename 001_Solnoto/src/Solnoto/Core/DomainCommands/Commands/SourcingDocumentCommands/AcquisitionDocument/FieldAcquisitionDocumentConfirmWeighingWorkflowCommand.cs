/*
 * Wraps a ConfirmFieldInspectionWeighingWorkflowDocumentCommand. The CommandType member it reports
 * is FieldAcquisitionConfirmInspectionWeighingWorkflowDocument, which is spelled differently from
 * the class name.
 */
using Solnoto.Core.Commands;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.AcquisitionDocument
{
    public class FieldAcquisitionDocumentConfirmWeighingWorkflowCommand : Command
    {
        public ConfirmFieldInspectionWeighingWorkflowDocumentCommand DelegatedCommand { get; set; }
        public override CommandType CommandType
        {
            get { return CommandType.FieldAcquisitionConfirmInspectionWeighingWorkflowDocument; }
        }
    }
}
