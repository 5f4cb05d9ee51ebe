/*
 * Forwards each request for a printable document's next reference to the repository given at
 * construction. It passes the originating document and the document type unchanged and returns the
 * repository's string as is.
 */
using Solnoto.Core.Domain.Transactional;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;

namespace Solnoto.Core.Services.PrintableDocuments
{
    /// <summary>
    /// Hands out the next reference of a printable document from the reference repository.
    /// </summary>
    public class PrintableDocumentReferenceLookupService : IPrintableDocumentReferenceLookupService
    {
        private readonly IPrintableDocumentReferenceRepository _printableDocumentReferenceRepository;

        public PrintableDocumentReferenceLookupService(IPrintableDocumentReferenceRepository printableDocumentReferenceRepository)
        {
            _printableDocumentReferenceRepository = printableDocumentReferenceRepository;
        }

        /// <summary>
        /// Nothing is checked or cached here, so what repeated calls return is decided by the
        /// repository alone.
        /// </summary>
        public string GetNextReference(DocumentRef originatingDocument, PrintableDocumentType printableDocumentType)
        {
            return _printableDocumentReferenceRepository.GetNextPrintableDocumentReference(originatingDocument, printableDocumentType);
        }
    }
}
