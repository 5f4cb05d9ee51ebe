/*
 * Declares the write side for documents that deallocate inventory from a warehouse receipt, with
 * one Save call.
 */
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.WarehouseReceiptDocuments;

namespace Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories
{
    public interface IDeallocateInventoryFromWarehouseReceiptCommandHandlerData
    {
        void Save(DeallocateInventoryFromWareHouseReceiptDocument document);
    }
}
