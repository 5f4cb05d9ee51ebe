/*
 * Cost centre reference that a document keeps: Id, name and cost-centre type, plus a master-data
 * kind that defaults to Hub. Two refs are equal when Id, name and type match, and the stored kind
 * is not compared. CreateEmpty builds the empty ref through the base CreateEmpty, and IsValid
 * refuses it.
 */
using System;

namespace Solnoto.Core.Domain.Master.CostCentreEntities
{
    /// <summary>
    /// Reference to a cost centre kept by documents, compared by value.
    /// </summary>
    public class CostCentreRef : MasterDataRef
    {
        /// <summary>
        /// Only the four-argument constructor changes this. Refs made by the parameterless
        /// constructor or by CreateEmpty therefore report Hub.
        /// </summary>
        private MasterDataCollective _masterDataType = MasterDataCollective.Hub;

        public CostCentreRef()
        {
        }

        public CostCentreRef(Guid id, string name, CostCentreType type, MasterDataCollective mdType)
        {
            Id = id;
            CostCentreName = name;
            CostCentreType = type;
            _masterDataType = mdType;
        }

        public override MasterDataCollective MasterDataType
        {
            get { return _masterDataType; }
        }

        public string CostCentreName { get; set; }

        public CostCentreType CostCentreType { get; set; }


        /// <summary>
        /// Checks only the Id, so a blank name or a default type still passes. A failure message
        /// ends with a comma; on success the message is "".
        /// </summary>
        public override Tuple<bool, string> IsValid()
        {
            var message = "";
            if (Id == Guid.Empty)
                message += "Invalid cost centre ref id,";
            if (!String.IsNullOrWhiteSpace(message))
                return Tuple.Create(false, message);
            return Tuple.Create(true, "");
        }

        public static CostCentreRef CreateEmpty()
        {
            return CreateEmpty<CostCentreRef>();
        }

        protected override void CreatEmptyImpl()
        {
            Id = Guid.Empty;
            CostCentreName = "";
            CostCentreType = default(CostCentreType);
        }

        protected bool Equals(CostCentreRef other)
        {
            return Id.Equals(other.Id) && string.Equals(CostCentreName, other.CostCentreName) && CostCentreType == other.CostCentreType;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Needs an exact runtime type match, so a subclass instance never equals a plain
            // CostCentreRef, even with the same fields.
            if (obj.GetType() != GetType()) return false;
            return Equals((CostCentreRef) obj);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiply by 397 wrap on overflow instead of throwing; a null name
            // adds 0.
            unchecked
            {
                var hashCode = Id.GetHashCode();
                hashCode = (hashCode*397) ^ (CostCentreName != null ? CostCentreName.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ CostCentreType.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// The static object.Equals is true for two nulls, false when only one is null, and
        /// otherwise calls the virtual Equals above.
        /// </summary>
        public static bool operator ==(CostCentreRef left, CostCentreRef right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(CostCentreRef left, CostCentreRef right)
        {
            return !Equals(left, right);
        }
    }
}
