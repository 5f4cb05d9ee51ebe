/*
 * Holds who owns a commodity inventory as an owner id plus an ownership type, and is mapped as a
 * complex type so it is stored inside its owning entity rather than as its own table. An optional
 * second id and type pair, read alongside the current owner, is held for warehouse receipt
 * allocation. GetMasterDataRefsForOwners turns both pairs into master data references. Equality
 * and hashing use only the current owner id and type.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.SupplierEntities;

namespace Solnoto.Core.Domain.InventoryEntities
{
    [ComplexType]
    public class CommodityInventoryOwnership
    {
        /// <summary>
        /// The default type is farmer but the id stays empty, so IsEmpty returns true until an
        /// owner id is set.
        /// </summary>
        public CommodityInventoryOwnership()
        {
            OwnerLookupId = Guid.Empty;
            OwnershipType = CommodityInventoryOwnershipType.OwnedByFarmer;
        }

        /// <summary>
        /// Nothing is validated, so an empty id or a None type can be passed in.
        /// </summary>
        public CommodityInventoryOwnership(Guid ownerId, CommodityInventoryOwnershipType ownershipType)
        {
            OwnershipType = ownershipType;
            OwnerLookupId = ownerId;
        }

        /// <summary>
        /// Ownership type - who owns the inventory as a lookup type (farmer, coop or producer)
        /// </summary>
        public CommodityInventoryOwnershipType OwnershipType { get; set; }

        /// <summary>
        /// Actual ownerid - Can be pointer to either producer, cooperative or farmer
        /// </summary>
        public Guid OwnerLookupId { get; set; }

        /// <summary>
        /// Both of these must have values for GetMasterDataRefsForOwners to build the second
        /// reference.
        /// </summary>
        public Guid? OriginalOwnerLookupIdForWarehouseReceiptAllocated { get; set; }
        public CommodityInventoryOwnershipType? OriginalOwnershipTypeForWarehouseReceiptAllocated { get; set; }

        public bool IsWarehouseReceiptAllocated()
        {
            return (OwnershipType == CommodityInventoryOwnershipType.WarehouseReceiptAllocated);
        }

        public bool IsWarehouseReceiptDeallocated()
        {
            return (OwnershipType == CommodityInventoryOwnershipType.WarehouseReceiptDeallocated);
        }

        /// <summary>
        /// Unlike the default constructor, this sets the type to None and fills both original
        /// fields with empty values, so the original reference comes back null.
        /// </summary>
        public static CommodityInventoryOwnership CreateEmpty()
        {
            return new CommodityInventoryOwnership
            {
                OwnerLookupId = Guid.Empty,
                OwnershipType = CommodityInventoryOwnershipType.None,
                OriginalOwnerLookupIdForWarehouseReceiptAllocated = Guid.Empty,
                OriginalOwnershipTypeForWarehouseReceiptAllocated = CommodityInventoryOwnershipType.None
            };
        }

        /// <summary>
        /// Either condition is enough: a real id with type None, or farmer type with an empty id,
        /// both count as empty.
        /// </summary>
        public bool IsEmpty()
        {
            if (OwnerLookupId == Guid.Empty || OwnershipType == CommodityInventoryOwnershipType.None)
            {
                return true;
            }
            return false;
        }

        public Tuple<MasterDataRef, MasterDataRef> GetMasterDataRefsForOwners()
        {
            // Gives null for an empty id or for any type other than coop, farmer or producer.
            // Names are left empty, so only the Id on each reference carries data.
            Func<Guid, CommodityInventoryOwnershipType, MasterDataRef> masterDataFor = (guid, type) =>
            {
                MasterDataRef master = null;
                if (guid == Guid.Empty)
                {
                    return master;
                }
                switch (type)
                {
                    case CommodityInventoryOwnershipType.OwnedByCoop:
                        master = new CooperativeRef
                        {
                            Id = guid,
                            Name = string.Empty
                        };
                        break;
                    case CommodityInventoryOwnershipType.OwnedByFarmer:
                        master = new FarmerRef
                        {
                            Id = guid,
                            Name = string.Empty
                        };
                        break;
                    case CommodityInventoryOwnershipType.OwnedByProducer:
                        master = new CostCentreRef(guid, string.Empty, CostCentreType.Producer, MasterDataCollective.Producer);
                        break;
                    default:
                        break;
                }

                return master;
            };
            // Null unless both original fields have values; when both do, the helper may still
            // return null.
            var original = OriginalOwnerLookupIdForWarehouseReceiptAllocated.HasValue && OriginalOwnershipTypeForWarehouseReceiptAllocated.HasValue
                ? masterDataFor(OriginalOwnerLookupIdForWarehouseReceiptAllocated.Value, OriginalOwnershipTypeForWarehouseReceiptAllocated.Value)
                : null;

            // Item1 is the current owner and Item2 the original owner.
            return Tuple.Create(masterDataFor(OwnerLookupId, OwnershipType), original);
        }

        /// <summary>
        /// The original owner fields are ignored, so two ownerships that differ only there compare
        /// equal.
        /// </summary>
        protected bool Equals(CommodityInventoryOwnership other)
        {
            return OwnerLookupId.Equals(other.OwnerLookupId) && OwnershipType == other.OwnershipType;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact same runtime type, so a subclass instance never equals a base
            // instance.
            if (obj.GetType() != GetType()) return false;
            return Equals((CommodityInventoryOwnership) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Uses the same two fields as Equals, and unchecked lets the multiplication wrap
                // instead of throwing on overflow.
                return (OwnerLookupId.GetHashCode() * 397) ^ (int) OwnershipType;
            }
        }
    }
}
