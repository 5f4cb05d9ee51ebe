/*
 * Empty specialisation of ICommandHandler for ConfirmBatchInspectionWeighingWorkflowCommand,
 * giving its handler a distinct interface type.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.BatchInspectionWeighingWorkflowCommandHandler
{
    public interface IConfirmBatchInspectionWeighingWorkflowCommandHandler : ICommandHandler<ConfirmBatchInspectionWeighingWorkflowCommand>
    {
    }
}
