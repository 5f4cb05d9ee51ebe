/*
 * Binds ICommandHandler to ReceptionGrading_BatchInspectionWeighing_Create_Command; every member
 * comes from the generic base.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.ReceptionGrading;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.ReceptionGradingDocumentCommandHandler
{
    public interface IReceptionGradingBatchInspectionWeighingCreateCommandHandler : ICommandHandler<ReceptionGrading_BatchInspectionWeighing_Create_Command>
    {
    }
}
