/*
 * A value-style reference to a centre. Equality and hashing use both Id and Name, and == and != go
 * through them, so two refs with the same Id but different Names are unequal.
 */
using System;

namespace Solnoto.Core.Domain.Master.CentreEntity
{
    /// <summary>
    /// Reference to a centre kept by documents, compared by value.
    /// </summary>
    public class CentreRef : MasterDataRef
    {
        public override MasterDataCollective MasterDataType
        {
            get { return MasterDataCollective.Centre; }
        }

        public string Name { get; set; }


        /// <summary>
        /// Only an empty Id fails here: Guid.Empty gives (false, "Invalid centre ref id,"). A null
        /// or blank Name still passes.
        /// </summary>
        public override Tuple<bool, string> IsValid()
        {
            var message = "";
            if (Id == Guid.Empty)
                message += "Invalid centre ref id,";
            if (!String.IsNullOrWhiteSpace(message))
                return Tuple.Create(false, message);
            return Tuple.Create(true, "");
        }

        public static CentreRef CreateEmpty()
        {
            return CreateEmpty<CentreRef>();
        }

        /// <summary>
        /// Sets the empty state to Guid.Empty with an empty, non-null Name, so it compares equal
        /// only to refs whose Name is also "".
        /// </summary>
        protected override void CreatEmptyImpl()
        {
            Id = Guid.Empty;
            Name = "";
        }

        protected bool Equals(CentreRef other)
        {
            return Id.Equals(other.Id) && string.Equals(Name, other.Name);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type must match, so an instance of a subclass never equals a CentreRef.
            if (obj.GetType() != GetType()) return false;
            return Equals((CentreRef) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Mixes the two hashes by multiplying by 397 and xoring; unchecked lets the
                // multiplication wrap around instead of throwing.
                var hashCode = Id.GetHashCode();
                hashCode = (hashCode*397) ^ (Name != null ? Name.GetHashCode() : 0);
                return hashCode;
            }
        }

        public static bool operator ==(CentreRef left, CentreRef right)
        {
            // Static object.Equals handles nulls: two nulls are equal, one null is not, and
            // otherwise the overridden Equals decides.
            return Equals(left, right);
        }

        public static bool operator !=(CentreRef left, CentreRef right)
        {
            return !Equals(left, right);
        }
    }
}
