/*
 * Bound to AddWeighbridgeInspectionWorkflowContainerInfoCommand, whose name lacks the Weighing
 * found in this interface's name; nothing is declared beyond ICommandHandler.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.InspectionWorkflowHandler
{
    public interface IAddWeighbridgeInspectionWeighingWorkflowContainerInfoCommandHandler : ICommandHandler<AddWeighbridgeInspectionWorkflowContainerInfoCommand>
    {
    }
}
