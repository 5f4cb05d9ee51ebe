/*
 * Cooperative reference held by documents. It holds an Id and a name, is compared by both, and its
 * kind is fixed to Cooperative. CreateEmpty gives Guid.Empty and "", which IsValid refuses.
 */
using System;

namespace Solnoto.Core.Domain.Master.SupplierEntities
{
    /// <summary>
    /// Reference to a cooperative kept by documents, compared by value.
    /// </summary>
    public class CooperativeRef : MasterDataRef
    {
        public override MasterDataCollective MasterDataType
        {
            get { return MasterDataCollective.Cooperative; }
        }

        public string Name { get; set; }


        /// <summary>
        /// Only the Id is checked, so an empty or null name still passes. A failure message ends
        /// with a comma.
        /// </summary>
        public override Tuple<bool, string> IsValid()
        {
            var message = "";
            if (Id == Guid.Empty)
                message += "Invalid cooperative ref id,";
            if (!String.IsNullOrWhiteSpace(message))
                return Tuple.Create(false, message);
            return Tuple.Create(true, "");
        }

        public static CooperativeRef CreateEmpty()
        {
            return CreateEmpty<CooperativeRef>();
        }

        protected override void CreatEmptyImpl()
        {
            Id = Guid.Empty;
            Name = "";
        }

        protected bool Equals(CooperativeRef other)
        {
            // string.Equals is ordinal and handles null. A null name equals only another null
            // name, not "", so two refs with the same Id can differ.
            return Id.Equals(other.Id) && string.Equals(Name, other.Name);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact runtime type.
            if (obj.GetType() != GetType()) return false;
            return Equals((CooperativeRef) obj);
        }

        public override int GetHashCode()
        {
            // Mixes the Id hash and the name hash with a wrapping multiply by 397; a null name
            // counts as 0.
            unchecked
            {
                var hashCode = Id.GetHashCode();
                hashCode = (hashCode*397) ^ (Name != null ? Name.GetHashCode() : 0);
                return hashCode;
            }
        }

        /// <summary>
        /// Two nulls are equal and a single null is not; otherwise the virtual Equals decides.
        /// </summary>
        public static bool operator ==(CooperativeRef left, CooperativeRef right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(CooperativeRef left, CooperativeRef right)
        {
            return !Equals(left, right);
        }
    }
}
