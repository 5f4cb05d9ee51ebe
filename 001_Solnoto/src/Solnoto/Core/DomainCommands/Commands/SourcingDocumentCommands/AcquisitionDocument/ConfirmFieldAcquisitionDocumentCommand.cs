/*
 * Declares a payload-free command whose only member reports the fixed value
 * CommandType.ConfirmFieldAcquisitionDocument.
 */
using Solnoto.Core.Commands;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.AcquisitionDocument
{
    public class ConfirmFieldAcquisitionDocumentCommand : Command
    {
        public override CommandType CommandType
        {
            get { return CommandType.ConfirmFieldAcquisitionDocument; }
        }
    }
}
