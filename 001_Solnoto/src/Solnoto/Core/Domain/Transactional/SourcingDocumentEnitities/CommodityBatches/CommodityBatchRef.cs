/*
 * Holds a commodity batch reference as an id, a reference string and a batch type, compared by
 * value. EmptyRef builds a placeholder with none set, IsValid gathers every failed check into one
 * message, and Equals and GetHashCode use the same three fields so equal refs hash alike.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches
{
    [ComplexType]
    public class CommodityBatchRef
    {
        public CommodityBatchRef() { }

        public CommodityBatchRef(Guid id, string batchReference, CommodityBatchType commodityBatchType)
        {
            Id = id;
            BatchReference = batchReference;
            CommodityBatchType = commodityBatchType;
        }

        public Guid Id { get; set; }
        public string BatchReference { get; set; }
        public CommodityBatchType CommodityBatchType { get; set; }

        public static CommodityBatchRef EmptyRef()
        {
            return new CommodityBatchRef(Guid.Empty, "", CommodityBatchType.None);
        }   

        public Tuple<bool, string> IsValid()
        {
            var error = "";
            // The id check is skipped only when the runtime type is exactly BatchedBatch; an
            // EmptyRef fails all three checks and gets all three messages, each ending in a comma.
            if (Id == Guid.Empty && this.GetType() != typeof(Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches.BatchedBatch))
                error += "Invalid commodity batch id,";
            if (string.IsNullOrEmpty(BatchReference))
                error += "Invalid commodity reference,";
            if (CommodityBatchType == CommodityBatchType.None)
                error += "invalid commodity batch type,";


            // Success gives true with an empty string; any failure gives false with the joined
            // text.
            return string.IsNullOrWhiteSpace(error) ? new Tuple<bool, string>(true, "") : new Tuple<bool, string>(false, error);
        }

        protected bool Equals(CommodityBatchRef other)
        {
            return Id.Equals(other.Id) && string.Equals(BatchReference, other.BatchReference) && CommodityBatchType == other.CommodityBatchType;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
	        if (ReferenceEquals(this, obj)) return true;
            // Runtime types must match exactly, so a subclass instance never equals a base
            // instance with the same fields.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((CommodityBatchRef)obj);
        }

        public override int GetHashCode()
        {
            // Unchecked lets the multiply by 397 wrap on overflow instead of throwing; a null
            // reference adds 0.
            unchecked
            {
                var hashCode = Id.GetHashCode();
                hashCode = (hashCode*397) ^ (BatchReference != null ? BatchReference.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (int) CommodityBatchType;
                return hashCode;
            }
        }
    }
}
