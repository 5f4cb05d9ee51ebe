/*
 * Reception grading states, from New=1 through Graded to InspectionPropertyAdded=3.
 */
namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.ReceptionGrading
{
    public enum ReceptionGradingStatus
    {
        New=1,
        Graded=2,
        InspectionPropertyAdded=3
    }
}
