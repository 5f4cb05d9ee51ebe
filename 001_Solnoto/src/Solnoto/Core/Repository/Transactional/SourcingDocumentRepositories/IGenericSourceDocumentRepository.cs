/*
 * Declares two id-based lookups that each return a GenericSourcingDocument.
 */
using System;

namespace Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories
{
    public interface IGenericSourceDocumentRepository
    {
        GenericSourcingDocument GetById(Guid id);
        GenericSourcingDocument GetActivityById(Guid id);
    }
}
