// Stand-in for the Android host (Android.Gms.Location): only the members the app calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Gms.Common.Apis;

namespace Android.Gms.Location
{
    public partial interface ILocationListener : Android.Runtime.IJavaObject
    {
        void OnLocationChanged(Android.Locations.Location location);
    }

    public partial class LocationCallback : Java.Lang.Object
    {
        public LocationCallback() { }
        public virtual void OnLocationAvailability(LocationAvailability locationAvailability) { }
        public virtual void OnLocationResult(LocationResult result) { }
    }

    public sealed partial class LocationResult : Java.Lang.Object
    {
        LocationResult(IList<Android.Locations.Location> locations) { Locations = locations; }
        public static LocationResult Create(IList<Android.Locations.Location> locations) => new LocationResult(locations ?? new List<Android.Locations.Location>());
        public IList<Android.Locations.Location> Locations { get; }
        public Android.Locations.Location LastLocation => Locations.Count == 0 ? null : Locations[Locations.Count - 1];
    }

    public sealed partial class LocationAvailability : Java.Lang.Object
    {
        internal LocationAvailability(bool available) { IsLocationAvailable = available; }
        public bool IsLocationAvailable { get; }
    }

    public sealed partial class LocationRequest : Java.Lang.Object
    {
        public const int PriorityHighAccuracy = 100;

        public LocationRequest() { }
        public int Priority { get; private set; } = 102;
        public long Interval { get; private set; } = 3600000;
        public long FastestInterval { get; private set; } = 600000;
        public LocationRequest SetPriority(int priority) { Priority = priority; return this; }
        public LocationRequest SetInterval(long millis) { Interval = millis; if (FastestInterval > millis) FastestInterval = millis; return this; }
        public LocationRequest SetFastestInterval(long millis) { FastestInterval = millis; return this; }
    }

    public sealed partial class LocationSettingsRequest : Java.Lang.Object
    {
        internal LocationSettingsRequest(IList<LocationRequest> requests) { Requests = requests; }
        internal IList<LocationRequest> Requests { get; }

        public sealed partial class Builder : Java.Lang.Object
        {
            readonly List<LocationRequest> requests = new List<LocationRequest>();
            public Builder() { }
            public Builder AddLocationRequest(LocationRequest request) { requests.Add(request ?? throw new Java.Lang.Exception("Cannot add a null location request")); return this; }
            public LocationSettingsRequest Build() => new LocationSettingsRequest(requests.ToList());
        }
    }

    public sealed partial class LocationSettingsResult : Java.Lang.Object, IResult
    {
        internal LocationSettingsResult(Statuses status) { Status = status; }
        public Statuses Status { get; }
    }

    public sealed partial class LocationSettingsStatusCodes : CommonStatusCodes
    {
        public const int SettingsChangeUnavailable = 8502;
    }

    public partial interface IFusedLocationProviderApi : Android.Runtime.IJavaObject
    {
        Android.Locations.Location GetLastLocation(GoogleApiClient client);
        PendingResult RequestLocationUpdates(GoogleApiClient client, LocationRequest request, ILocationListener listener);
        PendingResult RemoveLocationUpdates(GoogleApiClient client, ILocationListener listener);
    }

    public partial interface ISettingsApi : Android.Runtime.IJavaObject
    {
        PendingResult CheckLocationSettings(GoogleApiClient client, LocationSettingsRequest locationSettingsRequest);
    }

    public static partial class ISettingsApiExtensions
    {
        public static async Task<LocationSettingsResult> CheckLocationSettingsAsync(this ISettingsApi api, GoogleApiClient client, LocationSettingsRequest request)
            => (LocationSettingsResult)await api.CheckLocationSettings(client, request);
    }

    public static partial class LocationServices
    {
        public static Api API { get; } = new Api("LocationServices.API");
        public static IFusedLocationProviderApi FusedLocationApi { get; } = new FusedLocationApiImpl();
        public static ISettingsApi SettingsApi { get; } = new SettingsApiImpl();
        public static FusedLocationProviderClient GetFusedLocationProviderClient(Android.App.Activity activity) => new FusedLocationProviderClient(activity);

        sealed class FusedLocationApiImpl : Java.Lang.Object, IFusedLocationProviderApi
        {
            public Android.Locations.Location GetLastLocation(GoogleApiClient client)
            {
                if (client == null || !client.IsConnected) throw new Java.Lang.Exception("GoogleApiClient is not connected yet.");
                return LocationHost.LastLocation;
            }

            public PendingResult RequestLocationUpdates(GoogleApiClient client, LocationRequest request, ILocationListener listener)
            {
                if (client == null || !client.IsConnected) throw new Java.Lang.Exception("GoogleApiClient is not connected yet.");
                LocationHost.Register(listener, request, l => listener.OnLocationChanged(l));
                return new PendingResult(new Statuses(CommonStatusCodes.Success));
            }

            public PendingResult RemoveLocationUpdates(GoogleApiClient client, ILocationListener listener)
            {
                LocationHost.Unregister(listener);
                return new PendingResult(new Statuses(CommonStatusCodes.Success));
            }
        }

        sealed class SettingsApiImpl : Java.Lang.Object, ISettingsApi
        {
            /// <summary>
            /// Only Success or SettingsChangeUnavailable comes back here; Play services also
            /// answers ResolutionRequired when the user could change the settings.
            /// </summary>
            public PendingResult CheckLocationSettings(GoogleApiClient client, LocationSettingsRequest locationSettingsRequest)
                => new PendingResult(client.WhenConnected.ContinueWith(_ => (IResult)new LocationSettingsResult(new Statuses(LocationHost.SettingsSatisfied ? CommonStatusCodes.Success : LocationSettingsStatusCodes.SettingsChangeUnavailable)), TaskContinuationOptions.ExecuteSynchronously));
        }
    }

    public partial class FusedLocationProviderClient : Java.Lang.Object
    {
        internal FusedLocationProviderClient(Android.Content.Context context) { }

        /// <summary>
        /// The looper is ignored: callbacks always arrive on the UI thread, where the real client
        /// delivers on the given looper.
        /// </summary>
        public Task RequestLocationUpdatesAsync(LocationRequest locationRequest, LocationCallback callback, Android.OS.Looper looper = null)
        {
            if (callback == null) throw new Java.Lang.Exception("callback must not be null");
            LocationHost.Register(callback, locationRequest, l => callback.OnLocationResult(LocationResult.Create(new List<Android.Locations.Location> { l })));
            Android.App.ActivityHost.Post(() => callback.OnLocationAvailability(new LocationAvailability(LocationHost.LastLocation != null)));
            return Task.CompletedTask;
        }

        public Task RemoveLocationUpdatesAsync(LocationCallback callback)
        {
            LocationHost.Unregister(callback);
            return Task.CompletedTask;
        }
    }

    /// <summary>Hook for the device's host: the device's position reaches every registered listener and callback.</summary>
    public static partial class LocationHost
    {
        sealed class Registration
        {
            public object Key;
            public LocationRequest Request;
            public Action<Android.Locations.Location> Deliver;
        }

        static readonly List<Registration> registrations = new List<Registration>();

        /// <summary>The last position the device reported (null until the first).</summary>
        public static Android.Locations.Location LastLocation { get; private set; }

        /// <summary>Whether the device's location settings satisfy every request (LocationSettingsResult status).</summary>
        public static bool SettingsSatisfied { get; set; } = true;

        internal static void Register(object key, LocationRequest request, Action<Android.Locations.Location> deliver)
        {
            registrations.RemoveAll(r => ReferenceEquals(r.Key, key));
            registrations.Add(new Registration { Key = key, Request = request, Deliver = deliver });
        }

        internal static void Unregister(object key) => registrations.RemoveAll(r => ReferenceEquals(r.Key, key));

        /// <summary>A new position: delivered on the UI thread to everything that requested updates.</summary>
        public static void SetLocation(Android.Locations.Location location)
        {
            LastLocation = location;
            // Every position goes to every registration at once; the request's priority and
            // intervals are stored but never throttle delivery, unlike the real provider.
            foreach (var r in registrations.ToArray())
                Android.App.ActivityHost.Post(() => { if (registrations.Contains(r)) r.Deliver(location); });
        }
    }
}
