/*
 * Weigh-scale reference that carries only its Id. Validity, equality and hashing all come down to
 * that Id, and the kind is fixed to WeighScale.
 */
using System;

namespace Solnoto.Core.Domain.Master.EquipmentEntities
{
    /// <summary>
    /// Reference to a weigh scale kept by documents, compared by value.
    /// </summary>
    public class WeighScaleRef : MasterDataRef
    {
        public override MasterDataCollective MasterDataType
        {
            get { return MasterDataCollective.WeighScale; }
        }


        /// <summary>
        /// Guid.Empty fails with a message ending in a comma; any other Id passes with "".
        /// </summary>
        public override Tuple<bool, string> IsValid()
        {
            var message = "";
            if (Id == Guid.Empty)
                message += "Invalid weigh scale ref id,";
            if (!String.IsNullOrWhiteSpace(message))
                return Tuple.Create(false, message);
            return Tuple.Create(true, "");
        }

        public static WeighScaleRef CreateEmpty()
        {
            return CreateEmpty<WeighScaleRef>();
        }

        protected override void CreatEmptyImpl()
        {
            Id = Guid.Empty;
        }

        protected bool Equals(WeighScaleRef other)
        {
            // Only the Id counts, because this ref has no other fields.
            return Id.Equals(other.Id);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Needs the exact runtime type, so a subclass with the same Id is unequal.
            if (obj.GetType() != GetType()) return false;
            return Equals((WeighScaleRef) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The hash is the Id's own hash, which matches Equals using only the Id.
                var hashCode = Id.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Two nulls are equal and a single null is not; otherwise the Id comparison decides.
        /// </summary>
        public static bool operator ==(WeighScaleRef left, WeighScaleRef right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(WeighScaleRef left, WeighScaleRef right)
        {
            return !Equals(left, right);
        }
    }
}
