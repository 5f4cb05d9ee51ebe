/*
 * Binds ICommandHandler to ReceptionGrading_BatchInspectionWeighing_Confirm_Command, leaving the
 * interface body empty.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.ReceptionGrading;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.ReceptionGradingDocumentCommandHandler
{
    public interface IReceptionGradingBatchInspectionWeighingConfirmCommandHandler : ICommandHandler<ReceptionGrading_BatchInspectionWeighing_Confirm_Command>
    {
    }
}
