/*
 * Declares reads of inspection workflow documents by id and by parent document reference.
 */
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using System;
using System.Collections.Generic;

namespace Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories
{
    public interface IInspectionWeighingWorkflowDocumentRepository
    {
        /// <summary>
        /// Returns the base InspectionWorkflowDocument type, so callers cast to reach members of a
        /// specific kind.
        /// </summary>
        InspectionWorkflowDocument GetById(Guid id);

        List<InspectionWorkflowDocument> GetByParentId(DocumentRef documentRef);
    }
}
