/*
 * Shows trip-search results passed in as a JSON string and lets a provider add the selected trip
 * legs. The Arguments bundle's "response" entry must hold the follow-trips search body, which
 * SearchTripsAdapter renders. On Done, the ids in the static SearchTripsAdapter.lstSelectedTrips
 * are joined with commas and posted. On success the selection is cleared and the provider home
 * fragment replaces this one in contentFrame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Adapter;
using MeltaVo.Droid.Helper;
using MeltaVo.Models;
using MeltaVo.Models.MemberModel;
using MeltaVo.Services;
using Newtonsoft.Json;

namespace MeltaVo.Droid.Fragments
{
    public class ProviderSearchResultTripFragment : AndroidX.Fragment.App.Fragment, View.IOnClickListener
    {

        private Button btnDone;
        /// <summary>
        /// Host activity, passed to the adapter and used for the overlay and fragment transactions;
        /// OnCreate recovers it from Activity after recreation.
        /// </summary>
        ProviderHomeActivity providerHomeActivity;

        RecyclerView recycleView;

        RecyclerView.LayoutManager layoutmngr;
        List<string> tripLegs = new List<string>();
        public ProviderSearchResultTripFragment()
        {
        }

        public ProviderSearchResultTripFragment(ProviderHomeActivity providerHomeActivity)
        {
            this.providerHomeActivity = providerHomeActivity;
        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (providerHomeActivity == null)
            {
                providerHomeActivity = (ProviderHomeActivity)Activity;
            }
        }


        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_provider_search_result_trip, container, false);

            btnDone = view.FindViewById<Button>(Resource.Id.btnDone);
            recycleView = view.FindViewById<RecyclerView>(Resource.Id.recycleView);
            layoutmngr = new LinearLayoutManager(this.Activity);
            recycleView.SetLayoutManager(layoutmngr);
            btnDone.SetOnClickListener(this);


            // Arguments must be set before the fragment is shown; a null bundle makes this line
            // throw.
            string result = this.Arguments.GetString("response");
            // With no response the list stays empty, and Done posts whatever ids the static
            // selection already holds.
            if (!String.IsNullOrEmpty(result))
            {
                var _resultFollowTrip = JsonConvert.DeserializeObject<ProviderFollowTripResponseEntity>(result);

                // The selection list AddTripsToProvider reads is static on SearchTripsAdapter, so
                // it is shared across adapter instances rather than held by this fragment.
                SearchTripsAdapter searchTripAdapter = new SearchTripsAdapter(providerHomeActivity, _resultFollowTrip.result);

                recycleView.SetAdapter(searchTripAdapter);
            }

            return view;
        }


        public void OnClick(View v)
        {
            switch (v.Id)
            {
                case Resource.Id.btnDone:
                    AddTripsToProvider();
                    break;
            }
        }

        /// <summary>
        /// Posts the selected trip leg ids to the addTrips endpoint. For example, a selection of
        /// "12" and "15" is sent as TripLegIds "12,15"; an empty selection sends an empty string.
        /// </summary>
        private async void AddTripsToProvider()
        {
            ProviderAddTripRequestEntity providerAddTripRequestEntity = new ProviderAddTripRequestEntity();
            providerAddTripRequestEntity.TripLegIds = string.Join(",", SearchTripsAdapter.lstSelectedTrips);
            try
            {
                using (Utility util = new Utility(this.Activity))
                {
                    bool isInternetAvail = util.CheckInternetConnection();
                    if (!isInternetAvail)
                    {
                        Toast.MakeText(this.Activity, Resources.GetString(Resource.String.there_is_no_internet_connectivity), ToastLength.Short).Show();
                        return;
                    }
                    Utility.Show_Overlay(providerHomeActivity);
                    List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
                    headers.Add(new KeyValuePair<string, string>(Resources.GetString(Resource.String.authorization), SplashActivity.sharedPreferences.GetString(Resources.GetString(Resource.String.access_token), null)));

                    ServiceHelper serviceHelper = new ServiceHelper();
                    var requestContent = JsonConvert.SerializeObject(providerAddTripRequestEntity);
                    // The HTTP method is the literal "POST", with the serialized request as the
                    // body.
                    var resultApi = await serviceHelper.GetRequest(requestContent, Resources.GetString(Resource.String.addTrips), true, headers, "POST", 1);
                    var result = resultApi;
                    if (!String.IsNullOrEmpty(result))
                    {
                        var data = JsonConvert.DeserializeObject<ProviderAddTripsResponseEntity>(result);
                        if (data.StatusCode == 200 && data.HasError == 0)
                        {
                            // Cleared only on success, so after a failure the same ids stay
                            // selected for a retry.
                            SearchTripsAdapter.lstSelectedTrips.Clear();
                            AndroidX.Fragment.App.Fragment fragment = null;

                            fragment = new ProviderHomeFragment(providerHomeActivity);
                            // Replaces this fragment in contentFrame without adding a back-stack
                            // entry.
                            this.providerHomeActivity.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.contentFrame, fragment).Commit();
                            Toast.MakeText(this.Activity, Resources.GetString(Resource.String.tripAddedSuccessfully), ToastLength.Short).Show();
                        }
                        else
                        {
                            Toast.MakeText(this.Activity, data.Message, ToastLength.Short).Show();
                        }
                    }
                    else
                    {
                        // A null or empty response is reported as a generic error.
                        Toast.MakeText(this.Activity, Resources.GetString(Resource.String.somethingWentWrong), ToastLength.Short).Show();
                    }
                }
            }
            catch (Exception e)
            {
                // Uses exception_message as the format and fills ## with the endpoint name before
                // the stack trace.
                Console.WriteLine(Resources.GetString(Resource.String.exception_message).Replace("##", Resources.GetString(Resource.String.addTrips)) + e.StackTrace);
            }
            finally
            {
                // Closes the overlay whether the request succeeded, failed or threw.
                if (Utility.overlay != null)
                {
                    Utility.overlay.Dismiss();
                }
            }
        }




    }
}
