/*
 * Declares the write side for documents that allocate inventory to a warehouse receipt, with one
 * Save call.
 */
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.WarehouseReceiptDocuments;

namespace Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories
{
    public interface IAllocateInventoryToWarehouseReceiptCommandHandlerData
    {
        void Save(AllocateInventoryToWarehouseReceiptDocument document);
    }
}
