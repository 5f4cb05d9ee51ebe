/*
 * Declares the read side for reception grading documents: by id, all documents, an item count,
 * paged reads, and reads by parent document.
 */
using System;
using System.Collections.Generic;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.ReceptionGrading;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;

namespace Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories
{
    public interface IReceptionGradingDocumentRepository
    {
        ReceptionGradingDocument GetById(Guid id);

        List<ReceptionGradingDocument> GetAll();

        /// <summary>
        /// Gives the item count a caller can pair with the paged read to work out how many pages
        /// there are.
        /// </summary>
        int GetItemCount();

        /// <summary>
        /// take comes before skip here, the reverse of the vehicle manifest paged read, so
        /// arguments must follow this order.
        /// </summary>
        List<ReceptionGradingDocument> GetAllPaged(int take, int skip);

        List<ReceptionGradingDocument> GetAllForParentDocument(DocumentRef getDocumentRef);
    }
}
