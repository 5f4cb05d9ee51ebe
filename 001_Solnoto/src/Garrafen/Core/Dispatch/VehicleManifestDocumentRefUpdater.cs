/*
 * Inserts and reads VehicleManifestDocumentRefs records through the Database. UpDateRecord only
 * inserts and never changes an existing row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garrafen.Core.Storage;
using SQLite.Net;

namespace Garrafen.Core.Dispatch
{
    public class VehicleManifestDocumentRefUpdater
    {
        private readonly Database _database;

        public VehicleManifestDocumentRefUpdater(Database database)
        {
            _database = database;
        }

        public void UpDateRecord( VehicleManifestDocumentRefs reference)
        {
            _database.Insert(reference);
        }
        /// <summary>
        /// The lookup loads every row and filters in memory, so its cost grows with the table.
        /// </summary>
        public VehicleManifestDocumentRefs GetRefById(Guid Id)
        {
            // Looks up by the Guid ID column and returns null when no row matches.
            return _database.GetAll<VehicleManifestDocumentRefs>().FirstOrDefault(r => r.ID == Id);
        }

        public List<VehicleManifestDocumentRefs> GetAll()
        {
            // ToList builds a new List on each call.
            return _database.GetAll<VehicleManifestDocumentRefs>().ToList();
        }
    }
}
