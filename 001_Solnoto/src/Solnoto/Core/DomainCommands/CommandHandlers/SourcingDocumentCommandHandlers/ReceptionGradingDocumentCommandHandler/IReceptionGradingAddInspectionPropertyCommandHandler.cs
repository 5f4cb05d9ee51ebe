/*
 * Binds ICommandHandler to ReceptionGrading_Add_InspectionProperty_Command under a conventionally
 * named interface, adding no members.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.ReceptionGrading;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.ReceptionGradingDocumentCommandHandler
{
    public interface IReceptionGradingAddInspectionPropertyCommandHandler : ICommandHandler<ReceptionGrading_Add_InspectionProperty_Command>
    {
    }
}
