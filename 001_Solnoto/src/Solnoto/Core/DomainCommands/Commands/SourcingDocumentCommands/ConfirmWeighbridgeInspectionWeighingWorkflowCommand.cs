/*
 * Confirms a weighbridge inspection weighing workflow; beyond the base Command fields it adds only
 * the WBINSP confirm CommandType, which JsonCommandConverter maps back to this class.
 */
using Solnoto.Core.Domain.Master.UserEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.Commands;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands
{
    public class ConfirmWeighbridgeInspectionWeighingWorkflowCommand : Command
    {
        public override Solnoto.Core.Commands.CommandType CommandType
        {
            get
            {
                return Solnoto.Core.Commands.CommandType.WBINSP_ConfirmWeighbridgeInspectionWeighingWorkflow;
            }
        }
    }
}
