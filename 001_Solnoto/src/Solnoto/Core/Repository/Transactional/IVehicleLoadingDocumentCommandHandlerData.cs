/*
 * Declares the write side for vehicle loading documents, with separate Save and SaveOnce calls for
 * one document.
 */
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleLoading;

namespace Solnoto.Core.Repository.Transactional
{
    public interface IVehicleLoadingDocumentCommandHandlerData
    {
        void Save(VehicleLoadingDocument document);

        void SaveOnce(VehicleLoadingDocument document);
    }
}
