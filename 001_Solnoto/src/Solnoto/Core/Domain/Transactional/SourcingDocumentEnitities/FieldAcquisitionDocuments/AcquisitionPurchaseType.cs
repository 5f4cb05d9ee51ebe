/*
 * Payment kinds: None is 0 and the default, Cash is 1 and Voucher is 2.
 */
namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments
{
    public enum AcquisitionPurchaseType
    {
        None = 0,
        Cash = 1,
        Voucher= 2
    }
}
