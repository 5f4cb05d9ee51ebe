/*
 * Batch kinds run from 1 to 5, and None is 0, the default, although it is listed last.
 */
namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches
{
    public enum CommodityBatchType
    {
        FieldAcquisition = 1,
        Container = 2,
        Owner = 3,
        Batched=4,
        Inventory=5,
        None = 0
    }
}
