/*
 * Farmer reference compared by value: Equals, GetHashCode and both operators use Id and Name
 * together, so two refs built separately with the same pair act as the same key. IsValid returns a
 * flag paired with a message that ends in a comma.
 */
using System;

namespace Solnoto.Core.Domain.Master.SupplierEntities
{
    /// <summary>
    /// Reference to a farmer kept by documents, compared by value.
    /// </summary>
    public class FarmerRef : MasterDataRef
    {
        public override MasterDataCollective MasterDataType
        {
            get { return MasterDataCollective.Farmer; }
        }

        public string Name { get; set; }


        /// <summary>
        /// Only Id is checked, so a blank Name still passes. An empty Guid gives (false, "Invalid
        /// farmer ref id,"); any other Id gives (true, "").
        /// </summary>
        public override Tuple<bool, string> IsValid()
        {
            var message = "";
            if (Id == Guid.Empty)
                message += "Invalid farmer ref id,";
            if (!String.IsNullOrWhiteSpace(message))
                return Tuple.Create(false, message);
            return Tuple.Create(true, "");
        }

        public static FarmerRef CreateEmpty()
        {
            return CreateEmpty<FarmerRef>();
        }

        protected override void CreatEmptyImpl()
        {
            Id = Guid.Empty;
            Name = "";
        }

        protected bool Equals(FarmerRef other)
        {
            // string.Equals compares ordinally and treats two null Names as equal.
            return Id.Equals(other.Id) && string.Equals(Name, other.Name);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((FarmerRef) obj);
        }

        public override int GetHashCode()
        {
            // Mixes the same fields Equals uses, so equal refs hash alike. unchecked lets the
            // multiply by 397 wrap instead of throwing, and a null Name adds 0.
            unchecked
            {
                var hashCode = Id.GetHashCode();
                hashCode = (hashCode*397) ^ (Name != null ? Name.GetHashCode() : 0);
                return hashCode;
            }
        }

        public static bool operator ==(FarmerRef left, FarmerRef right)
        {
            // The static object.Equals deals with nulls first (two nulls are equal, one null is
            // not), then calls the override above.
            return Equals(left, right);
        }

        public static bool operator !=(FarmerRef left, FarmerRef right)
        {
            return !Equals(left, right);
        }
    }
}
