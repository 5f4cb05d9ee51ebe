/*
 * Read-only view of a batch's overall net and gross weights, plus net weight split by container
 * and by supplier. Each split is a list of tuples that pairs its key with a weight.
 */
using System;
using System.Collections.Generic;
using Solnoto.Core.Domain.InventoryEntities;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches
{
    public interface IAcquisitionBatch
    {
        CommodityUnitOfMeasure OverallNetWeight { get; }
        CommodityUnitOfMeasure OverallGrossWeight { get; }
        List<Tuple<ContainerInfo, CommodityUnitOfMeasure>> NetWeightByContainer { get; }
        List<Tuple<AcquisitionDetails, CommodityUnitOfMeasure>> NetWeighBySupplier { get; }
    }
}
