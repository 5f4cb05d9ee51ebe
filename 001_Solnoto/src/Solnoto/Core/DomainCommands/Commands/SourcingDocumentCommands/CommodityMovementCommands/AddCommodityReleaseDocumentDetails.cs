/*
 * Carries the details to add to a commodity release document. These are the source cost centre,
 * the commodity grade, the released weight as a CommodityUnitOfMeasure, the transporter, container
 * information and the inventory ownership. No destination cost centre is named. CommandType is
 * fixed to AddCommodityReleaseDetails.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.CommodityMovementCommands
{
    public class AddCommodityReleaseDocumentDetails : Command
    {
        public CostCentreRef SourceCostCentre { get; set; }
        public CommodityGradeRef CommodityGrade { get; set; }
        public CommodityUnitOfMeasure ReleaseWeight { get; set; } 
        public TransporterRef Transporter { get; set; }
        public ContainerInfo Container { get; set; }
        public CommodityInventoryOwnership CommodityOwner { get; set; }

        public override CommandType CommandType
        {
            get { return  CommandType.AddCommodityReleaseDetails; }
        }
    }
}
