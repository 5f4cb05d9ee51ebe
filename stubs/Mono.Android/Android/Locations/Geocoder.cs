// Stand-in for Android.Locations.Geocoder and Android.Locations.Address of Mono.Android: the
// phone has no geocoding service (it needs the network), so a lookup finds no address.
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;

namespace Android.Locations
{
    public sealed class Geocoder : Java.Lang.Object
    {
        public Geocoder(Context context)
        {
        }

        public static bool IsPresent
        {
            get { return false; }
        }

        public Task<IList<Address>> GetFromLocationAsync(double latitude, double longitude, int maxResults)
        {
            if (latitude < -90 || latitude > 90)
                throw new Java.Lang.IllegalArgumentException("latitude == " + latitude);
            if (longitude < -180 || longitude > 180)
                throw new Java.Lang.IllegalArgumentException("longitude == " + longitude);
            return Task.FromResult<IList<Address>>(new List<Address>());
        }
    }

    public sealed class Address : Java.Lang.Object, IParcelable
    {
        private Address()
        {
        }

        public string Locality { get; set; }
    }
}
