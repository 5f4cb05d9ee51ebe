/*
 * Carries one flatbed weighing line item. This is a gross weight as a CommodityUnitOfMeasure, plus
 * a commodity grade, container information and a harvest date, reported as
 * CommandType.FBINSP_AddFlatbedInspectionWeighingWorkflowLineItem.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.InspectionDocumentWorkflowCommands
{
    public class AddFlatbedInspectionWeighingWorkflowLineItemCommand : Command
    {
        public CommodityUnitOfMeasure WeighingGrossValue { get; set; }
        public CommodityGradeRef Grade { get; set; }
        public ContainerInfo WeighingContainerInfo { get; set; }
        /// <summary>
        /// DateTime is a value type, so if the sender never sets this it holds DateTime.MinValue
        /// rather than null.
        /// </summary>
        public DateTime HarvestDate { get; set; }
        public override CommandType CommandType
        {
            get {
                return CommandType.FBINSP_AddFlatbedInspectionWeighingWorkflowLineItem;
            }
        }
    }
}
