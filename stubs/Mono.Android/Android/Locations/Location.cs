// Stand-in for Android.Locations.Location, ILocationListener, Criteria, Accuracy and Availability
// of Mono.Android: a fix, what hears of new fixes, and what a provider must offer.
using Android.OS;
using Android.Runtime;

namespace Android.Locations
{
    public enum Accuracy
    {
        NoRequirement = 0,
        Fine = 1,
        Coarse = 2
    }

    public enum Availability
    {
        OutOfService = 0,
        TemporarilyUnavailable = 1,
        Available = 2
    }

    public class Location : Java.Lang.Object, IParcelable
    {
        public Location(string provider)
        {
            Provider = provider;
        }

        public Location(Location l)
        {
            Set(l);
        }

        public string Provider { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        /// <summary>
        /// Milliseconds since 1970-01-01 UTC.
        /// </summary>
        public long Time { get; set; }

        public float Accuracy { get; set; }

        /// <summary>
        /// Copies every field of the other fix into this one.
        /// </summary>
        public void Set(Location l)
        {
            Provider = l.Provider;
            Latitude = l.Latitude;
            Longitude = l.Longitude;
            Time = l.Time;
            Accuracy = l.Accuracy;
        }
    }

    public interface ILocationListener : IJavaObject
    {
        void OnLocationChanged(Location location);

        void OnProviderDisabled(string provider);

        void OnProviderEnabled(string provider);

        void OnStatusChanged(string provider, [GeneratedEnum] Availability status, Bundle extras);
    }

    public sealed class Criteria : Java.Lang.Object
    {
        public Criteria()
        {
        }

        public Accuracy Accuracy { get; set; }
    }
}
