/*
 * Signals confirmation of a vehicle manifest. It has no fields and reports
 * CommandType.ConfirmVehicleManifestII.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleManifest
{
    public class ConfirmVehicleManifestCommand : Command
    {
        public override CommandType CommandType
        {
            get { return CommandType.ConfirmVehicleManifestII; }
        }
    }
}
