/*
 * Supplier kinds run from 1 to 3, with None at 3, so 0 is unnamed.
 */
namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities
{

    public enum SupplierType
    {
        Farmer = 1,
        Cooperative = 2,
        None = 3

    }
}
