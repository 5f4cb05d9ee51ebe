/*
 * Plain data holder tying a printable document's entry number, reference text and printable type
 * to the document it came from.
 */
using System;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;

namespace Solnoto.Core.Domain.Transactional
{
    public class PrintableDocumentReference
    {
        public Guid Id { get; set; }
        public int EntryNumber { get; set; }
        public DocumentRef OriginatingDocument { get; set; }
        public string Reference { get; set; }
        public PrintableDocumentType PrintableDocumentType { get; set; }
    }
}
