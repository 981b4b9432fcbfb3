using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.Gms.Location;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.App;
using AndroidX.Core.View;
using AndroidX.Fragment.App;
using AndroidX.DrawerLayout.Widget;
using AndroidX.Core.Content;
using AndroidX.SwipeRefreshLayout.Widget;
using MeltaVo.Droid.Adapter;
using MeltaVo.Droid.AndroidModels;
using MeltaVo.Droid.Fragments;
using MeltaVo.Droid.Helper;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Timers;
using System.Threading.Tasks;

namespace MeltaVo.Droid.Activities
{
    [Activity(WindowSoftInputMode = SoftInput.StateAlwaysHidden)]
    public class DriverHomeActivity : BaseActivity, View.IOnClickListener
        , Android.Gms.Common.Apis.GoogleApiClient.IConnectionCallbacks, Android.Gms.Common.Apis.GoogleApiClient.IOnConnectionFailedListener, Android.Gms.Location.ILocationListener
    {
        readonly string[] PermissionsLocation =
                {
                    Android.Manifest.Permission.AccessCoarseLocation,
                    Android.Manifest.Permission.AccessFineLocation,
                    Android.Manifest.Permission.WriteExternalStorage
        };

        public static DriverHomeActivity driverHomeActivity = null;
        MyActionBarDrawerToggle drawerToggle;
        ImageView imgHamburger;
        DrawerLayout drawerLayout;
        ListView drawerListView;
        public static string pageName;

        protected override int LayoutResource
        {
            get
            {

                return Resource.Layout.activity_drivers_home;
            }
        }

        protected new const string TAG = "location-settings";

        // Constants
        protected new const int REQUEST_CHECK_SETTINGS = 0x1;
        public const long UPDATE_INTERVAL_IN_MILLISECONDS = 10000;

        /// <summary>
        /// Half of the 10000 ms interval, i.e. 5000 ms between updates at most.
        /// </summary>
        public const long FASTEST_UPDATE_INTERVAL_IN_MILLISECONDS =
                UPDATE_INTERVAL_IN_MILLISECONDS / 2;


        protected const string KEY_REQUESTING_LOCATION_UPDATES = "requesting-location-updates";
        protected const string KEY_LOCATION = "location";
        protected const string KEY_LAST_UPDATED_TIME_STRING = "last-updated-time-string";

        /// <summary>
        /// Provides the entry point to Google Play services.
        /// </summary>

        protected GoogleApiClient mGoogleApiClient;

        /// <summary>
        /// Stores parameters for requests to the FusedLocationProviderApi.
        /// </summary>
        protected LocationRequest mLocationRequest;

        /// <summary>
        /// Stores the types of location services the client is interested in using. Used for checking
        /// settings to determine if the device has optimal location settings.
        /// </summary>
        protected LocationSettingsRequest mLocationSettingsRequest;

        /// <summary>
        /// Static so other screens can read the latest fix without a reference to this activity.
        /// </summary>
        public static Location currentGeoCodes;

        /// <summary>
        /// Tracks whether the user has requested an update.
        /// </summary>
        protected bool mRequestingLocationUpdates;

        /// <summary>
        /// Time when the location was updated represented as a String.
        /// </summary>
        public string mLastUpdateTime;

        private const int RequestLocationId = 0;

        public static System.Timers.Timer timerForLocation;

        readonly InternetReceiver internetReceiver = new InternetReceiver();

        #region Code for Location

        protected override void OnCreate(Bundle savedInstanceState)
        {

            try
            {
                base.OnCreate(savedInstanceState);
                // Create your application here

                SetContentView(Resource.Layout.activity_drivers_home);
                RequestedOrientation = ScreenOrientation.Portrait;
                this.Window.AddFlags(WindowManagerFlags.KeepScreenOn);
                FindControlsById();
                SetMenuBar(savedInstanceState);

                // Update values using data stored in the Bundle.
                mRequestingLocationUpdates = false;
                mLastUpdateTime = "";


                UpdateValuesFromBundle(savedInstanceState);

                // Kick off the process of building a GoogleApiClient and requesting the LocationServices
                // API.
                BuildGoogleApiClient();
                // Create the location request to start receiving updates
                CreateLocationRequest();

                // Create LocationSettingsRequest object using location request
                BuildLocationSettingsRequest();

                // Check for location settings

                StartGoogleService();

            }
            catch (Exception ex)
            {
                PopupAlert p = new PopupAlert(this);
                p.ShowAlertDialog(Resources.GetString(Resource.String.app_name), ex.StackTrace);
            }

        }



        private void FindControlsById()
        {

            drawerLayout = (DrawerLayout)FindViewById(Resource.Id.drawerLayout);
            drawerListView = FindViewById<ListView>(Resource.Id.drawerListView);
            imgHamburger = FindViewById<ImageView>(Resource.Id.imgHamburger);
            imgHamburger.SetOnClickListener(this);

        }

        public override void OnBackPressed()
        {
            if (SupportFragmentManager.BackStackEntryCount > 0)
            {

                // Only meaningful while the back stack is non-empty; the checks below read
                // pageName first and ride type second, so both must be set by the trip screens
                // before back is pressed.
                string rideType = SplashActivity.sharedPreferences.GetString("RideType",null);
                Console.WriteLine("### Page Name: " + pageName+"### Ride Type: " + rideType);
                if (pageName == "search" || pageName == "favourites")
                {
                    AndroidX.Fragment.App.FragmentManager fm = SupportFragmentManager;

                    // The bound is re-read each pass while PopBackStack is asynchronous, so the
                    // count does not shrink mid-loop and every entry gets a pop request.
                    for (int i = 0; i < fm.BackStackEntryCount; i++)
                    {
                        fm.PopBackStack();
                    }
                    // Search and favourites leave the activity here, but execution still falls
                    // through to the later checks and the final PopBackStack.
                    base.OnBackPressed();
                }
                if (pageName == "DriverRiderDropOff" && rideType =="PickUp")
                {
                    AndroidX.Fragment.App.FragmentManager fm = SupportFragmentManager;

                    for (int i = 0; i < fm.BackStackEntryCount; i++)
                    {
                        fm.PopBackStack();
                    }
                    base.OnBackPressed();
                }

                // The checks below are not else-if chained and several rewrite pageName, so their
                // order matters: a later block sees the value an earlier block just set.
                if (pageName == "PickupDropInfo" && rideType =="PickUp")
                {
                   
                    // Stepping back from the pickup info screen reports the sixth configured event
                    // and treats the driver as back on search.
                    SetStatusOnBack(Constants.lstEvents[5]);
                    pageName = "search";
                }
                // Back from the driver location screen reverts the ride to the pickup stage and
                // reports the first configured event.
                if (pageName == "DriverLocation")
                {//Pickup Drive Back to PickupInfo ( During Picking the Driver)
                    // This value matches none of the checks here, so a following back press only
                    // pops one fragment.
                    pageName = "PickupDropInfoBack";
                    SplashActivity.sharedPreferences.Edit().PutString("RideType", "PickUp").Commit();
                    SetStatusOnBack(Constants.lstEvents[0]);
                }

                // Back from the info screen during drop-off rewinds to the pickup stage; because
                // pageName becomes "DriverLocation" before the next check, ordering this block
                // after the DriverLocation block keeps one press from firing two events.
                if (pageName == "PickupDropInfo" && rideType == "DropOff")
                {//while driving to drop
                    pageName = "DriverLocation";
                    SplashActivity.sharedPreferences.Edit().PutString("RideType", "PickUp").Commit();

                    SetStatusOnBack(Constants.lstEvents[1]);
                }
                // Back from the drop-off screen stops the arrival timer first so it cannot keep
                // running after the driver leaves that screen.
                if (pageName == "DriverRiderDropOff" && rideType == "DropOff")
                {// drop driver back to dropinfo
                    if (PickupDropInfoFragment.timerForDropoffArrival != null)
                    {
                        PickupDropInfoFragment.timerForDropoffArrival.Stop();
                        PickupDropInfoFragment.timerForDropoffArrival = null;
                    }
                    pageName = "PickupDropInfo";
                    SetStatusOnBack(Constants.lstEvents[2]);

                }



                // Always pops one more entry after any of the branches above, including those that
                // already popped the whole stack.
                SupportFragmentManager.PopBackStack();
            }
            else
            {
                base.OnBackPressed();
            }
        }



        /// <summary>
        /// Fire-and-forget: the caller does not wait, and the awaited result is not used.
        /// </summary>
        private async void SetStatusOnBack(string eventName)
        {
            using (Utility utility = new Utility(this))
            {
                // Missing trip ids are sent as "-1" so the event call always receives three
                // non-empty id strings.
                var memberId = (string.IsNullOrEmpty(Convert.ToString(DriverAdapter.driverTripDetailEntity.MemberId)) ? "-1" : Convert.ToString(DriverAdapter.driverTripDetailEntity.MemberId));
                var driverId = (string.IsNullOrEmpty(Convert.ToString(DriverAdapter.driverTripDetailEntity.DriverId)) ? "-1" : Convert.ToString(DriverAdapter.driverTripDetailEntity.DriverId));
                var tripLegId = (string.IsNullOrEmpty(Convert.ToString(DriverAdapter.driverTripDetailEntity.TripLegId)) ? "-1" : Convert.ToString(DriverAdapter.driverTripDetailEntity.TripLegId));

                var result = await utility.SubmitDriverEventDetail(tripLegId, driverId, memberId, eventName, true);

            }




        }

        /// <summary>
        /// Menu entries are matched by display text, so these labels must stay equal to the names
        /// built in SetMenuBar.
        /// </summary>
        public void ListItemClicked(int position, string item)
        {
            try
            {
                AndroidX.Fragment.App.Fragment fragment = null;
                switch (item)
                {
                    case "Trip Search":
                         fragment = new Fragments.DriverTripSearchFragment(this);
                        pageName = "search";
                        break;

                    case "Favorite Trips":
                         fragment = new Fragments.DriverTripSearchFragment(this);
                        pageName = "favourites";
                        break;

                    // The settings entry is built from a string resource, so this case only
                    // matches while that resource reads "My Settings".
                    case "My Settings":
                         fragment = new Fragments.DriverSettingsFragment(this);
                        pageName = "settings";
                        break;


                    case "Logout":
                        Utility u = new Utility(this);
                        u.LogoutAPI();
                        break;
                }
                if (fragment != null)
                {
                    // Each menu choice is added to the back stack under pageName, which lets
                    // OnBackPressed see a non-zero count and apply its page rules.
                    SupportFragmentManager.BeginTransaction()
                       .Replace(Resource.Id.flContent, fragment)
                       .AddToBackStack(pageName)
                       .Commit();

                    drawerListView.SetItemChecked(position, true);
                }
                drawerLayout.CloseDrawers();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }

        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);
        }
        private void SetMenuBar(Bundle savedInstanceState)
        {
            List<MenuEntity> lstMenuItems;
            try
            {
                lstMenuItems = new List<MenuEntity>();

                MenuEntity tSearch = new MenuEntity();
                tSearch.ItemName = "Trip Search";
                MenuEntity favTrips = new MenuEntity();
                favTrips.ItemName = "Favorite Trips";

                MenuEntity mySettings = new MenuEntity();
                mySettings.ItemName = GetString(Resource.String.MySettings);

                lstMenuItems.Add(tSearch);
                lstMenuItems.Add(favTrips);
                lstMenuItems.Add(mySettings);
                lstMenuItems.Add(new MenuEntity { ItemName = "Logout" });




                string userType = SplashActivity.sharedPreferences.GetString("role", null);

                MenuAdapter menuadapter = new MenuAdapter(this, lstMenuItems, userType);
                ListView menuList = FindViewById<ListView>(Resource.Id.drawerListView);
                menuList.Adapter = menuadapter;
                drawerListView.ItemClick += (object sender, AdapterView.ItemClickEventArgs args) =>
                {
                    // The click position indexes the local list captured here, so the adapter rows
                    // must stay in the same order as lstMenuItems.
                    ListItemClicked(args.Position, lstMenuItems[args.Position].ItemName);
                };

                drawerLayout.AddDrawerListener(drawerToggle);

                // The first search screen is added without a back stack entry, so pressing back
                // from it goes straight to the base handler.
                AndroidX.Fragment.App.Fragment fragment = null;
                fragment = new DriverTripSearchFragment(this);
                pageName = "search";

                SupportFragmentManager.BeginTransaction()
                          .Add(Resource.Id.flContent, fragment)
                          .Commit();

                drawerLayout.CloseDrawers();
            }
            catch(Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }
        #endregion


        public void OnClick(View v)
        {
            int id = v.Id;
            switch (id)
            {
                case Resource.Id.imgHamburger:
                    drawerLayout.OpenDrawer(GravityCompat.Start);
                    break;
            }
        }
        
         /// <summary>
         /// async void: exceptions thrown after the first await are not observed by OnCreate's
         /// try/catch.
         /// </summary>
         async void StartGoogleService()
        {
            await CheckLocationSettings();
        }

        /// <summary>
        ///  helper methods
        /// </summary>
        /// <param name="savedInstanceState"></param>
        private void UpdateValuesFromBundle(Bundle savedInstanceState)
        {
            // Each key is checked before reading, so a bundle saved without a value leaves the
            // defaults set in OnCreate.
            if (savedInstanceState != null)
            {
                // Update the value of mRequestingLocationUpdates from the Bundle.
                if (savedInstanceState.KeySet().Contains(KEY_REQUESTING_LOCATION_UPDATES))
                {
                    mRequestingLocationUpdates = savedInstanceState.GetBoolean(
                            KEY_REQUESTING_LOCATION_UPDATES);
                }
                // Update the value of currentGeoCodes from the Bundle.
                if (savedInstanceState.KeySet().Contains(KEY_LOCATION))
                {
                    // The restore is written to a static field, so it is shared with every other
                    // reader of the current location.
                    currentGeoCodes = savedInstanceState.GetParcelable(KEY_LOCATION) as Location;
                }
                // Update the value of mLastUpdateTime from the Bundle.
                if (savedInstanceState.KeySet().Contains(KEY_LAST_UPDATED_TIME_STRING))
                {
                    mLastUpdateTime = savedInstanceState.GetString(KEY_LAST_UPDATED_TIME_STRING);
                }
            }
        }


        /// <summary>
        /// Builds a GoogleApiClient. Uses the addApi() method to request the LocationServices API.
        /// </summary>
        protected void BuildGoogleApiClient()
        {
            Log.Info(TAG, "Building GoogleApiClient");
            mGoogleApiClient = new GoogleApiClient.Builder(this)
              .AddConnectionCallbacks(this)
                .AddOnConnectionFailedListener(this)
                  .AddApi(LocationServices.API)
                .Build();
        }


        /// <summary>
        /// Sets up the location request. Android has two location request settings:
        /// {@code ACCESS_COARSE_LOCATION} and {@code ACCESS_FINE_LOCATION}. These settings control
        /// the accuracy of the current location. This sample uses ACCESS_FINE_LOCATION, as defined in
        /// the AndroidManifest.xml.
        /// <para/>
        /// When the ACCESS_FINE_LOCATION setting is specified, combined with a fast update
        /// interval (5 seconds), the Fused Location Provider API returns location updates that are
        /// accurate to within a few feet.
        /// <para/>
        /// These settings are appropriate for mapping applications that show real-time location
        /// updates.
        /// </summary>
        protected void CreateLocationRequest()
        {
            mLocationRequest = new LocationRequest();
            // Sets the desired interval for active location updates. This interval is
            // inexact. You may not receive updates at all if no location sources are available, or
            // you may receive them slower than requested. You may also receive updates faster than
            // requested if other applications are requesting location at a faster interval.
            mLocationRequest.SetInterval(UPDATE_INTERVAL_IN_MILLISECONDS);
            // Sets the fastest rate for active location updates.This interval is exact, and your
            // application will never receive updates faster than this value.
            mLocationRequest.SetFastestInterval(FASTEST_UPDATE_INTERVAL_IN_MILLISECONDS);
            mLocationRequest.SetPriority(LocationRequest.PriorityHighAccuracy);
        }

        /// <summary>
        /// Uses a {@link com.google.android.gms.location.LocationSettingsRequest.Builder} to build
        /// a {@link com.google.android.gms.location.LocationSettingsRequest} that is used for checking
        /// if a device has the needed location settings.
        /// </summary>
        protected void BuildLocationSettingsRequest()
        {
            LocationSettingsRequest.Builder builder = new LocationSettingsRequest.Builder();
            builder.AddLocationRequest(mLocationRequest);
            mLocationSettingsRequest = builder.Build();
        }

        /// <summary>
        /// Check if the device's location settings are adequate for the app's needs using the
        /// {@link com.google.android.gms.location.SettingsApi#checkLocationSettings(GoogleApiClient,
        /// LocationSettingsRequest)} method, with the results provided through a {@code PendingResult}.
        /// </summary>
        protected async Task CheckLocationSettings()
        {
            // All three permissions must be granted before the settings check runs; any one
            // missing asks for the whole set again.
            if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.AccessFineLocation) == Android.Content.PM.Permission.Granted
                  && ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.AccessCoarseLocation) == Android.Content.PM.Permission.Granted
                   && ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.WriteExternalStorage) == Android.Content.PM.Permission.Granted)
            {
                

                var result = await
                        LocationServices.SettingsApi.CheckLocationSettingsAsync(
                                mGoogleApiClient,
                                mLocationSettingsRequest);
                HandleResult(result);



            }
            else
            {
                // Request code 0 is what OnRequestPermissionsResult matches on.
                ActivityCompat.RequestPermissions(this, PermissionsLocation, 0);
            }



        }

        /// <summary>
        /// Result on Request Permission
        /// </summary>
        /// <param name="requestCode"></param>
        /// <param name="permissions"></param>
        /// <param name="grantResults"></param>
        public async override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            if (requestCode == 0)
            {
                // Every grant result must be granted before CheckLocationSettings runs again.
                if (grantResults.Length > 0 && grantResults.All(g => g == Android.Content.PM.Permission.Granted))
                {
                    await CheckLocationSettings();
                }
                else
                {
                    //app cannot function without location permission
                    Finish();
                }

            }
        }


        /// <summary>
        ///  result using a callback method, HandleResult.
        /// </summary>
        public void HandleResult(LocationSettingsResult locationSettingsResult)
        {
            var status = locationSettingsResult.Status;
            switch (status.StatusCode)
            {
                case LocationSettingsStatusCodes.Success:
                    Log.Info(TAG, "All location settings are satisfied.");
                    StartLocationUpdates();
                    break;
                // Only this status opens the system dialog; its answer comes back through
                // OnActivityResult with REQUEST_CHECK_SETTINGS.
                case LocationSettingsStatusCodes.ResolutionRequired:
                    Log.Info(TAG, "Location settings are not satisfied. Show the user a dialog toupgrade location settings ");
                    try
                    {
                        // Show the dialog by calling startResolutionForResult(), and check the result
                        // in onActivityResult().
                        status.StartResolutionForResult(this, REQUEST_CHECK_SETTINGS);
                    }
                    catch (IntentSender.SendIntentException)
                    {
                        Log.Info(TAG, "PendingIntent unable to execute request.");
                    }
                    break;
                case LocationSettingsStatusCodes.SettingsChangeUnavailable:
                    Log.Info(TAG, "Location settings are inadequate, and cannot be fixed here. Dialog " +
                            "not created.");
                    break;
            }
        }

        /// <summary>
        /// Callback for {@code startResolutionForResult()},
        /// you will get the user's choice back in the {@code onActivityResult()}
        /// </summary>
        /// <param name="requestCode"></param>
        /// <param name="resultCode"></param>
        /// <param name="data"></param>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // While the "fromMap" preference is set, results skip this handling entirely,
            // including the location settings answer.
            if(!string.IsNullOrEmpty(SplashActivity.sharedPreferences.GetString("fromMap", null)))
            {
                base.OnActivityResult(requestCode, resultCode, data);
                return;
            }

            switch (requestCode)
            {
                // Check for the integer request code originally supplied to startResolutionForResult().
                case REQUEST_CHECK_SETTINGS:
                    switch (resultCode)
                    {
                        case Result.Ok:
                            Log.Info(TAG, "User agreed to make required location settings changes.");
                            StartLocationUpdates();
                            break;
                        case Result.Canceled:
                            Log.Info(TAG, "User chose not to make required location settings changes.");
                            // Declining the settings change closes the home screen.
                            Finish();
                            break;
                    }
                    break;
            }
        }
        /// <summary>
        /// Requests location updates when an internet connection is available.
        /// </summary>
        protected async void StartLocationUpdates()
        {
            try
            {
                using (Utility utility = new Utility(this))
                {
                    // With no connection, updates are not requested and mRequestingLocationUpdates
                    // stays false, so OnResume will not retry them.
                    bool isNetAvailable = utility.CheckInternetConnection();
                    if (!isNetAvailable)
                    {
                        Toast.MakeText(this, this.Resources.GetString(Resource.String.connection_failesafe), Android.Widget.ToastLength.Short).Show();
                        return;
                    }




                    // The final argument to {@code requestLocationUpdates()} is a LocationListener
                    await LocationServices.FusedLocationApi.RequestLocationUpdates(mGoogleApiClient, mLocationRequest, this);

                    mRequestingLocationUpdates = true;

                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Exception in Benefit API" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Connects the GoogleApiClient.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            if (mGoogleApiClient != null) { mGoogleApiClient.Connect(); }
        }

        /// <summary>
        /// Resumes location updates if they were requested before.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            // Resuming only re-requests updates after an earlier request succeeded and the client
            // is already connected.
            if (mGoogleApiClient != null && mGoogleApiClient.IsConnected && mRequestingLocationUpdates)
            {
                StartLocationUpdates();
            }
            RegisterReceiver(internetReceiver, new IntentFilter(Android.Net.ConnectivityManager.ConnectivityAction));
        }

        protected override void OnPause()
        {
            base.OnPause();
            UnregisterReceiver(internetReceiver);
        }

        protected override void OnStop()
        {
            base.OnStop();
        }

        /// <summary>
        /// Updates go on while the driver is in the map app, so they are released only here.
        /// </summary>
        protected override void OnDestroy()
        {
            if (mGoogleApiClient != null && mGoogleApiClient.IsConnected)
            {
                LocationServices.FusedLocationApi.RemoveLocationUpdates(mGoogleApiClient, this);
                mGoogleApiClient.Disconnect();
            }
            base.OnDestroy();
        }
        #region Interfaces Methods

        /// <summary>
        /// Runs when a GoogleApiClient object successfully connects.
        /// </summary>
        public void OnConnected(Bundle connectionHint)
        {
            Log.Info(TAG, "Connected to GoogleApiClient");
            try
            {
                // If the initial location was never previously requested, we use
                // FusedLocationApi.getLastLocation() to get it.
                if (currentGeoCodes == null)
                {
                    currentGeoCodes = LocationServices.FusedLocationApi.GetLastLocation(mGoogleApiClient);
                    // Time of day only, with no date, e.g. "14:03:27.5120000".
                    mLastUpdateTime = DateTime.Now.TimeOfDay.ToString();
                }

            }
            catch (Exception e)
            {
                PopupAlert p = new PopupAlert(this);
                p.ShowAlertDialog(Resources.GetString(Resource.String.app_name), " Error Source on connected :- " + e.StackTrace);
            }

        }

        public void OnConnectionSuspended(int cause)
        {
            Log.Info(TAG, "Connection suspended");
        }

        public void OnConnectionFailed(ConnectionResult result)
        {
            Log.Info(TAG, "Connection failed: ConnectionResult.getErrorCode() = " + result.ErrorCode);
        }

        public void OnLocationChanged(Location location)
        {
            // Each update replaces the shared static location read elsewhere in the app.
            currentGeoCodes = location;
            Console.WriteLine("######### Accuracy " + location.Accuracy.ToString());
            mLastUpdateTime = DateTime.Now.TimeOfDay.ToString();
            //update the time stamp
        }
        #endregion

        #region Stopping and Stoped

        /// <summary>
        /// Stores activity data in the Bundle.	// Save whether the activity is requesting location updates.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            // Save whether the activity is requesting location updates.
            outState.PutBoolean(KEY_REQUESTING_LOCATION_UPDATES, mRequestingLocationUpdates);
            // Saved alongside the flag and timestamp so UpdateValuesFromBundle can restore all
            // three after recreation.
            outState.PutParcelable(KEY_LOCATION, currentGeoCodes);
            outState.PutString(KEY_LAST_UPDATED_TIME_STRING, mLastUpdateTime);
            base.OnSaveInstanceState(outState);
        }
        #endregion



    }
}
