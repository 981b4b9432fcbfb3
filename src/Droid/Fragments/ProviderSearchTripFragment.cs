/*
 * Collects a member's date of birth, date of service, insurance id and zip code, then searches for
 * that member's trips. When results come back, it hands the raw response text to
 * ProviderSearchResultTripFragment. The two date fields are not focusable and open a date picker
 * on touch, which writes the date in the dd_mm_yyyy resource format. The search sends the four
 * values as request headers on an empty GET through ServiceHelper.
 */
using System;
using System.Collections.Generic;
using System.Net.Http.Headers;
using System.Resources;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Helper;
using MeltaVo.Models;
using MeltaVo.Models.MemberModel;
using MeltaVo.Services;
using Newtonsoft.Json;

namespace MeltaVo.Droid.Fragments
{
    public class ProviderSearchTripFragment : AndroidX.Fragment.App.Fragment, View.IOnTouchListener, View.IOnClickListener
    {
        /// <summary>
        /// Host activity. Its fragment managers show the date picker and swap in the results, so
        /// OnCreate recovers it after recreation.
        /// </summary>
        ProviderHomeActivity providerHomeActivity;

        EditText editDOB, editDOS, editInsuranceID, editZip;
        Button btnSearch;
        public ProviderSearchTripFragment()
        {
        }

        public ProviderSearchTripFragment(ProviderHomeActivity providerHomeActivity)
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
            View view = inflater.Inflate(Resource.Layout.fragment_provider_search_trip, container, false);

            editDOB = view.FindViewById<EditText>(Resource.Id.editDOB);

            editDOS = view.FindViewById<EditText>(Resource.Id.editDOS);

            editInsuranceID = view.FindViewById<EditText>(Resource.Id.editInsuranceID);

            editZip = view.FindViewById<EditText>(Resource.Id.editZip);

            btnSearch = view.FindViewById<Button>(Resource.Id.btnSearch);

            // Without focus, the keyboard never opens for the date fields, so their text only
            // arrives through the picker callbacks.
            editDOB.Focusable = false;

            editDOS.Focusable = false;

            editDOS.SetOnTouchListener(this);

            editDOB.SetOnTouchListener(this);

            btnSearch.SetOnClickListener(this);

            return view;
        }


        public void OnClick(View v)
        {
            switch (v.Id)
            {
                case Resource.Id.btnSearch:
                    ProviderFollowTripEntity providerFollowTripEntity = new ProviderFollowTripEntity();
                    // Values are copied as typed; empty fields are not checked before the search.
                    providerFollowTripEntity.DateOfService = editDOS.Text;
                    providerFollowTripEntity.DOB = editDOB.Text;
                    providerFollowTripEntity.MemberId = editInsuranceID.Text;
                    providerFollowTripEntity.Zipcode = editZip.Text;
                    FollowMemeberTrip(providerFollowTripEntity);
                    break;
            }
        }

        /// <summary>
        /// Opens a picker only on the Down action, so one tap shows one dialog. Returning false
        /// leaves the event unconsumed.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            switch (v.Id)
            {
                case Resource.Id.editDOB:
                    if (e.Action == MotionEventActions.Down)
                    {
                        var frag = DatePickerFragment.NewInstance(delegate (DateTime time)
                        {
                            editDOB.Text = time.ToString(Resources.GetString(Resource.String.dd_mm_yyyy));
                        });

                        // Shown through the activity's platform FragmentManager, while the results
                        // screen is swapped in through SupportFragmentManager.
                        frag.Show(providerHomeActivity.FragmentManager, DatePickerFragment.TAG);
                    }
                    break;
                case Resource.Id.editDOS:
                    if (e.Action == MotionEventActions.Down)
                    {
                        var frag = DatePickerFragment.NewInstance(delegate (DateTime time)
                        {
                            editDOS.Text = time.ToString(Resources.GetString(Resource.String.dd_mm_yyyy));
                        });

                        frag.Show(providerHomeActivity.FragmentManager, DatePickerFragment.TAG);
                    }
                    break;
            }

            return false;
        }

        /// <summary>
        /// Runs the search in order: connection check, overlay, then a GET with the search fields
        /// as headers, followed by navigation or a toast.
        /// </summary>
        private async void FollowMemeberTrip(ProviderFollowTripEntity providerFollowTripEntity)
        {
            try
            {
                using (Utility util = new Utility(this.Activity))
                {
                    bool isInternetAvail = util.CheckInternetConnection();
                    if (!isInternetAvail)
                    {
                        Toast.MakeText(providerHomeActivity, Resources.GetString(Resource.String.there_is_no_internet_connectivity), ToastLength.Short).Show();
                        return;
                    }
                    Utility.Show_Overlay(providerHomeActivity);
                    List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
                    headers.Add(new KeyValuePair<string, string>(Resources.GetString(Resource.String.authorization), SplashActivity.sharedPreferences.GetString(Resources.GetString(Resource.String.access_token), null)));
                    // Each search field travels as a header value, with the header name taken from
                    // a string resource.
                    headers.Add(new KeyValuePair<string, string>(Resources.GetString(Resource.String.memberId), providerFollowTripEntity.MemberId));
                    headers.Add(new KeyValuePair<string, string>(Resources.GetString(Resource.String.dob), providerFollowTripEntity.DOB));
                    headers.Add(new KeyValuePair<string, string>(Resources.GetString(Resource.String.zipcode), providerFollowTripEntity.Zipcode));
                    headers.Add(new KeyValuePair<string, string>(Resources.GetString(Resource.String.dateOfService), providerFollowTripEntity.DateOfService));

                    ServiceHelper serviceHelper = new ServiceHelper();
                    string RequestContent = "";
                    var resultApi = await serviceHelper.GetRequest(RequestContent, Resources.GetString(Resource.String.followTrips), true, headers, Resources.GetString(Resource.String.HttpType_Get), 1);
                    var result = resultApi;
                    var _resultFollowTrip = JsonConvert.DeserializeObject<ProviderFollowTripResponseEntity>(result);
                    if (!String.IsNullOrEmpty(result))
                    {
                        // Navigates only when HasError is 0 and at least one trip came back; an
                        // error or an empty list shows NoDataFound.
                        if (_resultFollowTrip.HasError == 0 && _resultFollowTrip.result.Count > 0)
                        {
                            Bundle bundle = new Bundle();
                            // Passes the response text unchanged; ProviderSearchResultTripFragment
                            // parses it again from the "response" key.
                            bundle.PutString("response", result);
                            AndroidX.Fragment.App.Fragment fragment = null;
                            fragment = new ProviderSearchResultTripFragment(providerHomeActivity);
                            fragment.Arguments = bundle;
                            this.providerHomeActivity.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.contentFrame, fragment).Commit();
                        }
                        else
                        {
                            Toast.MakeText(this.Activity, Resources.GetString(Resource.String.NoDataFound), ToastLength.Short).Show();
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Logs the failure with the followTrips endpoint name in place of ## and the stack
                // trace appended.
                Console.WriteLine(Resources.GetString(Resource.String.catchExceptionPart1).Replace("##", Resources.GetString(Resource.String.followTrips)) + ex.StackTrace);
            }
            finally
            {
                // Also runs after the early no-connection return, when this call showed no
                // overlay.
                if (Utility.overlay != null)
                {
                    Utility.overlay.Dismiss();
                }
            }
        }



    }
}
