/*
 * Declares the write side for field acquisition documents, with separate Save and SaveOnce calls
 * for one document.
 */
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments;

namespace Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories
{
    public interface IFieldAcquisitionDocumentCommandHandlerData
    {
        void Save(FieldAcquisitionDocument document);

        void SaveOnce(FieldAcquisitionDocument document);
    }
}
