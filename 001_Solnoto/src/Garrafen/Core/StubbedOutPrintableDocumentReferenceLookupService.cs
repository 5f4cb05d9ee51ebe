using System;
using Solnoto.Core.Domain.Transactional;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.Services.PrintableDocuments;

namespace Garrafen.Core
{
    /// <summary>
    /// Printable-document references are the server's to hand out; the handheld prints none.
    /// </summary>
    public class StubbedOutPrintableDocumentReferenceLookupService : IPrintableDocumentReferenceLookupService
    {
        public string GetNextReference(DocumentRef originatingDocument, PrintableDocumentType printableDocumentType)
        {
            throw new NotImplementedException();
        }
    }
}
