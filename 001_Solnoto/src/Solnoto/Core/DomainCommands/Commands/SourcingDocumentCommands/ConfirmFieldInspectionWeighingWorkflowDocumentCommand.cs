/*
 * Confirms a field inspection weighing workflow document; it carries only the base Command fields
 * plus the FINSP confirm CommandType that JsonCommandConverter maps back to this class.
 */
using Solnoto.Core.Domain.Master.UserEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.Commands;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands
{
    public class ConfirmFieldInspectionWeighingWorkflowDocumentCommand : Command
    {
        public override Solnoto.Core.Commands.CommandType CommandType
        {
            get
            {
                return Solnoto.Core.Commands.CommandType.FINSP_ConfirmCommodityFieldInspectionWeighing;
            }
        }
    }
}
