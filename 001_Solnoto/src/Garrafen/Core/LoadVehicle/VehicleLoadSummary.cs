/*
 * Storable summary of a vehicle load on a route, keyed by Id. It holds the loading document as a
 * JSON string, together with its ids, creation date and load status.
 */
using System.ComponentModel.DataAnnotations;
using SQLite.Net.Attributes;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VManifest;
using Newtonsoft.Json;
using System;

namespace Garrafen.Core.LoadVehicle
{
    public class VehicleLoadSummary
    {
        [PrimaryKey]
        public Guid Id { get; set; }
        public Guid RouteId { get; set; }
        public Guid VehicleId { get; set; }
        public Guid CommdityGradeName { get; set; }
        public Guid CommdityId{ get; set; }
        public Guid CommdityName { get; set; }
        public Guid CommdityGradeId { get; set; }
        public Guid VehicleLaodingDocumentId { get; set; }
        public DateTime DateCreated { get; set; }
        public string VehicleLaodingDocumentContent { get; set; }
        /// <summary>
        /// Deserializes VehicleLaodingDocumentContent on each read, so every access returns a
        /// separate object and edits to it are not saved into the string.
        /// </summary>
        public MobileVehicleLoadingDocument VehicleLoadingDocument
        {
            get { return JsonConvert.DeserializeObject<MobileVehicleLoadingDocument>(VehicleLaodingDocumentContent); }
        }
        public VehicleLoadStatus VehicleLoadStatus { get; set; }           
    }
  
}
