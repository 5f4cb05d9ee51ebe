/*
 * Four workflow kinds, numbered 1 to 4, so the default zero names none.
 */
namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments
{
    public enum InspectionWorkflowType
    {
       FieldInspection=1,
       Weighbridge=2,
       BatchWeighing=3,
       Flatbed=4
    }
}
