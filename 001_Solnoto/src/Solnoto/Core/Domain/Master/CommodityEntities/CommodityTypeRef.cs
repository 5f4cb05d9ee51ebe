/*
 * Represents a reference to a commodity type by id and name, stored inline by Entity Framework
 * through [ComplexType]. IsValid reports an empty id or a blank name, CreateEmpty defers to the
 * base factory, CreatEmptyImpl clears both fields, and value equality with matching == and !=
 * operators compares Name and Id.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Solnoto.Core.Domain.Master.CommodityEntities
{
    [ComplexType]
    public class CommodityTypeRef : MasterDataRef
    {
        public override MasterDataCollective MasterDataType
        {
            get
            {
                return MasterDataCollective.CommodityType;
            }
        }

        public string Name { get; set; }

        #region

        public override Tuple<bool, string> IsValid()
        {
            // An empty id and a blank name each add a message, and only an untouched message
            // counts as valid.
            var message = "";
            if (Id == Guid.Empty)
                message += "Invalid CommodityType ref id,";
            if (String.IsNullOrWhiteSpace(Name))
                message += "Invalid Commodity type name";
            if (!String.IsNullOrWhiteSpace(message))
                return Tuple.Create(false, message);
            return Tuple.Create(true, "");
        }

        public static CommodityTypeRef CreateEmpty()
        {
            return CreateEmpty<CommodityTypeRef>();
        }

        protected override void CreatEmptyImpl()
        {
            Id = Guid.Empty;
            Name = "";
        }

        protected bool Equals(CommodityTypeRef other)
        {
            // Name compares ordinally and case-sensitively. The object overload has already ruled
            // out null and a type mismatch.
            return string.Equals(Name, other.Name) && Id.Equals(other.Id);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((CommodityTypeRef) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The hash of Name (0 when null) is multiplied by 397 and XORed with the hash of
                // the id. Unchecked lets the multiplication wrap.
                return ((Name != null ? Name.GetHashCode() : 0)*397) ^ Id.GetHashCode();
            }
        }

        public static bool operator ==(CommodityTypeRef left, CommodityTypeRef right)
        {
            // Uses the static object.Equals, so null operands are handled before the overridden
            // Equals runs.
            return Equals(left, right);
        }

        public static bool operator !=(CommodityTypeRef left, CommodityTypeRef right)
        {
            return !Equals(left, right);
        }

        #endregion
    }
}
