/*
 * Describes the removal of inventory from a warehouse receipt at a hub. It gives the commodity
 * grade, the ownership the stock was deassigned to, the ownership it had before, the allocation
 * Guid being undone, and a list of amounts per store. It derives from CreateCommand rather than
 * Command.
 */
using System;
using System.Collections.Generic;
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.WarehouseReceipt
{
    public class DeallocateInventoryFromWarehouseReceiptCommand : CreateCommand
    {
        public CostCentreRef HubId { get; set; }
        public CommodityGradeRef CommodityGrade { get; set; }
        /// <summary>
        /// This and OriginalInventoryOwnership are both CommodityInventoryOwnership values, so the
        /// two are told apart only by which property holds them.
        /// </summary>
        public CommodityInventoryOwnership DeassignedToWarehouseReceiptOwnership { get; set; }        
        public CommodityInventoryOwnership OriginalInventoryOwnership { get; set; }        
        public Guid WareHouseReceiptAllocationId { get; set; }
        /// <summary>
        /// The property has no initializer, so it stays null unless the sender assigns a list.
        /// </summary>
        public List<AmountPerStore> AmountPerStore { get; set; }

        public override CommandType CommandType
        {
            get { return CommandType.DeallocateInventoryFromWarehouseReceipt; }
        }

    }
}
