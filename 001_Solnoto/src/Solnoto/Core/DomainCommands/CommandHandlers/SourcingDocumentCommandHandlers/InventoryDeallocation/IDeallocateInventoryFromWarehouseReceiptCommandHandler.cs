/*
 * Specialises ICommandHandler for DeallocateInventoryFromWarehouseReceiptCommand, also from the
 * WarehouseReceipt command namespace, adding no members.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.WarehouseReceipt;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.InventoryDeallocation
{
    public interface IDeallocateInventoryFromWarehouseReceiptCommandHandler : ICommandHandler<DeallocateInventoryFromWarehouseReceiptCommand>
    {
    }
}
