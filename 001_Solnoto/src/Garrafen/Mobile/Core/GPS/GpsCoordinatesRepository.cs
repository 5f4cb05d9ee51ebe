using System.Linq;
using Garrafen.Core.Storage;

namespace Garrafen.Mobile.Core.GPS
{
    public class GpsCoordinatesRepository
    {
        private readonly Database _database;

        public GpsCoordinatesRepository(Database database)
        {
            _database = database;
        }

        /// <summary>
        /// Keeps the fix as the handheld's last known location, replacing the one before.
        /// </summary>
        public void Save(GpsCoordinates coordinates)
        {
            coordinates.Id = 1;
            _database.InsertOrReplace(coordinates);
        }

        /// <summary>
        /// The last fix; zero latitude and longitude before the first one.
        /// </summary>
        public GpsCoordinates GetCoordinates()
        {
            return _database.Table<GpsCoordinates>().FirstOrDefault() ?? new GpsCoordinates();
        }
    }
}
