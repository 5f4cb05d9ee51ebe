/*
 * Holds a reference to a commodity grade together with its parent commodity, so both ids and
 * display names travel as one value that Entity Framework stores inline through [ComplexType].
 * Callers build it with the four-argument constructor or with CreateEmpty, check it with IsValid,
 * and compare instances by value over the four grade and commodity fields.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Solnoto.Core.Domain.InventoryEntities;

namespace Solnoto.Core.Domain.Master.CommodityEntities
{
    [ComplexType]
    public class CommodityGradeRef : MasterDataRef
    {
        /// <summary>
        /// The ids start empty but both names stay null, so a default instance fails all four
        /// IsValid checks. It also does not equal an instance reset by CreatEmptyImpl, whose names
        /// are empty strings.
        /// </summary>
        public CommodityGradeRef()
        {
            CommodityGradeId = Guid.Empty;
            CommodityId = Guid.Empty;
        }

        public CommodityGradeRef(Guid commodityGradeId, string commodityGradeName, Guid commodityId, string commodityName)
        {
            CommodityGradeId = commodityGradeId;
            CommodityGradeName = commodityGradeName;
            CommodityId = commodityId;
            CommodityName = commodityName;
            // Id mirrors the grade id so that base-class code reading Id sees the grade. Equals
            // and GetHashCode ignore Id.
            Id = commodityGradeId;
        }

        
        public Guid CommodityGradeId { get; set; }

        public string CommodityGradeName { get; set; }

        public Guid CommodityId { get; set; }

        public string CommodityName { get; set; }

        public override MasterDataCollective MasterDataType
        {
            get { return MasterDataCollective.CommodityGrade; }
        }

        /// <summary>
        /// Appends one message for each failed check and reports success only when none fired. For
        /// example, an empty CommodityId alone yields (false, "Invalid Commodity Id,").
        /// </summary>
        public override Tuple<bool, string> IsValid()
        {
            var message = "";
            if (CommodityGradeId == Guid.Empty)
                message += "Invalid Commodity GradeId,";
            if (CommodityId == Guid.Empty)
                message += "Invalid Commodity Id,";
            if (String.IsNullOrWhiteSpace(CommodityGradeName))
                message += "invalid commodity grade name";
            if (String.IsNullOrWhiteSpace(CommodityName))
                message += "invalid commodity name";
            if (String.IsNullOrWhiteSpace(message))
                return Tuple.Create(true, "");
            else
                return Tuple.Create(false, message);
        }

        public static CommodityGradeRef CreateEmpty()
        {
            return CreateEmpty<CommodityGradeRef>();
        }

        /// <summary>
        /// Resets Id as well as both ids and names, setting the names to empty strings rather than
        /// null.
        /// </summary>
        protected override void CreatEmptyImpl()
        {
            Id = Guid.Empty;
            CommodityId = Guid.Empty;
            CommodityName = "";
            CommodityGradeId = Guid.Empty;
            CommodityGradeName = "";
        }

        protected bool Equals(CommodityGradeRef other)
        {
            // Expects a non-null other, which the object overload guarantees. Names compare
            // ordinally and case-sensitively, and two null names match.
            return CommodityGradeId.Equals(other.CommodityGradeId) && string.Equals(CommodityGradeName, other.CommodityGradeName) && CommodityId.Equals(other.CommodityId) && string.Equals(CommodityName, other.CommodityName);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact runtime type, so a subclass instance never equals a
            // CommodityGradeRef.
            if (obj.GetType() != GetType()) return false;
            return Equals((CommodityGradeRef) obj);
        }

        public override int GetHashCode()
        {
            // Combines the same four fields that Equals uses, multiplying by 397 before each XOR.
            // Unchecked lets the product wrap on overflow instead of throwing.
            unchecked
            {
                var hashCode = CommodityGradeId.GetHashCode();
                hashCode = (hashCode*397) ^ (CommodityGradeName != null ? CommodityGradeName.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ CommodityId.GetHashCode();
                hashCode = (hashCode*397) ^ (CommodityName != null ? CommodityName.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
