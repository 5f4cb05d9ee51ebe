/*
 * Declares the read side for hub acquisition documents: lookup by id, a count, and all documents.
 */
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.HubAcquisitionDocuments;
using System;
using System.Collections.Generic;

namespace Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories
{
    public interface IHubAcquisitionDocumentRepository
    {
        HubAcquisitionDocument GetById(Guid id);

        int GetCount();

        List<HubAcquisitionDocument> GetAll();
    }
}
