/*
 * Hub acquisition states run from 1 to 3, with Inspected at 3, above Confirmed.
 */
namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.HubAcquisitionDocuments
{
    public enum HubAcquisitionDocumentStatus
    {
        New = 1,
        Confirmed = 2,
        Inspected =3
    }
}
