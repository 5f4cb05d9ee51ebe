/*
 * Requests creation of a commodity transfer document. It adds no fields beyond those inherited
 * from CreateCommand and fixes CommandType to CreateCommodityTransfer.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.CommodityMovementCommands
{
    public class CreateCommodityTransferDocumentCommand : CreateCommand
    {
        public override CommandType CommandType
        {
            get
            {
                return CommandType.CreateCommodityTransfer;
            }
        }
    }
}
