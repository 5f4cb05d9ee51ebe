/*
 * Declares read access to field acquisition documents.
 */
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories
{
    public interface IFieldAcquisitionDocumentRepository
    {
        FieldAcquisitionDocument GetById(Guid id);

        /// <summary>
        /// Asynchronously returns a Guid-to-decimal dictionary for one clerk id, not the documents
        /// themselves.
        /// </summary>
        Task<Dictionary<Guid, decimal>> GetAll(Guid clerkId);
    }
}
