/*
 * Shows a member where the driver of their current trip is on a map, together with the trip status
 * and an ETA. OnCreateView reads the trip from shared preferences as JSON, fills the labels,
 * fetches the status and asks the MapView for its map. OnMapReady then places the camera, draws
 * the pickup-to-drop-off route and opens a SignalR hub connection. Each pushed location goes
 * through PublishCountdownLive, which updates the texts and moves the car marker via UpdateMarker.
 * After the first drop-off ETA, a shared 5-second timer drives CompleteMemberTrip until the trip
 * is complete and the rating fragment replaces this one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Helper;
using MeltaVo.Models;
using MeltaVo.Services;
using Microsoft.AspNet.SignalR.Client;
using Newtonsoft.Json;

namespace MeltaVo.Droid.Fragments
{
    /// <summary>
    /// Implementing IOnMapReadyCallback lets GetMapAsync(this) call back into OnMapReady, and
    /// View.IOnClickListener lets the call-center button route its clicks to OnClick.
    /// </summary>
    public class MemberTrackDriverFragment : Fragment, IOnMapReadyCallback, View.IOnClickListener
    {
        #region "Control Declaration"
        /// <summary>
        /// Hosting activity, used for header views, Utility instances, UI-thread posting and
        /// fragment transactions; set by the second constructor, or in OnCreate from Activity when
        /// the parameterless constructor was used.
        /// </summary>
        MemberHomeActivity context;
        TextView txtHeading;
        TextView txtHeading2;
        TextView txtDOAddress;
        TextView txtDOCityState;
        TextView txtDriver;
        TextView txtDriverName;
        TextView txtStatusName;
        TextView txtVendorName;
        TextView txtVendor;
        TextView txtStatus;
        TextView txtStatusValue;
        TextView txtDO;

        Button btnCallCenter;
        GoogleMap map;
        MapView mMapView;
        #endregion

        #region "Member Declaration"
        /// <summary>
        /// Filled in OnCreateView and appended to the dial URI prefix in OnClick.
        /// </summary>
        string callCenterNumber = "";
        /// <summary>
        /// Deserialized in OnCreateView; every later method reads its addresses, coordinates and
        /// TripLegId, so none of them may run before OnCreateView has set it.
        /// </summary>
        ProviderMemberTripsEntity providerMemberTripsEntity = null;
        /// <summary>
        /// Static, so one timer is shared by every instance of this fragment; each instance adds
        /// its Elapsed handler in PublishCountdownLive and removes it again in OnDestroy.
        /// </summary>
        public static System.Timers.Timer timerCompleteTrip = new System.Timers.Timer();

        /// <summary>
        /// Sequence of "lat, long" strings that PublishCountdown replays as car positions; each
        /// entry is split on the comma, and the entry "34.050754, -118.263125" is the point at
        /// which that replay switches from the pickup leg to the drop-off leg.
        /// </summary>
        string[] latlong = {
            "34.049109, -118.260164",
            "34.049136, -118.260123",
            "34.049220, -118.260053",
            "34.049304, -118.259994",
            "34.049390, -118.259929",
            "34.049448, -118.260011",
            "34.049492, -118.260145",
            "34.049545, -118.260258",
            "34.049572, -118.260392",
            "34.049616, -118.260515",
            "34.049647, -118.260638",
            "34.049678, -118.260767",
            "34.049705, -118.260858",
            "34.049749, -118.260987",
            "34.049758, -118.261057",
            "34.049802, -118.261180",
            "34.049833, -118.261314",
            "34.049895, -118.261427",
            "34.049908, -118.261572",
            "34.049957, -118.261658",
            "34.049984, -118.261765",
            "34.050033, -118.261985",
            "34.050060, -118.262071",
            "34.050096, -118.262141",
            "34.050132, -118.262232",
            "34.050181, -118.262355",
            "34.050208, -118.262462",
            "34.050248, -118.262569",
            "34.050297, -118.262687",
            "34.050341, -118.262810",
            "34.050377, -118.262885",
            "34.050413, -118.262987",
            "34.050453, -118.263110",
            "34.050497, -118.263223",
            "34.050679, -118.263180",
            "34.050741, -118.263132",
            "34.050754, -118.263125",
            "34.050638, -118.263192",
            "34.050567, -118.263203",
            "34.050514, -118.263283",
            "34.050558, -118.263390",
            "34.050602, -118.263513",
            "34.050646, -118.263626",
            "34.050690, -118.263744",
            "34.050752, -118.263878",
            "34.050788, -118.263969",
            "34.050850, -118.264151",
            "34.050912, -118.264178",
            "34.050988, -118.264119",
            "34.051077, -118.264065",
            "34.051175, -118.264017",
            "34.051277, -118.263953",
            "34.051357, -118.263899",
            "34.051437, -118.263845",
            "34.051535, -118.263797",
            "34.051611, -118.263754",
            "34.051695, -118.263700",
            "34.051802, -118.263641",
            "34.051904, -118.263603",
            "34.051988, -118.263544",
            "34.052081, -118.263506",
            "34.052179, -118.263442",
            "34.052268, -118.263388",
            "34.052348, -118.263393",
            "34.052401, -118.263452",
            "34.052432, -118.263565",
            "34.052481, -118.263640",
            "34.052512, -118.263731",
            "34.052556, -118.263844",
            "34.052596, -118.263935",
            "34.052654, -118.264064",
            "34.052707, -118.264166",
            "34.052743, -118.264279",
            "34.052779, -118.264370",
            "34.052837, -118.264456",
            "34.052881, -118.264558",
            "34.052925, -118.264681",
            "34.052983, -118.264826",
            "34.053023, -118.264944",
            "34.053067, -118.265057",
            "34.053129, -118.265132",
            "34.053049, -118.265250"
        };

        /// <summary>
        /// Both joined from address, city, state and zip in OnCreateView and handed to
        /// FnProcessOnMap along with the matching coordinates.
        /// </summary>
        string strPUAddress = "";
        string strDOAddress = "";
        #endregion

        #region "Custom Constructor"
        /// <summary>
        /// Latest live car position, written by PublishCountdownLive and read by CompleteMemberTrip
        /// for its distance check against the drop-off.
        /// </summary>
        Models.Location carCurrentlocationComplete = new Models.Location();
        /// <summary>
        /// Last DriverStatus received from the hub; it also decides the leg switch and which ETA is
        /// computed.
        /// </summary>
        public string statusValue;

        /// <summary>
        /// Created in StartHub once the map is ready and stopped in OnDestroy.
        /// </summary>
        HubConnection hubconnection;
        IHubProxy chathubProxy;

        /// <summary>
        /// count is the replay index of PublishCountdown and is never reset, so a later call
        /// continues from where the previous one stopped; startCount counts drop-off ETA
        /// calculations and starts the completion timer when it first reaches 1.
        /// </summary>
        int pathCount = 0;
        int startCount = 0;
        int count = 0;

        public MemberTrackDriverFragment()
        {
        }

        /// <summary>
        /// Used when the activity builds this fragment itself; the parameterless constructor leaves
        /// context to OnCreate.
        /// </summary>
        public MemberTrackDriverFragment(MemberHomeActivity context)
        {
            this.context = context;
        }
        #endregion

        #region "View and Layout Creation"
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // With the parameterless constructor context is still null here, so it falls back to
            // the attached activity, which must be a MemberHomeActivity or the cast throws.
            if (context == null)
            {
                context = (MemberHomeActivity)Activity;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.member_track_driver_fragment_layout, container, false);

            // The trip selected earlier is stored as JSON under a resource-named preference key.
            string strProviderMemberTripsEntity = SplashActivity.sharedPreferences.GetString(Resources.GetString(Resource.String.ProviderMemberTripsEntity), null);
            providerMemberTripsEntity = JsonConvert.DeserializeObject<ProviderMemberTripsEntity>(strProviderMemberTripsEntity);
            // Records this fragment as the current member page in a static field of the activity.
            MemberHomeActivity.MemberAppPageName = nameof(MemberTrackDriverFragment);

            // The two heading views belong to the activity's header, so they are looked up on the
            // activity and not on this fragment's view.
            txtHeading = context.FindViewById<TextView>(Resource.Id.txtHeading);
            txtHeading2 = context.FindViewById<TextView>(Resource.Id.header_textview_heading2);
            txtDriverName = view.FindViewById<TextView>(Resource.Id.txtDriverName);
            txtDriver = view.FindViewById<TextView>(Resource.Id.txtDriver);
            txtDO = view.FindViewById<TextView>(Resource.Id.txtDO);
            txtDOCityState = view.FindViewById<TextView>(Resource.Id.txtDOCityState);
            txtDOAddress = view.FindViewById<TextView>(Resource.Id.txtDOAddress);
            txtVendor = view.FindViewById<TextView>(Resource.Id.txtVendor);
            txtVendorName = view.FindViewById<TextView>(Resource.Id.txtVendorName);
            txtStatusValue = view.FindViewById<TextView>(Resource.Id.txtStatusValue);
            txtStatusName = view.FindViewById<TextView>(Resource.Id.txtStatusName);
            txtStatus = view.FindViewById<TextView>(Resource.Id.txtStatus);

            btnCallCenter = view.FindViewById<Button>(Resource.Id.btnCallCenter);

            // The screen starts on the pickup leg; the "PU:"/"DO:" text of txtDO is also the state
            // the countdown methods test to know which leg is being tracked, and it changes to
            // "DO:" once the pickup is reached.
            txtDO.Text = "PU:";
            strPUAddress = providerMemberTripsEntity.PickupAddress + ", " + providerMemberTripsEntity.PickUpCity + ", " + providerMemberTripsEntity.PickupSate + ", " + providerMemberTripsEntity.PickUpZipcode;
            strDOAddress = providerMemberTripsEntity.DropoffAddress + ", " + providerMemberTripsEntity.DropOffCity + ", " + providerMemberTripsEntity.DropOffState + ", " + providerMemberTripsEntity.DroppOffZipcode;
            txtVendorName.Text = providerMemberTripsEntity.Vendor;
            txtDriverName.Text = providerMemberTripsEntity.DriverName;
            // Although the fields are named for the drop-off, they show the pickup address until
            // the leg switches.
            txtDOAddress.Text = providerMemberTripsEntity.PickupAddress.ToUpper();
            txtDOCityState.Text = providerMemberTripsEntity.PickUpCity.ToUpper() + " ," + providerMemberTripsEntity.PickupSate.ToUpper() + " ," + providerMemberTripsEntity.PickUpZipcode;
            callCenterNumber = Convert.ToString(providerMemberTripsEntity.CallCenterNumber);

            txtHeading.Text = "Track Driver";
            txtHeading2.Visibility = ViewStates.Visible;
            // DateOfService is read through .Value, so the trip must carry a service date or this
            // throws InvalidOperationException.
            txtHeading2.Text = providerMemberTripsEntity.DateOfService.Value.ToShortDateString() + " " + providerMemberTripsEntity.ReservationId;

            // Not awaited; the status label fills in whenever the request completes.
            BindStatus();
            btnCallCenter.SetOnClickListener(this);

            #region "Setting to Fonts"
            // Lists all twelve labels and the one button so Utility.SettingFonts can style them in
            // one call.
            TextView[] txtCtrl = new TextView[12] { txtHeading, txtHeading2 , txtDOAddress, txtDOCityState, txtDriver, txtDriverName, txtStatusName, txtVendorName, txtVendor, txtStatus, txtStatusValue, txtDO };
            Button[] btnCtrl = new Button[1] { btnCallCenter };
            Utility.SettingFonts(null, txtCtrl, btnCtrl);
            #endregion

            mMapView = (MapView)view.FindViewById(Resource.Id.mapView);
            // MapView needs each lifecycle call forwarded by hand; this one and the overrides at
            // the end of the class do that, and GetMapAsync leads to OnMapReady once the map is
            // available.
            mMapView.OnCreate(savedInstanceState);
            if (mMapView != null)
            {
                mMapView.GetMapAsync(this);
            }

            return view;
        }

        /// <summary>
        /// This is async void, so an exception could not be awaited by the caller; it is logged
        /// here and not rethrown.
        /// </summary>
        public async void BindStatus()
        {
            try
            {
                Utility objUtility = new Utility(context);
                // Started from OnCreateView on the UI thread, so the continuation that sets the
                // label resumes there.
                string status = await objUtility.GetTripStatus(providerMemberTripsEntity.TripLegId);
                txtStatusName.Text = status;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.StackTrace);
                // The stack trace is logged and the exception is not rethrown.
            }
        }


        public void OnMapReady(GoogleMap googleMap)
        {
            // Stored for UpdateMarker and the countdown methods, which test it for null before
            // moving the marker.
            map = googleMap;
            map.MapType = GoogleMap.MapTypeNormal;
            SetCameraPostion(map);
        }

        private void SetCameraPostion(GoogleMap map)
        {
            // Opens on the pickup point with the current zoom (16 at first), a 30-degree bearing
            // and a 45-degree tilt; MoveCamera jumps there and AnimateCamera then runs the same
            // update.
            CameraPosition.Builder builder = CameraPosition.InvokeBuilder();
            LatLng latLng = new LatLng(Convert.ToDouble(providerMemberTripsEntity.PickUpLatitude), Convert.ToDouble(providerMemberTripsEntity.PickUpLongitude));
            builder.Target(latLng);
            builder.Zoom(currentZoomLevel);
            builder.Bearing(30);
            builder.Tilt(45);

            cameraPosition = builder.Build();
            cameraUpdate = CameraUpdateFactory.NewCameraPosition(cameraPosition);

            map.MoveCamera(cameraUpdate);
            map.AnimateCamera(cameraUpdate);

            // Keeps the user's zoom so later follow-camera moves in UpdateMarker reuse it; only
            // the integer parts are compared, so going from 16 to 17.3 stores 17.3, while a
            // further change to 17.8 is ignored because both truncate to 17.
            map.CameraChange += (object sender, GoogleMap.CameraChangeEventArgs e) =>
            {
                //Zoom On
                if ((int)e.Position.Zoom == (int)this.currentZoomLevel)
                {
                    return;
                }
                this.currentZoomLevel = e.Position.Zoom;
                return;
            };

            //Draw path with two latlong
            LatLng PickupLatLang = new LatLng(Convert.ToDouble(providerMemberTripsEntity.PickUpLatitude), Convert.ToDouble(providerMemberTripsEntity.PickUpLongitude));
            LatLng dropoffLatLang = new LatLng(Convert.ToDouble(providerMemberTripsEntity.DropOffLatitude), Convert.ToDouble(providerMemberTripsEntity.DropOffLongitude));

            Utility objUtility = new Utility(context);
            // Draws the route between pickup and drop-off with both joined addresses; the trailing
            // null is passed through as given.
            objUtility.FnProcessOnMap(PickupLatLang, strPUAddress, dropoffLatLang, strDOAddress, map, null);

            // The hub starts only after the map exists, so live locations never arrive before
            // there is a map to move the marker on.
            StartHub();
        }

        /// <summary>
        /// Replays the fixed latlong sequence as if it came from the driver, one entry every 2
        /// seconds; the 82 entries take at least 164 seconds plus the distance calls, after which
        /// the rating fragment is shown.
        /// </summary>
        private async void PublishCountdown()
        {
            try
            {
                Utility util = new Utility(context);
                while (latlong.Length > count)
                {
                    MyLocation objMyLocation = new MyLocation();
                    objMyLocation.Lat = latlong[count].Split(',')[0];
                    objMyLocation.Long = latlong[count].Split(',')[1];

                    // Reaching this entry means the replayed car is at the pickup point, so the
                    // leg switches to the drop-off and the address label shows it.
                    if (latlong[count] == "34.050754, -118.263125")
                    {
                        txtStatusValue.Text = "Driver is 0 min away.";
                        txtDO.Text = "DO:";
                        txtDOAddress.Text = providerMemberTripsEntity.DropoffAddress + ", " + providerMemberTripsEntity.DropOffCity + ", " + providerMemberTripsEntity.DropOffState + ", " + providerMemberTripsEntity.DroppOffZipcode;
                    }

                    string Time = "";

                    // The leg picks the target of the distance call: the last latlong entry for
                    // the drop-off leg, the pickup entry for the pickup leg; at the pickup entry
                    // itself neither branch runs and the "0 min" text stays.
                    if (txtDO.Text == "DO:" && latlong[count] != "34.050754, -118.263125")
                    {
                        string time = await util.DistanceAPI(new LatLng(Convert.ToDouble(objMyLocation.Lat), Convert.ToDouble(objMyLocation.Long)), new LatLng(34.053049, -118.265250));
                        Time = time;
                        txtStatusValue.Text = "ETA is " + Time;
                    }
                    else if (txtDO.Text == "PU:" && latlong[count] != "34.050754, -118.263125")
                    {
                        string time = await util.DistanceAPI(new LatLng(Convert.ToDouble(objMyLocation.Lat), Convert.ToDouble(objMyLocation.Long)), new LatLng(34.050754, -118.263125));
                        Time = time;
                        txtStatusValue.Text = "Driver is " + Time + " away.";
                    }

                    //UpdateMarker
                    if (map != null)
                    {
                        // Posts to the UI thread, and UpdateMarker posts its own work again, so
                        // the marker moves one hop later.
                        Activity.RunOnUiThread(() =>
                        {
                            UpdateMarker(objMyLocation);
                        });
                    }

                    // Advances before the delay, so an exception thrown after this line resumes at
                    // the next entry if the method is called again.
                    count++;
                    await Task.Delay(2000);
                }

                Fragment fragment = null;
                fragment = new MemberRateDriverFragment(context);
                context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, fragment, "TabDriverFragment").AddToBackStack(null).Commit();
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.StackTrace);
            }
        }

        /// <summary>
        /// Previous marker position, used as the start point for the bearing so the car icon faces
        /// its direction of travel.
        /// </summary>
        LatLng lastSecodLatLong = null;
        Marker objMarker;
        CameraPosition cameraPosition;
        CameraUpdate cameraUpdate;
        float currentZoomLevel = 16;

        /// <summary>
        /// Moves a single car marker to the given point and makes the camera follow it; a latitude
        /// of exactly 0 is treated as no position and skipped.
        /// </summary>
        public void UpdateMarker(MyLocation objMyLocation)
        {
            LatLng currentLatLang = new LatLng(Convert.ToDouble(objMyLocation.Lat), Convert.ToDouble(objMyLocation.Long));
            if (map != null && currentLatLang.Latitude != 0)
            {
                this.context.RunOnUiThread(() =>
                {
                    //first time
                    if (lastSecodLatLong == null)
                    {
                        // On the first call the previous point is the current one, so the bearing
                        // is taken between a point and itself.
                        lastSecodLatLong = currentLatLang;
                    }

                    float bearight = Utility.BearingBetweenLocations(lastSecodLatLong, currentLatLang);

                    // A NaN bearing is replaced with 180 degrees, the same rotation a new marker
                    // starts with.
                    if (float.IsNaN(bearight))
                    {
                        bearight = 180f;
                    }

                    //Check Marker is  not null
                    if (objMarker != null)
                    {
                        objMarker.Rotation = bearight;
                        objMarker.Draggable = true;
                        objMarker.Position = currentLatLang;
                        objMarker.SetIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.icon_car_mark));
                        objMarker.SetAnchor(0.5f, 0.5f);
                        objMarker.Flat = true;
                    }
                    else
                    {
                        MarkerOptions markerOptions = new MarkerOptions().SetPosition(currentLatLang).SetRotation(180).Flat(true).Anchor(.5f, .5f).SetIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.icon_car_mark)).Draggable(true);
                        objMarker = map.AddMarker(markerOptions);
                    }

                    // The follow camera keeps the zoom the user last chose, but this builder sets
                    // no bearing or tilt.
                    CameraPosition.Builder builder = CameraPosition.InvokeBuilder();
                    builder.Target(currentLatLang);
                    builder.Zoom(currentZoomLevel);
                    cameraPosition = builder.Build();
                    cameraUpdate = CameraUpdateFactory.NewCameraPosition(cameraPosition);
                    map.AnimateCamera(cameraUpdate);
                    lastSecodLatLong = currentLatLang;
                });
            }
        }

        /// <summary>
        /// Checks the network, shows an overlay, sends the stored access token and the trip leg id
        /// to the driver profile request, and on status 200 with HasError 0 caches the response in
        /// preferences and shows the driver's name.
        /// </summary>
        private async void GetDriverDetails()
        {
            try
            {

                using (Utility util = new Utility(base.Activity))
                {
                    bool blnNet = util.CheckInternetConnection();
                    if (!blnNet)
                    {
                        Toast.MakeText(Activity, Resources.GetString(Resource.String.NetworkError), ToastLength.Long).Show();
                        // This return happens before the overlay is shown, yet the finally block
                        // still runs and dismisses any overlay Utility holds.
                        return;
                    }

                    Utility.Show_Overlay(context);


                    List<KeyValuePair<string, string>> param = new List<KeyValuePair<string, string>>();
                    param.Add(new KeyValuePair<string, string>(Resources.GetString(Resource.String.AccessToken), SplashActivity.sharedPreferences.GetString(Resources.GetString(Resource.String.PrefAccessToken), null)));
                    param.Add(new KeyValuePair<string, string>(Resources.GetString(Resource.String.TripLegId), Convert.ToString(providerMemberTripsEntity.TripLegId).ToString()));
                    ServiceHelper serviceHelper = new ServiceHelper();

                    string URL = "";
                    string response = await serviceHelper.GetRequest(URL, Resources.GetString(Resource.String.GetDriverProfile), true, param, Resources.GetString(Resource.String.apikey), 1);
                    // An empty response is skipped without any message.
                    if (response != "")
                    {
                        DriverMemberInfoEntity objDriverMemberInfoEntity = JsonConvert.DeserializeObject<DriverMemberInfoEntity>(response);
                        if (objDriverMemberInfoEntity.StatusCode == 200 && objDriverMemberInfoEntity.HasError == 0)
                        {
                            SplashActivity.sharedPreferences.Edit().PutString(Resources.GetString(Resource.String.DriverMemberInfoEntity), response).Commit();
                            txtDriverName.Text = objDriverMemberInfoEntity.MemberDriverDetail.DriverDetail.DriverName;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // The message template's "##" placeholder is filled with the name of the
                // preference key.
                System.Console.WriteLine(Resources.GetString(Resource.String.Msg_FireBase_Token_Error).Replace("##", Resources.GetString(Resource.String.DriverMemberInfoEntity)) + ex.StackTrace);
            }
            finally
            {
                if (Utility.overlay != null)
                {
                    Utility.overlay.Dismiss();
                }
            }
        }

        #endregion
        /// <summary>
        /// Joins the hub with the stored e-mail, lowercased, as the UserName query value; that
        /// preference must be set, because ToLower on a null value throws before any connection
        /// exists.
        /// </summary>
        public async void StartHub()
        {
            string username = SplashActivity.sharedPreferences.GetString("email", null);

            hubconnection = new HubConnection(Constants.hubURL, new Dictionary<string, string> { { "UserName", username.ToLower() } });

            chathubProxy = hubconnection.CreateHubProxy("MainClass");
            // Registered before Start so that no broadcast is missed; messages with an empty Lat
            // or Long are dropped, and the others are moved to the UI thread because the handler
            // does not run there.
            chathubProxy.On<MyLocation>("BroadcastLocation", (MyLocation) =>
            {
                if (MyLocation.Lat != "" && MyLocation.Long != "")
                {
                    string Latitude = MyLocation.Lat;
                    string Logitude = MyLocation.Long;
                    string DriverStatus = MyLocation.DriverStatus;

                    //UpdateMarker
                    this.Activity.RunOnUiThread(() =>
                    {
                        PublishCountdownLive(MyLocation);
                    });
                }
            });
            // A failed start is only logged; there is no retry, so live tracking stays off for
            // this fragment.
            try { await hubconnection.Start(); }
            catch (System.Exception ex) { System.Console.WriteLine(ex.StackTrace); }
        }

        /// <summary>
        /// Turns one pushed driver location into screen updates: status label, leg switch, ETA
        /// text, marker move and, on the first drop-off ETA, the start of the completion timer.
        /// </summary>
        private async void PublishCountdownLive(MyLocation carLocation)
        {
            try
            {
                Utility util = new Utility(context);
                global::MeltaVo.Models.Location loc = new global::MeltaVo.Models.Location();
                global::MeltaVo.Models.Location Pickuploc = new global::MeltaVo.Models.Location();
                global::MeltaVo.Models.Location Dropoffloc = new global::MeltaVo.Models.Location();

                //Pickup Lat Long
                Pickuploc.lat = Convert.ToDouble(providerMemberTripsEntity.PickUpLatitude);
                Pickuploc.lng = Convert.ToDouble(providerMemberTripsEntity.PickUpLongitude);

                Dropoffloc.lat = Convert.ToDouble(providerMemberTripsEntity.DropOffLatitude);
                Dropoffloc.lng = Convert.ToDouble(providerMemberTripsEntity.DropOffLongitude);

                //Live Loctaion Lat Long
                loc.lat = Convert.ToDouble(carLocation.Lat, CultureInfo.InvariantCulture);
                loc.lng = Convert.ToDouble(carLocation.Long, CultureInfo.InvariantCulture);

                carCurrentlocationComplete.lat = Convert.ToDouble(carLocation.Lat, CultureInfo.InvariantCulture);
                carCurrentlocationComplete.lng = Convert.ToDouble(carLocation.Long, CultureInfo.InvariantCulture);

                MyLocation objMyLocation = new MyLocation();
                objMyLocation.Lat = loc.lat.ToString();
                objMyLocation.Long = loc.lng.ToString();
                statusValue = carLocation.DriverStatus;
                txtStatusName.Text = statusValue;

                //Driver is  reached 
                if (txtDO.Text == "PU:" && statusValue == "Pickup Arrive")
                {
                    txtStatusValue.Text = "Driver is 0 min away.";
                    txtDO.Text = "DO:";
                    txtDOAddress.Text = providerMemberTripsEntity.DropoffAddress + ", " + providerMemberTripsEntity.DropOffCity + ", " + providerMemberTripsEntity.DropOffState + ", " + providerMemberTripsEntity.DroppOffZipcode;
                }

                string Time = "";

                // On the drop-off leg every status except "Complete" gets a new ETA and raises
                // startCount; on the pickup leg only "Driver En Route" does, and any other status
                // leaves the previous ETA text in place.
                if (txtDO.Text == "DO:" && statusValue != "Complete")
                {
                    LatLng Driverlatlong = new LatLng(loc.lat, loc.lng);
                    LatLng dropofflatlong = new LatLng(Dropoffloc.lat, Dropoffloc.lng);
                    string timee = await util.DistanceAPI(Driverlatlong, dropofflatlong);
                    Time = timee;
                    startCount++;
                    txtStatusValue.Text = "ETA is " + Time;
                }
                else if (txtDO.Text == "PU:" && statusValue == "Driver En Route")
                {
                    LatLng Driverlatlong = new LatLng(loc.lat, loc.lng);
                    LatLng Pickuplatlong = new LatLng(Pickuploc.lat, Pickuploc.lng);

                    string time = await util.DistanceAPI(Driverlatlong, Pickuplatlong);
                    Time = time;
                    txtStatusValue.Text = "Driver is " + Time + " away.";
                }

                //UpdateMarker
                if (map != null)
                {
                    Activity.RunOnUiThread(() =>
                    {
                        UpdateMarker(objMyLocation);
                    });
                }

                // True only for the first drop-off ETA, so the handler is added and the timer
                // started once per instance; later messages raise startCount past 1 and skip this.
                if (startCount == 1)
                {
                    timerCompleteTrip.Elapsed += TimerCompleteTrip_Elapsed;
                    timerCompleteTrip.Interval = 5000;
                    timerCompleteTrip.Start();
                }
            }
            catch (Exception ex)
            {
                System.Console.Write("Exception :- " + ex.ToString());
            }
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread rather than the UI thread, so
        /// CompleteMemberTrip is posted to the UI thread.
        /// </summary>
        private void TimerCompleteTrip_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            context.RunOnUiThread(() => CompleteMemberTrip());
        }

        //When the car is within 0.25 mile of the drop-off and the trip is Complete, stop tracking
        public async void CompleteMemberTrip()
        {
            try
            {

                // DistanceBetween writes the distance in metres into distance[0]; dividing by 1000
                // gives kilometres, and 0.402336 km is the quarter mile. For example 350 m gives
                // 0.35 and triggers the status check, while 500 m gives 0.5 and waits for the next
                // 5-second tick.
                float[] distance = new float[1];

                Android.Locations.Location.DistanceBetween(carCurrentlocationComplete.lat,
                                        carCurrentlocationComplete.lng,
                                        Convert.ToDouble(providerMemberTripsEntity.DropOffLatitude),
                                        Convert.ToDouble(providerMemberTripsEntity.DropOffLongitude), distance);

                double dist = (distance[0] / 1000);

                if (dist <= Convert.ToDouble(0.402336))
                {
                    Utility util = new Utility(context);
                    int tripLegId = providerMemberTripsEntity.TripLegId;
                    String status = await util.GetTripStatus(tripLegId);

                    // Any status other than "Complete" leaves the timer running, so the check
                    // repeats every 5 seconds.
                    if (status == "Complete")
                    {
                        context.RunOnUiThread(() =>
                        {
                        txtStatusName.Text = statusValue;
                        if (status == "Complete")
                        {
                            // The timer is stopped before navigating so no further ticks reach
                            // this fragment once it has been replaced.
                            if (timerCompleteTrip != null)
                            {
                                timerCompleteTrip.Stop();
                            }


                            Fragment fragment = null;
                            fragment = new MemberRateDriverFragment(context);
                            // The rating fragment replaces this one in content_frame and is put on
                            // the back stack, the same transaction PublishCountdown ends with.
                            context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, fragment, "TabDriverFragment").AddToBackStack(null).Commit();
                        }
                        });
                    }
                }

            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.StackTrace);
            }
        }

        #region "On Click/Post Command"
        /// <summary>
        /// On Click Opeation
        /// </summary>
        /// <param name="v"></param>
        public void OnClick(View v)
        {
            // ActionDial opens the dialer with the number filled in; the user still has to place
            // the call.
            switch (v.Id)
            {
                case Resource.Id.btnCallCenter:
                    var uri = Android.Net.Uri.Parse(Resources.GetString(Resource.String.callStart) + callCenterNumber);
                    var intent = new Intent(Intent.ActionDial, uri);
                    StartActivity(intent);
                    break;
                default:
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Forwards resume to the MapView, which does not follow the fragment lifecycle by itself.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            if (mMapView != null)
            {
                mMapView.OnResume();
            }
        }

        /// <summary>
        /// The MapView is paused before the fragment's own pause.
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
        /// Fragment destroy
        /// </summary>
        public override void OnDestroy()
        {
            // Because the timer is static, this instance's handler has to be removed as well as
            // the timer stopped, or later ticks would still reach this destroyed fragment.
            timerCompleteTrip.Elapsed -= TimerCompleteTrip_Elapsed;
            timerCompleteTrip.Stop();
            if (mMapView != null)
            {
                // The hub is stopped only when a MapView exists; if StartHub never ran,
                // hubconnection is null and the resulting NullReferenceException is caught and
                // logged here.
                try
                {
                    mMapView.OnDestroy();
                    hubconnection.Stop();
                }
                catch (NullReferenceException exc)
                {
                    System.Console.WriteLine(exc.Message);
                }
            }
            base.OnDestroy();
        }

        /// <summary>
        /// Passes low-memory notices on so the MapView can free its own resources.
        /// </summary>
        public override void OnLowMemory()
        {
            base.OnLowMemory();
            if (mMapView != null)
            {
                mMapView.OnLowMemory();
            }
        }

        /// <summary>
        /// Lets the MapView save its state into the same bundle that OnCreateView later hands back
        /// to mMapView.OnCreate.
        /// </summary>
        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            if (mMapView != null)
            {
                mMapView.OnSaveInstanceState(outState);
            }
        }
    }
}
