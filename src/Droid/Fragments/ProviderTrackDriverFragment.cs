/*
 * Shows one provider trip's details and tracks its driver live on a map. OnCreateView reads the
 * trip JSON from shared preferences, fills the labels, starts the MapView and asks for the map,
 * then opens a SignalR hub connection. Each "SendLocation" message from the hub becomes a marker,
 * but only after OnMapReady has set the map field and while the fragment is attached. The
 * lifecycle overrides pass each event on to the MapView, and OnDestroy also stops the hub. The two
 * buttons open the dialer for the call center or go back to the provider home fragment.
 */
using Android.App;
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using MeltaVo.Droid.Activities;
using MeltaVo.Models;
using Microsoft.AspNet.SignalR.Client;
using Newtonsoft.Json;
using System;
using System.Text;
using System.Globalization;
using MeltaVo.Droid.Helper;
using Uri = Android.Net.Uri;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace MeltaVo.Droid.Fragments
{
    public class ProviderTrackDriverFragment: Fragment, View.IOnClickListener, IOnMapReadyCallback
    {
        /// <summary>
        /// Host activity, used to find the heading view in the activity layout and handed to the
        /// next fragment. It comes from the constructor, or from Activity in OnCreate.
        /// </summary>
        private ProviderHomeActivity context;
        private TextView txtDriverName;
        private TextView txtCarModel;
        private TextView txtCarNumber;
        private TextView txtHeading;
        private TextView txtPu;
        private TextView txtPuValue;
        private TextView txtDo;
        private TextView txtDoValue;
        private TextView txtStatusValue;
        private TextView txtStatus;
        private TextView txtTripDate;
        private TextView txtTripDateValue;
        private Button btnCallCenter;
        private Button btnHome;
        private MapView mMapView;

        /// <summary>
        /// Stays null until OnMapReady runs, and the hub callback drops locations until then.
        /// </summary>
        private GoogleMap map;
        /// <summary>
        /// Created in StartHub and stopped in OnDestroy; the hub proxy below belongs to this
        /// connection.
        /// </summary>
        private HubConnection hubconnection;
        private IHubProxy chathubProxy;
        private ProviderMemberTripsEntity providerMemberTripsEntity;

        public  ProviderTrackDriverFragment(ProviderHomeActivity context)
        {
            this.context = context;
        }

        /// <summary>
        /// The system calls this constructor when it recreates the fragment, so OnCreate has to
        /// fill in context itself.
        /// </summary>
        public ProviderTrackDriverFragment()
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The `as` cast leaves context null if the host is some other activity type, and the
            // later heading lookup needs it.
            if (context == null)
                context = Activity as ProviderHomeActivity;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.ProviderTrackDriver, container, false);

            // The trip has to be saved already under this resource-named key. A missing key makes
            // GetString return null, and deserializing null throws.
            var data = SplashActivity.sharedPreferences.GetString(Resources.GetString(Resource.String.providerProfileData), null);
            providerMemberTripsEntity = JsonConvert.DeserializeObject<ProviderMemberTripsEntity>(data);



            // The heading belongs to the activity layout, not this fragment's view, so it is found
            // through the host.
            txtHeading = ((Activity)context).FindViewById<TextView>(Resource.Id.txtHeading);
            txtHeading.Text= Resources.GetString(Resource.String.PROVIDERTrackAssignedDriver);
            txtPu = view.FindViewById <TextView>(Resource.Id.txtProviderPu);
            txtPuValue = view.FindViewById <TextView>(Resource.Id.txtPuValue);
            

            txtDo = view.FindViewById<TextView>(Resource.Id.txtDo);
            txtDoValue = view.FindViewById<TextView>(Resource.Id.txtDoValue);
            txtStatus = view.FindViewById<TextView>(Resource.Id.txtstatus);
            txtStatusValue = view.FindViewById<TextView>(Resource.Id.txtStatusValue);
            txtTripDate = view.FindViewById <TextView>(Resource.Id.txtTripDate);
            txtTripDateValue = view.FindViewById<TextView>(Resource.Id.txtTripDateValue);

            txtCarModel = view.FindViewById <TextView>(Resource.Id.txtCarModel);
            txtCarNumber = view.FindViewById <TextView>(Resource.Id.txtCarNumber);
            txtDriverName = view.FindViewById<TextView>(Resource.Id.txtDriverName);

            btnCallCenter = view.FindViewById<Button>(Resource.Id.btnCallCenter);
            btnHome = view.FindViewById<Button>(Resource.Id.btnHome);

            // Joins time, address, city, state and zip with ", ". For example "9:00 AM", "1 Main
            // St", "Springfield", "IL", "62701" gives "9:00 AM, 1 Main St, Springfield, IL,
            // 62701". An empty field leaves two separators next to each other.
            txtPuValue.Text = providerMemberTripsEntity.PickupTime + ", " + providerMemberTripsEntity.PickupAddress + ", " + providerMemberTripsEntity.PickUpCity + ", " + providerMemberTripsEntity.PickupSate + ", " + providerMemberTripsEntity.PickUpZipcode;
            txtDoValue.Text = providerMemberTripsEntity.DropOffTime + ", " + providerMemberTripsEntity.DropoffAddress + ", " + providerMemberTripsEntity.DropOffCity + ", " + providerMemberTripsEntity.DropOffState + ", " + providerMemberTripsEntity.DroppOffZipcode;
            // DateOfService is nullable, so a trip with no date throws here. The text uses the
            // device culture's short date format.
            txtTripDateValue.Text = providerMemberTripsEntity.DateOfService.Value.ToShortDateString();
            txtDriverName.Text = providerMemberTripsEntity.DriverName;
            txtCarModel.Text = providerMemberTripsEntity.VehicleName;
            txtCarNumber.Text = providerMemberTripsEntity.NumberPlate;
            txtStatusValue.Text = providerMemberTripsEntity.Status;

            TextView[] textViews =
            {
                txtDriverName, txtCarModel, txtCarNumber, txtHeading, 
                txtPu, txtPuValue, txtDo, txtDoValue, txtStatusValue, 
                txtStatus, txtTripDate, txtTripDateValue
            };

            Button[] button = { btnCallCenter, btnHome };

            Helper.Utility.SettingFonts(null,textViews, button);

            btnCallCenter.SetOnClickListener(this);
            btnHome.SetOnClickListener(this);

            mMapView = (MapView)view.FindViewById(Resource.Id.mapView);
            // The MapView has to get OnCreate with the saved state before GetMapAsync, and every
            // later lifecycle call is forwarded in the overrides below.
            mMapView.OnCreate(savedInstanceState);

            if (mMapView != null)
            {
                mMapView.GetMapAsync(this);
            }
            
            // The hub may deliver locations before the map is ready, and those updates are dropped
            // by the map null check.
            StartHub();

            return view;
        }
        /// <summary>
        /// Because this is async void, callers cannot await it. The lowercased stored "email"
        /// becomes the hub's UserName header, and a missing email throws on ToLower before any try
        /// block runs.
        /// </summary>
        public async void StartHub()
        {
            hubconnection = new HubConnection(Constants.hubURL, new System.Collections.Generic.Dictionary<string, string> { { "UserName", SplashActivity.sharedPreferences.GetString("email", null).ToLower() } });
            chathubProxy = hubconnection.CreateHubProxy("MainClass");
            // The handler runs off the UI thread, which is why drawing goes through RunOnUiThread.
            // Activity is read once so the null check and the call use the same value after the
            // fragment is detached.
            chathubProxy.On<MyLocation>("SendLocation", (location) =>
            {
                var activity = Activity;
                if (map != null && activity != null)
                {
                    activity.RunOnUiThread(() => MarkOnMap(location));
                }
            });

            try
            {
                await hubconnection.Start();
            }
            catch (Exception ex)
            {
                // A failed connection is only logged and is not retried, so the map then gets no
                // driver updates.
                System.Console.WriteLine("Excetion : " + ex.Message);
            }
        }
        protected void MarkOnMap(MyLocation location)
        {
            // Invariant culture parses "." as the decimal point on every device locale, so
            // "40.7128" gives 40.7128. A non-numeric value throws FormatException.
            LatLng coordinate = new LatLng(double.Parse
                (location.Lat, CultureInfo.InvariantCulture), double.Parse(location.Long, CultureInfo.InvariantCulture));
            CameraUpdate cameraZoom = 
                CameraUpdateFactory.NewLatLngZoom(coordinate, 17);
            // The camera first jumps to zoom level 17 on the coordinate, then animates to the same
            // spot.
            map.MoveCamera(cameraZoom);
            map.AnimateCamera(cameraZoom);
            var markerOptions = new MarkerOptions().SetPosition(coordinate).
                SetTitle(location.Lat + "," + location.Long).Draggable(true);
            // Every update adds a new marker and none are removed, so earlier positions stay on
            // the map as a trail.
            map.AddMarker(markerOptions);
        }
        public override void OnResume()
        {
            base.OnResume();
            if (mMapView != null)
            {
                mMapView.OnResume();
            }
        }

        /// <summary>
        /// The MapView pauses before base.OnPause, mirroring OnResume, which resumes it after
        /// base.OnResume.
        /// </summary>
        public override void OnPause()
        {
            if (mMapView != null)
            {
                mMapView.OnPause();
            }
            base.OnPause();
        }

        /// <summary>
        /// Stopping the hub shares the try block with the map, so a NullReferenceException from
        /// either one is caught and only logged.
        /// </summary>
        public override void OnDestroy()
        {
            if (mMapView != null)
            {
                try
                {
                    mMapView.OnDestroy();
                    hubconnection.Stop();
                }
                catch (NullReferenceException e)
                {
                    System.Console.WriteLine(e.Message);
                }
            }
            base.OnDestroy();
        }

        public override void OnLowMemory()
        {
            base.OnLowMemory();
            if (mMapView != null)
            {
                mMapView.OnLowMemory();
            }
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            if (mMapView != null)
            {
                mMapView.OnSaveInstanceState(outState);
            }
        }
        /// <summary>
        /// Once this assigns map, the hub callback starts drawing incoming locations.
        /// </summary>
        public void OnMapReady(GoogleMap googleMap)
        {
            map = googleMap;
            map.MapType = GoogleMap.MapTypeNormal;
        }
        public void OnClick(View v)
        {
            int id = v.Id;
            switch(id)
            {
                // ActionDial only opens the dialer with the number filled in and places no call.
                // The URI is the phoneNumber string resource followed by the trip's call-center
                // number.
                case Resource.Id.btnCallCenter:
                    var uri = Uri.Parse(Resources.GetString(Resource.String.phoneNumber) + providerMemberTripsEntity.CallCenterNumber);
                    var intent = new Intent(Intent.ActionDial, uri);
                    StartActivity(intent);
                    break;
                case Resource.Id.btnHome:
                    Fragment fragment = null;
                    // Replace is added to the back stack, so Back returns to this screen.
                    fragment = new ProviderHomeFragment(context);
                    ((FragmentActivity)context).SupportFragmentManager.BeginTransaction().
                        Replace(Resource.Id.contentFrame, fragment, "TabDriverFragment").AddToBackStack(null).Commit();
                    break;
            }
        }
    }
}
