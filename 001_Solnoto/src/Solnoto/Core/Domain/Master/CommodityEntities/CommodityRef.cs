/*
 * Carries a commodity's id, name and unit of measure as a value object that Entity Framework
 * embeds in owning entities via [ComplexType]. IsValid checks only the id and name, while
 * equality, hashing and the == and != operators also take the unit of measure into account.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Solnoto.Core.Domain.InventoryEntities;

namespace Solnoto.Core.Domain.Master.CommodityEntities
{
    [ComplexType]
    public class CommodityRef : MasterDataRef
    {

        public override MasterDataCollective MasterDataType
        {
            get
            {
                return MasterDataCollective.Commodity;
            }
        }

        public string Name { get; set; }

        public CommodityUnitOfMeasureType UnitOfMeasureType { get; set; }

        #region

        public override Tuple<bool, string> IsValid()
        {
            var message = "";
            // Messages accumulate, so an empty id and a blank name give "Invalid Commodity ref
            // id,Invalid Commodity name".
            if (Id == Guid.Empty)
                message += "Invalid Commodity ref id,";
            if (String.IsNullOrWhiteSpace(Name))
                message += "Invalid Commodity name";
            if (!String.IsNullOrWhiteSpace(message))
                return Tuple.Create(false, message);
            return Tuple.Create(true, "");
        }

        public static CommodityRef CreateEmpty()
        {
            return CreateEmpty<CommodityRef>();
        }

        /// <summary>
        /// UnitOfMeasureType is not reset here, so it keeps whatever value the instance already
        /// held.
        /// </summary>
        protected override void CreatEmptyImpl()
        {
            Id = Guid.Empty;
            Name = "";
        }

        protected bool Equals(CommodityRef other)
        {
            // Unlike CommodityGradeRef, Id takes part in equality here, and the object overload
            // has already ruled out null and a type mismatch.
            return Id.Equals(other.Id) && string.Equals(Name, other.Name) && UnitOfMeasureType == other.UnitOfMeasureType;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((CommodityRef) obj);
        }


        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Id.GetHashCode();
                hashCode = (hashCode*397) ^ (Name != null ? Name.GetHashCode() : 0);
                // The enum is folded into the hash through its integer value.
                hashCode = (hashCode*397) ^ (int) UnitOfMeasureType;
                return hashCode;
            }
        }

        public static bool operator ==(CommodityRef left, CommodityRef right)
        {
            // Resolves to the static object.Equals, which returns true for two nulls and false for
            // one null, and otherwise calls the overridden Equals, so comparing with null never
            // throws.
            return Equals(left, right);
        }

        public static bool operator !=(CommodityRef left, CommodityRef right)
        {
            return !Equals(left, right);
        }

        #endregion
    }
}
