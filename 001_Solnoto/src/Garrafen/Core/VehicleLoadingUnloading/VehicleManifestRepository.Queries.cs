/*
 * Answers manifest queries from the MobileVehicleManifest table: it counts and pages manifests by
 * document status, lists every stored id and reads one manifest's weight.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VManifest;

namespace Garrafen.Core.VehicleLoadingUnloading
{
    /// <summary>
    /// The manifest queries of IVehicleManifestRepository that count, page and weigh the stored
    /// manifests.
    /// </summary>
    public partial class VehicleManifestRepository
    {
        public decimal GetManifestWeightById(Guid id)
        {
            return GetById(id).ManifestWeight.Value;
        }

        public int GeCount(VehicleManifestStatus status)
        {
            // The status is passed as a bound parameter to the placeholder and compared with the
            // DocumentStatus column.
            return _database.ExecuteScalar<int>("SELECT count(*) FROM MobileVehicleManifest WHERE DocumentStatus = ?", status);
        }

        public List<Guid> GetVehicleManifestIds()
        {
            // Lists every stored manifest's id, whatever its status.
            return _database.Table<MobileVehicleManifest>().Select(manifest => manifest.Id).ToList();
        }

        public List<VehicleManifest> GetAllPaged(VehicleManifestStatus status, int skip, int take)
        {
            // Skip and Take run in memory over the whole query result, with no ORDER BY: skip 10,
            // take 5 returns the 11th to 15th matching rows in the order SQLite returns them.
            return _database.Query<MobileVehicleManifest>("SELECT * FROM MobileVehicleManifest WHERE DocumentStatus = ?", status)
                .Skip(skip).Take(take).Select(manifest => manifest.VehicleManifest).ToList();
        }
    }
}
