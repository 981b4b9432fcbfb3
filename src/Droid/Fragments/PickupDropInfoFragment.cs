/*
 * Shows the pickup or drop-off details of the trip held in the static
 * DriverAdapter.driverTripDetailEntity and chooses the mode from the "RideType" shared preference.
 * From this screen the driver can dial contacts, copy the address, or post a trip event and open a
 * map app. Static timers outlive each fragment instance. A 20 s timer stores and uploads the
 * driver's position through DriverGeoCode. In drop-off mode a 10 s timer watches the distance to
 * the pickup point, shows the navigation popup and starts a second 10 s timer that posts the
 * arrival event near the drop-off point. After a map launch, OnActivityResult uses the "fromMap"
 * preference flag to move on to the next screen.
 */
using System;
using System.Globalization;
using System.Timers;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Net;
using Android.Graphics;
using MeltaVo.Droid.Helper;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Adapter;
using Newtonsoft.Json;

using MeltaVo.Models;

using Android.Locations;

namespace MeltaVo.Droid.Fragments
{
    public class PickupDropInfoFragment : AndroidX.Fragment.App.Fragment,View.IOnClickListener, Android.Gms.Maps.IOnStreetViewPanoramaReadyCallback
    {
        /// <summary>
        /// Views filled in FindControlsById. txtHeading belongs to the host activity's layout, not
        /// to this fragment's view.
        /// </summary>
        TextView txtHeading,
            txtRiderValue,
            txtFavoriteMusicValue,
            txtPUNotesValue,
            txtTagesValue,
            txtAt,
            txtAtValue;
        ImageView imageViewRiderImage;        
        /// <summary>
        /// Upper-cased address of the stop being shown. It is filled in FindControlsById and reused
        /// as the popup's address text.
        /// </summary>
        string tripAddress = "";
        /// <summary>
        /// All of these route taps to OnClick. The "ForDO" buttons sit in the drop-off section and
        /// the others in the pickup section; only one section is visible at a time.
        /// </summary>
        Button
            btnNoShowForDO,
            btnCancelForDO,
            btnCallPickup,
            btnBack,
            btnCallDispatch,
            btnCallRider,
            btnStartRide,
            btnStartRideForDO,           
            btnCallRiderForDO,
            btnCallDestForDO,
            btnCallDispatchForDO;

        /// <summary>
        /// llMain and llPopup swap visibility: the details or the "do you want to navigate" popup,
        /// never both.
        /// </summary>
        LinearLayout
            llFavoriteMusic,
            llButtonSectionForPU,
            llButtonSectionForDO,
            llMain,
            llPopup;
        /// <summary>
        /// These timers are static, so one instance is shared by every PickupDropInfoFragment, and
        /// it keeps running after the fragment that started it is gone unless it is stopped.
        /// </summary>
        public static System.Timers.Timer timerForDropoffArrival = null;
        public static System.Timers.Timer timerForSignalR = null;        
        public static System.Timers.Timer timerForDOStartRide = null;
        public static System.Timers.Timer timerForPUStartRide = null;        

        /// <summary>
        /// Hosts the Street View preview. Its OnCreate is forwarded from OnCreateView before the
        /// async panorama request is made.
        /// </summary>
        Android.Gms.Maps.StreetViewPanoramaView streetViewPanoramaFragment;
        string memberUsername;
        /// <summary>
        /// The ids stay "-1" when the trip entity has no value. DriverGeoCode parses driverID and
        /// tripID with Convert.ToInt32, so "-1" becomes -1.
        /// </summary>
        string driverID = "-1", memberID = "-1", tripID, rideType, contactRider, contactPickup, contactDispatch, contactDestination;
        /// <summary>
        /// Stays null until OnStreetViewPanoramaReady runs with coordinates for the current mode.
        /// OpenNavigation reads it, so navigation depends on that callback having completed.
        /// </summary>
        Android.Gms.Maps.Model.LatLng latLng;        
        DriverHomeActivity context;
        Button btnCopy, btnYes, btnNo;
        ImageView imgCross;
        TextView txtAddress, txtDoyou;
        /// <summary>
        /// A single static upload payload shared by all instances. DriverGeoCode overwrites its ids
        /// and token and appends a position each time it runs.
        /// </summary>
        public static DriverLocationDetailsSignalR driverLocationDetailsSignalR = new DriverLocationDetailsSignalR();
        protected Android.Gms.Common.Apis.GoogleApiClient mGoogleApiClient;
        /// <summary>
        /// Android uses this parameterless constructor when it recreates the fragment; OnCreate
        /// then takes the host activity as the context.
        /// </summary>
        public PickupDropInfoFragment()
        {
        }

        /// <summary>
        /// Lets the host pass itself in directly, so context is set before OnCreate.
        /// </summary>
        public PickupDropInfoFragment(DriverHomeActivity context)
        {
            this.context = context;
        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The cast fails with an InvalidCastException if the hosting activity is not a
            // DriverHomeActivity.
            if (context == null)
            {
                context = (DriverHomeActivity)Activity;
            }

        }
        protected void BuildGoogleApiClient()
        {
            // The activity acts as both the connection listener and the failure listener. The
            // client is built but not connected here.
            mGoogleApiClient = new Android.Gms.Common.Apis.GoogleApiClient.Builder(context)
                .AddConnectionCallbacks(context)
                .AddOnConnectionFailedListener(context)
                .AddApi(Android.Gms.Location.LocationServices.API)
                .Build();
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The whole setup below sits in one try. Any exception, such as a missing first pickup
            // or drop-off entry, ends up as a toast that shows the stack trace, and the partly
            // filled view is still returned.
            View view = inflater.Inflate(Resource.Layout.fragment_pickupDropoff, container, false);
            try
            {
                this.FindControlsById(view);
               
                // Created only once per process because the field is static. Later visits reuse
                // the running timer, so only the first instance's handler is subscribed, and it
                // keeps ticking every 20 s.
                if (timerForSignalR== null)
                {
                    timerForSignalR = new System.Timers.Timer();                                  
                    timerForSignalR.Interval = 20000;
                    timerForSignalR.Elapsed += TimerForSignalR_Elapsed;
                    timerForSignalR.Start();
                }
               
                this.streetViewPanoramaFragment = (view.FindViewById<Android.Gms.Maps.StreetViewPanoramaView>(Resource.Id.svpanorama));
                this.streetViewPanoramaFragment.OnCreate(savedInstanceState);
                // The panorama arrives later through OnStreetViewPanoramaReady; this class is the
                // callback.
                this.streetViewPanoramaFragment.GetStreetViewPanoramaAsync(this);                
            }catch(Exception ex)
            {
                Toast.MakeText(context, ex.StackTrace, ToastLength.Long).Show();
            }          
            return view;
        }
        private void FindControlsById(View root)
        {
            txtRiderValue = root.FindViewById<TextView>(Resource.Id.txtRiderValue);
            txtFavoriteMusicValue = root.FindViewById<TextView>(Resource.Id.txtFavoriteMusicValue);
            txtPUNotesValue = root.FindViewById<TextView>(Resource.Id.txtPUNotesValue);
            txtTagesValue = root.FindViewById<TextView>(Resource.Id.txtTagesValue);
            txtHeading = (context as Android.App.Activity).FindViewById<TextView>(Resource.Id.txtHeading);
            imgCross = (ImageView)root.FindViewById(Resource.Id.imgCross);
            btnBack = (Button)root.FindViewById(Resource.Id.btnBack);
            btnCallDispatch = (Button)root.FindViewById(Resource.Id.btnCallDispatch);
            btnCallRiderForDO = (Button)root.FindViewById(Resource.Id.btnCallRiderForDO);
            btnStartRideForDO = (Button)root.FindViewById(Resource.Id.btnStartRideForDO);
            btnCallDestForDO = (Button)root.FindViewById(Resource.Id.btnCallDestForDO);
            btnNoShowForDO = (Button)root.FindViewById(Resource.Id.btnNoShowForDO);
            btnCancelForDO = (Button)root.FindViewById(Resource.Id.btnCancelForDO);
            btnCallDispatchForDO = (Button)root.FindViewById(Resource.Id.btnCallDispatchForDO);
            btnCallRider = (Button)root.FindViewById(Resource.Id.btnCallRider);
            btnCallPickup = (Button)root.FindViewById(Resource.Id.btnCallPickup);
            btnStartRide = (Button)root.FindViewById(Resource.Id.btnStartRide);
            llFavoriteMusic = (LinearLayout)root.FindViewById(Resource.Id.llFavoriteMusic);
            imageViewRiderImage = (ImageView)root.FindViewById(Resource.Id.imageViewRiderImage);
            txtAtValue = root.FindViewById<TextView>(Resource.Id.txtAtValue);
            txtAt = root.FindViewById<TextView>(Resource.Id.txtAt);
            llButtonSectionForPU = (LinearLayout)root.FindViewById(Resource.Id.llButtonSectionForPU);
            llButtonSectionForDO = (LinearLayout)root.FindViewById(Resource.Id.llButtonSectionForDO);
            llMain = (LinearLayout)root.FindViewById<LinearLayout>(Resource.Id.llMain);
            llPopup = (LinearLayout)root.FindViewById<LinearLayout>(Resource.Id.llpopup);
            txtAddress = root.FindViewById<TextView>(Resource.Id.txtAddress);
            txtDoyou = root.FindViewById<TextView>(Resource.Id.txtdo);
            btnCopy = root.FindViewById<Button>(Resource.Id.btncopy);
            btnYes = root.FindViewById<Button>(Resource.Id.btnYes);
            btnNo = root.FindViewById<Button>(Resource.Id.btnNo);
            // The default picture stays in place when the trip has no usable photo.
            imageViewRiderImage.SetImageResource(Resource.Drawable.defaultriderimge);
            if (!string.IsNullOrEmpty(DriverAdapter.driverTripDetailEntity.Rider))
            {
                txtRiderValue.Text = DriverAdapter.driverTripDetailEntity.Rider.ToUpper();
            }
            if (!string.IsNullOrEmpty(DriverAdapter.driverTripDetailEntity.FavMusicStation))
            {
                txtFavoriteMusicValue.Text = DriverAdapter.driverTripDetailEntity.FavMusicStation;
            }
            else
            {
                llFavoriteMusic.Visibility = ViewStates.Gone;
            }
            if (!string.IsNullOrEmpty(DriverAdapter.driverTripDetailEntity.Tags))
            {
                txtTagesValue.Text = DriverAdapter.driverTripDetailEntity.Tags.ToUpper();
            }
            else
            {
                txtTagesValue.Visibility = ViewStates.Gone;
            }
            // The photo is decoded only when it is non-empty and does not contain the member id.
            // The text after the first comma is taken as Base64; a value with no comma throws here
            // and is caught by OnCreateView.
            if (!string.IsNullOrEmpty(DriverAdapter.driverTripDetailEntity.Photo) && !DriverAdapter.driverTripDetailEntity.Photo.Contains(DriverAdapter.driverTripDetailEntity.MemberId))
            {
                var riderImage = DriverAdapter.driverTripDetailEntity.Photo;
                byte[] bitmapData = Convert.FromBase64String(riderImage.Split(',')[1]);
                SetUserImage(bitmapData);
            }
            contactDispatch = Convert.ToString(DriverAdapter.driverTripDetailEntity.DispatchNumber);
            // Both contact lookups index the first PickUP and DropOff entry whatever the mode, so
            // each list must hold at least one entry.
            contactDestination = Convert.ToString(DriverAdapter.driverTripDetailEntity.DropOff[0].DropOffPhoneNumber);
            contactRider = Convert.ToString(DriverAdapter.driverTripDetailEntity.MemberContact);
            contactPickup = Convert.ToString(DriverAdapter.driverTripDetailEntity.PickUP[0].PickUpPhoneNumber);
            // Convert.ToString yields null or empty for a missing value, and IsNullOrEmpty turns
            // either into the "-1" fallback. The member username falls back to null instead.
            memberID = string.IsNullOrEmpty(Convert.ToString(DriverAdapter.driverTripDetailEntity.MemberId)) ? "-1" : Convert.ToString(DriverAdapter.driverTripDetailEntity.MemberId);
            driverID = string.IsNullOrEmpty(Convert.ToString(DriverAdapter.driverTripDetailEntity.DriverId)) ? "-1" : Convert.ToString(DriverAdapter.driverTripDetailEntity.DriverId);
            tripID = string.IsNullOrEmpty(Convert.ToString(DriverAdapter.driverTripDetailEntity.TripLegId)) ? "-1" : Convert.ToString(DriverAdapter.driverTripDetailEntity.TripLegId);
            memberUsername = string.IsNullOrEmpty(Convert.ToString(DriverAdapter.driverTripDetailEntity.MemberUserName)) ? null : Convert.ToString(DriverAdapter.driverTripDetailEntity.MemberUserName);
            // Only the exact string "PickUp" selects pickup mode; null or any other value takes
            // the drop-off branch.
            rideType = SplashActivity.sharedPreferences.GetString("RideType", null);

            // The details are shown first and the popup stays hidden until a start-ride button or
            // the DO timer opens it.
            llMain.Visibility = ViewStates.Visible;
            llPopup.Visibility = ViewStates.Gone;
            if (rideType == "PickUp")
            {              
                if (!string.IsNullOrEmpty(DriverAdapter.driverTripDetailEntity.PUNotes))
                {
                    txtPUNotesValue.Text = DriverAdapter.driverTripDetailEntity.PUNotes.ToUpper();
                }
                else
                {
                    txtPUNotesValue.Visibility = ViewStates.Gone;
                }
                llButtonSectionForDO.Visibility = ViewStates.Gone;
                llButtonSectionForPU.Visibility = ViewStates.Visible;
                txtHeading.Text = "PICK UP INFO";
                // Address, City, State and ZipCode of the first pickup must all be non-null, since
                // each is upper-cased. For example "12 Main St", "Springfield", "IL", "62701"
                // becomes "12 MAIN ST, SPRINGFIELD, IL, 62701".
                txtAtValue.Text = DriverAdapter.driverTripDetailEntity.PickUP[0].Address.ToUpper() + ", " +
                                    DriverAdapter.driverTripDetailEntity.PickUP[0].City.ToUpper() + ", " +
                                    DriverAdapter.driverTripDetailEntity.PickUP[0].State.ToUpper() + ", " +
                                    DriverAdapter.driverTripDetailEntity.PickUP[0].ZipCode.ToUpper();
                tripAddress = txtAtValue.Text;
                
                // The event at index 0 of Constants.lstEvents is posted only when pageName is not
                // "PickupDropInfoBack" and a current location is known. It is sent without
                // awaiting its result.
                if (DriverHomeActivity.pageName != "PickupDropInfoBack" && DriverHomeActivity.currentGeoCodes!=null)
                {
                    using (Utility uti = new Utility(context))
                    {
                        uti.SubmitDriverEventDetail(tripID, driverID, memberID, Constants.lstEvents[0]);
                    }
                }
                // Resetting the marker means a later rebuild of the view, while pageName is not
                // "PickupDropInfoBack", posts the event again.
                if (DriverHomeActivity.pageName == "PickupDropInfoBack")
                {
                    DriverHomeActivity.pageName = "PickupDropInfo";
                }
                // The pickup timer gets a 10 s interval and a handler but is not started here, and
                // its handler is empty.
                if (timerForPUStartRide==null)
                {
                    timerForPUStartRide = new System.Timers.Timer();
                    timerForPUStartRide.Interval = 10000;
                    timerForPUStartRide.Elapsed += TimerForPUStartRide_Elapsed;
                }
              

            }
            else
            {
                if (!string.IsNullOrEmpty(DriverAdapter.driverTripDetailEntity.DONotes))
                {
                    txtPUNotesValue.Text = DriverAdapter.driverTripDetailEntity.DONotes.ToUpper();
                }
                else
                {
                    txtPUNotesValue.Visibility = ViewStates.Gone;
                }
                llButtonSectionForPU.Visibility = ViewStates.Gone;
                llButtonSectionForDO.Visibility = ViewStates.Visible;
                txtHeading.Text = "DROP-OFF INFO";
                // Same upper-cased joining as the pickup branch, using the first DropOff entry.
                txtAtValue.Text = DriverAdapter.driverTripDetailEntity.DropOff[0].Address.ToUpper() + ", " +
                                    DriverAdapter.driverTripDetailEntity.DropOff[0].City.ToUpper() + ", " +
                                    DriverAdapter.driverTripDetailEntity.DropOff[0].State.ToUpper() + ", " +
                                    DriverAdapter.driverTripDetailEntity.DropOff[0].ZipCode.ToUpper();
                tripAddress = txtAtValue.Text;               

                // Start is called before the Interval and Elapsed setup below. Each visit adds its
                // handler, and OnDestroyView removes it again.
                if (timerForDOStartRide == null)
                {
                    timerForDOStartRide = new System.Timers.Timer();                    
                    timerForDOStartRide.Start();
                }
                else
                {                    
                    timerForDOStartRide.Start();
                }
                timerForDOStartRide.Interval = 10000;
                timerForDOStartRide.Elapsed += TimerForDOStartRide_Elapsed;
            }

            // Prefixes the address with "PU:" or "DO:" using the same "PickUp" test as above.
            txtAt.Text = rideType == "PickUp" ? "PU:" : "DO:";
            txtAddress.Text = tripAddress;
            imgCross.SetOnClickListener(this);
            btnYes.SetOnClickListener(this);
            btnNo.SetOnClickListener(this);
            btnCopy.SetOnClickListener(this);
            btnStartRide.SetOnClickListener(this);
            btnCallDispatch.SetOnClickListener(this);
            btnCallDispatchForDO.SetOnClickListener(this);
            btnCallRider.SetOnClickListener(this);
            btnCallRiderForDO.SetOnClickListener(this);
            btnStartRideForDO.SetOnClickListener(this);
            btnCallDestForDO.SetOnClickListener(this);
            btnNoShowForDO.SetOnClickListener(this);
            btnCancelForDO.SetOnClickListener(this);
            btnCallPickup.SetOnClickListener(this);

            // Only the buttons and text views listed here get the helper's font setting. btnBack
            // is not included.
            Button[] buttons = { btnCopy, btnNo, btnYes, btnCallPickup, btnCallDispatch, btnCallDispatchForDO, btnCallRider,  btnStartRide, btnStartRideForDO, btnCallRiderForDO, btnCallDestForDO, btnNoShowForDO, btnCancelForDO};
            TextView[] textViews = { txtAddress, txtDoyou, txtHeading, txtAt, txtAtValue };
            Helper.Utility.SettingFonts(null, textViews, buttons);
        }          
      
        /// <summary>
        /// Nothing runs on a tick.
        /// </summary>
        private void TimerForPUStartRide_Elapsed(object sender, ElapsedEventArgs e)
        {            
        }
        /// <summary>
        /// The shared timer stops and loses this view's handler when the view goes, so a later
        /// visit does not add a second handler and no tick runs for a detached screen.
        /// </summary>
        public override void OnDestroyView()
        {
            if (timerForDOStartRide != null)
            {
                timerForDOStartRide.Stop();
                timerForDOStartRide.Elapsed -= TimerForDOStartRide_Elapsed;
            }
            base.OnDestroyView();
        }
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so the UI work is marshalled
        /// back through RunOnUiThread. OnDestroyView removes this handler, so no tick reaches a
        /// detached fragment. This distance check reads the pickup coordinates from the trip
        /// entity.
        /// </summary>
        private void TimerForDOStartRide_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Location.DistanceBetween writes the distance in metres into results[0]. A null
            // currentGeoCodes throws here on the timer thread.
            float[] results = new float[1];
            Android.Locations.Location.DistanceBetween(DriverHomeActivity.currentGeoCodes.Latitude, DriverHomeActivity.currentGeoCodes.Longitude, Convert.ToDouble(DriverAdapter.driverTripDetailEntity.latitudePickUp), Convert.ToDouble(DriverAdapter.driverTripDetailEntity.longitudePickUp), results);

            // Metres are divided by 1000 to get kilometres. For example, 150 m becomes 0.15, which
            // passes the 0.160934 test below, while 200 m becomes 0.2, which does not.
            double dist = results[0] / 1000f;//Convert in km
            // Within about 161 m of the pickup point, the popup and the arrival timer are started
            // on the UI thread.
            if (dist <= 0.160934)
            {
                Activity.RunOnUiThread(() =>
                {
                    DOAutoStartRide();
                });
            }
        }
        /// <summary>
        /// Runs every 10 s on a thread-pool thread after DOAutoStartRide or btnStartRideForDO,
        /// measuring the distance to the drop-off coordinates.
        /// </summary>
        private void TimerForDropoffArrival_Elapsed(object sender, ElapsedEventArgs e)
        {
            float[] results = new float[1];
            Android.Locations.Location.DistanceBetween(DriverHomeActivity.currentGeoCodes.Latitude, DriverHomeActivity.currentGeoCodes.Longitude, Convert.ToDouble(DriverAdapter.driverTripDetailEntity.latitudeDropOff), Convert.ToDouble(DriverAdapter.driverTripDetailEntity.longitudeDropOff), results);

            double dist = results[0] / 1000f;//Convert in km
            // The threshold is 402.336 m. For example, 380 m gives 0.38 and posts the arrival
            // event. Each tick inside the radius posts it again until a post succeeds and stops
            // the timer.
            if (dist <= 0.402336)
            {
                UpdateDropOffArriveStatus(memberID, driverID, tripID);
            }
        }
        /// <summary>
        /// Runs every 20 s on a thread-pool thread.
        /// </summary>
        private void TimerForSignalR_Elapsed(object sender, ElapsedEventArgs e)
        {           
                DriverGeoCode();           
        }        
        /// <summary>
        /// Fills the shared payload, appends the current position, stores the payload with
        /// SQLHelper and, when online, sends it through InsertGeocodesAsync. Any exception, such as
        /// a non-numeric id or a missing token preference, is only written to the console.
        /// </summary>
        public async void DriverGeoCode()
        {
            try
            {                                          
                driverLocationDetailsSignalR.DriverId = Convert.ToInt32(driverID);
                driverLocationDetailsSignalR.TriplegId = Convert.ToInt32(tripID);
                driverLocationDetailsSignalR.username = SplashActivity.sharedPreferences.GetString("username", null);
                driverLocationDetailsSignalR.MemberUsername = memberUsername;
                // The "bearer " prefix is stripped from the stored token. If that preference is
                // missing, Replace is called on null, and the resulting exception goes to the
                // catch below.
                driverLocationDetailsSignalR.Token = SplashActivity.sharedPreferences.GetString(context.Resources.GetString(Resource.String.PREFS_TOKEN), null).Replace("bearer ", "");

                // Without a known position the ids and token are still updated, but nothing is
                // stored or sent.
                if (DriverHomeActivity.currentGeoCodes != null)
                {
                    using (Utility utility = new Utility(context))
                    {
                            // Formatting and parsing the time again drops the sub-second part, so
                            // 14:05:07.832 is stored as 14:05:07.
                            string dt = DateTime.Now.ToString("yyyy-MM-dd H:mm:ss");
                            driverLocationDetailsSignalR.driverLocationsDetails.Add(new DriverLocationSignalR { Lat = DriverHomeActivity.currentGeoCodes.Latitude.ToString(CultureInfo.InvariantCulture), Long = DriverHomeActivity.currentGeoCodes.Longitude.ToString(CultureInfo.InvariantCulture), CurrentTime = Convert.ToDateTime(dt) });
                            SQLHelper sQLHelper = new SQLHelper();
                            // The store happens before the connectivity check, so positions are
                            // written locally even when offline.
                            var insertStatus = sQLHelper.InsertIntoTable(driverLocationDetailsSignalR);
                                if (utility.CheckInternetConnection())
                                {
                                    await utility.InsertGeocodesAsync(driverLocationDetailsSignalR);
                                }
                    }           
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Driver Geocode Exception :- " + ex.ToString());
            }

        }        
        /// <summary>
        /// Posts the event at index 6 of Constants.lstEvents. The parameters shadow the fields of
        /// the same names, but the callers pass those fields.
        /// </summary>
        private async void UpdateDropOffArriveStatus(string memberID,string driverID,string tripID)
        {
            using (Utility utility = new Utility(this.context))
            {
                var dropOffArriveEntity = await utility.SubmitDriverEventDetail(tripID, driverID, memberID, Constants.lstEvents[6]);
                // On a failed post the timer keeps running, so the next tick inside the radius
                // tries again.
                if (dropOffArriveEntity)
                {
                    // Both DOAutoStartRide and btnStartRideForDO stop the earlier timer before they
                    // replace the static field; the trip's completion may already have cleared it.
                    timerForDropoffArrival?.Stop();
                }
            }
        }
        public void OnStreetViewPanoramaReady(Android.Gms.Maps.StreetViewPanorama panorama)
        {
            // Picks the pickup or drop-off coordinates using the same "PickUp" test as
            // FindControlsById. If the chosen pair has a null part, latLng keeps its earlier
            // value, which is null on a first visit.
            if (rideType == "PickUp")
            {
                if (DriverAdapter.driverTripDetailEntity.latitudePickUp != null && DriverAdapter.driverTripDetailEntity.longitudePickUp != null)
                {
                    latLng = new Android.Gms.Maps.Model.LatLng(Convert.ToDouble(DriverAdapter.driverTripDetailEntity.latitudePickUp), Convert.ToDouble(DriverAdapter.driverTripDetailEntity.longitudePickUp));
                }
            }
            else
            if (DriverAdapter.driverTripDetailEntity.latitudeDropOff != null && DriverAdapter.driverTripDetailEntity.longitudeDropOff != null)
            {
                latLng = new Android.Gms.Maps.Model.LatLng(Convert.ToDouble(DriverAdapter.driverTripDetailEntity.latitudeDropOff), Convert.ToDouble(DriverAdapter.driverTripDetailEntity.longitudeDropOff));
            }
            Utility.PopulateStreetview(panorama, latLng);
        }
        private void SetUserImage(byte[] imgByteArr)
        {
            // DecodeByteArray reads the whole array from offset 0.
            Bitmap bmp = Android.Graphics.BitmapFactory.DecodeByteArray(imgByteArr, 0, imgByteArr.Length);
            imageViewRiderImage.SetImageBitmap(bmp);
            bmp.Dispose();
        }
        /// <summary>
        /// Posts eventType and, only if the post succeeds, sets "fromMap" to "1" and opens an
        /// ActionView intent. Its URI is the googleMapGeoCoord string resource followed by
        /// "lat,long" from latLng.
        /// </summary>
        protected async void OpenNavigation(string eventType)
        {
            using (Utility utility = new Utility(this.context))
            {
                // Without a current position nothing is posted and only a toast is shown.
                if (DriverHomeActivity.currentGeoCodes != null)
                {
                    var result= await utility.SubmitDriverEventDetail(tripID, driverID, memberID, eventType);
                    if (result)
                    {
                        SplashActivity.sharedPreferences.Edit().PutString("fromMap", "1").Commit();                            
                        var navIntent = new Intent(Android.Content.Intent.ActionView,
                        Android.Net.Uri.Parse(Resources.GetString(Resource.String.googleMapGeoCoord) + latLng.Latitude.ToString() + "," + latLng.Longitude.ToString()));
                        // The event at index 3 is sent for drop-off navigation and gets
                        // dropRequest; any other event gets pickRequest, which OnActivityResult
                        // uses to pick the next screen.
                        if (eventType == Constants.lstEvents[3])
                        {
                            StartActivityForResult(navIntent, (int)RequestValue.dropRequest);
                        }
                        else
                        {
                            StartActivityForResult(navIntent, (int)RequestValue.pickRequest);
                        }
                    }
                }
                else
                {
                    Toast.MakeText(context, Resource.String.curr_location_error, ToastLength.Long).Show();
                }
            }
        }
        /// <summary>
        /// Any result code is accepted. The request code picks the screen, and the "fromMap" flag
        /// must still be set.
        /// </summary>
        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            
            if (requestCode == (int)RequestValue.pickRequest  && !string.IsNullOrEmpty(SplashActivity.sharedPreferences.GetString("fromMap", null)))
            {                    
                    // Clearing the flag first means a second result for the same launch does not
                    // redirect twice.
                    SplashActivity.sharedPreferences.Edit().PutString("fromMap", null).Commit();
                    RedirectToDriverLocation();
            }
            else if (requestCode == (int)RequestValue.dropRequest && !string.IsNullOrEmpty(SplashActivity.sharedPreferences.GetString("fromMap", null)))
            {
                    SplashActivity.sharedPreferences.Edit().PutString("fromMap", null).Commit();
                RedirectToDriverRiderDropOff();
            }
        }
        /// <summary>
        /// Each redirect replaces flContent and adds to the back stack under the new pageName,
        /// so Back returns to this screen.
        /// </summary>
        private void RedirectToDriverRiderDropOff()
        {
            // Builds the next screen with the same host activity.
            AndroidX.Fragment.App.Fragment driverRiderDropOffFmt = new DriverRiderDropOffFragment(this.context);
            DriverHomeActivity.pageName = "DriverRiderDropOff";
            context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.flContent, driverRiderDropOffFmt).AddToBackStack(DriverHomeActivity.pageName).Commit();
        }
        /// <summary>
        /// Posts the event at index 3 and opens the drop-off screen only when the post succeeds;
        /// without a location it shows a toast instead.
        /// </summary>
        private async void RedirectToDriverRiderDropOffAsync()
        {
            using (Utility utility = new Utility(this.context))
            {
                if (DriverHomeActivity.currentGeoCodes != null)
                {
                    var result= await utility.SubmitDriverEventDetail(tripID, driverID, memberID, Constants.lstEvents[3]);
                    if (result)
                    {
                        RedirectToDriverRiderDropOff();
                    }
                }
                else
                {
                    Toast.MakeText(context, Resource.String.curr_location_error, ToastLength.Long).Show();
                }
            }
        }
        /// <summary>
        /// Same pattern as RedirectToDriverRiderDropOff, opening DriverLocationFragment under the
        /// "DriverLocation" page name.
        /// </summary>
        private void RedirectToDriverLocation()
        {
            AndroidX.Fragment.App.Fragment driverLocFmt = new DriverLocationFragment(this.context);
            DriverHomeActivity.pageName = "DriverLocation";
            context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.flContent, driverLocFmt).AddToBackStack(DriverHomeActivity.pageName).Commit();
        }
        /// <summary>
        /// Posts the event at index 1, the same event the pickup navigation sends, before opening
        /// the driver location screen.
        /// </summary>
        private async void RedirectToDriverLocationAsync()
        {
            using (Utility utility = new Utility(this.context))
            {
                if (DriverHomeActivity.currentGeoCodes != null)
                {
                    var result= await utility.SubmitDriverEventDetail(tripID, driverID, memberID, Constants.lstEvents[1]);
                    if (result)
                    {
                        RedirectToDriverLocation();
                    }
                }
                else
                {
                    Toast.MakeText(context, Resource.String.curr_location_error, ToastLength.Long).Show();
                }
            }
        }
        /// <summary>
        /// Called from TimerForDOStartRide_Elapsed on the UI thread once the driver is near the
        /// pickup point.
        /// </summary>
        public void DOAutoStartRide()
        {
            try
            {
                // A new timer is created on each call once the previous instance is stopped. It
                // checks every 10 s.
                timerForDropoffArrival?.Stop();
                timerForDropoffArrival = new System.Timers.Timer();
                timerForDropoffArrival.Interval = 10000;
                timerForDropoffArrival.Elapsed += TimerForDropoffArrival_Elapsed;
                timerForDropoffArrival.Start();

                // Shows the navigation popup in place of the details, as btnStartRideForDO does.
                llMain.Visibility = ViewStates.Gone;
                llPopup.Visibility = ViewStates.Visible;
                // Stopping the DO timer ends the repeated pickup-distance checks; its handler
                // stays attached until OnDestroyView.
                if (timerForDOStartRide != null)
                {
                    timerForDOStartRide.Stop();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }         
        public void PUAutoStartRide()
        {
        }
        /// <summary>
        /// Every listener set in FindControlsById is handled here. btnBack gets no listener and so
        /// has no case.
        /// </summary>
        public void OnClick(View v)
        {
            switch (v.Id)
            {
                // The address is copied, then the next screen follows without opening a map, after
                // the same event post that btnNo makes.
                case Resource.Id.btncopy:
                    ClipboardManager clipboard = (ClipboardManager)context.GetSystemService(Context.ClipboardService);
                    ClipData clip = ClipData.NewPlainText("Address", txtAddress.Text);
                    clipboard.PrimaryClip = clip;
                    if (rideType == "PickUp")
                    {
                        RedirectToDriverLocationAsync();
                    }
                    else
                    {
                        RedirectToDriverRiderDropOffAsync();
                    }
                    break;

                case Resource.Id.btnNo:
                    if (rideType == "PickUp")
                    {
                        RedirectToDriverLocationAsync();
                    }
                    else
                    {
                        RedirectToDriverRiderDropOffAsync();
                    }
                    break;
                case Resource.Id.btnCallRider:
                // ActionDial only opens the dialer with the number filled in, built from the tel
                // string resource and the stored contact.
                case Resource.Id.btnCallRiderForDO:
                    var uri = Android.Net.Uri.Parse(GetString(Resource.String.tel) + contactRider);
                    var riderIntent = new Intent(Intent.ActionDial, uri);
                    StartActivity(riderIntent);
                    break;
                case Resource.Id.btnCallDestForDO:
                    var destUri = Android.Net.Uri.Parse(GetString(Resource.String.tel) + contactDestination);
                    var descIntent = new Intent(Android.Content.Intent.ActionDial, destUri);
                    StartActivity(descIntent);
                    break;
                case Resource.Id.btnCallPickup:
                    var pickupUri = Android.Net.Uri.Parse(GetString(Resource.String.tel) + contactPickup);
                    var pickupIntent = new Intent(Intent.ActionDial, pickupUri);
                    StartActivity(pickupIntent);
                    break;
                case Resource.Id.btnCallDispatch:
                case Resource.Id.btnCallDispatchForDO:
                // The no-show and cancel buttons also dial the dispatch number; no trip event is
                // posted for them.
                case Resource.Id.btnNoShowForDO:
                case Resource.Id.btnCancelForDO:
                    var contactDispatchUri = Android.Net.Uri.Parse(GetString(Resource.String.tel) + contactDispatch);
                    var contactDispatchIntent = new Intent(Intent.ActionDial, contactDispatchUri);
                    StartActivity(contactDispatchIntent);
                    break;
                case Resource.Id.btnYes:
                    // The early break leaves the switch at once in pickup mode; both paths end the
                    // case.
                    if (rideType == "PickUp")
                    {
                        OpenNavigation(Constants.lstEvents[1]);
                        break;
                    }
                    else
                    {
                        OpenNavigation(Constants.lstEvents[3]);
                    }
                    break;
                // Closes the popup and shows the details again. Timers started by the start-ride
                // buttons keep running.
                case Resource.Id.imgCross:
                    llMain.Visibility = ViewStates.Visible;
                    llPopup.Visibility = ViewStates.Gone;
                    break;                                      
                case Resource.Id.btnStartRide:
                    llMain.Visibility = ViewStates.Gone;
                    llPopup.Visibility = ViewStates.Visible;
                    break;
                case Resource.Id.btnStartRideForDO:
                    // This stops and replaces any earlier arrival timer instance. Arrival is then
                    // checked every 10 s against the drop-off coordinates.
                    timerForDropoffArrival?.Stop();
                    timerForDropoffArrival = new System.Timers.Timer();
                    timerForDropoffArrival.Interval = 10000;
                    timerForDropoffArrival.Elapsed += TimerForDropoffArrival_Elapsed;
                    timerForDropoffArrival.Start();

                    llMain.Visibility = ViewStates.Gone;
                    llPopup.Visibility = ViewStates.Visible;
                    break;
            }
    }                                  
}
}
