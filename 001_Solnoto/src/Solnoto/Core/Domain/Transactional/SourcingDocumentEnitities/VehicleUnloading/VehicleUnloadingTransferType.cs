/*
 * Unloading transfer kinds. None is zero, which is the default for unset values.
 */
namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleUnloading
{
    public enum VehicleUnloadingTransferType
    {
        None=0,
        ForSale=1,
        ToOtherVehicle=2,
        ToOtherHub=3
    }
}
