/*
 * Shows the pickup leg of the current trip to a driver. Trip details from the static
 * DriverAdapter.driverTripDetailEntity fill the labels, and a Google map centers on
 * DriverHomeActivity.currentGeoCodes and draws a route to the pickup point. Arrival at pickup is
 * recorded in one of two ways: the Arrived button, or a static 10-second timer that fires once the
 * driver is within 160.934 meters of the pickup. Both paths submit the same driver event and, on
 * success, store "DropOff" under "RideType" and replace the content frame with
 * PickupDropInfoFragment. Lifecycle calls are forwarded to the MapView by hand, and the timer
 * handler is attached in FindControlsById and detached in OnDestroyView.
 */
using System;
using System.Timers;
using Android.Content;
using Android.Gms.Common.Apis;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Locations;
using Android.OS;
using Android.Views;
using Android.Widget;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Adapter;
using MeltaVo.Droid.Helper;
using MeltaVo.Services;
using Exception = System.Exception;

namespace MeltaVo.Droid.Fragments
{
    /// <summary>
    /// Implements IOnMapReadyCallback so GetMapAsync can hand back the map, and IOnClickListener so
    /// one OnClick serves every button and the rider row.
    /// </summary>
    public class DriverLocationFragment : AndroidX.Fragment.App.Fragment, IOnMapReadyCallback, View.IOnClickListener
    {
        /// <summary>
        /// Host activity, also used to reach the activity-level heading label and the fragment
        /// manager. The constructor sets it, or OnCreate takes it from Activity when the
        /// parameterless constructor was used.
        /// </summary>
        private DriverHomeActivity context;
        GoogleMap map;
        MapView mapView;
        TextView txtTo, txtToValue, txtHeading, txtRider, txtRiderValue, txtPUNotes,
            txtPUNotesValue, txtTages, txtTagesValue;
        Button btnCallDispatch, btnCallDest, btnCallRider, btnArrived;
        LinearLayout llRider;
        /// <summary>
        /// Starts at "-1" and is overwritten in FindControlsById, where tripID gets the same "-1"
        /// fallback.
        /// </summary>
        private string driverID = "-1";
        private string tripID;
        private string memberID = "-1";
        private CameraPosition cameraPosition;
        private CameraUpdate cameraUpdate;
        /// <summary>
        /// Static, so one timer is shared by every instance of this fragment. Both arrival paths
        /// stop it.
        /// </summary>
        public static System.Timers.Timer timerPickUpArrived;
        /// <summary>
        /// Zoom used by SetCameraPostion; 12 is the only value ever assigned.
        /// </summary>
        private float currentZoomLevel = 12;

        /// <summary>
        /// Needed for the framework to re-create the fragment without arguments; context is then
        /// recovered in OnCreate.
        /// </summary>
        public DriverLocationFragment()
        {
        }

        public DriverLocationFragment(DriverHomeActivity context) : base()
        {
            this.context = context;

        }
        protected GoogleApiClient mGoogleApiClient;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (context == null)
            {
                // The cast throws InvalidCastException if the host is any activity other than
                // DriverHomeActivity.
                context = (DriverHomeActivity)Activity;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View root = null;
            try
            {
                // Controls must be looked up before mapView.OnCreate, because FindControlsById is
                // what assigns mapView.
                root = inflater.Inflate(Resource.Layout.fragmentDriverLocation, container, false);
                FindControlsById(root);

                // MapView needs OnCreate with the saved state before GetMapAsync; the rest of its
                // lifecycle is forwarded in the overrides below.
                mapView.OnCreate(savedInstanceState);

                if (mapView != null)
                {
                    mapView.GetMapAsync(this);
                }
            }
            catch (Exception ex)
            {
                // A failure in inflating or binding is only written to the console, and root may
                // come back null.
                System.Console.Write(ex.Message);
            }
            return root;
        }

        private void FindControlsById(View root)
        {
            llRider = root.FindViewById<LinearLayout>(Resource.Id.llRider);
            txtTo = root.FindViewById<TextView>(Resource.Id.txtTo);
            // The heading label lives in the activity layout, not in root, so it is found through
            // context.
            txtHeading = context.FindViewById<TextView>(Resource.Id.txtHeading);
            txtRider = root.FindViewById<TextView>(Resource.Id.txtRider);
            txtRiderValue = root.FindViewById<TextView>(Resource.Id.txtRiderValue);
            txtPUNotes = root.FindViewById<TextView>(Resource.Id.txtPUNotes);
            txtPUNotesValue = root.FindViewById<TextView>(Resource.Id.txtPUNotesValue);
            txtToValue = root.FindViewById<TextView>(Resource.Id.txtToValue);
            txtTages = root.FindViewById<TextView>(Resource.Id.txtTages);
            txtTagesValue = root.FindViewById<TextView>(Resource.Id.txtTagesValue);
            mapView = root.FindViewById<MapView>(Resource.Id.mapView);
            btnCallDispatch = root.FindViewById<Button>(Resource.Id.btnCallDispatch);
            btnCallDest = root.FindViewById<Button>(Resource.Id.btnCallDest);
            btnCallRider = root.FindViewById<Button>(Resource.Id.btnCallRider);
            btnArrived = root.FindViewById<Button>(Resource.Id.btnArrived);

            // Rider and each pickup address part are upper-cased with no null check, so the entity
            // must hold them and PickUP needs at least one entry. Notes and tags are set only when
            // non-empty.
            txtRiderValue.Text = DriverAdapter.driverTripDetailEntity.Rider.ToUpper();
            if (!string.IsNullOrEmpty(DriverAdapter.driverTripDetailEntity.PUNotes))
            {
                txtPUNotesValue.Text = DriverAdapter.driverTripDetailEntity.PUNotes.ToUpper();
            }
            if (!string.IsNullOrEmpty(DriverAdapter.driverTripDetailEntity.Tags))
            {
                txtTagesValue.Text = DriverAdapter.driverTripDetailEntity.Tags.ToUpper();
            }
            // Builds "ADDRESS, CITY, STATE, ZIP" from the first pickup entry; DrawPolyline later
            // passes this text to the map helper.
            txtToValue.Text = DriverAdapter.driverTripDetailEntity.PickUP[0].Address.ToUpper() + ", " + DriverAdapter.driverTripDetailEntity.PickUP[0].City.ToUpper() + ", " + DriverAdapter.driverTripDetailEntity.PickUP[0].State.ToUpper() + ", " + DriverAdapter.driverTripDetailEntity.PickUP[0].ZipCode.ToUpper();
            txtHeading.Text = "PICKUP ARRIVAL";
            // If the id is null, Convert.ToString yields an empty string and the stored id becomes
            // "-1"; an id of 42 becomes "42".
            memberID = string.IsNullOrEmpty(Convert.ToString(DriverAdapter.driverTripDetailEntity.MemberId)) ? "-1" : Convert.ToString(DriverAdapter.driverTripDetailEntity.MemberId);
            driverID = string.IsNullOrEmpty(Convert.ToString(DriverAdapter.driverTripDetailEntity.DriverId)) ? "-1" : Convert.ToString(DriverAdapter.driverTripDetailEntity.DriverId);
            tripID = string.IsNullOrEmpty(Convert.ToString(DriverAdapter.driverTripDetailEntity.TripLegId)) ? "-1" : Convert.ToString(DriverAdapter.driverTripDetailEntity.TripLegId);
            btnCallDispatch.SetOnClickListener(this);
            btnCallDest.SetOnClickListener(this);
            btnCallRider.SetOnClickListener(this);
            btnArrived.SetOnClickListener(this);
            // The rider row shares the listener, but OnClick has no case for its id, so its taps
            // match no branch.
            llRider.SetOnClickListener(this);


            Button[] btnArry = { btnCallDispatch, btnCallDest, btnCallRider, btnArrived };
            TextView[] txtArry = { txtTo, txtToValue, txtHeading, txtRider, txtRiderValue,txtPUNotes,
                                   txtPUNotesValue,txtTages,txtTagesValue};
            // Passes null for the edit-text array because this screen has no edit fields.
            Utility.SettingFonts(null, txtArry, btnArry);

            //PickUpArrivedCheck
            if (timerPickUpArrived == null)
            {
                // The timer is created once and started on either branch; the 10-second interval
                // and this view's handler are applied after Start.
                timerPickUpArrived = new System.Timers.Timer();
                timerPickUpArrived.Start();
            }
            else
            {
                timerPickUpArrived.Start();
            }
            // 10000 ms, so the distance check runs every 10 seconds.
            timerPickUpArrived.Interval = 10000;
            timerPickUpArrived.Elapsed += TimerPickUpArrived_Elapsed;
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so UI work is marshalled
        /// with RunOnUiThread. Reads DriverHomeActivity.currentGeoCodes directly, so it must be set
        /// by the first tick.
        /// </summary>
        private void TimerPickUpArrived_Elapsed(object sender, ElapsedEventArgs e)
        {
            float[] results = new float[1];
            Location.DistanceBetween(DriverHomeActivity.currentGeoCodes.Latitude, DriverHomeActivity.currentGeoCodes.Longitude,
                Convert.ToDouble(DriverAdapter.driverTripDetailEntity.latitudePickUp), Convert.ToDouble(DriverAdapter.driverTripDetailEntity.longitudePickUp), results);
            // DistanceBetween writes meters into results[0], and dividing by 1000 gives km. For
            // example, 150 m becomes 0.15, which is within 0.160934 and triggers arrival; 200 m
            // becomes 0.2, which does not.
            var distanceBetween = results[0] / 1000;
            if (distanceBetween <= Convert.ToDouble(0.160934))
            {
                // Fragment transactions and Toasts must run on the UI thread, not the timer
                // thread.
                Activity.RunOnUiThread(() =>
                {
                    PUPickUpArrived();
                });
            }
        }

        /// <summary>
        /// Stops the timer first so later ticks do not resubmit while the request is pending. It is
        /// async void, so the timer callback does not wait for it.
        /// </summary>
        public async void PUPickUpArrived()
        {
            timerPickUpArrived?.Stop();
            using (Utility util = new Utility(context))
            {
                // Submits the event at index 2 of Constants.lstEvents for this trip leg;
                // navigation runs only if it returns true.
                var eventCompleted = await util.SubmitDriverEventDetail(tripID, driverID,
                memberID, Constants.lstEvents[2], false);
                if (eventCompleted)
                {
                    // Persists "DropOff" under "RideType" in the shared preferences opened by
                    // SplashActivity.
                    SplashActivity.sharedPreferences.Edit().PutString("RideType", "DropOff").Commit();
                    AndroidX.Fragment.App.Fragment frag = null;
                    // pageName is set before the replace; the back stack entry is named
                    // "PickupDropInfoFragment".
                    DriverHomeActivity.pageName = "PickupDropInfo";
                    frag = new PickupDropInfoFragment(context);
                    context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.flContent, frag).AddToBackStack("PickupDropInfoFragment").Commit();
                    
                }
                // Runs whether or not the submission succeeded, so the distance checks stay off
                // after a failed attempt until the view is built again.
                if (timerPickUpArrived != null)
                {
                    timerPickUpArrived.Stop();
                }
            }
        }

        /// <summary>
        /// Called through GetMapAsync once the map is ready. MyLocationEnabled requires location
        /// permission, and any exception here shows the failedText toast.
        /// </summary>
        public void OnMapReady(GoogleMap googleMap)
        {
            try
            {
                map = googleMap;
                map.MyLocationEnabled = true;
                map.MapType = GoogleMap.MapTypeNormal;
                SetCameraPostion(map);
            }
            catch (Exception)
            {
                Toast.MakeText(context, Resource.String.failedText, ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Targets the driver's position at zoom 12, bearing 30 and tilt 30, moves the camera
        /// there, then draws the route to pickup. With no current position it only shows a toast;
        /// exceptions are rethrown to OnMapReady.
        /// </summary>
        private void SetCameraPostion(GoogleMap map)
        {
            try
            {
                CameraPosition.Builder builder = CameraPosition.InvokeBuilder();
                if (DriverHomeActivity.currentGeoCodes != null)
                {
                    LatLng ltlng = new LatLng(DriverHomeActivity.currentGeoCodes.Latitude, DriverHomeActivity.currentGeoCodes.Longitude);
                    builder.Target(ltlng);
                    builder.Zoom(currentZoomLevel);
                    builder.Bearing(30);
                    builder.Tilt(30);

                    cameraPosition = builder.Build();

                    cameraUpdate = CameraUpdateFactory.NewCameraPosition(cameraPosition);
                    map.MoveCamera(cameraUpdate);
                    map.AnimateCamera(cameraUpdate);

                    DrawPolyline(ltlng);
                }
                else
                {
                    Toast.MakeText(context, Resource.String.currentLocationNullText, ToastLength.Long).Show();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void DrawPolyline(LatLng latlngDriver)
        {
            LatLng latlngPUST = new LatLng(Convert.ToDouble(DriverAdapter.driverTripDetailEntity.latitudePickUp),
                    Convert.ToDouble(DriverAdapter.driverTripDetailEntity.longitudePickUp));


            Utility utility = new Utility(context);
            utility.FnProcessOnMapForDriver(latlngDriver, latlngPUST, txtToValue.Text, map);
        }


        /// <summary>
        /// async void because the Arrived case awaits the event submission; the other cases only
        /// open the dialer.
        /// </summary>
        public async void OnClick(View v)
        {
            int result = v.Id;
            switch (result)
            {
                case Resource.Id.btnArrived:
                    try
                    {
                        // Arrived requires a known current position. Without one it shows
                        // currentLocationNullText and submits nothing.
                        if (DriverHomeActivity.currentGeoCodes != null)
                        {
                            using (Utility util = new Utility(context))
                            {
                                var eventCompleted = await util.SubmitDriverEventDetail(tripID, driverID,
                                memberID, Constants.lstEvents[2], false);
                                if (eventCompleted)
                                {
                                    // On this path the timer stops only after a successful
                                    // submission.
                                    timerPickUpArrived?.Stop();
                                    SplashActivity.sharedPreferences.Edit().PutString("RideType", "DropOff").Commit();
                                    AndroidX.Fragment.App.Fragment frag = null;
                                    DriverHomeActivity.pageName = "PickupDropInfo";
                                    frag = new PickupDropInfoFragment(context);
                                    context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.flContent, frag).AddToBackStack("PickupDropInfoFragment").Commit();
                                }
                                
                            }
                        }
                        else
                        {
                            Toast.MakeText(context, Resource.String.currentLocationNullText, ToastLength.Long).Show();
                        }
                    }
                    catch (Exception)
                    {
                        // An exception from the submission or the fragment transaction shows
                        // failedText.
                        Toast.MakeText(context, Resource.String.failedText, ToastLength.Long).Show();
                    }
                    break;
                case Resource.Id.btnCallDispatch:
                    // The dial URI is the telUri string resource followed by the entity's number.
                    // ActionDial opens the dialer with the number filled in; it does not place the
                    // call.
                    var uriCall = Android.Net.Uri.Parse(Resources.GetString(Resource.String.telUri) + DriverAdapter.driverTripDetailEntity.DispatchNumber);
                    var intent = new Intent(Intent.ActionDial, uriCall);
                    StartActivity(intent);
                    break;
                case Resource.Id.btnCallDest:
                    var uriCall2 = Android.Net.Uri.Parse(Resources.GetString(Resource.String.telUri) + DriverAdapter.driverTripDetailEntity.DestNumber);
                    var intent2 = new Intent(Intent.ActionDial, uriCall2);
                    StartActivity(intent2);
                    break;
                case Resource.Id.btnCallRider:
                    var uriCall3 = Android.Net.Uri.Parse(Resources.GetString(Resource.String.telUri) + DriverAdapter.driverTripDetailEntity.RiderNumber);
                    var intent3 = new Intent(Intent.ActionDial, uriCall3);
                    StartActivity(intent3);
                    break;
            }
        }
        /// <summary>
        /// MapView receives host lifecycle events only through these overrides; resume is forwarded
        /// after base and pause before base.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            if (mapView != null)
            {
                mapView.OnResume();
            }
        }

        public override void OnPause()
        {
            if (mapView != null)
            {
                mapView.OnPause();
            }
            base.OnPause();
        }

        /// <summary>
        /// The shared timer stops and loses this view's handler when the view goes, so a later
        /// visit does not add a second handler and no tick runs for a detached screen.
        /// </summary>
        public override void OnDestroyView()
        {
            if (timerPickUpArrived != null)
            {
                timerPickUpArrived.Stop();
                timerPickUpArrived.Elapsed -= TimerPickUpArrived_Elapsed;
            }
            base.OnDestroyView();
        }

        /// <summary>
        /// A NullReferenceException from MapView.OnDestroy is logged and ignored, so base.OnDestroy
        /// still runs.
        /// </summary>
        public override void OnDestroy()
        {
            if (mapView != null)
            {
                try
                {
                    mapView.OnDestroy();
                }
                catch (NullReferenceException e)
                {
                    Console.WriteLine(e.Message);
                }
            }
            base.OnDestroy();
        }

        public override void OnLowMemory()
        {
            base.OnLowMemory();
            if (mapView != null)
            {
                mapView.OnLowMemory();
            }
        }

        /// <summary>
        /// Lets MapView write its own state into outState, which it reads back through
        /// mapView.OnCreate(savedInstanceState).
        /// </summary>
        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            if (mapView != null)
            {
                mapView.OnSaveInstanceState(outState);
            }
        }
    }
}
