/*
 * Lists a driver's trip legs in a RecyclerView in one of three modes, chosen by the stored role
 * and DriverHomeActivity.pageName. The "Driver" role gets a list by date. "SubContractorDriver"
 * gets a search by typed reservation id. The favourites page gets a list of favourites. Favourites
 * come from a local SQL table keyed by the logged-in email, and on the favourites page any
 * favourite whose trip leg the server no longer returns is deleted before binding. The chosen
 * vehicle and the day it was chosen are kept in shared preferences, and that choice is restored
 * only on the same day. Each network call starts an offline sync that is not awaited and shows an
 * overlay that is dismissed when it ends.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Adapter;
using MeltaVo.Droid.Helper;
using MeltaVo.Models;
using MeltaVo.Services;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace MeltaVo.Droid.Fragments
{
    public class DriverTripSearchFragment : AndroidX.Fragment.App.Fragment, ITextWatcher, View.IOnClickListener, View.IOnFocusChangeListener
    {
        DriverHomeActivity context;
        TextView txtHeading, txtDateValue, txtDate, txtVehicle, txtVehicleName;
        EditText editSearch;
        Spinner spinnerVehicle;
        RelativeLayout rlSearch;
        LinearLayout  llCalender;
        LinearLayout llMain;
        TextView txtNoHistory;
        RelativeLayout rlNoHistory,rlVehicle;
        private RecyclerView recycleView;
        private RecyclerView.LayoutManager layoutmngr;
        /// <summary>
        /// Rebuilt from the SQL table by GetFavTripIDs; every entry has exactly one pickup, one
        /// drop-off and IsStarred set to true.
        /// </summary>
        private List<DriverTrip> favouriteTrips;
        /// <summary>
        /// Set only from the completed-trips response on the favourites page; BindFavTrips needs it
        /// to be non-null.
        /// </summary>
        private List<int> assignedTripsIds;
        /// <summary>
        /// Static, so other code can read the distinct trip leg ids of the stored favourites; null
        /// when there are none.
        /// </summary>
        public static IEnumerable<int> tripLegIds;
        /// <summary>
        /// Static and shared; 0 means no vehicle is chosen, as with the "Select Vehicle" entry.
        /// </summary>
        public static int vehicleId;
        public List<VehicleList> vehicleLists;
        /// <summary>
        /// The trip leg hidden from search results because it has an offline record of the filtered
        /// kind; 0 when there is none.
        /// </summary>
        public int offlineTripLegId;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The parameterless constructor leaves context null, so the attached activity is used
            // as the host.
            if (context == null)
            {
                context = (DriverHomeActivity)Activity;
            }
        }

        /// <summary>
        /// True while a typed search is waiting or running, so further keystrokes do not queue more
        /// searches; reset in the finally block of GetSubContractorDriverTrips.
        /// </summary>
        bool IsWorking = false;
        /// <summary>
        /// Read once when the fragment instance is constructed, so it reflects the email stored at
        /// that moment.
        /// </summary>
        private string loggedInUser = SplashActivity.sharedPreferences.GetString("email", null);
        SQLHelper sQLHelper = new SQLHelper();

        public DriverTripSearchFragment()
        {
        }

        public DriverTripSearchFragment(DriverHomeActivity context)
        {
            this.context = context;
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {

            View view = inflater.Inflate(Resource.Layout.fragment_driver_trip_search, container, false);
            // The ride type is reset to "PickUp" each time this list is shown.
            SplashActivity.sharedPreferences.Edit().PutString("RideType", "PickUp").Commit();
            txtHeading = context.FindViewById<TextView>(Resource.Id.txtHeading);
            editSearch = view.FindViewById<EditText>(Resource.Id.editSearch);
            txtDate = view.FindViewById<TextView>(Resource.Id.txtDate);
            txtDateValue = view.FindViewById<TextView>(Resource.Id.txtDateValue);
            txtVehicle = view.FindViewById<TextView>(Resource.Id.txtVehicle);
            txtVehicleName = view.FindViewById<TextView>(Resource.Id.txtVehicleName);
            // This text in the DateFormat resource is sent as the date parameter by
            // HitDriverAssignedTripAPI, so the picker must keep it in the same format.
            txtDateValue.Text = DateTime.Now.ToString(Resources.GetString(Resource.String.DateFormat));
            llCalender = view.FindViewById<LinearLayout>(Resource.Id.llCalender);
            llMain = view.FindViewById<LinearLayout>(Resource.Id.llMain);
            rlNoHistory = view.FindViewById<RelativeLayout>(Resource.Id.rlNoHistory);
            rlVehicle = view.FindViewById<RelativeLayout>(Resource.Id.rlVehicle);
            txtNoHistory = view.FindViewById<TextView>(Resource.Id.txtNoHistory);
            rlSearch = view.FindViewById<RelativeLayout>(Resource.Id.rlSearch);
            recycleView = view.FindViewById<RecyclerView>(Resource.Id.recycleView);
            spinnerVehicle = view.FindViewById<Spinner>(Resource.Id.spinnerVehicle);

            llMain.RequestFocus(); // Move focus to parent layout.
            layoutmngr = new LinearLayoutManager(context);
            recycleView.SetLayoutManager(layoutmngr);

            txtHeading.Text = "TRIP SEARCH";

            // vehicles 
            Utility u = new Utility(context);
            vehicleLists= u.GetVehicleLists();
            // BindVehicles must run before CheckDate, because CheckDate selects a position in the
            // adapter and relies on the selection handler attached here.
            BindVehicles(vehicleLists);
            CheckDate();

            // Loads favourites before any fetch, so BindFavTrips has a non-null favouriteTrips
            // list when the favourites response arrives.
            GetFavTripIDs();
            // The pickup and drop-off screen's static timers are stopped and cleared, so they do
            // not keep firing once this list is shown.
            if (PickupDropInfoFragment.timerForDropoffArrival != null)
            {
                PickupDropInfoFragment.timerForDropoffArrival.Stop();
                PickupDropInfoFragment.timerForDropoffArrival = null;
            }
            if (PickupDropInfoFragment.timerForSignalR != null)
            {
                PickupDropInfoFragment.timerForSignalR.Stop();
                PickupDropInfoFragment.timerForSignalR = null;
            }
            // Only the two named roles change visibility; any other role leaves the layout
            // defaults in place.
            if (!string.IsNullOrEmpty(SplashActivity.sharedPreferences.GetString("role", null)))
            {
                switch (SplashActivity.sharedPreferences.GetString("role", null))
                {
                    case "Driver":
                        rlSearch.Visibility = ViewStates.Gone;
                        llCalender.Visibility = ViewStates.Visible;
                        // The favourites page lists its own trips below, so the date list is
                        // not fetched there.
                        if (DriverHomeActivity.pageName != "favourites")
                        {
                            HitDriverAssignedTripAPI();
                        }
                        break;
                    case "SubContractorDriver":
                        rlSearch.Visibility = ViewStates.Visible;
                        llCalender.Visibility = ViewStates.Gone;
                        break;
                }
            }

            // The page name is checked after the role, so on the favourites page the search box is
            // hidden whatever the role.
            if (DriverHomeActivity.pageName == "favourites")
            {
                GetSubContractorDriverTrips(true);
                rlSearch.Visibility = ViewStates.Gone;
                txtHeading.Text = "FAVORITE TRIP";
            }
            else if (DriverHomeActivity.pageName == "search")
            {
                rlSearch.Visibility = ViewStates.Visible;
                txtHeading.Text = "TRIP SEARCH";
            }

            txtDateValue.SetOnClickListener(this);

            editSearch.AddTextChangedListener(this);
            editSearch.OnFocusChangeListener = this;

            Utility.SettingFonts(new EditText[] { editSearch }, new TextView[] { txtHeading, txtDateValue, txtDate, txtVehicle, txtVehicleName }, null);

            return view;

        }

        /// <summary>
        /// Each entry reads "ModalName VehicleNo" and keeps the order of vehicleLists, so spinner
        /// position i is vehicleLists[i].
        /// </summary>
        public void BindVehicles( List<VehicleList> vehicleLists)
        {
            var adapter = new ArrayAdapter<string>(this.Context, Resource.Layout.SpinnerStyle, vehicleLists.Select(a => a.ModalName + " " + a.VehicleNo).ToList());
            adapter.SetDropDownViewResource(Resource.Layout.SpinnerDropDownStyle);
            spinnerVehicle.Adapter = adapter;
            spinnerVehicle.ItemSelected += SpinnerVehicle_ItemSelected;
        }

        private void SpinnerVehicle_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {

            try
            {
               
                // The entries are built from vehicleLists in order, so the position gives the
                // vehicle. The "Select Vehicle" entry (id 0) is treated as no selection. The list is
                // cleared and the search watcher is removed, so typing does not start a search
                // until a real vehicle is picked.
                if (vehicleLists[e.Position].VehicleId == 0)
                {                
                    vehicleId = 0;
                    recycleView.SetAdapter(new DriverAdapter(context, new List<DriverTrip>(), this));
                    rlNoHistory.Visibility = ViewStates.Gone;
                    llMain.RequestFocus(); // Move focus to parent layout.
                    editSearch.RemoveTextChangedListener(this);
                    editSearch.Text = "";
                }
                else
                {
                    vehicleId = vehicleLists[e.Position].VehicleId;

                   
                    editSearch.AddTextChangedListener(this);
                }
                
                // Saved as a string; CheckDate parses it back with Convert.ToInt32.
                SplashActivity.sharedPreferences.Edit().PutString("VehicleId", vehicleId.ToString()).Commit();

                string _keyvalue;
                DateTime _now = DateTime.Now.Date;
                // Stored as for example "03/07/2024". CheckDate reads it back with
                // Convert.ToDateTime in the same invariant culture, whatever the device's.
                _keyvalue = _now.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
                SplashActivity.sharedPreferences.Edit().PutString("DateWhenVehicleSelected", _keyvalue).Commit();
            }
            catch (Exception)
            {

                // Rethrows with the original stack; nothing is handled here.
                throw;
            }

        }

        /// <summary>
        /// Restores the vehicle only if it was chosen today. For example, a stored date of
        /// yesterday resets the spinner to position 0. A stored date of today with VehicleId "5"
        /// selects the index of vehicle 5. A missing date converts to DateTime.MinValue and a
        /// missing id to 0, so on first use position 0 is kept.
        /// </summary>
        public void CheckDate()
        {
            DateTime defaultDate = DateTime.Now.Date;
            DateTime previousDate = Convert.ToDateTime(SplashActivity.sharedPreferences.GetString("DateWhenVehicleSelected", null), CultureInfo.InvariantCulture);
            Utility util = new Utility(context);
            if (defaultDate != previousDate)
            {
                spinnerVehicle.SetSelection(0);
            }
            else
            {
                var vId = Convert.ToInt32(SplashActivity.sharedPreferences.GetString("VehicleId", null));

                if (vId != 0)
                {
                    // The list is reloaded so FindIndex searches the same source the spinner
                    // entries were built from.
                    vehicleLists = util.GetVehicleLists();
                    int index = vehicleLists.FindIndex(x => x.VehicleId == vId);
                    spinnerVehicle.SetSelection(index);
                }                    
            }
        }

        /// <summary>
        /// Converts the flat SQL rows for the logged-in user into DriverTrip objects, splitting
        /// pickup and drop-off columns into one-item lists, and refreshes tripLegIds. It also
        /// dismisses any overlay left showing.
        /// </summary>
        public void GetFavTripIDs()
        {
            var favTrips = sQLHelper.SelectTable(loggedInUser);

            favouriteTrips = new List<DriverTrip>();
            if (favTrips != null && favTrips.Count > 0)
            {
                foreach (var item in favTrips)
                {

                    DriverTrip driverTrip = new DriverTrip
                    {
                        PickUP = new List<PickUP>(),
                        DropOff = new List<DropOff>(),

                        TripLegId = item.TripLegId,
                        ReservationId = item.ReservationId,
                        FullReservationId = item.FullReservationId,
                        RiderNumber = item.RiderNumber,
                        DispatchNumber = item.DispatchNumber,
                        Rider = item.Rider,
                        Vehicle = item.Vehicle,
                        WillCall = item.WillCall,
                        LOS = item.LOS,
                        IsStarred = true,
                        Username = item.Username
                    };
                    PickUP pickUP = new PickUP()
                    {
                        Address = item.PickUpAddress,
                        State = item.PickUpState,
                        ZipCode = item.PickUpZipCode,
                        Time = item.PickUpTime,
                        City = item.PickUpCity,
                        Type = item.PickUpType,
                        PickUpPhoneNumber = item.PickUpPhoneNumber,
                        longitude = item.PickUplongitude,
                        latitude = item.PickUplatitude

                    };
                    driverTrip.PickUP.Add(pickUP);

                    DropOff dropOff = new DropOff()
                    {
                        Address = item.DropOffAddress,
                        State = item.DropOffState,
                        ZipCode = item.DropOffZipCode,
                        Time = item.DropOffTime,
                        City = item.DropOffCity,
                        Type = item.DropOffType,
                        DropOffPhoneNumber = item.DropOffPhoneNumber,
                        longitude = item.DropOfflongitude,
                        latitude = item.DropOfflatitude
                    };
                    driverTrip.DropOff.Add(dropOff);

                    favouriteTrips.Add(driverTrip);
                }

                // Distinct is lazy, so tripLegIds is evaluated against the list built in this call
                // each time it is enumerated.
                tripLegIds = favouriteTrips.Select(x => x.TripLegId).Distinct();
            }
            else
            {
                tripLegIds = null;
            }

            if (Utility.overlay != null)
            {
                Utility.overlay.Dismiss();
            }
        }

        /// <summary>
        /// Deletes stored favourites whose trip leg is not in assignedTripsIds, then binds what
        /// remains. For example, favourites 10, 11 and 12 with server ids 10 and 12 remove 11 from
        /// SQL, and after the reload 10 and 12 are shown.
        /// </summary>
        public void BindFavTrips()
        {
            bool isDeleted = false;
            foreach (var item in favouriteTrips)
            {
                if (!assignedTripsIds.Contains(item.TripLegId))
                {
                    sQLHelper.RemoveItem(item.TripLegId, loggedInUser);
                    isDeleted = true;
                }
            }
            // Reloading happens after the loop, because it replaces favouriteTrips, which the loop
            // is still enumerating.
            if (isDeleted)
                GetFavTripIDs();

            if (favouriteTrips != null && favouriteTrips.Count > 0)
            {
                recycleView.SetAdapter(new DriverAdapter(context, favouriteTrips, this));
                rlNoHistory.Visibility = ViewStates.Gone;
            }
            else
            {
                rlNoHistory.Visibility = ViewStates.Visible;
                txtNoHistory.Text = Resources.GetString(Resource.String.NoFutureTripsFound);
            }
        }

        public void OnClick(View v)
        {
            switch (v.Id)
            {
                case Resource.Id.txtDateValue:
                    // The picked date is written back in the DateFormat resource, and the date
                    // list is fetched again for it.
                    DatePickerFragment frag = DatePickerFragment.NewInstance(delegate (DateTime time)
                    {
                        txtDateValue.Text = time.ToString(Resources.GetString(Resource.String.DateFormat));
                        HitDriverAssignedTripAPI();
                    });
                    frag.Show(context.FragmentManager, DatePickerFragment.TAG);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Runs the completed-trips request. With isRequestedCompleteTrips true, it fetches every
        /// trip to prune and bind favourites. With false, it searches by the typed reservation id.
        /// As an async void method, its failures are caught and logged here, because callers cannot
        /// observe them.
        /// </summary>
        private async void GetSubContractorDriverTrips(bool isRequestedCompleteTrips)
        {

            try
            {
                using (Utility util = new Utility(context))
                {
                    bool IsInternetConnected = util.CheckInternetConnection();
                    if (!IsInternetConnected)
                    {
                        Toast.MakeText(context, Resources.GetString(Resource.String.ConnectivityProblem), ToastLength.Short).Show();
                        // Returning inside try still runs the finally block, so IsWorking is reset
                        // and a later keystroke can search again.
                        return;
                    }
                    OfflineDataSync();
                    Utility.Show_Overlay(context);
                    List<KeyValuePair<string, string>> nvc = new List<KeyValuePair<string, string>>();
                    nvc.Add(new KeyValuePair<string, string>(Resources.GetString(Resource.String.DriverId), SplashActivity.sharedPreferences.GetString(context.Resources.GetString(Resource.String.loggedDriverId), null)));
                    if (isRequestedCompleteTrips)
                    {
                        // "-" is sent in place of a reservation id to request the complete list.
                        nvc.Add(new KeyValuePair<string, string>(Resources.GetString(Resource.String.FullReservationId), "-"));
                    }
                    else
                    {
                        nvc.Add(new KeyValuePair<string, string>(Resources.GetString(Resource.String.FullReservationId), editSearch.Text));
                    }

                    ServiceHelper serviceHelper = new ServiceHelper();
                    string apikeyval = "";
                    string jsonResponse = await serviceHelper.GetRequest(apikeyval, Resources.GetString(Resource.String.HitCompletedDriverTripsURL), true, nvc, Resources.GetString(Resource.String.DriverUserName), 1);

                    // An empty response, a non-200 status or a set error flag leaves the current
                    // list unchanged.
                    if (jsonResponse != "")
                    {
                        List<DriverTrip> tripLegList = null;

                        DriverTripsEntity tripsEntity = JsonConvert.DeserializeObject<DriverTripsEntity>(jsonResponse);
                        if (tripsEntity.StatusCode == 200 && tripsEntity.HasError == 0)
                        {
                            if (tripsEntity.DriverTripResponse.DriverTrips.Count > 0)
                            {
                                tripLegList = tripsEntity.DriverTripResponse.DriverTrips;

                                if (!isRequestedCompleteTrips)
                                {
                                    var sqlHelper = new SQLHelper();
                                    var allOfflineRecords = sqlHelper.SelectTableOffLineDataSyncDB();
                                    // The trip that has an offline record of the filtered kind is
                                    // hidden from search results; with no such record none is.
                                    var offlineCr = sqlHelper.SelectTableOffLineDataSyncDB(1);
                                    offlineTripLegId = 0;
                                    if (offlineCr.Count > 0)
                                    {
                                        offlineTripLegId = offlineCr[0].TripLegId;
                                    }
                                    // With offlineTripLegId at 0, no trip is removed, assuming no
                                    // real trip leg has id 0.
                                    tripLegList = tripLegList.Where(x => x.TripLegId != offlineTripLegId).ToList();
                                    recycleView.SetAdapter(new DriverAdapter(context, tripLegList, this));
                                    rlNoHistory.Visibility = ViewStates.Gone;
                                }
                                else
                                {
                                    assignedTripsIds = tripLegList.Select(x => x.TripLegId).ToList();
                                    BindFavTrips();
                                }

                            }
                            else
                            {
                                // The message is shown but the previous adapter stays in place.
                                rlNoHistory.Visibility = ViewStates.Visible;
                                txtNoHistory.Text = Resources.GetString(Resource.String.NoFutureTripsFound);
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(Resources.GetString(Resource.String.ApiCatchMessage).Replace("##", Resources.GetString(Resource.String.HitCompletedDriverTripsURL)) + ex.StackTrace);
            }
            finally
            {
                if (Utility.overlay != null)
                {
                    Utility.overlay.Dismiss();
                }

                // Reset for both modes, which lets the next typed search start.
                IsWorking = false;
            }

        }

        /// <summary>
        /// Fetches the trips assigned to the logged-in driver for the date currently shown in
        /// txtDateValue.
        /// </summary>
        private async void HitDriverAssignedTripAPI()
        {
            try
            {
                using (Utility util = new Utility(context))
                {
                    bool IsInternetConnected = util.CheckInternetConnection();
                    if (!IsInternetConnected)
                    {
                        Toast.MakeText(context, Resources.GetString(Resource.String.ConnectivityProblem), ToastLength.Short).Show();
                        return;
                    }
                    Utility.Show_Overlay(context);
                    OfflineDataSync();
                    List<KeyValuePair<string, string>> nvc = new List<KeyValuePair<string, string>>();
                    nvc.Add(new KeyValuePair<string, string>(Resources.GetString(Resource.String.DriverId), SplashActivity.sharedPreferences.GetString(context.Resources.GetString(Resource.String.loggedDriverId), null)));
                    nvc.Add(new KeyValuePair<string, string>(Resources.GetString(Resource.String.APIParam_Date), txtDateValue.Text));
                    ServiceHelper serviceHelper = new ServiceHelper();
                    string apikeyval = "";
                    string jsonResponse = await serviceHelper.GetRequest(apikeyval, Resources.GetString(Resource.String.HitDriverTripsURL), true, nvc, Resources.GetString(Resource.String.DriverUserName), 1);

                    if (jsonResponse != "")
                    {
                        DriverTripsEntity tripsEntity = JsonConvert.DeserializeObject<DriverTripsEntity>(jsonResponse);
                        if (tripsEntity.StatusCode == 200 && tripsEntity.HasError == 0)
                        {
                            if (tripsEntity.DriverTripResponse.DriverTrips.Count > 0)
                            {
                                recycleView.SetAdapter(new DriverAdapter(context, tripsEntity.DriverTripResponse.DriverTrips, this));
                                rlNoHistory.Visibility = ViewStates.Gone;
                            }
                            else
                            {
                                rlNoHistory.Visibility = ViewStates.Visible;
                                txtNoHistory.Text = Resources.GetString(Resource.String.NoFutureTripsFound);
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(Resources.GetString(Resource.String.ApiCatchMessage).Replace("##", Resources.GetString(Resource.String.HitDriverTripsURL)) + ex.StackTrace);
            }
            finally
            {
                if (Utility.overlay != null)
                {
                    Utility.overlay.Dismiss();
                }
            }

        }
        /// <summary>
        /// Callers do not await this async void method; it starts the SignalR send, then awaits the
        /// upload of offline records while the caller's request runs alongside.
        /// </summary>
        public async void OfflineDataSync()
        {
            Utility util = new Utility(context);
            util.SendExistingRecordtoSignalR();
            await util.InsertOfflineSyncToOnline();
        }

        /// <summary>
        /// Only non-empty text starts a search, and only if none is pending. For example, typing
        /// "R1" and then "R12" within three seconds starts one search, and it uses "R12", because
        /// the text is read when the delay ends.
        /// </summary>
        public void AfterTextChanged(IEditable s)
        {
            if (s.ToArray().Count() > 0 && IsWorking == false)
            {
                IsWorking = true;

                System.Threading.ThreadPool.QueueUserWorkItem((o) => DoDelay());
            }
        }

        public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after)
        {
        }

        public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
        {
            // Clearing the box empties the list and hides the no-history message, without waiting
            // for a search.
            if (s.ToArray().Count() == 0)
            {
                recycleView.SetAdapter(new DriverAdapter(context, new List<DriverTrip>(), this));
                rlNoHistory.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Sleeps on a thread-pool thread, so the UI stays responsive, then runs the request on the
        /// UI thread because it touches views.
        /// </summary>
        private void  DoDelay()
        {
            System.Threading.Thread.Sleep(3000);
            context.RunOnUiThread(() => GetSubContractorDriverTrips(false));
        }

        public void OnFocusChange(View v, bool hasFocus)
        {

        }
        
        /// <summary>
        /// Opens the navigation dialog for the trip held in DriverAdapter's static field, using its
        /// first pickup's upper-cased address and its pickup coordinates, with "PU" as the leg
        /// kind.
        /// </summary>
        public void SimplifiedVersion()
        {
            DriverTripDetailEntity trip = DriverAdapter.driverTripDetailEntity;
            string tripAddress = trip.PickUP[0].Address.ToUpper() + ", " + trip.PickUP[0].City.ToUpper() + ", " + trip.PickUP[0].State.ToUpper() + ", " + trip.PickUP[0].ZipCode.ToUpper();
            Android.Gms.Maps.Model.LatLng latLng = new Android.Gms.Maps.Model.LatLng(Convert.ToDouble(trip.latitudePickUp), Convert.ToDouble(trip.longitudePickUp));
            NavigationDialogFragment navigationDialog = new NavigationDialogFragment(context, "PU", tripAddress, Convert.ToString(trip.TripLegId), trip.DriverId, trip.MemberId, latLng);
            navigationDialog.Show(context.FragmentManager, "NavigationDialogFragment");
        }
    }
}
