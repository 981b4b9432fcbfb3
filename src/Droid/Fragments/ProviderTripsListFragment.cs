/*
 * Lists a provider's current or past trips, picked by the type string given at construction. When
 * the view is created, and again on each pull-to-refresh, LoadTrips awaits GetProviderTrips and
 * takes the CurrentTrips or PastTrips list out of the JSON. It then binds a ProviderTripsAdapter,
 * or shows the no-history panel when the list is null or empty. This fragment shows and closes its
 * own overlay through its overlay field.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using MeltaVo.Droid.Adapter;
using MeltaVo.Droid.Helper;
using MeltaVo.Models;
using MeltaVo.Services;
using Newtonsoft.Json;
using AndroidX.SwipeRefreshLayout.Widget;
using MeltaVo.Droid.Activities;

namespace MeltaVo.Droid.Fragments
{
    public class ProviderTripsListFragment : AndroidX.Fragment.App.Fragment
    {
        ProviderHomeActivity context;
        List<ProviderMemberTripsEntity> lstProviderMemberTripsEntity;
        ListView lstview;
        TextView txtNoHistory;
        RelativeLayout rlNoHistory;
        /// <summary>
        /// Compared with "current" and "past" in LoadTrips. Any other value never assigns the list,
        /// so it stays null and the empty panel is shown.
        /// </summary>
        string tripType;
        SwipeRefreshLayout swipeRefreshLayout;

        public ProviderTripsListFragment()
        {
        }

        /// <summary>
        /// The activity is used for the adapter, the connection check and the overlay.
        /// </summary>
        public ProviderTripsListFragment(ProviderHomeActivity context, string type)
        {
            this.context = context;
            tripType = type;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // On recreation through the parameterless constructor, the host activity is taken from
            // the fragment, but tripType stays null.
            if (context == null)
            {
                context = (ProviderHomeActivity)Activity;
            }
        }

        public override void OnStart()
        {
            base.OnStart();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.NMFragmentProviderTripsList, container, false);
            lstview = view.FindViewById<ListView>(Resource.Id.listview);
            rlNoHistory = view.FindViewById<RelativeLayout>(Resource.Id.rlNoHistory);
            txtNoHistory = view.FindViewById<TextView>(Resource.Id.txtNoHistory);
            swipeRefreshLayout = view.FindViewById<SwipeRefreshLayout>(Resource.Id.swiperefresh);
            // Setting style for swipe refresh
            swipeRefreshLayout.SetColorSchemeResources(new int[] { Android.Resource.Color.HoloBlueBright, Android.Resource.Color.HoloGreenLight, Android.Resource.Color.HoloOrangeLight, Android.Resource.Color.HoloRedLight });
            // Pull-to-refresh loads the trips again.
            swipeRefreshLayout.Refresh += HandleRefresh;
            LoadTrips(tripType);
            return view;
        }
        void HandleRefresh(object sender, EventArgs e)
        {
            LoadTrips(tripType);
            // LoadTrips is async void and not awaited, so the spinner stops as soon as the request
            // has started, not when the data arrives.
            swipeRefreshLayout.Refreshing = false;
        }
        private async void LoadTrips(string tripType)
        {
            // Gets "" when offline or when the call throws. Json.NET returns null for an empty
            // string, so the ?. chain yields a null list and the empty panel appears.
            string result = await GetProviderTrips();

            if (tripType == "current")
            {
                lstProviderMemberTripsEntity = JsonConvert.DeserializeObject<ProviderTripResponseEntity>(result)?.ProviderTrips?.CurrentTrips;
            }
            if (tripType == "past")
            {
                lstProviderMemberTripsEntity = JsonConvert.DeserializeObject<ProviderTripResponseEntity>(result)?.ProviderTrips?.PastTrips;
            }
            // A null list and an empty list both lead to the same message.
            if (lstProviderMemberTripsEntity != null && lstProviderMemberTripsEntity.Count > 0)
            {
                lstview.Adapter = new ProviderTripsAdapter(context, lstProviderMemberTripsEntity);
                rlNoHistory.Visibility = ViewStates.Gone;
            }
            else
            {
                rlNoHistory.Visibility = ViewStates.Visible;
                txtNoHistory.Text = "Trips are not available. Please pull down to refresh the page.";
            }
        }

        private async System.Threading.Tasks.Task<string> GetProviderTrips()
        {
            try
            {
                string jwebdata = string.Empty;
                using (MeltaVo.Droid.Helper.Utility util = new Helper.Utility(context))
                {
                    var hasInternet = util.CheckInternetConnection();
                    if (!hasInternet)
                    {
                        // Returns without a toast. The caller shows the empty panel instead.
                        return "";
                    }
                    Show_Overlay();

                    List<KeyValuePair<string, string>> keyValues = new List<KeyValuePair<string, string>>();

                    // The header name and the token key are literals here, where the profile
                    // fragment reads them from string resources.
                    keyValues.Add(new KeyValuePair<string, string>("Authorization", SplashActivity.sharedPreferences.GetString("token", null)));

                    ServiceHelper serviceHelper = new ServiceHelper();
                    string json = string.Empty;
                    string data = await serviceHelper.GetRequest(json, "GetProviderTrips", true, keyValues, "GET", 1);
                    jwebdata = data;
                }
                return jwebdata;
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception in GetProviderTrips API" + e.StackTrace);
                return "";
            }
            finally
            {
                // Closes the overlay this fragment opened, on success, on an offline return after
                // it was shown, and after an exception.
                if (overlay != null)
                {
                    overlay.Dismiss();
                }
            }
        }
        /// <summary>
        /// Replaced by each Show_Overlay call. The finally in GetProviderTrips dismisses the latest
        /// one.
        /// </summary>
        OverlayActivity overlay;

        public void Show_Overlay()
        {
            try
            {
                overlay = new OverlayActivity(context);
                overlay.Show();
                // With outside touches and back presses disabled, only the finally in
                // GetProviderTrips closes the overlay.
                overlay.SetCanceledOnTouchOutside(false);
                overlay.SetCancelable(false);

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        public void OnDismiss(IDialogInterface dialog)
        {

        }
    }
}
