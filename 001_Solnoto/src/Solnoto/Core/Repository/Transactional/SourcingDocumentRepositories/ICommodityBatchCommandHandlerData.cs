/*
 * Declares the write side for commodity batches, with one Save call.
 */
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;

namespace Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories
{
    public interface ICommodityBatchCommandHandlerData
    {
        void Save(CommodityBatch commodityBatch);
    }
}
