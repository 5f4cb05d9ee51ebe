/*
 * Signals confirmation of a commodity release document. It adds no data and only reports
 * CommandType.ConfirmCommodityRelease.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.CommodityMovementCommands
{
    public class ConfirmCommodityRelease : Command
    {
        public override CommandType CommandType
        {
            get
            {
                return CommandType.ConfirmCommodityRelease;
            }
        }
    }
}
