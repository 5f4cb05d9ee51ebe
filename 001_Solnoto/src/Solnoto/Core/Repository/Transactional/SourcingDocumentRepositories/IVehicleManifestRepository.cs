/*
 * Declares the read side for vehicle manifests: by id, the weight for one manifest, counts and
 * paged reads by status, and all ids.
 */
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VManifest;
using System;
using System.Collections.Generic;

namespace Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories
{
    public interface IVehicleManifestRepository
    {
        VehicleManifest GetById(Guid id);

        decimal GetManifestWeightById(Guid id);

        List<VehicleManifest> GetAll();

        int GeCount(VehicleManifestStatus status);

        List<Guid> GetVehicleManifestIds();

        /// <summary>
        /// skip comes before take here, the reverse of the reception grading paged read.
        /// </summary>
        List<VehicleManifest> GetAllPaged(VehicleManifestStatus status, int skip, int take);
    }
}
