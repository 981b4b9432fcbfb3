/*
 * Keeps one shared fused-location listener that writes the device's latest position into a static
 * field of the driver home activity. The first read of Instance builds it. It registers itself as
 * the callback and takes its client from the driver home activity's static instance, so that
 * activity must already be set. StartLocationTask asks for high-accuracy updates every ten
 * seconds, and RemoveRequestingLocationUpdates unregisters the same callback.
 */
using Android.Gms.Location;

namespace MeltaVo.Droid.Helper
{
    using System.Linq;
    using System.Threading.Tasks;
    using Android.Gms.Common;
    using Android.Gms.Location;
    using Android.OS;
    using Android.Util;
    using Android.Widget;

    public sealed class FusedLocationProvider : LocationCallback
    {
        
        #region Declarations

        FusedLocationProviderClient fusedLocationProviderClient;
        LocationCallback locationCallback;
        LocationRequest locationRequest;
        #endregion

        #region Methods
        static FusedLocationProvider instance = null;
        static readonly object instanceLock = new object();

        FusedLocationProvider()
        {
            
            locationRequest = new LocationRequest()
                                        .SetPriority(LocationRequest.PriorityHighAccuracy)
                                        .SetInterval(10000) // 10 seconds
                                        .SetFastestInterval(10000); // 10 seconds

            locationCallback = this;

            fusedLocationProviderClient = LocationServices.GetFusedLocationProviderClient(Activities.DriverHomeActivity.driverHomeActivity);

        }

        /// <summary>
        /// Double-checked locking: the second null test inside the lock stops two threads that both
        /// saw null from each building an instance.
        /// </summary>
        public static FusedLocationProvider Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (instanceLock)
                    {
                        if (instance == null)
                        {
                            instance = new FusedLocationProvider();
                        }
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// Returns before registration completes, so callers cannot await it.
        /// </summary>
        public async void StartLocationTask()
        {
            await StartRequestingLocationUpdates();
        }

        async Task StartRequestingLocationUpdates()
        {
            await fusedLocationProviderClient.RequestLocationUpdatesAsync(locationRequest, locationCallback, null);
        }

        public async Task RemoveRequestingLocationUpdates()
        {
            await fusedLocationProviderClient.RemoveLocationUpdatesAsync(locationCallback);
        }

        
        /// <summary>
        /// Availability changes are only logged; nothing else reacts to them.
        /// </summary>
        public override void OnLocationAvailability(LocationAvailability locationAvailability)
        {
            bool isLocationAvailable = locationAvailability.IsLocationAvailable;
            Log.Debug("FusedLocationProviderSample", "IsLocationAvailable: {0}", locationAvailability.IsLocationAvailable);
        }

        /// <summary>
        /// Only the first location in a batch is kept; an empty batch or a null first entry leaves
        /// the stored position unchanged.
        /// </summary>
        public override void OnLocationResult(LocationResult result)
        {
            if (result.Locations.Any())
            {
                var location = result.Locations.First();

                if (location != null)
                {
                    Activities.DriverHomeActivity.currentGeoCodes = location;
                }
            }
        }
        #endregion
    }
}
