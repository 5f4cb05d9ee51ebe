/*
 * Vehicle loading states New, Confirmed and Dispatched, numbered 1 to 3.
 */
namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleLoading
{
    public enum VehicleLoadingDocumentStatus
    {
        New=1,
        Confirmed=2,
        Dispatched=3
    }
}
