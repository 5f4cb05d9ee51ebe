/*
 * Declares read access to commodity batches: by id, by parent document reference, and by sets of
 * ids.
 */
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories
{
    public interface IBatchRepository
    {
        CommodityBatch GetById(Guid id);

        List<CommodityBatch> GetByParentId(DocumentRef parentDocument);

        /// <summary>
        /// The array overload returns synchronously, while the List overload returns a Task, so the
        /// argument's static type picks the call.
        /// </summary>
        List<CommodityBatch> GetByIds(Guid[] ids);

        Task<List<CommodityBatch>> GetByIds(List<Guid> ids);
    }
}
