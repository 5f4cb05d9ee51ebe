/*
 * Declares a lookup that produces the next reference string for a printable document of a given
 * PrintableDocumentType, based on the document it originates from.
 */
using Solnoto.Core.Domain.Transactional;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;

namespace Solnoto.Core.Services.PrintableDocuments
{
    public interface IPrintableDocumentReferenceLookupService
    {
        string GetNextReference(DocumentRef originatingDocument, PrintableDocumentType printableDocumentType);
    }
}
