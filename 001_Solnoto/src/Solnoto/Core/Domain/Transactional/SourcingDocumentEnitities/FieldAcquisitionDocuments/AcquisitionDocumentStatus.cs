/*
 * An acquisition document is New (1) or Confirmed (2), so 0 is unnamed.
 */
namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments
{
    public enum AcquisitionDocumentStatus
    {
        New = 1,
        Confirmed = 2
    }
}
