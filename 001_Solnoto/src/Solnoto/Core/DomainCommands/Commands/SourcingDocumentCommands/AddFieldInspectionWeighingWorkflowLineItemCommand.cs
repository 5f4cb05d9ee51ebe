/*
 * Carries one field inspection weighing line item: gross weight, grade, acquisition and container
 * details, and harvest date. Its fixed CommandType value is what JsonCommandConverter reads to
 * rebuild the JSON as this class.
 */
using System;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Utility;
using Newtonsoft.Json;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands
{
    public class AddFieldInspectionWeighingWorkflowLineItemCommand : Command
    {
        public override Solnoto.Core.Commands.CommandType CommandType
        {
            get
            {
                return Solnoto.Core.Commands.CommandType.FINSP_AddCommodityFieldInspectionWeighingLineItem;
            }
        }
        public CommodityUnitOfMeasure WeighingGrossValue { get; set; }
        public CommodityGradeRef Grade { get; set; }
        public AcquisitionDetails AcquisitionDetails { get; set; }
        public ContainerInfo ShippingContainerInfo { get; set; }
        /// <summary>
        /// A non-nullable DateTime, so a payload without this property leaves it at
        /// DateTime.MinValue after deserialization.
        /// </summary>
        public DateTime HarvestDate { get; set; }
    }
}
