/*
 * Declares the read side for documents that deallocate inventory from a warehouse receipt: lookup
 * by id, by receipt id, and all documents.
 */
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.WarehouseReceiptDocuments;
using System;
using System.Collections.Generic;

namespace Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories
{
    public interface IDeallocateInventoryFromWarehouseReceiptRepository
    {
        DeallocateInventoryFromWareHouseReceiptDocument GetById(Guid id);

        /// <summary>
        /// Returns one document for a warehouse receipt id, not a list.
        /// </summary>
        DeallocateInventoryFromWareHouseReceiptDocument GetByWarehouseReceiptId(Guid warehouseReceiptId);

        List<DeallocateInventoryFromWareHouseReceiptDocument> GetAll();
    }
}
