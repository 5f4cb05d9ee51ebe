/*
 * Gate inspection states are New (0) and Confirmed (2), so value 1 is unused.
 */
namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.HubAcquisitionDocuments
{
    public enum GateInspectionDocumentStatus
    {
        New = 0,
        Confirmed = 2
    }
}
