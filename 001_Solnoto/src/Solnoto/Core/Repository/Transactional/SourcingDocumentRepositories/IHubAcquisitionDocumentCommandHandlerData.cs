/*
 * Declares the write side for hub acquisition documents, with one Save call.
 */
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.HubAcquisitionDocuments;

namespace Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories
{
    public interface IHubAcquisitionDocumentCommandHandlerData
    {
        void Save(HubAcquisitionDocument document);
    }
}
