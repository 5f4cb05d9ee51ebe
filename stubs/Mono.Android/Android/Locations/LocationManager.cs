// Stand-in for Android.Locations.LocationManager of Mono.Android: the phone's location service,
// with a GPS and a network provider. The phone gives fixes and turns providers on and off with
// the test-provider calls (SetTestProviderLocation, SetTestProviderEnabled), which the listeners
// hear of at once.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Locations
{
    public sealed class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";

        private readonly Dictionary<string, bool> _enabled = new Dictionary<string, bool>
        {
            { GpsProvider, true },
            { NetworkProvider, true }
        };

        private readonly Dictionary<string, Location> _lastKnown = new Dictionary<string, Location>();
        private readonly List<KeyValuePair<string, ILocationListener>> _listeners = new List<KeyValuePair<string, ILocationListener>>();

        /// <summary>
        /// Stand-in only: Android gives its one location service through GetSystemService; the
        /// phone makes it.
        /// </summary>
        public LocationManager()
        {
        }

        public IList<string> AllProviders
        {
            get { return _enabled.Keys.ToList(); }
        }

        /// <summary>
        /// The providers that meet the criteria: only GPS is fine, both are coarse.
        /// </summary>
        public IList<string> GetProviders(Criteria criteria, bool enabledOnly)
        {
            return _enabled.Keys
                .Where(p => criteria == null || criteria.Accuracy != Accuracy.Fine || p == GpsProvider)
                .Where(p => !enabledOnly || _enabled[p])
                .ToList();
        }

        public bool IsProviderEnabled(string provider)
        {
            bool enabled;
            return provider != null && _enabled.TryGetValue(provider, out enabled) && enabled;
        }

        /// <summary>
        /// The provider's last fix, or null before its first one.
        /// </summary>
        public Location GetLastKnownLocation(string provider)
        {
            CheckProvider(provider);
            Location location;
            return _lastKnown.TryGetValue(provider, out location) ? new Location(location) : null;
        }

        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
        {
            CheckProvider(provider);
            if (listener == null)
                throw new Java.Lang.IllegalArgumentException("invalid listener: null");
            _listeners.Add(new KeyValuePair<string, ILocationListener>(provider, listener));
        }

        public void RemoveUpdates(ILocationListener listener)
        {
            if (listener == null)
                throw new Java.Lang.IllegalArgumentException("invalid listener: null");
            _listeners.RemoveAll(l => l.Value == listener);
        }

        /// <summary>
        /// A new fix from the provider: it becomes the last known one, and the provider's
        /// listeners get it (only while the provider is enabled).
        /// </summary>
        public void SetTestProviderLocation(string provider, Location loc)
        {
            CheckProvider(provider);
            var fix = new Location(loc) { Provider = provider };
            if (fix.Time == 0)
                fix.Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            if (!IsProviderEnabled(provider))
                return;
            _lastKnown[provider] = fix;
            foreach (var listener in ListenersOf(provider))
                listener.OnLocationChanged(new Location(fix));
        }

        /// <summary>
        /// Turns the provider on or off; its listeners hear of the change.
        /// </summary>
        public void SetTestProviderEnabled(string provider, bool enabled)
        {
            CheckProvider(provider);
            if (_enabled[provider] == enabled)
                return;
            _enabled[provider] = enabled;
            foreach (var listener in ListenersOf(provider))
            {
                if (enabled)
                    listener.OnProviderEnabled(provider);
                else
                    listener.OnProviderDisabled(provider);
            }
        }

        private List<ILocationListener> ListenersOf(string provider)
        {
            return _listeners.Where(l => l.Key == provider).Select(l => l.Value).ToList();
        }

        private void CheckProvider(string provider)
        {
            if (provider == null || !_enabled.ContainsKey(provider))
                throw new Java.Lang.IllegalArgumentException("provider doesn't exist: " + provider);
        }
    }
}
