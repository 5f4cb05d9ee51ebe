/*
 * Declares a SQLite table type that pairs a Guid with a document reference, plus a vehicle summary
 * type whose query reads loads from LoadDispatchTracker.
 */
using System;
using SQLite.Net.Attributes;

namespace Garrafen.Core.Dispatch
{
    public class VehicleManifestDocumentRefs
    {

        /// <summary>
        /// The key is an auto-incremented integer, so the same ID Guid can appear in several rows.
        /// </summary>
        [PrimaryKey,AutoIncrement]
        public int PrimaryKey { get; set; }

        public Guid ID { get; set; }
        public string DocumentReference { get; set; }
    }
    
    public class VehicleSummary
    {
        public Guid TransPorterId { get; set; }

        public string VehicleRegistrationNo { get; set; }

        public decimal CurrentNetWeight { get; set; }

       public static  string GetAquisitionsTobeLoaded()
       {
            // VehicleId is aliased to match TransPorterId, and "order by 1" sorts on that first
            // column.
            return @"Select VehicleId as TransPorterId, CurrentNetWeight, VehicleRegistrationNo
                 From LoadDispatchTracker order by 1";
       }
    }
}
