/*
 * Signals confirmation of a vehicle unloading document. It has no fields and reports
 * CommandType.ConfirmVehicleUnloading.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleUnloadingCommands
{
    public class ConfirmVehicleUnloadingDocumentCommand  : Command
    {
        

        public override CommandType CommandType
        {
            get { return CommandType.ConfirmVehicleUnloading; }
        }
    }
}
