/*
 * Declares the read side for commodity transfer documents: lookup by id and all documents.
 */
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InventoryMovementDocuments;
using System;
using System.Collections.Generic;

namespace Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories
{
    public interface ITransferDocumentRepository
    {
        CommodityTransferDocument GetById(Guid id);

        List<CommodityTransferDocument> GetAll();
    }
}
