/*
 * Identifies a document by its Guid and document type, stored as a complex type inside the owning
 * entity. IsValid reports every unset part, CreateEmpty builds the unset value, and equality and
 * hashing both use the same two fields.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value
{
    [ComplexType]
    public class DocumentRef
    {
        public DocumentRef()
        {
            Id = Guid.Empty;
        }

        public DocumentRef(Guid id, DocumentType documentType)
        {
            Id = id;
            DocumentType = documentType;
        }

        public Guid Id { get; set; }
        public DocumentType DocumentType { get; set; }

        /// <summary>
        /// Appends one message per failed check, so an empty id with type None yields (false,
        /// "Invalid document ref id,Invalid document type").
        /// </summary>
        public Tuple<bool, string> IsValid()
        {
            string reason = "";

            if (Id == Guid.Empty)
                reason += "Invalid document ref id,";
            if (DocumentType == Domain.Transactional.DocumentType.None)
                reason += "Invalid document type";

            if (string.IsNullOrWhiteSpace(reason))
                return Tuple.Create(true, "");
            return Tuple.Create(false, reason);
        }

        public static DocumentRef CreateEmpty()
        {
            return new DocumentRef(Guid.Empty, Domain.Transactional.DocumentType.None);
        }

        protected bool Equals(DocumentRef other)
        {
            return Id.Equals(other.Id) && DocumentType == other.DocumentType;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact type match means a derived instance never equals a plain DocumentRef, even
            // with identical fields.
            if (obj.GetType() != GetType()) return false;
            return Equals((DocumentRef) obj);
        }

        public override int GetHashCode()
        {
            // Multiplying by 397 can overflow, so unchecked makes it wrap instead of throwing.
            unchecked
            {
                return (Id.GetHashCode()*397) ^ (int) DocumentType;
            }
        }
    }
}
