/*
 * Runs as an Android service that, when the EnableGps setting has a value, asks the location
 * manager for updates from the first enabled provider that meets the fine-accuracy criteria. Each
 * reported position is saved to the GPS coordinates repository with the local time. The service is
 * its own location listener. The provider enabled and disabled callbacks only record the provider
 * name, which the null-location path later uses to fetch the last known fix. Binding is not
 * supported, and Destroyed unregisters the listener if the manager was set up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Garrafen.Mobile.Core.GPS;
using Mobile.Common.Core;
using Garrafen.Core.MasterData.Entities;
using Java.Lang;
using Garrafen.Mobile.Core.Settings;
using Solnoto.Core.Domain.Master.SettingsEntities;

namespace Garrafen.Mobile.GPS
{
    [Service]
    public class GarrafenGpsService : BaseService<MobileUser>, ILocationListener
    {
        private GpsCoordinatesRepository _repository;

        private readonly Criteria criteriaForLocationService = new Criteria
        {
            Accuracy = Accuracy.Fine
        };

        Location _currentLocation;
        LocationManager _locationManager;
        string LocationProvider;

        public override void Created()
        {
            _repository = Resolve<GpsCoordinatesRepository>();
         
            var settings = Resolve<AppSettingsRepository>();
            var gpsEnabled = settings.GetByKey(SettingsKeys.EnableGps)?.Value;
            // Setup stops here only when the setting is missing or its value is empty. The value
            // itself is not parsed.
            if (string.IsNullOrEmpty(gpsEnabled)) return;
            InitializeLocationManager();
            InitializeGps();
        }

        public override IBinder OnBind(Intent intent)
        {
            return null;
        }

        public override void Destroyed()
        {
            // When GPS was never enabled, the manager is null and nothing was registered. An
            // IllegalArgumentException from unregistering is logged and not rethrown.
            if (_locationManager == null) return;
            try
            {
                _locationManager.RemoveUpdates(this);
            }
            catch (IllegalArgumentException e)
            {
                System.Console.WriteLine(e.ToString());
            }
        }

        public void OnLocationChanged(Location location)
        {
            try
            {
                _currentLocation = location;
                // A null location is not saved. Instead the last known fix from the recorded
                // provider is kept and a short toast is shown.
                if (_currentLocation == null)
                {
                    _currentLocation = _locationManager.GetLastKnownLocation(LocationProvider);
                    Toast.MakeText(App, "Unable to determine your location.", ToastLength.Short).Show();
                }
                else
                {
                    _repository.Save(new GpsCoordinates { Latitude = location.Latitude, Longitude = location.Longitude, LastUpdated = DateTime.Now });
                }

                _currentLocation.Set(location);
            }
            catch (Java.Lang.Exception ex)
            {
                System.Console.WriteLine(ex);
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex);
            }

        }

        public void OnProviderDisabled(string provider)
        {
            LocationProvider = provider;
        }

        public void OnProviderEnabled(string provider)
        {
            LocationProvider = provider;
        }

        public void OnStatusChanged(string provider, [GeneratedEnum] Availability status, Bundle extras)
        {
        }

        private void InitializeLocationManager()
        {
            try
            {
                _locationManager = (LocationManager)GetSystemService(LocationService);
                IList<string> acceptableLocationProviders = _locationManager.GetProviders(criteriaForLocationService, true);

                // When no provider matches the criteria, the provider name becomes empty and no
                // updates are requested, so this registration never calls OnLocationChanged.
                LocationProvider = acceptableLocationProviders.Any() ? acceptableLocationProviders.First() : string.Empty;
                if (!string.IsNullOrEmpty(LocationProvider))
                    _locationManager.RequestLocationUpdates(LocationProvider, 300000L, 10f, this);
            }
            catch (Java.Lang.Exception ex)
            {
                System.Console.WriteLine(ex);
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex);
            }
        }

        private async void InitializeGps()
        {
            try
            {
                // _currentLocation is set only in OnLocationChanged, so unless a fix has already
                // arrived this returns at once. Otherwise up to 10 addresses are looked up. The
                // first one is used only to decide whether to show the toast and is not stored.
                if (_currentLocation == null) return;
                var geoCoder = new Geocoder(App);
                IList<Android.Locations.Address> addressList =
                    await geoCoder.GetFromLocationAsync(_currentLocation.Latitude, _currentLocation.Longitude, 10);

                Android.Locations.Address address = addressList.FirstOrDefault();
                if (address == null)
                {
                    Toast.MakeText(App, "Unable to determine your location.", ToastLength.Short).Show();
                }
                return;
            }
            catch (Java.Lang.Exception ex)
            {
                System.Console.WriteLine(ex);
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex);
            }
        }
    }
}
