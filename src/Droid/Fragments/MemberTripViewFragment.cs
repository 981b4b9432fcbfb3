/*
 * Shows the details of one member trip and maps its pickup and drop-off points. The trip comes
 * from JSON cached in shared preferences, read in OnCreateView, or from a member-info request in
 * GetNotificationTrip when Constants.isNotificationRecevied is set. OnResume and OnMapReady both
 * await GetNotificationTrip while that flag is set. Either path fills the labels, builds the
 * one-line address strings that OnMapReady passes to the route drawing, and calls BindStatus,
 * which fetches the live status and decides which action buttons show. The static activity
 * reference backs every Helper.Utility, toast and fragment transaction, and the MapView's
 * lifecycle is forwarded from the fragment's own.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Location;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Locations;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.App;
using MeltaVo.Droid.Activities;
using MeltaVo.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using static MeltaVo.Constants;

namespace MeltaVo.Droid.Fragments
{
    /// <summary>
    /// Implements IOnClickListener so the single OnClick handles all five buttons by view id, and
    /// IOnMapReadyCallback so the GetMapAsync call in OnCreateView reports back to OnMapReady.
    /// </summary>
    public class MemberTripViewFragment : AndroidX.Fragment.App.Fragment, View.IOnClickListener, IOnMapReadyCallback
    {
        /// <summary>
        /// Static, so every instance shares the activity set by the most recent constructor call
        /// or OnCreate; the parameterless constructor leaves it as it was.
        /// </summary>
        public static MemberHomeActivity context;
        /// <summary>
        /// Labels are bound in OnCreateView from this fragment's layout. The exception is
        /// txtHeading, which OnCreate looks up on the activity because that view belongs to the
        /// activity's layout.
        /// </summary>
        private TextView txtHeading, txtHeading2, txtPUTime, txtDOCityState, txtDOAddress, txtPUCityState, txtPUAddress, txtDOTime, txtMonth, txtDay, txtYear, tripId, tripIdValue, txtVendor, txtVendorValue, txtStatus, txtStatusValue, txtLOS, txtLOSValue;
        private Button btnTrackDriver, btnActivateTrip, btnCancelTrip, btnCallCenter, btnRateYourRide;
        private MapView mMapView;
        /// <summary>
        /// The trip being shown. It is set from the cached JSON in OnCreateView or rebuilt in
        /// GetNotificationTrip, and read by the status, rating, map and activation methods. Until
        /// one of those succeeds it is null, and those methods then throw into their own catch
        /// blocks.
        /// </summary>
        private ProviderMemberTripsEntity providerMemberTripsEntity;
        private DriverMemberInfoEntity driverMemberInfoEntity;
        /// <summary>
        /// Dialed by CallNumberButton; when it is empty the dialer falls back to a number from
        /// string resources.
        /// </summary>
        string callCenterNumber = string.Empty;
        string brookerNumber = string.Empty;
        /// <summary>
        /// Full addresses in the form "address, city, state zip", handed with the coordinates to
        /// FnProcessOnMap as marker text.
        /// </summary>
        string strPUAddress = string.Empty;
        string strDOAddress = string.Empty;
        /// <summary>
        /// Map received in OnMapReady. SetCameraPostion animates this field rather than its
        /// parameter, so it must be set before that call.
        /// </summary>
        private GoogleMap map12;
        /// <summary>
        /// Created lazily in OnCreateView for button styling only; the other methods build their
        /// own Helper.Utility.
        /// </summary>
        private Helper.Utility utility;

        public MemberTripViewFragment(MemberHomeActivity context)
        {
            MemberTripViewFragment.context = context;
        }
        public MemberTripViewFragment()
        {

        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Prefers the attached activity over any constructor argument, so a fragment
            // re-created by the system still gets a context.
            if (Activity is MemberHomeActivity homeActivity)
            {
                context = homeActivity;
            }
            try
            {
                // The view is looked up on the activity because this fragment's view does not
                // exist yet. A failure leaves txtHeading null, which OnCreateView checks before
                // setting the text.
                txtHeading = context.FindViewById<TextView>(Resource.Id.txtHeading);
            }
            catch (Exception ex)
            {

            }
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.MemberTripViewView, container, false);
            try
            {
                // Publishes which page is showing through a static field on the activity.
                MemberHomeActivity.MemberAppPageName = "MemberTripViewFragment";
                if (txtHeading != null)
                    txtHeading.Text = Resources.GetString(Resource.String.mt_upcomingTrip);


                txtMonth = view.FindViewById<TextView>(Resource.Id.txtMonth);
                txtDay = view.FindViewById<TextView>(Resource.Id.txtDay);
                txtYear= view.FindViewById<TextView>(Resource.Id.txtYear);
                txtPUTime = view.FindViewById<TextView>(Resource.Id.txtPUTime);
                txtDOTime = view.FindViewById<TextView>(Resource.Id.txtDOTime);
                txtPUAddress = view.FindViewById<TextView>(Resource.Id.txtPUAddress);
                txtPUCityState = view.FindViewById<TextView>(Resource.Id.txtPUCityState);
                txtDOAddress = view.FindViewById<TextView>(Resource.Id.txtDOAddress);
                txtDOCityState = view.FindViewById<TextView>(Resource.Id.txtDOCityState);

                tripId = view.FindViewById<TextView>(Resource.Id.tripId);
                tripIdValue = view.FindViewById<TextView>(Resource.Id.tripIdValue);
                txtVendor = view.FindViewById<TextView>(Resource.Id.txtVendor);
                txtVendorValue = view.FindViewById<TextView>(Resource.Id.txtVendorValue);
                txtStatus = view.FindViewById<TextView>(Resource.Id.txtStatus);
                txtStatusValue = view.FindViewById<TextView>(Resource.Id.txtStatusValue);
                txtLOS = view.FindViewById<TextView>(Resource.Id.txtLOS);
                txtLOSValue = view.FindViewById<TextView>(Resource.Id.txtLOSValue);

                btnCallCenter = view.FindViewById<Button>(Resource.Id.btnCallCenter);
                btnActivateTrip = view.FindViewById<Button>(Resource.Id.btnActivateTrip);
                btnCancelTrip = view.FindViewById<Button>(Resource.Id.btnCancelTrip);
                btnTrackDriver = view.FindViewById<Button>(Resource.Id.btnTrackDriver);
                btnRateYourRide = view.FindViewById<Button>(Resource.Id.btnRateYourRide);

              

                // When a notification opened this screen, the cached trip is skipped here and
                // GetNotificationTrip loads it later from OnResume or OnMapReady.
                if (!Constants.isNotificationRecevied)
                {
                    try
                    {
                    // A missing key yields null, and deserializing null throws. The inner catch
                    // swallows that, leaving the labels empty and BindStatus uncalled.
                    string memberData = SplashActivity.sharedPreferences.GetString(Resources.GetString(Resource.String.str_memberTrip), null);

                    providerMemberTripsEntity = JsonConvert.DeserializeObject<ProviderMemberTripsEntity>(memberData);
                    int tripLegId = providerMemberTripsEntity.TripLegId;

                    if (!string.IsNullOrEmpty(providerMemberTripsEntity.DateOfService.ToString()))
                    {
                        // Month, day and year go to separate labels. For example, day 5 of a March
                        // date shows "Mar" (culture-dependent via "MMM"), "5" and the four-digit
                        // year.
                        txtMonth.Text = Convert.ToDateTime(providerMemberTripsEntity.DateOfService).ToString("MMM");
                        txtDay.Text = Convert.ToDateTime(providerMemberTripsEntity.DateOfService).Day.ToString();
                        txtYear.Text = Convert.ToDateTime(providerMemberTripsEntity.DateOfService).Year.ToString();
                    }

                    tripIdValue.Text = providerMemberTripsEntity.ReservationId;
                    txtVendorValue.Text = providerMemberTripsEntity.Vendor;
                    txtStatusValue.Text = providerMemberTripsEntity.Status;
                    txtLOSValue.Text = providerMemberTripsEntity.LOS;

                    txtPUAddress.Text = providerMemberTripsEntity.PickupAddress;
                    // Gives "City, ST zip". Null parts concatenate as empty, so a trip with no
                    // city, state or zip shows ", " followed by a space.
                    txtPUCityState.Text = providerMemberTripsEntity.PickUpCity + ", " + providerMemberTripsEntity.PickupSate + " " + providerMemberTripsEntity.PickUpZipcode;

                    txtDOAddress.Text = providerMemberTripsEntity.DropoffAddress;
                    txtDOCityState.Text = providerMemberTripsEntity.DropOffCity + ", " + providerMemberTripsEntity.DropOffState + " " + providerMemberTripsEntity.DroppOffZipcode;

                    strPUAddress = providerMemberTripsEntity.PickupAddress + ", " + providerMemberTripsEntity.PickUpCity + ", " + providerMemberTripsEntity.PickupSate + " " + providerMemberTripsEntity.PickUpZipcode;
                    strDOAddress = providerMemberTripsEntity.DropoffAddress + ", " + providerMemberTripsEntity.DropOffCity + ", " + providerMemberTripsEntity.DropOffState + " " + providerMemberTripsEntity.DroppOffZipcode;

                    // A will-call trip with no pickup time shows WillCallValue in both slots; with
                    // a pickup time it shows that time and blanks drop-off. A scheduled trip with
                    // no pickup time leaves the pickup label as the layout set it.
                    if (providerMemberTripsEntity.Willcall)
                    {
                        if (string.IsNullOrEmpty(providerMemberTripsEntity.PickupTime))
                        {
                            txtPUTime.Text = WillCallValue;
                            txtDOTime.Text = WillCallValue;
                        }
                        else
                        {
                            txtPUTime.Text = providerMemberTripsEntity.PickupTime;
                            txtDOTime.Text = string.Empty;
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(providerMemberTripsEntity.PickupTime))
                        {
                            txtPUTime.Text = providerMemberTripsEntity.PickupTime;
                        }
                        if (!string.IsNullOrEmpty(providerMemberTripsEntity.DropOffTime))
                        {
                            txtDOTime.Text = providerMemberTripsEntity.DropOffTime;
                        }
                        else
                        {
                            txtDOTime.Text = string.Empty;
                        }
                    }
                    brookerNumber = Convert.ToString(providerMemberTripsEntity.BrokerNumber);
                    callCenterNumber = Convert.ToString(providerMemberTripsEntity.CallCenterNumber);
                    // BindStatus is async void. It continues after OnCreateView returns, and its
                    // failures stay inside its own catch.
                    BindStatus();
                    }
                    catch (Exception ex)
                    {
                    }
                }



                // Listeners are attached even if loading the trip failed, because that failure is
                // caught in the inner block.
                btnTrackDriver.SetOnClickListener(this);
                btnCancelTrip.SetOnClickListener(this);
                btnCallCenter.SetOnClickListener(this);
                btnActivateTrip.SetOnClickListener(this);
                btnRateYourRide.SetOnClickListener(this);

                TextView[] tabsWithArimo = { txtHeading,txtHeading2,txtPUTime, txtDOCityState, txtDOAddress, txtPUCityState, txtPUAddress, txtDOTime
                  , txtMonth, txtDay, txtYear , tripId, tripIdValue ,txtVendor, txtVendorValue , txtStatus
                    , txtStatusValue , txtLOS ,txtLOSValue};
                Button[] buttons = { btnTrackDriver, btnActivateTrip, btnCancelTrip, btnCallCenter, btnRateYourRide };
                // Applies shared fonts to every label and button. An entry whose lookup failed is
                // passed as null in the array.
                Helper.Utility.SettingFonts(null, tabsWithArimo, buttons);
                if (utility == null)
                {
                    utility = new Helper.Utility(context);
                }
                utility.SetButtonRadiusAndColor(buttons);

                // The MapView needs its own OnCreate with the saved state before GetMapAsync. The
                // lifecycle overrides below forward the rest of its calls, and OnMapReady fires
                // once the map is ready.
                mMapView = (MapView)view.FindViewById(Resource.Id.memberMapView);
                mMapView.OnCreate(savedInstanceState);
                if (mMapView != null)
                    mMapView.GetMapAsync(this);

            }
            catch (Exception ex)
            {
                
            }
            // Any binding failure above is swallowed, so the inflated view is returned even when
            // only partly bound.
            return view;
        }

        /// <summary>
        /// Replaces the cached status with the server's status for the trip leg, then sets button
        /// visibility. On the past tab it only runs the rating check. Otherwise the cancel button
        /// is hidden for the statuses at lstEvents positions 2, 3, 4, 6, 7, 8 and 9 and shown for
        /// any other, and the call button is shown. Anything other than past is then recorded as
        /// current. The shared overlay is dismissed in finally whether or not the request succeeds.
        /// </summary>
        public async void BindStatus()
        {
            try {
                Helper.Utility utility = new Helper.Utility(context);
                string tripStatus;
                string statusValue = await utility.GetTripStatus(providerMemberTripsEntity.TripLegId);
                tripStatus = statusValue;
                txtStatusValue.Text = tripStatus;
                if (MemberHomeFragment.selectedTab == past)  {
                    CheckRatingOrNot();
                    MemberHomeFragment.selectedTab = past;
                } else {
                    // Statuses are matched by list position, so these branches depend on the order
                    // of lstEvents.
                    if (tripStatus == lstEvents[7] || tripStatus == lstEvents[8] || tripStatus == lstEvents[9]) {
                        btnCancelTrip.Visibility = ViewStates.Invisible;
                    }
                    else if (tripStatus == lstEvents[2] || tripStatus == lstEvents[3] || tripStatus == lstEvents[4] || tripStatus == lstEvents[6]) {
                        btnCancelTrip.Visibility = ViewStates.Invisible;
                    }
                    else {
                        btnCancelTrip.Visibility = ViewStates.Visible;
                    }
                    btnCallCenter.Visibility = ViewStates.Visible;
                    MemberHomeFragment.selectedTab = current;
                }
               
            }
            catch (Exception ex) 
            {
            }
            finally {
                if (Helper.Utility.overlay != null) {
                    Helper.Utility.overlay.Dismiss();
                }
            }
            
        }
        /// <summary>
        /// Hides the rate button when the server reports the trip leg as already rated, or when the
        /// cached Status equals lstEvents 7, 8 or 9; otherwise it shows the button. The cached
        /// Status is used here, not the live one fetched in BindStatus.
        /// </summary>
        public async void CheckRatingOrNot()
        {
            try {
                Helper.Utility utility = new Helper.Utility(context);
                string tripStatus = providerMemberTripsEntity.Status;
                bool isRatingOrNot;
                bool retValue = await utility.GetIsRatingOrNot(providerMemberTripsEntity.TripLegId.ToString());
                isRatingOrNot = retValue;
                if (isRatingOrNot) {
                    btnRateYourRide.Visibility = ViewStates.Invisible;
                }
                else {
                    if (tripStatus == lstEvents[7] || tripStatus == lstEvents[8] || tripStatus == lstEvents[9]) {
                        btnRateYourRide.Visibility = ViewStates.Invisible;
                    }
                    else {
                        btnRateYourRide.Visibility = ViewStates.Visible;
                    }
                }
            }
            catch (Exception ex) 
            {
            }
        }
        /// <summary>
        /// Rebuilds the trip from the member-info response for the stored user id, then fills the
        /// same labels as OnCreateView. It marks the current tab before calling BindStatus. A null
        /// link in MemberDriverDetail.MemberDetail, or a date matching none of the formats, throws
        /// into the catch. The labels, addresses and coordinates then keep their previous values.
        /// </summary>
        public async Task GetNotificationTrip() {
            try
            {
                string memberId = SplashActivity.sharedPreferences.GetString(Resources.GetString(Resource.String.str_userId), null);
                Helper.Utility utility = new Helper.Utility(context);
                driverMemberInfoEntity = await utility.GetMemberInfo(memberId);
                providerMemberTripsEntity = new ProviderMemberTripsEntity();
                providerMemberTripsEntity.TripLegId = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.TripLegId;
                providerMemberTripsEntity.ReservationId = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.ReservationId;
                providerMemberTripsEntity.Status = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.Status;
                
                string receivedDate = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.DateOfService;

                // Define the formats the received date string can be in
                string[] possibleFormats = { "dd-MMM-yyyy", "yyyy-MM-dd", "dd-MM-yyyy", "M/d/yyyy","dd MMM yyyy", "dd MMMM yyyy", "dd/MM/yyyy", "MM/dd/yyyy"};
                // ParseExact tries every format in order and takes the first one that matches, so
                // an ambiguous value such as "03/04/2024" is read as M/d. A value that matches
                // no format throws, and that is caught below. formattedDate is never used.
                string formattedDate = DateTime.ParseExact(receivedDate, possibleFormats, CultureInfo.InvariantCulture, DateTimeStyles.None).ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
                // Parsed a second time with the same format list to keep the DateTime itself for
                // the labels below.
                providerMemberTripsEntity.DateOfService = DateTime.ParseExact(receivedDate, possibleFormats, CultureInfo.InvariantCulture,DateTimeStyles.None);
                
                providerMemberTripsEntity.Vendor = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.vendor;
                providerMemberTripsEntity.LOS = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.LOS;
                providerMemberTripsEntity.Willcall = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.Willcall;
                providerMemberTripsEntity.PickupTime = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.PickUpTime;

                providerMemberTripsEntity.PickupAddress = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.PickupAddress;
                providerMemberTripsEntity.PickUpCity = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.PickUpCity;
                providerMemberTripsEntity.PickupSate = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.PickupSate;
                providerMemberTripsEntity.PickUpZipcode = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.PickUpZipcode;
                // Coordinates are copied so OnMapReady can place the route and SetCameraPostion
                // can frame it.
                providerMemberTripsEntity.PickUpLatitude = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.PickUpLatitude;
                providerMemberTripsEntity.PickUpLongitude = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.PickUPLongitude;
                
                providerMemberTripsEntity.CallCenterNumber = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.CallCenterNumber;
                providerMemberTripsEntity.DropoffAddress = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.DropoffAddress;
                providerMemberTripsEntity.DropOffCity = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.DropOffCity;
                providerMemberTripsEntity.DropOffState = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.DropOffState;
                providerMemberTripsEntity.DroppOffZipcode = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.DroppOffZipcode;
                providerMemberTripsEntity.DropOffTime = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.DropOffTme;
                providerMemberTripsEntity.DropOffLatitude = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.DropOffLatitude;
                providerMemberTripsEntity.DropOffLongitude = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.DropOffLongitude;

                if (!string.IsNullOrEmpty(providerMemberTripsEntity.DateOfService.ToString()))
                {
                    txtMonth.Text = Convert.ToDateTime(providerMemberTripsEntity.DateOfService).ToString("MMM");
                    txtDay.Text = Convert.ToDateTime(providerMemberTripsEntity.DateOfService).Day.ToString();
                    txtYear.Text = Convert.ToDateTime(providerMemberTripsEntity.DateOfService).Year.ToString();
                }

                tripIdValue.Text = providerMemberTripsEntity.ReservationId;
                txtVendorValue.Text = providerMemberTripsEntity.Vendor;
                txtStatusValue.Text = providerMemberTripsEntity.Status;
                txtLOSValue.Text = providerMemberTripsEntity.LOS;

                txtPUAddress.Text = providerMemberTripsEntity.PickupAddress;
                txtPUCityState.Text = providerMemberTripsEntity.PickUpCity + ", " + providerMemberTripsEntity.PickupSate + " " + providerMemberTripsEntity.PickUpZipcode;

                txtDOAddress.Text = providerMemberTripsEntity.DropoffAddress;
                txtDOCityState.Text = providerMemberTripsEntity.DropOffCity + ", " + providerMemberTripsEntity.DropOffState + " " + providerMemberTripsEntity.DroppOffZipcode;

                strPUAddress = providerMemberTripsEntity.PickupAddress + ", " + providerMemberTripsEntity.PickUpCity + ", " + providerMemberTripsEntity.PickupSate + " " + providerMemberTripsEntity.PickUpZipcode;
                strDOAddress = providerMemberTripsEntity.DropoffAddress + ", " + providerMemberTripsEntity.DropOffCity + ", " + providerMemberTripsEntity.DropOffState + " " + providerMemberTripsEntity.DroppOffZipcode;

                if (providerMemberTripsEntity.Willcall)
                {
                    if (string.IsNullOrEmpty(providerMemberTripsEntity.PickupTime)) {
                        txtPUTime.Text = WillCallValue;
                        txtDOTime.Text = WillCallValue;
                    }
                    else {
                        txtPUTime.Text = providerMemberTripsEntity.PickupTime;
                        txtDOTime.Text = string.Empty;
                    }
                }
                else {
                    if (!string.IsNullOrEmpty(providerMemberTripsEntity.PickupTime)) {
                        txtPUTime.Text = providerMemberTripsEntity.PickupTime;
                    }
                    if (!string.IsNullOrEmpty(providerMemberTripsEntity.DropOffTime)) {
                        txtDOTime.Text = providerMemberTripsEntity.DropOffTime;
                    }
                    else {
                        txtDOTime.Text = string.Empty;
                    }
                }
                callCenterNumber = Convert.ToString(providerMemberTripsEntity.CallCenterNumber);

                // Forces BindStatus down its current-tab branch, so it runs the cancel-button
                // logic instead of the rating check.
                MemberHomeFragment.selectedTab = Constants.current;
                BindStatus();
            }
            catch (Exception ex) 
            {
            }
            finally {
                // Dismissed here too, because a throw before BindStatus means that method's own
                // finally never runs.
                if (Helper.Utility.overlay != null) {
                    Helper.Utility.overlay.Dismiss();
                }
            }
        }

        /// <summary>
        /// async void override. The map resumes first, and then a notification-opened trip is
        /// loaded. OnMapReady also awaits GetNotificationTrip while the flag is set, so the trip
        /// may be fetched twice.
        /// </summary>
        public override async void OnResume()
        {
            base.OnResume();
            if (mMapView != null) {
                mMapView.OnResume();
            }
            if (Constants.isNotificationRecevied) {
                await GetNotificationTrip();
            }
            
        }
        public override void OnPause()
        {
            // Pauses the MapView before the fragment's base call.
            if (mMapView != null) {
                mMapView.OnPause();
            }
            
            base.OnPause();
        }

        public override void OnDestroy()
        {
            if (mMapView != null) {
                // A NullReferenceException from the map teardown is only logged, so base.OnDestroy
                // still runs.
                try {
                    mMapView.OnDestroy();
                }
                catch (NullReferenceException exMessage) {
                    System.Console.WriteLine(exMessage.Message);
                }
            }
            
            base.OnDestroy();
        }

        public override void OnLowMemory()
        {
            base.OnLowMemory();
            if (mMapView != null) {
                mMapView.OnLowMemory();
            }
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            if (mMapView != null) {
                // The MapView stores its state in the same bundle that later reaches
                // mMapView.OnCreate in OnCreateView.
                mMapView.OnSaveInstanceState(outState);
            }
            
        }

        public void OnClick(View v)
        {
            // Activate, call and track clear the notification flag so a later OnResume or
            // OnMapReady does not refetch the trip. Cancel and rate leave the flag as it is. Those
            // two first check connectivity and return with a toast when offline. Every navigation
            // replaces the content frame under the same TabDriverFragment tag and is added to the
            // back stack.
            switch (v.Id)
            {
                case Resource.Id.btnActivateTrip:
                    Constants.isNotificationRecevied = false;
                    WillCallTrip();
                    break;

                case Resource.Id.btnCallCenter:
                    Constants.isNotificationRecevied = false;
                    CallNumberButton();
                    break;

                case Resource.Id.btnTrackDriver:
                    Constants.isNotificationRecevied = false;
                    AndroidX.Fragment.App.Fragment fragment = null;
                    fragment = new MemberTrackDriverFragment(context);
                    // Replaces this screen in the activity's content frame and adds it to the back
                    // stack, so Back returns here.
                    context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, fragment, Constants.TabDriverFragment).AddToBackStack(null).Commit();
                    break;
                case Resource.Id.btnCancelTrip:
                    Helper.Utility utility = new Helper.Utility(context);
                    if (!utility.CheckInternetConnection())
                    {
                        Toast.MakeText(context, context.Resources.GetString(Resource.String.str_noInterInConnection), ToastLength.Long).Show();
                        return;
                    }
                    AndroidX.Fragment.App.Fragment fragment1 = null;
                    fragment1 = new MemberTripCancellationFragment(context);
                    context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, fragment1, Constants.TabDriverFragment).AddToBackStack(null).Commit();
                    break;
                case Resource.Id.btnRateYourRide:
                    Helper.Utility utility2 = new Helper.Utility(context);
                    if (!utility2.CheckInternetConnection())
                    {
                        Toast.MakeText(context, context.Resources.GetString(Resource.String.str_noInterInConnection), ToastLength.Long).Show();
                        return;
                    }
                    AndroidX.Fragment.App.Fragment fragment3 = null;
                    fragment3 = new MemberRateDriverFragment(context);
                    context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, fragment3, Constants.TabDriverFragment).AddToBackStack(null).Commit();
                    break;
            }

        }

        /// <summary>
        /// Opens the dialer with ActionDial, which only pre-fills the number and needs no call
        /// permission. The URI is the string resource named type followed by the trip's call center
        /// number, or a resource fallback number when that is empty. Any failure, such as no app
        /// handling the intent, shows a toast instead.
        /// </summary>
        public void CallNumberButton()
        {
            try
            {
                if (!string.IsNullOrEmpty(callCenterNumber))
                {
                    Android.Net.Uri uri = Android.Net.Uri.Parse(Resources.GetString(Resource.String.type) + callCenterNumber);
                    Intent intent = new Intent(Intent.ActionDial, uri);
                    StartActivity(intent);
                }
                else
                {
                    Android.Net.Uri uri = Android.Net.Uri.Parse(Resources.GetString(Resource.String.type) + Resources.GetString(Resource.String.str_tpca_call_number));
                    Intent intent = new Intent(Intent.ActionDial, uri);
                    StartActivity(intent);
                }
            }
            catch (Exception ex)
            {
                Toast.MakeText(context, context.Resources.GetString(Resource.String.str_callSupport), ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// When offline it returns with a toast, leaving the map blank. Otherwise it stores the
        /// map, loads a notification trip if needed, frames both points and has FnProcessOnMap draw
        /// the route with the full address strings. If no trip was loaded,
        /// providerMemberTripsEntity is null and the catch shows the map-error toast.
        /// </summary>
        public async void OnMapReady(GoogleMap googleMap)
        {
            try
            {
                Helper.Utility utility = new Helper.Utility(context);
                if (!utility.CheckInternetConnection())
                {
                    Toast.MakeText(context, context.Resources.GetString(Resource.String.str_noInterInConnection), ToastLength.Long).Show();
                    return; 
                }
                map12 = googleMap;
                map12.MapType = GoogleMap.MapTypeNormal;
                if (Constants.isNotificationRecevied)
                {
                    await GetNotificationTrip();
                }
                LatLng source = new LatLng(Convert.ToDouble(providerMemberTripsEntity.PickUpLatitude), Convert.ToDouble(providerMemberTripsEntity.PickUpLongitude));
                LatLng destination = new LatLng(Convert.ToDouble(providerMemberTripsEntity.DropOffLatitude), Convert.ToDouble(providerMemberTripsEntity.DropOffLongitude));
                SetCameraPostion(map12);
                Helper.Utility memberUtility = new Helper.Utility(context);
                memberUtility.FnProcessOnMap(source, strPUAddress, destination, strDOAddress, map12, null);
            }
            catch (Exception ex)
            {
                Toast.MakeText(context, context.Resources.GetString(Resource.String.str_unableToGetMap), ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Fits the camera to a bounds box holding the pickup and drop-off points. The connectivity
        /// check repeats the one in OnMapReady, and any exception is only logged, so route drawing
        /// still runs afterward.
        /// </summary>
        private void SetCameraPostion(GoogleMap map)
        {
            try
            {
                Helper.Utility utility = new Helper.Utility(context);
                if (!utility.CheckInternetConnection()) {
                    Toast.MakeText(context, context.Resources.GetString(Resource.String.str_noInterInConnection), ToastLength.Long).Show();
                    return;
                }
                CameraPosition.Builder builder = CameraPosition.InvokeBuilder();

                double midLat = (Convert.ToDouble(providerMemberTripsEntity.PickUpLatitude) + Convert.ToDouble(providerMemberTripsEntity.DropOffLatitude)) / 2;
                double midLon = (Convert.ToDouble(providerMemberTripsEntity.PickUpLongitude) + Convert.ToDouble(providerMemberTripsEntity.DropOffLongitude)) / 2;

                LatLng centerOfRoute = new LatLng(midLat, midLon);

                LatLng source, destination;

                // Sets the starting point
                source = new LatLng(Convert.ToDouble(providerMemberTripsEntity.PickUpLatitude), Convert.ToDouble(providerMemberTripsEntity.PickUpLongitude));

                // Sets the destination point
                destination = new LatLng(Convert.ToDouble(providerMemberTripsEntity.DropOffLatitude), Convert.ToDouble(providerMemberTripsEntity.DropOffLongitude));

                LatLngBounds.Builder builderForZoom = new LatLngBounds.Builder();

                var locations = new List<LatLng> { source, destination };

                foreach (var location in locations)
                {
                    builderForZoom.Include(location);
                }

                int width = Resources.DisplayMetrics.WidthPixels;
                int height = Resources.DisplayMetrics.HeightPixels;

                // Padding is 10% of screen width, truncated: 1080 px gives 108, and 1085 px gives
                // 108.5, cast to 108.
                int paddings = (int)(width * 0.10); // 10% padding

                LatLngBounds bounds = builderForZoom.Build();

                 map12.AnimateCamera(CameraUpdateFactory.NewLatLngBounds(bounds, paddings));
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error for Map ready :- " + ex.ToString());
            }

        }

        /// <summary>
        /// Asks the server to activate the trip leg and shows a placing-trip toast first. A true
        /// result swaps the activate button for track driver. False or an exception leaves both
        /// buttons unchanged with no further message.
        /// </summary>
        public async void WillCallTrip()
        {
            try {
                Helper.Utility utility = new Helper.Utility(context);
                Toast.MakeText(context, Resources.GetString(Resource.String.str_placingaTrip), ToastLength.Long).Show();
                bool isTripPlaced;
                bool retValue = await utility.GetActiveMemberTrip(providerMemberTripsEntity.TripLegId);
                isTripPlaced = retValue;
                if (isTripPlaced) 
                {
                    btnActivateTrip.Visibility = ViewStates.Gone;
                    btnTrackDriver.Visibility = ViewStates.Visible;
                }
            }
            catch (Exception ex) 
            {
            }
        }
    }
}
