/*
 * One weighing result of a batch inspection: the net weight measured for the containers in
 * ShippingContainerInfo, under its own Id.
 */
using System;
using Solnoto.Core.Domain.InventoryEntities;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments
{
    public class BatchInspectionWeighingWorkflowLineItem
    {
        public Guid Id { get; set; }
        public ContainerInfo ShippingContainerInfo { get; set; }
        public CommodityUnitOfMeasure NetWeight { get; set; }
    }
}
