/*
 * Adds unloading details to a vehicle unloading document. These are the grade, the quantity as a
 * CommodityUnitOfMeasure, a price and a free-text comment.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleUnloadingCommands
{
    public class AddVehicleUnloadingDocumentDetailsCommand : Command
    {
        public CommodityGradeRef CommodityGradeRef { get; set; }
        public CommodityUnitOfMeasure CommodityUnitOfMeasure { get; set; }
        /// <summary>
        /// A decimal defaults to 0 when not assigned, so an unset price reads as zero rather than
        /// missing.
        /// </summary>
        public decimal Price { get; set; }
        public string Comment { get; set; }
        

        public override CommandType CommandType => CommandType.AddVehicleUnloadingDocumentDetails;
    }
}
