/*
 * Inspection workflow document states: New=1, then Confirmed=2.
 */
namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments
{
    public enum InspectionWorkflowDocumentStatus
    {
        New=1,
        Confirmed=2
    }
}
