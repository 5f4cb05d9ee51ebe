/*
 * Acquisition kinds run from 1 to 3, with None at 3, so value 0 is unnamed.
 */
namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities
{
    public enum AcquisitionType
    {
        Purchase = 1,
        StoreOnBehalfOf = 2,
        None = 3

    }
}
