/*
 * Requests creation of a vehicle loading document. It names the route, the centre, the transporter
 * and the cost centre that supplies the commodity.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.Domain.Master.CostCentreEntities;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleLoadingCommands
{
    public class CreateVehicleLoadingDocumentCommand : CreateCommand
    {
        public RouteRef Route { get; set; }
        public CentreRef Centre { get; set; }
        public TransporterRef Transporter { get; set; }
        /// <summary>
        /// This is the cost centre the loaded commodity comes from, as opposed to the Centre
        /// reference above.
        /// </summary>
        public CostCentreRef CommoditySourceCostCentre { get; set; }

        public override CommandType CommandType
        {
            get { return CommandType.CreateVehicleLoadingDocument; }
        }
    }
}
