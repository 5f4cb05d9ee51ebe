/*
 * Specialises ICommandHandler for ReceptionGrading_Create_Command, declaring no members of its
 * own.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.ReceptionGrading;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.ReceptionGradingDocumentCommandHandler
{
    public interface IReceptionGradingCreateCommandHandler : ICommandHandler<ReceptionGrading_Create_Command>
    {
    }
}
