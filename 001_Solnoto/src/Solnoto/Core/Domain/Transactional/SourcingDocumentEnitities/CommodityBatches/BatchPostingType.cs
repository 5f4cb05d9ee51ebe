/*
 * A batch posting comes either from a source document (1) or from an adjustment (2).
 */
namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches
{
    public enum BatchPostingType
    {
        SourceDocument = 1,
        AdjustmentDocument = 2
    }
}
