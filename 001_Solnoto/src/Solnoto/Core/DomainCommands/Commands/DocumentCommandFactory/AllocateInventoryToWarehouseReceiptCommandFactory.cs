/*
 * Builds the single command that reassigns commodity inventory at a hub to a warehouse receipt.
 * Before building it, the hub, the commodity grade and the current owner must all resolve through
 * the master data lookup service, and any failure throws DocumentCommandFactoryException with
 * Guid.Empty. The new ownership records where the inventory came from, and the command starts a
 * new document at execution order 1.
 */
using System;
using System.Collections.Generic;
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.WarehouseReceipt;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Solnoto.Core.Services.MasterData;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory.PurchaseNoteDCF;
using Solnoto.Core.Domain.Transactional;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.Domain.Master.CommodityEntities;

namespace Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory
{
    public class AllocateInventoryToWarehouseReceiptCommandFactory : IAllocateInventoryToWarehouseReceiptCommandFactory
    {
        private IMasterDataLookupService _masterDataLookupService;

        public AllocateInventoryToWarehouseReceiptCommandFactory(IMasterDataLookupService masterDataLookupService)
        {
            _masterDataLookupService = masterDataLookupService;
        }

        /// <summary>
        /// Each check runs in order and throws on the first failure. The hub reference must resolve
        /// to a Hub and the grade reference to a CommodityGrade. The per-store amounts list is
        /// passed through without checks.
        /// </summary>
        public AllocateInventoryToWarehouseReceiptCommand Create(CommonCommandCreationInfo commandCreationInfo, CostCentreRef hubId,
                                                                CommodityGradeRef grade,
                                                                CommodityInventoryOwnership originalOwnership,
                                                                Guid assignOwnershipToWarehouseReceiptId,
                                                                List<AmountPerStore> amountPerStores)
        {
            var hub = _masterDataLookupService.GetEntity(hubId) as Hub;
            if(hub == null)
            {
                throw new DocumentCommandFactoryException(CommandType.AllocateInventoryToWarehouseReceipt,Guid.Empty, "Invalid hub");
            }

            var _grade = _masterDataLookupService.GetEntity(grade) as CommodityGrade;
            if (_grade == null)
            {
                throw new DocumentCommandFactoryException(CommandType.AllocateInventoryToWarehouseReceipt, Guid.Empty,
                                                          "Invalid commodity grade");
            }

            // ValidateOriginalOwnership can also throw by itself when the owner reference is null.
            // This branch handles only the case where it returns false.
            var okToUseSource = ValidateOriginalOwnership(originalOwnership);
            if(okToUseSource == false)
            {
                throw new DocumentCommandFactoryException(CommandType.AllocateInventoryToWarehouseReceipt, Guid.Empty,
                                                          "Invalid owner - failed to lookup");
            }

            // The warehouse receipt id becomes the new owner, typed WarehouseReceiptAllocated. The
            // previous owner's lookup id and ownership type are kept on it, so the allocation can
            // be traced back to the original holder.
            var _ownership = new CommodityInventoryOwnership(assignOwnershipToWarehouseReceiptId, CommodityInventoryOwnershipType.WarehouseReceiptAllocated)
                                 {
                                     OriginalOwnerLookupIdForWarehouseReceiptAllocated = originalOwnership.OwnerLookupId,
                                     OriginalOwnershipTypeForWarehouseReceiptAllocated = originalOwnership.OwnershipType
                                 };

            // Command and document ids are fresh, and both the new and original ownership travel
            // with the command. The issuer route comes straight from the creation info, with no
            // lookup.
            var command = new AllocateInventoryToWarehouseReceiptCommand()
                              {
                                  CommandId = Guid.NewGuid(),
                                  ApplyToDocument = new DocumentRef(Guid.NewGuid(), DocumentType.AllocateInventoryToWarehouseReceipt),
                                  CommandGenerationTick = DateTime.UtcNow.Ticks,
                                  DocumentCommandExecutionOrder = 1,
                                  CommandGeneratedByUser = commandCreationInfo.GeneratedByUser,
                                  CommandGeneratedByCostCentre = commandCreationInfo.GeneratedByCostCentre,
                                  DocumentDateIssued = DateTime.UtcNow,
                                  DocumentReference = commandCreationInfo.DocumentReference,
                                  DocIssuerUser = commandCreationInfo.GeneratedByUser,
                                  DocumentIssuerRoute = commandCreationInfo.GeneratedOnRoute,
                                  DocumentIssuerCostCentre = commandCreationInfo.GeneratedByCostCentre,
                                  CommodityGrade = grade,
                                  AmountPerStore = amountPerStores,
                                  AssignedToWarehouseReceiptOwnership = _ownership,
                                  HubId = hubId,
                                  OriginalInventoryOwnership = originalOwnership
                              };
         
            return command;
        }

        /// <summary>
        /// Confirms that the current owner's master data record exists. Only the first item of the
        /// owner refs tuple is examined.
        /// </summary>
        private bool ValidateOriginalOwnership(CommodityInventoryOwnership originalOwnership)
        {

            var owner = originalOwnership.GetMasterDataRefsForOwners();
            // A null owner reference throws straight away instead of returning false, so it gets
            // the "Invalid owner" message.
            if (owner.Item1 == null)
            {
                throw new DocumentCommandFactoryException(CommandType.AllocateInventoryToWarehouseReceipt, Guid.Empty, "Invalid owner");
            }

            // The reference is tried as a farmer, then a cooperative, then a cost centre
            // reference, and the first type that matches decides which lookup runs.
            var farmerRef = owner.Item1 as FarmerRef;
            var coopRef = owner.Item1 as CooperativeRef;
            var ccRef = owner.Item1 as CostCentreRef;

            if(farmerRef != null)
            {
                var targetEntity = _masterDataLookupService.GetEntity(farmerRef);
                return targetEntity != null;
            }
            if (coopRef != null)
            {
                var targetEntity = _masterDataLookupService.GetEntity(coopRef);
                return targetEntity != null;
            }
            if (ccRef != null)
            {
                var targetEntity = _masterDataLookupService.GetEntity(ccRef);
                return targetEntity != null;
            }

            // Any other kind of reference counts as invalid, and the caller then throws.
            return false;
        }
    }
}
