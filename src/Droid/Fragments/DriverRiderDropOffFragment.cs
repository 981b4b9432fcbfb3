/*
 * Shows the drop-off leg of the current trip. Labels are filled from the static
 * DriverAdapter.driverTripDetailEntity, a Street View panorama opens at the drop-off coordinates,
 * and the driver can dial dispatch or the destination and type a note. Complete submits the driver
 * event at index 4 of Constants.lstEvents. On success, a non-empty note is sent to the server
 * without being awaited, or saved locally when offline. FinalTask then stops and clears the static
 * timers in PickupDropInfoFragment, calls SQLHelper.RemoveItem for a leg listed by
 * DriverTripSearchFragment, and returns to DriverTripSearchFragment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Gms.Common.Apis;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Adapter;
using MeltaVo.Droid.Helper;
using MeltaVo.Models;
using MeltaVo.Services;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MeltaVo.Droid.Fragments
{
    /// <summary>
    /// Implements IOnStreetViewPanoramaReadyCallback so GetStreetViewPanoramaAsync can return the
    /// panorama.
    /// </summary>
    public class DriverRiderDropOffFragment : AndroidX.Fragment.App.Fragment, View.IOnClickListener, IOnStreetViewPanoramaReadyCallback
    {
        /// <summary>
        /// Set by the constructor or OnAttach; OnAttach keeps the current value when the host is
        /// not a DriverHomeActivity.
        /// </summary>
        private DriverHomeActivity context;
        TextView txtHeading, txAt, txtAtValue, txtRiderValue, txtReturn, txtPUNotesValue,
            txtTagesValue, txtDriverNotes;
        Button btnCallDispatch, btnCallDest, btnComplete;
        EditText editDriverNotes;
        StreetViewPanoramaView streetViewPanoramaFragment;
        /// <summary>
        /// Drop-off coordinates for Street View; assigned only when both coordinates in the entity
        /// are non-null.
        /// </summary>
        LatLng latLng;
        private string driverID = "-1";
        private string memberID = "-1";
        private string tripID;
        /// <summary>
        /// Captured once in FindControlsById and dialed by the two call buttons.
        /// </summary>
        private string contactDispatch;
        private string contactDestination;
        private string tripAddress = "";
        protected GoogleApiClient mGoogleApiClient;
        LinearLayout lldropoff;
        /// <summary>
        /// Kept so the touch handler can pass its window token when hiding the keyboard.
        /// </summary>
        View root;

        /// <summary>
        /// Needed for re-creation by the framework; context then comes from OnAttach.
        /// </summary>
        public DriverRiderDropOffFragment() : base()
        {
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            this.context = context as DriverHomeActivity ?? this.context;
        }

        public DriverRiderDropOffFragment(DriverHomeActivity context) : base()
        {
            this.context = context;

        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            root = inflater.Inflate(Resource.Layout.fragmentRideDropOff, container, false);

            streetViewPanoramaFragment = root.FindViewById<StreetViewPanoramaView>(Resource.Id.streetViewPanoramaFragment);
            // The panorama view needs OnCreate with the saved state before the panorama is
            // requested.
            streetViewPanoramaFragment.OnCreate(savedInstanceState);
            streetViewPanoramaFragment.GetStreetViewPanoramaAsync(this);
            FindControlsById(root);

            return root;
        }


        private void FindControlsById(View root)
        {
            // The heading label is in the activity layout, so it is found through context.
            txtHeading = context.FindViewById<TextView>(Resource.Id.txtHeading);
            txAt = root.FindViewById<TextView>(Resource.Id.txAt);
            txtAtValue = root.FindViewById<TextView>(Resource.Id.txtAtValue);
            txtRiderValue = root.FindViewById<TextView>(Resource.Id.txtRiderValue);
            txtReturn = root.FindViewById<TextView>(Resource.Id.txtReturn);
            txtPUNotesValue = root.FindViewById<TextView>(Resource.Id.txtPUNotesValue);
            txtTagesValue = root.FindViewById<TextView>(Resource.Id.txtTagesValue);
            txtDriverNotes = root.FindViewById<TextView>(Resource.Id.txtDriverNotes);
            editDriverNotes = root.FindViewById<EditText>(Resource.Id.editDriverNotes);
            btnCallDispatch = root.FindViewById<Button>(Resource.Id.btnCallDispatch);
            btnCallDest = root.FindViewById<Button>(Resource.Id.btnCallDest);
            btnComplete = root.FindViewById<Button>(Resource.Id.btnComplete);
            lldropoff = root.FindViewById<LinearLayout>(Resource.Id.lldropoff);

            // Joins the upper-cased parts of the first drop-off entry as "ADDRESS, CITY, STATE,
            // ZIP"; DropOff[0] and each part must be present.
            txtAtValue.Text = DriverAdapter.driverTripDetailEntity.DropOff[0].Address.ToUpper() + ", " + DriverAdapter.driverTripDetailEntity.DropOff[0].City.ToUpper() + ", " + DriverAdapter.driverTripDetailEntity.DropOff[0].State.ToUpper() + ", " + DriverAdapter.driverTripDetailEntity.DropOff[0].ZipCode.ToUpper();
            tripAddress = txtAtValue.Text;
            txtRiderValue.Text = DriverAdapter.driverTripDetailEntity.Rider.ToUpper();
            // Empty notes or tags hide their label instead of leaving it blank.
            if (!string.IsNullOrEmpty(DriverAdapter.driverTripDetailEntity.DONotes))
            {
                txtPUNotesValue.Text = DriverAdapter.driverTripDetailEntity.DONotes.ToUpper();
            }
            else
            {
                txtPUNotesValue.Visibility = ViewStates.Gone;
            }
            if (!string.IsNullOrEmpty(DriverAdapter.driverTripDetailEntity.Tags))
            {
                txtTagesValue.Text = DriverAdapter.driverTripDetailEntity.Tags.ToUpper();
            }
            else
            {
                txtTagesValue.Visibility = ViewStates.Gone;
            }
            txtHeading.Text = "DROP OFF ARRIVAL";
            // Convert.ToString gives an empty string for null, so a missing number dials only the
            // telUri prefix.
            contactDispatch = Convert.ToString(DriverAdapter.driverTripDetailEntity.DispatchNumber);
            contactDestination = Convert.ToString(DriverAdapter.driverTripDetailEntity.DropOff[0].DropOffPhoneNumber);
            // Null ids become "-1" through the empty-string check.
            memberID = string.IsNullOrEmpty(Convert.ToString(DriverAdapter.driverTripDetailEntity.MemberId)) ? "-1" : Convert.ToString(DriverAdapter.driverTripDetailEntity.MemberId);
            driverID = string.IsNullOrEmpty(Convert.ToString(DriverAdapter.driverTripDetailEntity.DriverId)) ? "-1" : Convert.ToString(DriverAdapter.driverTripDetailEntity.DriverId);
            tripID = string.IsNullOrEmpty(Convert.ToString(DriverAdapter.driverTripDetailEntity.TripLegId)) ? "-1" : Convert.ToString(DriverAdapter.driverTripDetailEntity.TripLegId);

            btnCallDispatch.SetOnClickListener(this);
            btnCallDest.SetOnClickListener(this);
            btnComplete.SetOnClickListener(this);

            // Touching the drop-off layout hides the soft keyboard opened by the notes field.
            lldropoff.Touch += Lldropoff_Touch;

            Button[] btnArry = { btnCallDispatch, btnCallDest, btnComplete };
            EditText[] editTextArray = { editDriverNotes};
            TextView[] txtArry = { txtHeading, txAt, txtAtValue, txtRiderValue, txtReturn,txtPUNotesValue,
                               txtTagesValue,txtDriverNotes};

            Utility.SettingFonts(editTextArray, txtArry, btnArry);
        }

        private void Lldropoff_Touch(object sender, View.TouchEventArgs e)
        {
            if (root != null)
            {
                InputMethodManager imm = (InputMethodManager)context.GetSystemService(Context.InputMethodService);
                // Flag 0 requests no special hide behavior; the token identifies the window the
                // keyboard belongs to.
                imm.HideSoftInputFromWindow(root.WindowToken, 0);
            }

        }

        /// <summary>
        /// With missing coordinates, latLng keeps its previous value, which is null on first use,
        /// and is passed as is to Utility.PopulateStreetview.
        /// </summary>
        public void OnStreetViewPanoramaReady(StreetViewPanorama panorama)
        {
            if (DriverAdapter.driverTripDetailEntity.latitudeDropOff != null && DriverAdapter.driverTripDetailEntity.longitudeDropOff != null)
            {
                latLng = new LatLng(Convert.ToDouble(DriverAdapter.driverTripDetailEntity.latitudeDropOff), Convert.ToDouble(DriverAdapter.driverTripDetailEntity.longitudeDropOff));
            }
            Utility.PopulateStreetview(panorama, latLng);
        }


        public void OnClick(View v)
        {
            int result = v.Id;
            switch (result)
            {
                case Resource.Id.btnCallDispatch:
                    var uriCall = Android.Net.Uri.Parse(Resources.GetString(Resource.String.telUri) + contactDispatch);
                    var intent = new Intent(Intent.ActionDial, uriCall);
                    StartActivity(intent);
                    break;
                case Resource.Id.btnCallDest:
                    var uriCall2 = Android.Net.Uri.Parse(Resources.GetString(Resource.String.telUri) + contactDestination);
                    var intent2 = new Intent(Intent.ActionDial, uriCall2);
                    StartActivity(intent2);
                    break;
                case Resource.Id.btnComplete:
                    // The returned Task is not awaited, so the click handler returns while the
                    // submission runs.
                    CompleteTripAsync();
                    break;

            }
        }

        /// <summary>
        /// Does nothing without a current position. On a successful submit it sends the note only
        /// if the note has non-whitespace text, then navigates; a false result leaves the screen
        /// unchanged.
        /// </summary>
        private async Task CompleteTripAsync()
        {
            if (DriverHomeActivity.currentGeoCodes != null)
            {
                using (Utility util = new Utility(context))
                {
                    var eventCompleted = await util.SubmitDriverEventDetail(tripID, driverID,
                        memberID, Constants.lstEvents[4], false);
                    if (eventCompleted)
                    {
                        if(!string.IsNullOrEmpty(editDriverNotes.Text.Trim())) 
                        {
                          // TripCompleteAPI is async void, so FinalTask runs once the note call
                          // reaches its first await. The fragment replace can therefore happen
                          // while that request is in flight.
                          TripCompleteAPI(Convert.ToString(DriverAdapter.driverTripDetailEntity.TripLegId)); 
                        }
                        FinalTask();
                    }
                }
            }
        }

        private void FinalTask()
        {
            // These PickupDropInfoFragment timers are static; stopping and nulling them keeps them
            // from running into the next trip.
            if (PickupDropInfoFragment.timerForDropoffArrival != null)
            {
                PickupDropInfoFragment.timerForDropoffArrival.Stop();
                PickupDropInfoFragment.timerForDropoffArrival = null;
            }
            if (PickupDropInfoFragment.timerForSignalR != null)
            {
                PickupDropInfoFragment.timerForSignalR.Stop();
                PickupDropInfoFragment.timerForSignalR.Dispose();
                PickupDropInfoFragment.timerForSignalR = null;
            }

            // Removal from local storage happens only for legs listed in
            // DriverTripSearchFragment.tripLegIds.
            if (DriverTripSearchFragment.tripLegIds != null)
            {
                if (DriverTripSearchFragment.tripLegIds.Contains(DriverAdapter.driverTripDetailEntity.TripLegId))
                {
                    var objSQL = new SQLHelper();
                    objSQL.RemoveItem(DriverAdapter.driverTripDetailEntity.TripLegId);
                }
            }
            AndroidX.Fragment.App.Fragment frag = null;
            // Returns to the search page; the back stack entry is named "TripSearch".
            DriverHomeActivity.pageName = "search";
            frag = new DriverTripSearchFragment(context);
            context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.flContent, frag).AddToBackStack("TripSearch").Commit();
        }

        //----------------------Trip Complete API Calling -----------------------
        private async void TripCompleteAPI(string TripLegId)
        {
            try
            {
                using (Utility util = new Utility(context))
                {
                    // When offline, the note is stored locally for later sync and no overlay is
                    // shown.
                    bool isInternet = util.CheckInternetConnection();
                    if (!isInternet)
                    {
                        InsertOfflineDriveNoteSync();
                        return;
                    }

                    // The overlay is static on Utility and is dismissed after the response, in
                    // catch, and again in finally.
                    Utility.Show_Overlay(context);
                    List<KeyValuePair<string, string>> keyvalue = new List<KeyValuePair<string, string>>();
                    // Sends the stored AuthToken under the OCPKey header name, plus the content
                    // type; a missing token gives a null value.
                    keyvalue.Add(new KeyValuePair<string, string>(Resources.GetString(Resource.String.OCPKey), SplashActivity.sharedPreferences.GetString(Resources.GetString(Resource.String.AuthToken), null)));
                    keyvalue.Add(new KeyValuePair<string, string>(Resources.GetString(Resource.String.Content_Type_Label), Resources.GetString(Resource.String.Content_Type_Value)));
                    // Builds a two-field JSON object by hand. JsonConvert.ToString quotes and
                    // escapes the note, so He said "ok" becomes "He said \"ok\"", and the trip leg
                    // id goes in as a quoted string, e.g. "1234".
                    string request = "{\"" + Resources.GetString(Resource.String.DriverNote) + "\":" + JsonConvert.ToString(editDriverNotes.Text) + ",\"" + Resources.GetString(Resource.String.TripLegId_Label) + "\":\"" + TripLegId + "\" }";
                    ServiceHelper apiSH = new ServiceHelper();
                    string result = await apiSH.GetRequest(request, Resources.GetString(Resource.String.addDriverNotesProfile), true, keyvalue, "POST");

                    string response = result.ToString();
                    var Json = JObject.Parse(response);
                    // The status field of the response is cast to int; only 200 reads back the
                    // trip leg id.
                    if ((int)Json[Resources.GetString(Resource.String.StatusText)] == 200)
                    {
                        var responseTripLegId = (int)Json[Resources.GetString(Resource.String.TripLegId)];
                    }
                    Utility.overlay.Dismiss();
                }
            }
            catch (Exception ex)
            {
                if (Utility.overlay != null)
                {
                    Utility.overlay.Dismiss();
                }
                // Any failure, including a missing or non-numeric status field, is logged with the
                // endpoint name in place of "##".
                Console.WriteLine(Resources.GetString(Resource.String.ErrorInCallingApi).Replace("##", Resources.GetString(Resource.String.addDriverNotesProfile)) + ex.StackTrace);
            }
            finally
            {
                if (Utility.overlay != null)
                {
                    Utility.overlay.Dismiss();
                }
            }
        }

        //--------------------------Insert Driver notes in local db ----------------------------
        public void InsertOfflineDriveNoteSync()
        {
            try
            {
                var objSQL = new SQLHelper();
                var objOffLineDataSync = objSQL.SelectTableOffLineDataSyncDB();
                OffLineDataSyncDB dbOffLineDataSync = new OffLineDataSyncDB();
                // Stores only the time of day, formatted H:mm:ss (e.g. 9:05:07), with no date.
                string timeString = DateTime.Now.ToString("H:mm:ss");
                dbOffLineDataSync.DriverNote = editDriverNotes.Text;
                // Convert.ToInt32 throws on a non-numeric TripLegId; the catch logs the error and
                // no row is inserted.
                dbOffLineDataSync.TripLegId = Convert.ToInt32(DriverAdapter.driverTripDetailEntity.TripLegId);
                dbOffLineDataSync.EventTime = timeString;
                dbOffLineDataSync.Flag = 1;
                objSQL.InsertIntoTable(dbOffLineDataSync);
                var objOfflineTrip = objSQL.SelectTableOffLineDataSyncDB();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
            }
        }
    }
}
