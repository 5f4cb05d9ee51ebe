/*
 * Declares the write side for vehicle manifests: Save, SaveOnce, confirming by id, an existence
 * check, and a stripped read.
 */
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VManifest;
using System;

namespace Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories
{
    public interface IVehicleManifestCommandHandlerData
    {
        void Save(VehicleManifest document);

        void SaveOnce(VehicleManifest document);

        void SetAsConfirmed(Guid id);

        bool Exists(Guid id);

        /// <summary>
        /// Returns a VehicleManifest by id from the write-side contract.
        /// </summary>
        VehicleManifest GetStrippedManifestById(Guid id);
    }
}
