/*
 * Declares the write side for commodity release documents, with one Save call.
 */
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InventoryMovementDocuments;

namespace Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories
{
    public interface IReleaseDocumentCommandHandlerData
    {
        void Save(CommodityReleaseDocument document);
    }
}
