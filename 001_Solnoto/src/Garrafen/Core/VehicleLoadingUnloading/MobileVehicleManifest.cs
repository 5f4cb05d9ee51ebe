/*
 * Stores a vehicle manifest locally as a JSON string beside a few flat columns, and exposes the
 * manifest's weights and unload check through read-only properties. Each such property
 * deserializes SerializedVehicleManifest anew on every access, so changes made to a returned
 * VehicleManifest object are not kept.
 */
using SQLite.Net.Attributes;
using System;
using SQLiteNetExtensions.Attributes;
using Garrafen.Core.MasterData;
using Newtonsoft.Json;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VManifest;

namespace Garrafen.Core.VehicleLoadingUnloading
{
    public class MobileVehicleManifest : MobileEntity
    {
        public MobileVehicleManifest(Guid id) : base(id)
        {
        }

        public MobileVehicleManifest()
        {
        }

        public string CommodityName { get; set; }

        public string CommodityGrade { get; set; }

        public Guid CommodityGradeId { get; set; }

        public Guid TransporterId { get; set; }

        public VehicleManifestStatus DocumentStatus { get; set; }

        /// <summary>
        /// Returns the transporter's vehicle registration number taken from the deserialized
        /// manifest.
        /// </summary>
        public string TransporterName
        {
            get { return VehicleManifest.Transporter.VehicleRegistrationNo; }
        }

        public string SerializedVehicleManifest
        {
            get;
            set;
        }

        public VehicleManifest VehicleManifest
        {
            get { return JsonConvert.DeserializeObject<VehicleManifest>(SerializedVehicleManifest); }
        }

        public decimal UloadedWeight
        {
            get { return VehicleManifest.TotalUnloadedWeight(); }
        }

        public decimal LoadedWeight
        {
            get { return VehicleManifest.GrossWeight.Value; }
        }

        /// <summary>
        /// Reads the manifest twice; a manifest loaded at 5000 with 1200 unloaded gives 3800.
        /// </summary>
        public decimal TotalNetWeight
        {
            get { return LoadedWeight - UloadedWeight; }
        }

        public bool CanUnload
        {
            get { return VehicleManifest.CanUnload(); }
        }

        /// <summary>
        /// Mirrors DocumentStatus, the stored column that the repository's queries filter on.
        /// </summary>
        public VehicleManifestStatus VehicleManifestStatus
        {
            get { return DocumentStatus; }

        }
    }
}
