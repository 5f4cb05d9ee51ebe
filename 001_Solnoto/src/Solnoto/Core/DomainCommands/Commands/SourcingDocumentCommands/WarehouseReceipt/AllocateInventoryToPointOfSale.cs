/*
 * Defines a command that moves inventory of one commodity grade at a hub from an original
 * ownership to a warehouse receipt ownership, with the amounts split per store in AmountPerStore
 * entries. The command inherits document issue details from CreateCommand and is rebuilt by
 * JsonCommandConverter from its CommandType.
 */
using System;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using System.Collections.Generic;
using Solnoto.Core.Commands;
using Solnoto.Core.Utility;
using Newtonsoft.Json;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.WarehouseReceipt
{
    public class AmountPerStore
    {
        /// <summary>
        /// Json.NET uses this public parameterless constructor when it builds list entries, so Id
        /// is then filled from the JSON.
        /// </summary>
        public AmountPerStore()
        {

        }

        /// <summary>
        /// Lets calling code set the entry's Id when it creates the entry.
        /// </summary>
        public AmountPerStore(Guid id) 
        {
            Id = id;
        }

        public Guid Id { get; set; }
        public CostCentreRef Store { get; set; }
        public Solnoto.Core.Domain.InventoryEntities.CommodityUnitOfMeasure StoreAmount { get; set; }
        public DateTime StartDayOfValidity { get; set; }

    }
    public class AllocateInventoryToWarehouseReceiptCommand  : CreateCommand
    {
        public AllocateInventoryToWarehouseReceiptCommand()
        {
            // Starts with an empty list so callers can add entries without a null check; during
            // Populate, Json.NET adds the JSON entries to this existing list.
            AmountPerStore = new List<AmountPerStore>();
        }

        public CostCentreRef HubId { get; set; }
        
        public CommodityGradeRef CommodityGrade { get; set; }
        
        public Solnoto.Core.Domain.InventoryEntities.CommodityInventoryOwnership AssignedToWarehouseReceiptOwnership { get; set; }
        public Solnoto.Core.Domain.InventoryEntities.CommodityInventoryOwnership OriginalInventoryOwnership { get; set; }
        public List<AmountPerStore> AmountPerStore { get; set; }
        public override Solnoto.Core.Commands.CommandType CommandType
        {
            get
            {
                return Solnoto.Core.Commands.CommandType.AllocateInventoryToWarehouseReceipt;
            }
        }
    }

}
