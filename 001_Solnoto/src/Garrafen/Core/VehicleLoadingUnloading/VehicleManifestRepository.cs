/*
 * Reads vehicle manifests from the local MobileVehicleManifest table, building on
 * MobileBaseRepository and on raw SQL run through SqliteDataSource. Callers receive either the
 * stored MobileVehicleManifest rows or the VehicleManifest objects deserialized from their JSON
 * column.
 */
using Garrafen.Core.Storage;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VManifest;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;
using SQLite.Net.Interop;
using StructureMap;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Garrafen.Core.VehicleLoadingUnloading
{
    public partial class VehicleManifestRepository : MobileBaseRepository<MobileVehicleManifest>,
        IVehicleManifestRepository
    {
        private Database _database;

        public VehicleManifestRepository(Database database)
            : base(database)
        {
            _database = database;
        }

        public VehicleManifest GetById(Guid id)
        {
            MobileVehicleManifest manifest = base.GetById(id);
            // The base lookup returns the stored row; the domain manifest is rebuilt from its JSON
            // on this access.
            return manifest.VehicleManifest;
        }

        public List<MobileVehicleManifest> GetByTransporter(Guid transporterID)
        {
            var query = " Select * from MobileVehicleManifest where TransporterId = ? order by 1";
            // The Guid is bound in its string form through the ? placeholder.
            var sqliteDataSource = new SqliteDataSource<MobileVehicleManifest>(_database, query, transporterID.ToString());
            var items = sqliteDataSource.Fetch(0, 10000).ToList();
            return items;
        }

        public List<VehicleManifest> GetAll()
        {
            // Only rows with DocumentStatus 1 are returned, each converted to its VehicleManifest
            // before the list is built.
            var query = @" Select * from MobileVehicleManifest where DocumentStatus = 1 order by 1";
            var sqliteDataSource = new SqliteDataSource<MobileVehicleManifest>(_database, query);
            var items = sqliteDataSource.Fetch(0, 10000).ToList();
            var results = items.Select(manifest => manifest.VehicleManifest);
            return results.ToList();
        }
    }
}
