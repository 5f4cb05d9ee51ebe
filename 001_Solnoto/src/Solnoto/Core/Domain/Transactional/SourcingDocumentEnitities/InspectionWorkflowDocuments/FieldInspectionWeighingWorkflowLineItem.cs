/*
 * Holds one weighing reading of a field inspection weighing document; its net weight is worked out
 * on each read, not stored.
 */
using System;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments
{
    public class FieldInspectionWeighingWorkflowLineItem
    {
        public Guid Id { get; set; }
        public CommodityUnitOfMeasure WeighingGrossValue { get; set; }
        public CommodityUnitOfMeasure WeighingContainerTareWeight { get; set; }
        public CommodityGradeRef Grade { get; set; }

        public AcquisitionDetails AcquisitionDetails { get; set; }
        public ContainerInfo ShippingContainerInfo { get; set; }

        public CommodityUnitOfMeasure NetWeight
        {
            get { return CalculateNetWeight(); }
        }
        

        /// <summary>
        /// Net is gross minus tare by value and keeps the gross unit. For example, a gross of 52.5
        /// with a tare of 2.5 gives 50.
        /// </summary>
        private CommodityUnitOfMeasure CalculateNetWeight()
        {
            return new CommodityUnitOfMeasure(WeighingGrossValue.UnitOfMeasure, WeighingGrossValue.Value - WeighingContainerTareWeight.Value);
        }

        public DateTime HarvestDate { get; set; }
    }
}
