using System;
using SQLite.Net.Attributes;

namespace Garrafen.Mobile.Core.GPS
{
    /// <summary>
    /// The last location fix of the handheld, kept in one row.
    /// </summary>
    public class GpsCoordinates
    {
        [PrimaryKey]
        public int Id { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public DateTime LastUpdated { get; set; }
    }
}
