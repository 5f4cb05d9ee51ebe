/*
 * Requests creation of a vehicle manifest. It names the transporter and the hub, as a cost centre,
 * at which the vehicle is received.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleManifest
{
    public class CreateVehicleManifestIICommand : CreateCommand
    {
        public TransporterRef Transporter { get; set; }
        public CostCentreRef HubReceivedAt { get; set; }

        public override CommandType CommandType
        {
            get { return CommandType.CreateVehicleManifestII; }
        }
    }
}
