/*
 * Stores a vehicle's dispatch state for one commodity grade, keeping its manifest and its creation
 * command as JSON strings.
 */
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VManifest;
using Newtonsoft.Json;

namespace Garrafen.Core.LoadVehicle
{
    public class LoadDispatchTracker : MasterData.MobileEntity
    {
        public System.Guid VehicleId { get; set; }
        public System.Guid CommodityGradeId { get; set; }
        public decimal CurrentNetWeight { get; set; }
        public string VehicleRegistrationNo { get; set; }
        public string ManifestContent { get; set; }
        public string CreateCommandContent { get; set; }
        
        /// <summary>
        /// Deserialized anew on every read, so changes to the returned object are not written back
        /// to ManifestContent; CreateCommand works the same way.
        /// </summary>
        public VehicleManifest VehicleManifest { get { return JsonConvert.DeserializeObject<VehicleManifest>(ManifestContent); } }

        public Command CreateCommand { get { return JsonConvert.DeserializeObject<Command>(CreateCommandContent); } }
        
    }
}
