/*
 * Contract for undoing an allocation. It takes the earlier allocation document and, unlike most
 * follow-up commands here, CommonCommandCreationInfo rather than CommonCommandInfo.
 */
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.WarehouseReceiptDocuments;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory.PurchaseNoteDCF;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.WarehouseReceipt;

namespace Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory
{
    public interface IDeallocateInventoryFromWarehouseReceiptCommandFactory
    {
        DeallocateInventoryFromWarehouseReceiptCommand Deallocate(AllocateInventoryToWarehouseReceiptDocument document
            , CommonCommandCreationInfo commandCreationInfo);
    }
}
