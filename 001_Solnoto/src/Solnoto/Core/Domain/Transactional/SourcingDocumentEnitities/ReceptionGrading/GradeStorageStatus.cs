/*
 * Storage outcome of a grade, Accepted=1 or Rejected=2, with nothing at zero.
 */
namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.ReceptionGrading
{
    public enum GradeStorageStatus
    {
        Accepted=1,
        Rejected=2
    }
}
