/*
 * Shows one trip's details, fills a spinner with cancellation reasons from the server, and after
 * the rider picks a reason and confirms, posts a cancel request and swaps in the home screen. Trip
 * data comes from one of two places: the JSON stored under "memberTripSelected" in shared
 * preferences, or a member-info lookup by the notification trip id when
 * Constants.isNotificationRecevied is set. Both paths fill providerMemberTripsEntity, whose
 * TripLegId the cancel request later sends. The spinner handler records the chosen reason in
 * memberTripCancellationEntity and opens the confirmation dialog, whose Yes button starts
 * TripCancelled. OnCreate must find the activity's header view before OnCreateView sets its text.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Helper;
using MeltaVo.Enums;
using MeltaVo.Models;
using MeltaVo.Models.MemberModel;
using MeltaVo.Services;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace MeltaVo.Droid.Fragments
{
    /// <summary>
    /// Fragment for cancelling a member's trip; its views are bound in OnCreateView, and the server
    /// calls it starts are async void, so they finish after the view has been returned.
    /// </summary>
    public class MemberTripCancellationFragment : AndroidX.Fragment.App.Fragment
    {
        /// <summary>
        /// Static and shared by all instances; OnCreate sets it to the current host, so a fragment
        /// that Android recreates through the parameterless constructor uses the new activity.
        /// </summary>
        public static MemberHomeActivity memberHomeActivity;
        /// <summary>
        /// Trip detail labels; both the preference path and GetNotificationTrip write them with the
        /// same display rules.
        /// </summary>
        TextView txtHeading, txtPU, txtPUTime, txtDOCityState, txtDOAddress, txtPUCityState, txtPUAddress, txtDO, txtDOTime, txtProvideReason;
        TextView txtBottomText, txtMonth, txtDay, txtYear;
        TextView tripId, tripIdValue, txtVendor, txtVendorValue, txtStatus, txtStatusValue, txtLOS, txtLOSValue;
        ArrayAdapter<string> adapter;
        Spinner spinner1;
        /// <summary>
        /// Last position reported by the spinner; -1 is skipped by the handler.
        /// </summary>
        int spinerPosition = 0;
        /// <summary>
        /// False until the spinner's automatic first selection has passed; GetFeedbackQuestions
        /// resets it each time it sets an adapter.
        /// </summary>
        bool isReasonChosen;
        /// <summary>
        /// Only the server reasons whose QuestionType is "Cancellation Reason"; questions holds
        /// their texts in the same order, so a spinner index maps to both.
        /// </summary>
        List<CancellationReason> cancellationReason;
        /// <summary>
        /// Only Reason is set here, by the spinner handler, and it is read when the cancel request
        /// is built.
        /// </summary>
        MemberTripCancellationEntity memberTripCancellationEntity = new MemberTripCancellationEntity();
        /// <summary>
        /// Trip shown and cancelled; it stays null until one of the two load paths assigns it, and
        /// TripCancelled reads its TripLegId.
        /// </summary>
        ProviderMemberTripsEntity providerMemberTripsEntity;
        DriverMemberInfoEntity driverMemberInfoEntity;
        string[] questions;
        /// <summary>
        /// Gets one entry per spinner selection and is never cleared.
        /// </summary>
        List<Answers> answers = new List<Answers>();
        AndroidX.AppCompat.Widget.SwitchCompat switchLegCancel;
        Button btnCallBroker;
        /// <summary>
        /// Created on first use in CustomCancellationPopup and kept for later popups.
        /// </summary>
        Utility utility;
        /// <summary>
        /// Stores the host in the static field so code running before OnCreate can already reach
        /// the activity.
        /// </summary>
        public MemberTripCancellationFragment(MemberHomeActivity memberHomeActivity)
        {
            MemberTripCancellationFragment.memberHomeActivity = memberHomeActivity;
        }
        /// <summary>
        /// Android needs this constructor to recreate the fragment; OnCreate then takes the host.
        /// </summary>
        public MemberTripCancellationFragment()
        {
        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Uses the attached activity when it is a MemberHomeActivity; otherwise it keeps the
            // instance stored earlier.
            memberHomeActivity = Activity as MemberHomeActivity ?? memberHomeActivity;
            try
            {
                //header text
                txtHeading = memberHomeActivity.FindViewById<TextView>(Resource.Id.txtHeading);
            }
            catch (Exception exception)
            {
                Console.WriteLine("Error while setting header text: " + exception.ToString());
            }
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager adds the returned view to the
            // container itself.
            View view = inflater.Inflate(Resource.Layout.MemberTripCancellationFragment, container, false);
            try
            {
                //Initialize trip details
                txtMonth = view.FindViewById<TextView>(Resource.Id.txtMonth);
                txtDay = view.FindViewById<TextView>(Resource.Id.txtDay);
                txtYear = view.FindViewById<TextView>(Resource.Id.txtYear);
                txtPU = view.FindViewById<TextView>(Resource.Id.txtPU);
                txtPUTime = view.FindViewById<TextView>(Resource.Id.txtPUTime);
                txtPUAddress = view.FindViewById<TextView>(Resource.Id.txtPUAddress);
                txtPUCityState = view.FindViewById<TextView>(Resource.Id.txtPUCityState);
                txtDO = view.FindViewById<TextView>(Resource.Id.txtDO);
                txtDOTime = view.FindViewById<TextView>(Resource.Id.txtDOTime);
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
                switchLegCancel = view.FindViewById<AndroidX.AppCompat.Widget.SwitchCompat>(Resource.Id.switchLegCancell);

                // Records the page now on screen; a successful cancel changes it to the home
                // page's name.
                MemberHomeActivity.MemberAppPageName = "MemberTripCancellationFragment";
                txtHeading.Text = Resources.GetString(Resource.String.cancel);
                txtProvideReason = view.FindViewById<TextView>(Resource.Id.txtProvideReason);
                spinner1 = (Spinner)view.FindViewById<Spinner>(Resource.Id.spinner);

                // A pending notification takes priority over the trip the rider picked from the
                // list.
                if (Constants.isNotificationRecevied)
                {
                    // Not awaited: the view is returned at once and the labels are filled when the
                    // member info arrives.
                    CallNotificationTrip();
                }
                else
                {
                    //Load trip data from preferences
                    var keyValuePair = SplashActivity.sharedPreferences.GetString("memberTripSelected", null);
                    // If the key is missing the stored value is null, deserialization throws, and
                    // the catch below only logs it, so the reason list is not loaded either.
                    providerMemberTripsEntity = JsonConvert.DeserializeObject<ProviderMemberTripsEntity>(keyValuePair);
                    if (!string.IsNullOrEmpty(providerMemberTripsEntity.DateOfService.ToString()))
                    {
                        // "MMM" gives the abbreviated month name in the current culture; Day and
                        // Year are plain integers, so a day of 5 shows as "5", not "05".
                        txtMonth.Text = Convert.ToDateTime(providerMemberTripsEntity.DateOfService).ToString("MMM");
                        txtDay.Text = Convert.ToDateTime(providerMemberTripsEntity.DateOfService).Day.ToString();
                        txtYear.Text = Convert.ToDateTime(providerMemberTripsEntity.DateOfService).Year.ToString();
                    }
                    txtPUAddress.Text = providerMemberTripsEntity.PickupAddress;
                    // Builds "city, state zip"; a null part becomes an empty string, so the comma
                    // and space remain.
                    txtPUCityState.Text = providerMemberTripsEntity.PickUpCity + ", " + providerMemberTripsEntity.PickupSate + " " + providerMemberTripsEntity.PickUpZipcode;
                    txtDOAddress.Text = providerMemberTripsEntity.DropoffAddress;
                    txtDOCityState.Text = providerMemberTripsEntity.DropOffCity + ", " + providerMemberTripsEntity.DropOffState + " " + providerMemberTripsEntity.DroppOffZipcode;
                    tripIdValue.Text = providerMemberTripsEntity.ReservationId;
                    txtVendorValue.Text = providerMemberTripsEntity.Vendor;
                    txtStatusValue.Text = providerMemberTripsEntity.Status;
                    txtLOSValue.Text = providerMemberTripsEntity.LOS;
                    // Will-call with no pickup time shows the will-call text in both slots;
                    // will-call with a time shows that time and blanks drop-off; otherwise each
                    // slot shows its own time.
                    if (providerMemberTripsEntity.Willcall == true)
                    {
                        if (string.IsNullOrEmpty(providerMemberTripsEntity.PickupTime))
                        {
                            txtPUTime.Text = Constants.WillCallValue;
                            txtDOTime.Text = Constants.WillCallValue;
                        }
                        else
                        {
                            txtPUTime.Text = providerMemberTripsEntity.PickupTime;
                            txtDOTime.Text = string.Empty;
                        }

                    }
                    else
                    {
                        // An empty pickup time leaves whatever text the layout gave the view.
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
                }
                //Set fonts
                TextView[] textViews = { txtHeading, txtPU, txtPUTime, txtDOCityState, txtDOAddress, txtPUCityState, txtPUAddress,txtDO,txtDOTime,
                    txtProvideReason,txtBottomText,txtMonth,txtDay,txtYear,tripId,tripIdValue,txtVendor,txtVendorValue,txtStatus,txtStatusValue,txtLOS,txtLOSValue };
                // Only the text views are passed; the other two arguments are null.
                Utility.SettingFonts(null, textViews, null);

                //Get the reason for cancellation
                GetFeedbackQuestions();
            }
            catch (Exception exception)
            {
                Console.WriteLine("Error while loading the Cancellation screen :" + exception.ToString());
            }
            return view;
        }
        //Reason for cancellation - Dropdown event
        void spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
                Spinner spinner = (Spinner)sender;
                spinerPosition = e.Position;
                // -1 is Android's invalid position, sent when nothing is selected.
                if (spinerPosition != -1)
                {
                    // Safe to index because questions and the adapter were built from the same
                    // array.
                    string question = questions[spinerPosition];
                    memberTripCancellationEntity.Reason = question;
                    // Looks the id up by question text: with duplicate texts the first match wins,
                    // and with no match the type's default is used.
                    var questionId = cancellationReason.Where(x => x.Question == question).Select(y => y.QuestionId).FirstOrDefault();
                    // Each selection appends, so changing the reason leaves earlier entries in the
                    // list.
                    answers.Add(new Answers { QuestionId = questionId });
                    SetFeedbackEntity setFeedbackEntity = new SetFeedbackEntity();
                    setFeedbackEntity.Answers = answers;
                    // The first selection is the one the spinner fires by itself after its adapter
                    // is set; only the rider's own selections open the confirmation.
                    if (isReasonChosen)
                    {
                        CustomCancellationPopup();
                    }
                    isReasonChosen = true;
                }
        }
        //Dialog box reason for cancellation
        public void CustomCancellationPopup()
        {
            try
            {
                // A new dialog each time, so the handlers added below never pile up on one dialog.
                Dialog dialog = new Dialog(Context);
                // The no-title feature has to be requested before SetContentView, or Android
                // throws.
                dialog.RequestWindowFeature(Convert.ToInt16(WindowFeatures.NoTitle));
                dialog.SetContentView(Resource.Layout.CalbackConfirmationActivity);
                // The buttons are looked up on the dialog after Show, since they live in its
                // content view.
                dialog.Show();
                RelativeLayout layout = dialog.FindViewById<RelativeLayout>(Resource.Id.relative_layout_popup);
                TextView txtBox1 = dialog.FindViewById<TextView>(Resource.Id.txtBox1);
                Button btnCallYes = dialog.FindViewById<Button>(Resource.Id.btnCallOk);
                Button btnNo = dialog.FindViewById<Button>(Resource.Id.btnDialogBoxNo);
                Button[] buttons = { btnCallYes, btnNo };
                if (utility == null)
                {
                    utility = new Utility(memberHomeActivity);
                }
                // Called before the header colour values are read for the background below.
                utility.SetColorCode();
                layout.SetBackgroundColor(Android.Graphics.Color.Rgb(ConstantValues.HeaderRed, ConstantValues.HeaderGreen, ConstantValues.HeaderBlue));
                utility.SetButtonRadiusAndColor(buttons);
                //Yes button click
                btnCallYes.Click += delegate
                {
                    // TripCancelled is async void, so the dialog hides at once without waiting for
                    // the server.
                    TripCancelled();
                    dialog.Hide();
                };
                //No button click
                btnNo.Click += delegate
                {
                    dialog.Hide();
                };
                // With cancelable off, Back and taps outside leave the dialog open; only its two
                // buttons close it.
                dialog.SetCancelable(false);
            }
            catch (Exception ex)
            {
                // Any failure while building the dialog, including a missing view, ends here with
                // a generic message.
                Toast.MakeText(memberHomeActivity, Resources.GetString(Resource.String.SomethingWentWrong), ToastLength.Long).Show();
            }
        }
        //Trip cancellation method
        async void TripCancelled()
        {
            // The using block ends only after the await below completes, so util lives through the
            // request.
            using (Utility util = new Utility(memberHomeActivity))
            {
                bool hasInternet = util.CheckInternetConnection();
                // Returning here happens before the overlay is shown, so nothing needs dismissing.
                if (!hasInternet)
                {
                    Toast.MakeText(memberHomeActivity, Resources.GetString(Resource.String.Nointernet), ToastLength.Long).Show();
                    return;
                }
                Utility.Show_Overlay(memberHomeActivity);
                var keyValuePair = new List<KeyValuePair<string, string>>();
                // The switch is read when Yes is tapped, not when the reason is chosen.
                bool legCancel = switchLegCancel.Checked;
                // If no token is stored, the header value is null.
                keyValuePair.Add(new KeyValuePair<string, string>("Authorization", SplashActivity.sharedPreferences.GetString("token", null)));
                keyValuePair.Add(new KeyValuePair<string, string>("ContentType", "application/json"));
                ServiceHelper service = new ServiceHelper();
                var email = SplashActivity.sharedPreferences.GetString("email", null);
                try
                {
                    // Every value is sent as a JSON string; bool.ToString gives "True" or "False",
                    // so with leg id 42 and the switch off the body contains "TripLegId":"42" and
                    // "LegCancel":"False".
                    var postData = "{\"TripLegId\":\"" + providerMemberTripsEntity.TripLegId.ToString() +
                               "\",\"Reason\":\"" + memberTripCancellationEntity.Reason +
                               "\",\"Username\":\"" + email +
                               "\",\"LegCancel\":\"" + legCancel.ToString() + "\" }";
                    string result = await service.GetRequest(postData, "CancelTrip", true, keyValuePair, "POST");
                    string myResult = result;
                    JObject json = JObject.Parse(myResult);
                    // Both conditions must hold; if either field is missing or not numeric the
                    // cast throws and the catch shows the generic message.
                    if ((int)json["StatusCode"] == 200 && (int)json["HasError"] == 0)
                    {
                        // Resetting the stored notification id and the flag makes the next opening
                        // of this screen use the picked trip instead of the notification.
                        SplashActivity.sharedPreferences.Edit().PutString(GetString(Resource.String.notificationTripId), "0").Commit();
                        Constants.isNotificationRecevied = false;
                        Toast.MakeText(memberHomeActivity, (string)json["Message"], ToastLength.Long).Show();
                        AndroidX.Fragment.App.Fragment memberHomeFragment = null;
                        memberHomeFragment = new MemberHomeFragment(memberHomeActivity);
                        // The home screen replaces this fragment and is the page shown now, so
                        // Back from it leaves the app instead of returning to this screen.
                        MemberHomeActivity.MemberAppPageName = "My Reservations";
                        // The home screen replaces this fragment in content_frame under the tag
                        // "TabDriverFragment".
                        memberHomeActivity.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, memberHomeFragment, "TabDriverFragment").AddToBackStack(null).Commit();
                    }
                    else
                    {
                        // On a server-side failure the server's own message is shown and the rider
                        // stays on this screen.
                        Toast.MakeText(memberHomeActivity, ((object)json["Message"]).ToString(), ToastLength.Long).Show();
                    }
                }
                catch (Exception ex)
                {
                    Toast.MakeText(memberHomeActivity, Resource.String.SomethingWentWrong, ToastLength.Long).Show();
                }
                finally
                {
                    // Runs on success, server failure or exception, so the overlay shown above is
                    // always cleared.
                    if (Utility.overlay != null)
                    {
                        Utility.overlay.Dismiss();
                    }
                }
            }
        }
        //Get Reason for cancellation
        async void GetFeedbackQuestions()
        {
            try
            {
                // The early return below still passes through this method's finally.
                using (Utility util = new Utility(memberHomeActivity))
                {
                    bool hasInternet = util.CheckInternetConnection();
                    if (!hasInternet)
                    {
                        Toast.MakeText(memberHomeActivity, Resources.GetString(Resource.String.Nointernet), ToastLength.Long).Show();
                        return;
                    }
                    Utility.Show_Overlay(memberHomeActivity);
                    var keyVallue = new List<KeyValuePair<string, string>>();
                    keyVallue.Add(new KeyValuePair<string, string>("Authorization", SplashActivity.sharedPreferences.GetString("token", null)));
                    ServiceHelper service = new ServiceHelper();
                    // A GET carries no body, so an empty string is passed.
                    string json = "";
                    var result = await service.GetRequest(json, "GetCancellationReason", true, keyVallue, "GET");
                    string myResult = result;

                    // An empty response leaves the spinner without an adapter; a null one fails in
                    // deserialization and reaches the catch.
                    if (myResult != "")
                    {
                        var cancellationResults = JsonConvert.DeserializeObject<FeedbackQuestionDetailEntity>(myResult);
                        if (cancellationResults.StatusCode == 200 && cancellationResults.HasError == 0)
                        {
                            // The match on QuestionType is exact, so reasons of any other type
                            // never reach the spinner.
                            cancellationReason = cancellationResults.CancellationReasons.Where(x => x.QuestionType == "Cancellation Reason").ToList();
                            List<CancellationReason> feedbackReason = cancellationResults.CancellationReasons.Where(x => x.QuestionType == "Feedback").ToList();
                            // With no reasons the spinner stays empty, no handler is attached, and
                            // the confirmation cannot open.
                            if (cancellationReason.Count > 0)
                            {
                                questions = cancellationReason.Select(x => x.Question).ToArray();
                                adapter = new ArrayAdapter<string>(memberHomeActivity, Resource.Layout.listview_layout, questions);
                                adapter.SetDropDownViewResource(Resource.Layout.listview_layout);
                                spinner1.Adapter = adapter;
                                // Reset before the handler is attached, so the selection the
                                // spinner fires for the new adapter is ignored.
                                isReasonChosen = false;
                                spinner1.ItemSelected += spinner_ItemSelected;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Toast.MakeText(memberHomeActivity, Resource.String.SomethingWentWrong, ToastLength.Long).Show();
            }
            finally
            {
                if (Utility.overlay != null)
                {
                    Utility.overlay.Dismiss();
                }
            }
        }
        //check notification trip to get members trip
        public async void CallNotificationTrip()
        {
            // Lets OnCreateView start the fetch without awaiting it; GetNotificationTrip catches
            // its own errors.
            await GetNotificationTrip(); //Async method to fetch request related to trip id
        }
        public async Task GetNotificationTrip()
        {
            try
            {
                // The id saved when a notification arrived; a successful cancel sets it to "0".
                string tripLegId = SplashActivity.sharedPreferences.GetString(GetString(Resource.String.notificationTripId), null);
                Utility util = new Utility(memberHomeActivity);
                // All fields below are read from the nested member detail. If any level is null,
                // the read throws and the catch shows the error toast.
                driverMemberInfoEntity = await util.GetMemberInfo(tripLegId);
                #region //For Member             
                // Builds the same entity the preference path deserializes, so the rest of the
                // fragment, including the cancel request, works the same for both sources.
                providerMemberTripsEntity = new ProviderMemberTripsEntity();
                providerMemberTripsEntity.TripLegId = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.TripLegId;
                providerMemberTripsEntity.ReservationId = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.ReservationId;
                providerMemberTripsEntity.Status = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.Status;
                string dateTime = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.DateOfService;
                // ParseExact must match one of these formats or it throws. M/d/yyyy is listed
                // before dd/MM/yyyy, so a string valid in both is read month first.
                string[] formats = {  "dd-MMM-yyyy", "yyyy-MM-dd",
                           "dd-MM-yyyy","M/d/yyyy", "dd MMM yyyy", "dd MMMM yyyy", "dd/MM/yyyy", "MM/dd/yyyy"};
                var stringDateTime = DateTime.ParseExact(dateTime, formats, CultureInfo.InvariantCulture, DateTimeStyles.None).ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);

                // Parsed again with the same formats; this DateTime is what the date labels are
                // built from below.
                providerMemberTripsEntity.DateOfService = DateTime.ParseExact(dateTime, formats, CultureInfo.InvariantCulture, DateTimeStyles.None);
                providerMemberTripsEntity.Vendor = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.vendor;
                providerMemberTripsEntity.LOS = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.LOS;
                providerMemberTripsEntity.Willcall = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.Willcall;
                providerMemberTripsEntity.PickupTime = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.PickUpTime;
                providerMemberTripsEntity.PickupAddress = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.PickupAddress;
                providerMemberTripsEntity.PickUpCity = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.PickUpCity;
                providerMemberTripsEntity.PickupSate = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.PickupSate;
                providerMemberTripsEntity.PickUpZipcode = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.PickUpZipcode;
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
                #endregion
                // From here on the display follows the same rules as the preference path in
                // OnCreateView, so a change to one should go into both.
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
                if (providerMemberTripsEntity.Willcall == true)
                {
                    if (string.IsNullOrEmpty(providerMemberTripsEntity.PickupTime))
                    {
                        txtPUTime.Text = Constants.WillCallValue;
                        txtDOTime.Text = Constants.WillCallValue;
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
            }
            catch
            {
                // Also reached when the service date matches none of the listed formats, so the
                // labels keep their layout text.
                Toast.MakeText(memberHomeActivity, Resource.String.SomethingWentWrong, ToastLength.Long).Show();
            }
            finally
            {
                if (Utility.overlay != null)
                {
                    Utility.overlay.Dismiss();
                }
            }
        }
    }
}
