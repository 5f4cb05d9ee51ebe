/*
 * Release document states, New then Confirmed, numbered from one.
 */
namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InventoryMovementDocuments
{
    public enum ReleaseStatus
    {
        New=1,
        Confirmed=2
    }
}
