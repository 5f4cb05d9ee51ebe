/*
 * Contract for one command that assigns graded inventory at a hub to a warehouse receipt, which is
 * identified by Guid, taking it from its original ownership. The amounts arrive as a list of
 * per-store entries, so one command can span several stores.
 */
using System;
using System.Collections.Generic;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory.PurchaseNoteDCF;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.WarehouseReceipt;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.WarehouseReceiptDocuments;

namespace Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory
{
    public interface IAllocateInventoryToWarehouseReceiptCommandFactory
    {
        AllocateInventoryToWarehouseReceiptCommand Create(CommonCommandCreationInfo commonCommandCreationInfo, CostCentreRef hubId   , CommodityGradeRef grade
            , CommodityInventoryOwnership originalOwnership, Guid assignOwnershipToWarehouseReceiptId, List<AmountPerStore> AmountPerStores);
    }
}
