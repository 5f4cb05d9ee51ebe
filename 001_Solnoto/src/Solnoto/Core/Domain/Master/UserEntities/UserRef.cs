/*
 * Value-style reference to a user: Id, Username and UserType all take part in equality and
 * hashing. IsValid requires a non-empty Id and a non-blank Username. CreatEmptyImpl resets the
 * fields to Guid.Empty, an empty string and the enum default.
 */
using System;

namespace Solnoto.Core.Domain.Master.UserEntities
{
    /// <summary>
    /// Reference to a user kept by documents, compared by value.
    /// </summary>
    public class UserRef : MasterDataRef
    {
        public UserRef()
        {
        }

        public UserRef(Guid id, string username, UserType userType)
        {
            Id = id;
            Username = username;
            UserType = userType;
        }

        public override MasterDataCollective MasterDataType
        {
            get { return MasterDataCollective.User; }
        }

        public string Username { get; set; }

        public UserType UserType { get; set; }


        /// <summary>
        /// Errors accumulate. An empty Id with a blank Username gives "Invalid user ref id,Invalid
        /// user name". UserType is never checked.
        /// </summary>
        public override Tuple<bool, string> IsValid()
        {
            var message = "";
            if (Id == Guid.Empty)
                message += "Invalid user ref id,";
            if (String.IsNullOrWhiteSpace(Username))
                message += "Invalid user name";
            if (!String.IsNullOrWhiteSpace(message))
                return Tuple.Create(false, message);
            return Tuple.Create(true, "");
        }

        public static UserRef CreateEmpty()
        {
            return CreateEmpty<UserRef>();
        }

        protected override void CreatEmptyImpl()
        {
            Id = Guid.Empty;
            Username = "";
            UserType = default(UserType);
        }

        protected bool Equals(UserRef other)
        {
            // Username compares ordinally, so refs that differ only in letter case are not equal.
            return Id.Equals(other.Id) && string.Equals(Username, other.Username) && UserType == other.UserType;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((UserRef) obj);
        }

        public override int GetHashCode()
        {
            // Each field is folded in by multiplying the running hash by 397 and XOR-ing the next
            // field's hash, wrapping on overflow. A null Username adds 0.
            unchecked
            {
                var hashCode = Id.GetHashCode();
                hashCode = (hashCode*397) ^ (Username != null ? Username.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ UserType.GetHashCode();
                return hashCode;
            }
        }

        public static bool operator ==(UserRef left, UserRef right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(UserRef left, UserRef right)
        {
            return !Equals(left, right);
        }
    }
}
