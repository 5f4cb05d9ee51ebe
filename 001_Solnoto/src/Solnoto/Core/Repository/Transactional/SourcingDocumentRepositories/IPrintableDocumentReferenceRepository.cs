/*
 * Declares how printable reference strings are issued and read back for a document and a printable
 * document type.
 */
using Solnoto.Core.Domain.Transactional;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;

namespace Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories
{
    public interface IPrintableDocumentReferenceRepository
    {
        /// <summary>
        /// Takes the same pair of arguments as the current-reference call below, one call issuing
        /// the next string and the other reading the current one.
        /// </summary>
        string GetNextPrintableDocumentReference(DocumentRef documentRef, PrintableDocumentType printableDocumentType);

        string GetCurrentPrintableDocumentReference(DocumentRef documentRef, PrintableDocumentType printableDocumentType);
    }
}
