/*
 * Carries the details to add to a commodity transfer document. These are source and destination
 * cost centres, the commodity grade, the transferred weight, the transporter, container
 * information and inventory ownership. CommandType is fixed to AddCommodityTransferDetails.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.CommodityMovementCommands
{
    public class AddCommodityTransferDocumentDetails : Command
    {
        public CostCentreRef SourceCostCentre { get; set; }
        /// <summary>
        /// This field is the only one that AddCommodityReleaseDocumentDetails lacks; every other
        /// field matches that command in name and type.
        /// </summary>
        public CostCentreRef DestinationCostCentre { get; set; }
        public CommodityGradeRef CommodityGrade { get; set; }
        public CommodityUnitOfMeasure TransferWeight { get; set; }
        public TransporterRef Transporter { get; set; }
        public ContainerInfo Container { get; set; }
        public CommodityInventoryOwnership CommodityOwner { get; set; }

        public override CommandType CommandType
        {
            get { return  CommandType.AddCommodityTransferDetails; }
        }
    }
}
