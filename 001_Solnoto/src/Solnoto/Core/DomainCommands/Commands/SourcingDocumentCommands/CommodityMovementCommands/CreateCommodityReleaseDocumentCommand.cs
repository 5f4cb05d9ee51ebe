/*
 * Requests creation of a commodity release document. It adds no fields beyond CreateCommand and
 * fixes CommandType to CreateCommodityRelease.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.CommodityMovementCommands
{
    public class CreateCommodityReleaseDocumentCommand : CreateCommand
    {

        public override CommandType CommandType
        {
            get
            {
                return CommandType.CreateCommodityRelease;
            }
        }
    }
}
