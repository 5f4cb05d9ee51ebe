/*
 * Holds who supplied an acquisition and how: the supplier's name, id and type, the acquisition and
 * purchase kinds, and who delivered it. [ComplexType] stores these as columns of the entity that
 * owns it. IsValid checks the supplier id, the deliverer and the purchase kind in that order.
 * Equals and GetHashCode use only the acquisition type, supplier type and supplier id. IsEmpty
 * relies on that narrower equality by comparing against the all-None, Guid.Empty instance built by
 * EmptyAcquisitionDetails.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities
{
    [ComplexType]
    public class AcquisitionDetails
    {
        public AcquisitionDetails()
        {

        }

        public AcquisitionDetails(string supplierName,
            AcquisitionType acquisitionType,
            Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments.AcquisitionPurchaseType purchaseType,
            SupplierType supplierType,
            Guid supplierId,
            string deliveredBy)
        {
            AcquisitionType = acquisitionType;
            SupplierType = supplierType;
            SupplierId = supplierId;
            DeliveredBy = deliveredBy;
            Name = supplierName;
            AcquisitionPurchaseType = purchaseType;
        }
		
        public String Name { get; set; }
        public Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments.AcquisitionPurchaseType AcquisitionPurchaseType { get; set; }

        public AcquisitionType AcquisitionType { get; set; }
        public SupplierType SupplierType { get; set; }
        public Guid SupplierId { get; set; }
        public string DeliveredBy { get; set; }
        /// <summary>
        /// Returns at the first failed check, so a caller sees one message at a time, each followed
        /// by the ToString summary. A Purchase whose AcquisitionPurchaseType is None is reported
        /// only after the supplier id and deliverer have passed.
        /// </summary>
        public Tuple<bool, string> IsValid()
        {
            if (SupplierId == Guid.Empty)
            {
                return Tuple.Create(false, "Supplier id is invalid " + ToString());
            }
            if (string.IsNullOrWhiteSpace(DeliveredBy))
            {
                return Tuple.Create(false, "Must provide delivered by " + ToString());
            }
            if (AcquisitionType == AcquisitionType.Purchase && AcquisitionPurchaseType == Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments.AcquisitionPurchaseType.None)
            {
                return Tuple.Create(false, "Must provide AcquisitionPurchaseType for  Acquisitions of AcquisitionType Purchase" + ToString());
            }

            return Tuple.Create(true, "");
        }

        public override string ToString()
        {
            // Name and AcquisitionPurchaseType are left out of this summary, so validation
            // messages don't show them.
            return string.Format("AcquisitionType: {0}, SupplierType: {1}, SupplierId: {2}, DeliveredBy: {3}", AcquisitionType, SupplierType, SupplierId, DeliveredBy);
        }

        /// <summary>
        /// Equals ignores Name, DeliveredBy and AcquisitionPurchaseType. An instance with None
        /// types and a Guid.Empty supplier therefore counts as empty even when those fields hold
        /// values, for example DeliveredBy "x".
        /// </summary>
        public bool IsEmpty()
        {
            return Equals(AcquisitionDetails.EmptyAcquisitionDetails());
        }

        public static AcquisitionDetails EmptyAcquisitionDetails()
        {
            return new AcquisitionDetails(
                "",
                AcquisitionType.None,
                Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments.AcquisitionPurchaseType.None,
                SupplierType.None,
                Guid.Empty,
                "");
        }

        protected bool Equals(AcquisitionDetails other)
        {
            // Name, DeliveredBy and AcquisitionPurchaseType are not compared. GetHashCode hashes
            // these same three fields, so equal instances share a hash.
            return AcquisitionType == other.AcquisitionType && SupplierType == other.SupplierType && SupplierId.Equals(other.SupplierId);
        }

        /// <summary>
        /// No == operator is declared, so == on two AcquisitionDetails still compares references,
        /// and value comparison needs Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((AcquisitionDetails) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = (int) AcquisitionType;
                hashCode = (hashCode*397) ^ (int) SupplierType;
                hashCode = (hashCode*397) ^ SupplierId.GetHashCode();
                return hashCode;
            }
        }
    }
}
