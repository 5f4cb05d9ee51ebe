/*
 * Declares the read side for documents that allocate inventory to a warehouse receipt: lookup by
 * id, by receipt id, and all documents.
 */
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.WarehouseReceiptDocuments;
using System;
using System.Collections.Generic;

namespace Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories
{
    public interface IAllocateInventoryToWarehouseReceiptRepository
    {
        AllocateInventoryToWarehouseReceiptDocument GetById(Guid id);

        /// <summary>
        /// Returns one document for a warehouse receipt id, not a list.
        /// </summary>
        AllocateInventoryToWarehouseReceiptDocument GetByWarehouseReceiptId(Guid warehouseReceiptId);

        List<AllocateInventoryToWarehouseReceiptDocument> GetAll();
    }
}
