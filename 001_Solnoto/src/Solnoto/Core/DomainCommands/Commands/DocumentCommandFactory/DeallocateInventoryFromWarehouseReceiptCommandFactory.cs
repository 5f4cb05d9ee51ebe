/*
 * Builds a command that reverses an inventory allocation to a warehouse receipt. It takes the
 * commodity grade, both ownerships and the per-store amounts from the given allocation document,
 * and the issuer user, cost centre, route and reference from the creation info. The result targets
 * a newly identified deallocation document and is numbered as that document's first command. The
 * input document is only read, never changed.
 */
using System;
using System.Collections.Generic;
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.WarehouseReceipt;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.WarehouseReceiptDocuments;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory.PurchaseNoteDCF;
using Solnoto.Core.Domain.Transactional;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;

namespace Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory
{
    public class DeallocateInventoryFromWarehouseReceiptCommandFactory : IDeallocateInventoryFromWarehouseReceiptCommandFactory
    {
        /// <summary>
        /// A null document throws NullReferenceException, as does a null AmountPerStore collection;
        /// an empty collection simply yields a command with an empty per-store list.
        /// </summary>
        public DeallocateInventoryFromWarehouseReceiptCommand Deallocate(AllocateInventoryToWarehouseReceiptDocument document, CommonCommandCreationInfo commandCreationInfo)
        {
            // Each store amount is rebuilt with a fresh Guid rather than reused, so the
            // deallocation's entries get their own identities while keeping the validity day,
            // store and amount.
            List<AmountPerStore> List = new List<AmountPerStore>();

            foreach (AmountPerStore item in document.AmountPerStore)
            {
                List.Add(new AmountPerStore(Guid.NewGuid())
                    {
                        StartDayOfValidity = item.StartDayOfValidity,
                        Store = item.Store,
                        StoreAmount = item.StoreAmount
                    });
            }

            // Execution order 1 marks this as the new document's first command. HubId and the
            // issuer cost centre both come from the generating cost centre. The receipt allocation
            // id is the OwnerLookupId of the ownership the allocation was assigned to.
            return new DeallocateInventoryFromWarehouseReceiptCommand
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = new DocumentRef(Guid.NewGuid(), DocumentType.DeallocateInventoryFromWarehouseReceipt),
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = 1,
                CommandGeneratedByUser = commandCreationInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commandCreationInfo.GeneratedByCostCentre,
                DocumentDateIssued = DateTime.UtcNow,
                DocumentReference = commandCreationInfo.DocumentReference,
                DocIssuerUser = commandCreationInfo.GeneratedByUser,
                DocumentIssuerRoute = commandCreationInfo.GeneratedOnRoute,
                DocumentIssuerCostCentre = commandCreationInfo.GeneratedByCostCentre,
                CommodityGrade = document.CommodityGrade,
                WareHouseReceiptAllocationId = document.AssignedToWarehouseReceiptOwnership.OwnerLookupId,
                DeassignedToWarehouseReceiptOwnership = document.AssignedToWarehouseReceiptOwnership,
                HubId = commandCreationInfo.GeneratedByCostCentre,
                OriginalInventoryOwnership = document.OriginalInventoryOwnership,
                AmountPerStore = List
            };
        }
    }
}
