/*
 * An inspection outcome is Accepted (0, the default) or Rejected (1).
 */
namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.HubAcquisitionDocuments
{
    public enum InspectionStatus
    {
        Accepted = 0,
        Rejected = 1
    }
}
