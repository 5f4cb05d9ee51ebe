/*
 * Unloading document states. New is zero here, so an unset value reads as New.
 */
namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleUnloading
{
    public enum VehicleUnloadingDocumentStatus
    {
        New=0,
        Confirmed=1
    }
}
