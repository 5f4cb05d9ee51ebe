/*
 * Adds one line item to a vehicle loading document. The line item carries a single CommodityBatch,
 * and its CommandType is AddVehicleLoadingDocumentLineItem.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleLoadingCommands
{
    public class AddVehicleLoadingDocumentLineItemCommand : Command
    {
        public CommodityBatch Batch { get; set; }
    
        public override CommandType CommandType
        {
            get { return CommandType.AddVehicleLoadingDocumentLineItem; }
        }
    }
}
