/*
 * Shows one kind of a member's trips (current, past or pending) in a list, fetched from the
 * "MemberTrips" service each time the view is built or the user swipes to refresh. OnCreate takes
 * the heading from the host activity, and OnCreateView binds the list, the empty-state panel and
 * the refresh control before calling LoadTrips with the type given at construction. LoadTrips
 * checks connectivity and awaits GetMemberTrips, which shows a non-cancelable overlay during the
 * request and hides it in a finally block. It then deserializes the JSON, sorts the chosen trips
 * and either binds an adapter or shows the empty-state message. The static context and isFirstTime
 * fields are shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Android.Content;
using Android.OS;
using AndroidX.Fragment.App;
using AndroidX.SwipeRefreshLayout.Widget;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Adapter;
using MeltaVo.Droid.Helper;
using MeltaVo.Models;
using MeltaVo.Models.MemberModel;
using MeltaVo.Services;

namespace MeltaVo.Droid.Fragments
{
   public class MemberTripsListFragment : AndroidX.Fragment.App.Fragment
    {
        /// <summary>
        /// Static; holds the host activity of the most recently created instance until that instance is destroyed.
        /// </summary>
        public static MemberHomeActivity context;
        /// <summary>
        /// Filled by LoadTrips for the current or past type and shown through MemberTripsAdapter.
        /// </summary>
        List<ProviderMemberTripsEntity> lstProviderMemberTripsEntity;
        /// <summary>
        /// Filled only for the pending type and shown through MemberRequestTripsAdapter.
        /// </summary>
        List<PendingTrip> lstPendingTripsEnitity;
        ListView lstview;
        TextView txtNoHistory;
        public TextView txtHeading;
        public TextView txtHeading2;
        RelativeLayout rlNoHistory;
        /// <summary>
        /// Compared against Constants.current, Constants.past and Constants.pending in LoadTrips to
        /// pick which list to deserialize.
        /// </summary>
        public string tripType = string.Empty;
        /// <summary>
        /// Starts true and is set false by OnResume of any instance; no shown code sets it back to
        /// true.
        /// </summary>
        public static bool isFirstTime = true;
        SwipeRefreshLayout swipeRefreshLayout;
        /// <summary>
        /// Created by Show_Overlay and hidden and dismissed in the finally block of GetMemberTrips.
        /// </summary>
        private OverlayActivity overlay;

        /// <summary>
        /// Writing the static field here replaces the host activity seen by all instances.
        /// </summary>
        public MemberTripsListFragment(MemberHomeActivity context,string type)
        {
            MemberTripsListFragment.context = context;
            tripType = type;
        }
        /// <summary>
        /// When this constructor is used, tripType keeps its empty default.
        /// </summary>
        public MemberTripsListFragment()
        {
            // Empty constructor required for fragment subclasses
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
               // Looks up the heading in the current host activity.
               context = Activity as MemberHomeActivity ?? context;
               // The lookup runs against the activity, not this fragment's view. If it yields
               // null, setting its text in OnCreateView throws, and the empty catch there skips
               // the rest of setup, including LoadTrips.
               txtHeading = Activity.FindViewById<TextView>(Resource.Id.txtHeading);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        public override void OnDestroy()
        {
            // Clears the shared field only while it still points at this fragment's host, so the
            // host of a newer instance is left in place.
            if (ReferenceEquals(context, Activity))
            {
                context = null;
            }
            base.OnDestroy();
        }
        public override void OnStart()
        {

            base.OnStart();


        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.MemberTripFragment, container, false);
            try
            {
                lstview = view.FindViewById<ListView>(Resource.Id.lstTrips);
                rlNoHistory = view.FindViewById<RelativeLayout>(Resource.Id.rlNoHistory);
                txtNoHistory = view.FindViewById<TextView>(Resource.Id.txtNoHistory);
                txtHeading.Text = Resources.GetString(Resource.String.yourtrip);
                swipeRefreshLayout = view.FindViewById<SwipeRefreshLayout>(Resource.Id.swiperefresh);
                
                swipeRefreshLayout.SetColorSchemeResources(Android.Resource.Color.HoloBlueBright,
                                                     Android.Resource.Color.HoloGreenLight,
                                                     Android.Resource.Color.HoloOrangeLight,
                                                     Android.Resource.Color.HoloRedLight);
                // Each swipe reloads the same tripType through HandleRefresh.
                swipeRefreshLayout.Refresh += HandleRefresh;
                Constants.isNoBackOnReviewYourTrip = false;
                // LoadTrips is async void and returns at its first await, so the flag below is
                // reset before the trips arrive.
                LoadTrips(tripType);
               
                Constants.isNotificationRecevied = false;
            }
            catch (Exception ex)
            {
            }
            return view;
        }

        

        public override void OnResume()
        {
            base.OnResume();
            isFirstTime = false;
        }
        void HandleRefresh(object sender, EventArgs e)
        {
            // Stops the swipe spinner at once; the overlay from GetMemberTrips is the progress
            // indicator during the reload.
            swipeRefreshLayout.Refreshing = false;
            LoadTrips(tripType );
        }

        /// <summary>
        /// Because this is async void, callers cannot await it; every exception is caught and
        /// logged at the end instead of reaching the caller.
        /// </summary>
        private async void LoadTrips(string tripType)
        {
            try
            {
                using (Utility util = new Utility(Activity))
                {
                    bool internetconn = util.CheckInternetConnection();
                    if (!internetconn)
                    {
                        Toast.MakeText(Activity,Resources.GetString(Resource.String.no_internet), ToastLength.Long).Show();
                        return;
                    }
                   // If GetMemberTrips returns an empty string, Json.NET deserializes it to null
                   // and the member access below throws into the outer catch.
                   string response = await GetMemberTrips();
                    
                    if (tripType == Constants.current)
                    {
                        // Current trips are sorted ascending by DateOfService, so the earliest
                        // trip comes first.
                        lstProviderMemberTripsEntity = JsonConvert.DeserializeObject<MemberTripResponseEntity>(response).MemberTripResponse.CurrentTrips.OrderBy(x => x.DateOfService).ToList();
                    }
                    if (tripType == Constants.past)
                    {
                        // Past trips are sorted descending, so the most recent trip comes first.
                        lstProviderMemberTripsEntity = JsonConvert.DeserializeObject<MemberTripResponseEntity>(response).MemberTripResponse.PastTrips.OrderByDescending(x =>x.DateOfService ).ToList();
                    }
                    if (tripType == Constants.pending)
                    {
                        var pendigtemp =   JsonConvert.DeserializeObject<MemberTripResponseEntity>(response).MemberTripResponse.PendingTrips.ToList();
                        if (pendigtemp != null)
                        {
                            // Re-parses the same response and sorts through Convert.ToDateTime. A
                            // DateOfService that it cannot convert throws and ends up in the outer
                            // catch with nothing bound.
                            lstPendingTripsEnitity = JsonConvert.DeserializeObject<MemberTripResponseEntity>(response).MemberTripResponse.PendingTrips.OrderByDescending(x => Convert.ToDateTime(x.DateOfService)).ToList();
                            if (lstPendingTripsEnitity != null)
                            {
                                // For example, 3 pending trips bind the adapter and hide the
                                // panel; 0 trips show the panel with the no-pending message.
                                if (lstPendingTripsEnitity.Count > 0)
                                {
                                    lstview.Adapter = new MemberRequestTripsAdapter((MemberHomeActivity)Activity, lstPendingTripsEnitity);
                                    rlNoHistory.Visibility = ViewStates.Gone;
                                }
                                else
                                {
                                    rlNoHistory.Visibility = ViewStates.Visible;
                                    txtNoHistory.Text = Resources.GetString(Resource.String.no_pending_trip_message);
                                }
                            }
                            else
                            {
                                rlNoHistory.Visibility = ViewStates.Visible;
                                txtNoHistory.Text = Resources.GetString(Resource.String.no_pending_trip_message);
                            }
                        }
                        else
                        {
                            rlNoHistory.Visibility = ViewStates.Visible;
                            txtNoHistory.Text = Resources.GetString(Resource.String.no_pending_trip_message);
                        }
                    }
                    else
                    {
                        // Covers the current and past types; the list stays null if neither branch
                        // above ran on any earlier load.
                        if (lstProviderMemberTripsEntity != null)
                        {
                            if (lstProviderMemberTripsEntity.Count > 0)
                            {
                                lstview.Adapter = new MemberTripsAdapter((MemberHomeActivity)Activity, lstProviderMemberTripsEntity);
                                rlNoHistory.Visibility = ViewStates.Gone;
                            }
                            else
                            {
                                rlNoHistory.Visibility = ViewStates.Visible;
                                // The current and past lists use the same no-pending message
                                // string when they are empty.
                                txtNoHistory.Text = Resources.GetString(Resource.String.no_pending_trip_message);
                            }

                        }
                        else
                        {
                            rlNoHistory.Visibility = ViewStates.Visible;
                            txtNoHistory.Text = Resources.GetString(Resource.String.no_pending_trip_message);
                        }
                    }
                }
            }
            
            catch (Exception ex)
            {
                System.Console.WriteLine("Error while loading trip: " + ex);
            }
        }
        /// <summary>
        /// Returns the raw JSON body, or an empty string when there is no connection. Errors from
        /// the request are rethrown to LoadTrips after the overlay is closed.
        /// </summary>
        async System.Threading.Tasks.Task<string> GetMemberTrips()
        {
            try
            {
                string responseJson = string.Empty;
                using (Utility util = new Utility(Activity))
                {
                    bool internetconn = util.CheckInternetConnection();
                    if (!internetconn)
                    {
                        Toast.MakeText(Activity, Resources.GetString(Resource.String.no_internet), ToastLength.Long).Show();
                        return "";
                    }

                    // The overlay is shown only after the connectivity check, so the early return
                    // never leaves one open.
                    Show_Overlay();
                    
                    List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
                    // The token value comes from SplashActivity's shared preferences and is null
                    // when no "token" entry is stored.
                    headers.Add(new KeyValuePair<string, string>(Resources.GetString(Resource.String.http_auth_header), SplashActivity.sharedPreferences.GetString("token", null)));

                    ServiceHelper serviceHelper = new ServiceHelper();

                    string emptyContent = string.Empty;
                    // Sends a GET to "MemberTrips" with an empty body; the remaining arguments are
                    // passed to ServiceHelper unchanged.
                    var requestResult = await serviceHelper.GetRequest(emptyContent, "MemberTrips", true, headers, "GET", 1);
                    responseJson = requestResult;
                }
                return responseJson;
            }
            catch
            {
                throw;
            }
            finally
            {
                // Runs on success, on the early return and on exceptions. The field is null only
                // if no overlay was ever created on this instance.
                if (overlay != null)
                {
                    overlay.Hide();
                    overlay.Dismiss();
                }
            }
        }
        /// <summary>
        /// Each call creates a new overlay and replaces the field. A failure is swallowed, so the
        /// request still proceeds without an overlay.
        /// </summary>
        public void Show_Overlay()
        {
            try
            { 
                overlay = new OverlayActivity(Activity);
                overlay.Show();
                // With touch-outside and back-button cancel both disabled, the overlay stays up
                // until GetMemberTrips dismisses it.
                overlay.SetCanceledOnTouchOutside(false);
                overlay.SetCancelable(false);
            }
            catch (Exception ex)
            {
            }
        }

        public void OnDismiss(IDialogInterface dialog)
        {
        }
    }
}
