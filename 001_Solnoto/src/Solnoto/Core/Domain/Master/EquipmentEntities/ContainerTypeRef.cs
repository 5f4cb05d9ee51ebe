/*
 * Container type reference held by documents: an Id and a decimal tare. Equality and hashing use
 * both, and the kind is fixed to ContainerType. CreateEmpty gives Guid.Empty and a tare of 0.
 */
using System;

namespace Solnoto.Core.Domain.Master.EquipmentEntities
{
    /// <summary>
    /// Reference to a container type kept by documents, compared by value.
    /// </summary>
    public class ContainerTypeRef : MasterDataRef
    {
        public override MasterDataCollective MasterDataType
        {
            get { return MasterDataCollective.ContainerType; }
        }

        public decimal TareWeight { get; set; }


        /// <summary>
        /// Only the Id is checked, so any tare passes, negative ones included. A failure message
        /// ends with a comma; success gives "".
        /// </summary>
        public override Tuple<bool, string> IsValid()
        {
            var message = "";
            if (Id == Guid.Empty)
                message += "Invalid container type ref id,";
            if (!String.IsNullOrWhiteSpace(message))
                return Tuple.Create(false, message);
            return Tuple.Create(true, "");
        }

        public static ContainerTypeRef CreateEmpty()
        {
            return CreateEmpty<ContainerTypeRef>();
        }

        protected override void CreatEmptyImpl()
        {
            Id = Guid.Empty;
            TareWeight = default(decimal);
        }

        protected bool Equals(ContainerTypeRef other)
        {
            // Decimal == compares numeric value. A tare of 2.5 equals 2.50, but a different tare
            // makes two refs with the same Id unequal.
            return Id.Equals(other.Id) && TareWeight == other.TareWeight;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact runtime type.
            if (obj.GetType() != GetType()) return false;
            return Equals((ContainerTypeRef) obj);
        }

        public override int GetHashCode()
        {
            // The multiply by 397 may overflow and wraps silently under unchecked.
            unchecked
            {
                var hashCode = Id.GetHashCode();
                hashCode = (hashCode*397) ^ TareWeight.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Two nulls are equal and a single null is not; otherwise the virtual Equals decides.
        /// </summary>
        public static bool operator ==(ContainerTypeRef left, ContainerTypeRef right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(ContainerTypeRef left, ContainerTypeRef right)
        {
            return !Equals(left, right);
        }
    }
}
