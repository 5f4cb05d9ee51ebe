/*
 * Records one flatbed weighing: gross weight, grade, harvest date and container info, from which
 * tare and net weight are recomputed on every read.
 */
using System;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;


namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments
{
    public class FlatbedInspectionWeighingWorkflowLineItem
    {
        public Guid Id { get; set; }

        /// <summary>
        /// The container info previously submitted by a container passed event, omit for bulk
        /// </summary>
        public ContainerInfo WeighingContainerInfo { get; set; }

        public CommodityGradeRef Grade { get; set; }

        public DateTime HarvestDate { get; set; }
        public CommodityUnitOfMeasure GrossWeight { get; set; }
        
        public decimal TareWeight
        {
            // Tare is the container count times the per-container tare in kilos; e.g. 4 containers
            // at 1.5 give 6.
            get { return WeighingContainerInfo.NoContainers*WeighingContainerInfo.ContainerTareValueKilos; }
        }

        public decimal NetWeight
        {
            // Net is the gross value minus the tare, so a gross of 100 with that tare gives 94.
            get { return GrossWeight.Value - TareWeight; }
        }
    }
}
