/*
 * Declares the read side for commodity release documents: lookup by id and all documents.
 */
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InventoryMovementDocuments;
using System;
using System.Collections.Generic;

namespace Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories
{
    public interface IReleaseDocumentRepository
    {
        CommodityReleaseDocument GetById(Guid id);

        List<CommodityReleaseDocument> GetAll();
    }
}
