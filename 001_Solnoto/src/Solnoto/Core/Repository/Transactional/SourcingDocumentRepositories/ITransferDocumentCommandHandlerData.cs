/*
 * Declares the write side for commodity transfer documents, with one Save call.
 */
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InventoryMovementDocuments;

namespace Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories
{
    public interface ITransferDocumentCommandHandlerData
    {
        void Save(CommodityTransferDocument doc);
    }
}
