/*
 * Declares the write side for vehicle unloading documents, with one Save call.
 */
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleUnloading;

namespace Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories
{
    public interface IVehicleUnloadingDocumentCommandHandlerData
    {
        void Save(VehicleUnloadingDocument document);
    }
}
