/*
 * Route reference held by documents. It holds an Id and a name, is compared by both, and its kind
 * is fixed to Route. CreateEmpty gives Guid.Empty and an empty name, which IsValid refuses.
 */
using System;

namespace Solnoto.Core.Domain.Master.CostCentreEntities
{
    /// <summary>
    /// Reference to a route kept by documents, compared by value.
    /// </summary>
    public class RouteRef : MasterDataRef
    {
        public override MasterDataCollective MasterDataType
        {
            get { return MasterDataCollective.Route; }
        }

        public string Name { get; set; }


        /// <summary>
        /// Only the Id is checked, so an empty name still passes. A failure message ends with a
        /// trailing comma.
        /// </summary>
        public override Tuple<bool, string> IsValid()
        {
            var message = "";
            if (Id == Guid.Empty)
                message += "Invalid route ref id,";
            if (!String.IsNullOrWhiteSpace(message))
                return Tuple.Create(false, message);
            return Tuple.Create(true, "");
        }

        public static RouteRef CreateEmpty()
        {
            return CreateEmpty<RouteRef>();
        }

        protected override void CreatEmptyImpl()
        {
            Id = Guid.Empty;
            Name = "";
        }

        protected bool Equals(RouteRef other)
        {
            // The static string.Equals is ordinal and handles null, so a null name equals only
            // another null name, not "".
            return Id.Equals(other.Id) && string.Equals(Name, other.Name);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type check keeps subclass instances unequal.
            if (obj.GetType() != GetType()) return false;
            return Equals((RouteRef) obj);
        }

        public override int GetHashCode()
        {
            // Multiplies by 397 with wrap-around to mix Id and name; a null name counts as 0.
            unchecked
            {
                var hashCode = Id.GetHashCode();
                hashCode = (hashCode*397) ^ (Name != null ? Name.GetHashCode() : 0);
                return hashCode;
            }
        }

        /// <summary>
        /// object.Equals handles nulls before it calls the virtual Equals.
        /// </summary>
        public static bool operator ==(RouteRef left, RouteRef right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(RouteRef left, RouteRef right)
        {
            return !Equals(left, right);
        }
    }
}
