/*
 * Shows one finished trip's details and lets the member rate it on three questions with five-star
 * buttons and a free-text note, then posts the result to the MemberCompleteTrip endpoint. When the
 * view is built, the trip data comes from one of two sources. It is either a JSON trip saved in
 * shared preferences or, when the notification flag in Constants is set, member info fetched by
 * request id in GetNotificationTrip. Star taps in OnClick store a value from 1 to 5 for each
 * question and repaint that row through SetStarImage. The complete button copies the trip leg id,
 * the note and the ratings into a request entity and calls MemberCompleteTripAPI. On success, that
 * method replaces this screen with the member home fragment.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Helper;
using MeltaVo.Models;
using MeltaVo.Models.MemberModel;
using MeltaVo.Services;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Text;

namespace MeltaVo.Droid.Fragments
{
    /// <summary>
    /// The fragment is its own click listener, so one OnClick tells the complete button and all
    /// fifteen star buttons apart by view id.
    /// </summary>
    public class MemberRateDriverFragment : AndroidX.Fragment.App.Fragment, View.IOnClickListener
    {
        /// <summary>
        /// This is static, so every instance shares the activity stored most recently. OnCreate
        /// sets it to the hosting activity, so a fragment rebuilt by the system through the
        /// parameterless constructor uses its own activity.
        /// </summary>
        public static MemberHomeActivity context;
        /// <summary>
        /// txtHeading is looked up in the activity's layout in OnCreate; all the other views are
        /// bound from this fragment's own layout in OnCreateView.
        /// </summary>
        private TextView txtHeading, txtPU, txtPUTime, txtDO, txtDOTime, txtVendor, txtDOAddress, txtDOCityState, txtPUAddress, txtPUCityState, txtMonth, txtDay, txtYear, tripId, tripIdValue, txtVendorValue, txtLOS, txtLOSValue, txtQues1, txtQuest2, txtQuest3;
        private RatingBar ratingbar1, ratingbar2, ratingbar3;
        private EditText editSuggestions;
        private Button btnComplete, Ques1Star1, Ques1Star2, Ques1Star3, Ques1Star4, Ques1Star5, Ques2Star1, Ques2Star2, Ques2Star3, Ques2Star4, Ques2Star5, Ques3Star1, Ques3Star2, Ques3Star3, Ques3Star4, Ques3Star5;
        /// <summary>
        /// jobjectTripsEntity is the trip whose TripLegId the complete button sends.
        /// providerMemberTripsEntity holds the full trip built from a notification and is used only
        /// to fill the views.
        /// </summary>
        ProviderMemberTripsEntity jobjectTripsEntity, providerMemberTripsEntity;
        /// <summary>
        /// There is one request entity per fragment instance, and each complete tap fills it again,
        /// so a later tap overwrites the leg id, note and answers of an earlier one.
        /// </summary>
        MemberCompleteTripEntity memberCompleteTripEntity = new MemberCompleteTripEntity();
        DriverMemberInfoEntity driverMemberInfoEntity;
        /// <summary>
        /// Holds the selected star count per question, from 1 to 5 once a star is tapped. An
        /// unrated question keeps the int default of 0 and is sent as 0.
        /// </summary>
        int QuesRating1, QuesRating2, QuesRating3;
        private LinearLayout llrateyourride;
        private Utility utility;
        /// <summary>
        /// The inflated layout is kept so the touch handler can use its window token to close the
        /// keyboard.
        /// </summary>
        public View root;

        /// <summary>
        /// Used when a caller creates the fragment directly; it only stores the activity in the
        /// static field, before any lifecycle call.
        /// </summary>
        public MemberRateDriverFragment(MemberHomeActivity activity)
        {
            context = activity;
        }

        /// <summary>
        /// Needed when the system recreates the fragment; the static context is then refreshed in
        /// OnCreate.
        /// </summary>
        public MemberRateDriverFragment()
        { }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Prefers the activity the fragment is attached to, and falls back to the stored one
            // when Activity is not a MemberHomeActivity.
            context = Activity as MemberHomeActivity ?? context;
            try
            {
                // The heading lives in the activity's layout, not the fragment's. OnCreateView
                // writes to it after binding its views. If this lookup leaves it null, that write
                // throws, and the trip fill, listeners and fonts after it are skipped.
                txtHeading = context.FindViewById<TextView>(Resource.Id.txtHeading);
            }
            catch (Exception E)
            {
                // A failed lookup is only logged, and txtHeading keeps whatever value it had.
                Console.WriteLine(E.ToString());
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            // OnCreateView runs before the first OnResume and clears the flag itself. So this
            // branch only picks up a notification that sets the flag while the fragment already
            // has a view, such as when it returns to the foreground. The flag is cleared first so
            // a second resume does not fetch again.
            if (Constants.isNotificationRecevied)
            {
                Constants.isNotificationRecevied = false;
                GetNotificationTrip();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager adds the returned view to the
            // container itself.
            root = inflater.Inflate(Resource.Layout.frgt_member_rate_driver, container, false);
            try
            {
                llrateyourride = root.FindViewById<LinearLayout>(Resource.Id.ll_rate_your_ride);
                txtMonth = root.FindViewById<TextView>(Resource.Id.txtMonth);
                txtDay = root.FindViewById<TextView>(Resource.Id.txtDay);
                txtYear = root.FindViewById<TextView>(Resource.Id.txtYear);
                tripId = root.FindViewById<TextView>(Resource.Id.tripId);
                tripIdValue = root.FindViewById<TextView>(Resource.Id.tripIdValue);
                txtVendor = root.FindViewById<TextView>(Resource.Id.txtVendor);
                txtVendorValue = root.FindViewById<TextView>(Resource.Id.txtVendorValue);
                txtLOS = root.FindViewById<TextView>(Resource.Id.txtLOS);
                txtLOSValue = root.FindViewById<TextView>(Resource.Id.txtLOSValue);
                txtPU = root.FindViewById<TextView>(Resource.Id.txtPU);
                txtPUTime = root.FindViewById<TextView>(Resource.Id.txtPUTime);
                txtPUAddress = root.FindViewById<TextView>(Resource.Id.txtPUAddress);
                txtPUCityState = root.FindViewById<TextView>(Resource.Id.txtPUCityState);
                txtDO = root.FindViewById<TextView>(Resource.Id.txtDO);
                txtDOTime = root.FindViewById<TextView>(Resource.Id.txtDOTime);
                txtDOAddress = root.FindViewById<TextView>(Resource.Id.txtDOAddress);
                txtDOCityState = root.FindViewById<TextView>(Resource.Id.txtDOCityState);
                txtQues1 = root.FindViewById<TextView>(Resource.Id.txtQues1);
                txtQuest2 = root.FindViewById<TextView>(Resource.Id.txtQuest2);
                txtQuest3 = root.FindViewById<TextView>(Resource.Id.txtQuest3);

                btnComplete = root.FindViewById<Button>(Resource.Id.btnComplete);
                editSuggestions = root.FindViewById<EditText>(Resource.Id.editSuggestions);

                ratingbar1 = root.FindViewById<RatingBar>(Resource.Id.ratingbar1);
                ratingbar2 = root.FindViewById<RatingBar>(Resource.Id.ratingbar2);
                ratingbar3 = root.FindViewById<RatingBar>(Resource.Id.ratingbar3);

                Ques1Star1 = root.FindViewById<Button>(Resource.Id.Ques1Star1);
                Ques1Star2 = root.FindViewById<Button>(Resource.Id.Ques1Star2);
                Ques1Star3 = root.FindViewById<Button>(Resource.Id.Ques1Star3);
                Ques1Star4 = root.FindViewById<Button>(Resource.Id.Ques1Star4);
                Ques1Star5 = root.FindViewById<Button>(Resource.Id.Ques1Star5);

                Ques2Star1 = root.FindViewById<Button>(Resource.Id.Ques2Star1);
                Ques2Star2 = root.FindViewById<Button>(Resource.Id.Ques2Star2);
                Ques2Star3 = root.FindViewById<Button>(Resource.Id.Ques2Star3);
                Ques2Star4 = root.FindViewById<Button>(Resource.Id.Ques2Star4);
                Ques2Star5 = root.FindViewById<Button>(Resource.Id.Ques2Star5);

                Ques3Star1 = root.FindViewById<Button>(Resource.Id.Ques3Star1);
                Ques3Star2 = root.FindViewById<Button>(Resource.Id.Ques3Star2);
                Ques3Star3 = root.FindViewById<Button>(Resource.Id.Ques3Star3);
                Ques3Star4 = root.FindViewById<Button>(Resource.Id.Ques3Star4);
                Ques3Star5 = root.FindViewById<Button>(Resource.Id.Ques3Star5);

                txtHeading.Text = Resources.GetString(Resource.String.txtRateYourRide);

                // Records the current page in a static on the activity; the success path of
                // MemberCompleteTripAPI sets it again when it leaves this screen.
                MemberHomeActivity.MemberAppPageName = "MemberRateDriverFragment";
                // A pending notification takes precedence over the saved trip. Because
                // GetNotificationTrip awaits, this method returns the view before the fields are
                // filled, and the rest of the fetch runs later on the UI thread.
                if (Constants.isNotificationRecevied)
                {
                    Constants.isNotificationRecevied = false;
                    GetNotificationTrip();
                }
                else if (!string.IsNullOrEmpty(SplashActivity.sharedPreferences.GetString(Resources.GetString(Resource.String.sharedprefjobject), null)))
                {
                    // If the preference is missing, this block is skipped and the fields keep
                    // their layout text, while the rest of the setup still runs.
                    string jobject = SplashActivity.sharedPreferences.GetString(Resources.GetString(Resource.String.sharedprefjobject), null);
                    // The saved JSON must map onto ProviderMemberTripsEntity. A parse error goes
                    // to the catch below, which also skips the listener and font setup that
                    // follow.
                    jobjectTripsEntity = JsonConvert.DeserializeObject<ProviderMemberTripsEntity>(jobject);
                    if (!string.IsNullOrEmpty(jobjectTripsEntity.DateOfService.ToString()))
                    {
                        // "MMM" uses the current culture's abbreviated month name. In an English
                        // culture, a service date of 4 March 2021 shows as Mar, 4 and 2021 in the
                        // three boxes.
                        txtMonth.Text = Convert.ToDateTime(jobjectTripsEntity.DateOfService).ToString("MMM");
                        txtDay.Text = Convert.ToDateTime(jobjectTripsEntity.DateOfService).Day.ToString();
                        txtYear.Text = Convert.ToDateTime(jobjectTripsEntity.DateOfService).Year.ToString();
                    }

                    txtPUAddress.Text = jobjectTripsEntity.PickupAddress;
                    // Null parts are concatenated as empty text, so a trip without city, state and
                    // zip still shows the comma and the space.
                    txtPUCityState.Text = jobjectTripsEntity.PickUpCity + ", " + jobjectTripsEntity.PickupSate + " " + jobjectTripsEntity.PickUpZipcode;

                    txtDOAddress.Text = jobjectTripsEntity.DropoffAddress;
                    txtDOCityState.Text = jobjectTripsEntity.DropOffCity + ", " + jobjectTripsEntity.DropOffState + " " + jobjectTripsEntity.DroppOffZipcode;

                    tripIdValue.Text = jobjectTripsEntity.ReservationId;
                    txtVendorValue.Text = jobjectTripsEntity.Vendor;
                    txtLOSValue.Text = jobjectTripsEntity.LOS;

                    // A will-call trip with no pickup time shows the will-call text in both time
                    // fields. With a pickup time, only that is shown and the drop-off time is
                    // cleared.
                    if (jobjectTripsEntity.Willcall)
                    {
                        if (string.IsNullOrEmpty(jobjectTripsEntity.PickupTime))
                        {
                            txtPUTime.Text = Constants.WillCallValue;
                            txtDOTime.Text = Constants.WillCallValue;
                        }
                        else
                        {
                            txtPUTime.Text = jobjectTripsEntity.PickupTime;
                            txtDOTime.Text = string.Empty;
                        }
                    }
                    else
                    {
                        // A missing pickup time leaves the label's current text in place rather
                        // than clearing it, unlike the drop-off time below.
                        if (!string.IsNullOrEmpty(jobjectTripsEntity.PickupTime))
                        {
                            txtPUTime.Text = jobjectTripsEntity.PickupTime;
                        }
                        if (string.IsNullOrEmpty(jobjectTripsEntity.DropOffTime))
                        {
                            txtDOTime.Text = string.Empty;
                        }
                        else
                        {
                            txtDOTime.Text = jobjectTripsEntity.DropOffTime;
                        }
                    }
                }

                // All sixteen buttons share this fragment as listener; OnClick separates them by
                // view id.
                btnComplete.SetOnClickListener(this);

                Ques1Star1.SetOnClickListener(this);
                Ques1Star2.SetOnClickListener(this);
                Ques1Star3.SetOnClickListener(this);
                Ques1Star4.SetOnClickListener(this);
                Ques1Star5.SetOnClickListener(this);

                Ques2Star1.SetOnClickListener(this);
                Ques2Star2.SetOnClickListener(this);
                Ques2Star3.SetOnClickListener(this);
                Ques2Star4.SetOnClickListener(this);
                Ques2Star5.SetOnClickListener(this);

                Ques3Star1.SetOnClickListener(this);
                Ques3Star2.SetOnClickListener(this);
                Ques3Star3.SetOnClickListener(this);
                Ques3Star4.SetOnClickListener(this);
                Ques3Star5.SetOnClickListener(this);

                // Tapping the layout's background closes the soft keyboard that the suggestions
                // box opened.
                llrateyourride.Touch += Llrateyourride_Touch;

                TextView[] lblFonts = { txtHeading, txtPU, txtPUTime, txtDO, txtDOTime, txtVendor, txtDOAddress, txtDOCityState, txtPUAddress, txtPUCityState, txtMonth, txtDay, txtYear, tripId, tripIdValue, txtVendorValue, txtLOS, txtLOSValue, txtQues1, txtQuest2, txtQuest3 };
                Button[] btnFonts = { btnComplete, Ques1Star1, Ques1Star2, Ques1Star3, Ques1Star4, Ques1Star5, Ques2Star1, Ques2Star2, Ques2Star3, Ques2Star4, Ques2Star5, Ques3Star1, Ques3Star2, Ques3Star3, Ques3Star4, Ques3Star5 };
                EditText[] editTextFonts = { editSuggestions };

                Utility.SettingFonts(null, lblFonts, btnFonts);

                // The Utility instance is created once and reused if OnCreateView runs again on
                // the same fragment; OnClick and MemberCompleteTripAPI build their own.
                if (utility == null)
                {
                    utility = new Utility(context);
                }
                Button[] btnRadius = { btnComplete };
                // Only the complete button gets the rounded corners and color.
                utility.SetButtonRadiusAndColor(btnRadius);
            }
            catch (Exception E)
            {
                // Any failure above is only logged, and the partly set-up view is still returned.
                // The screen can therefore appear without trip data or working buttons.
                Console.WriteLine(E.ToString());
            }
            return root;
        }

        private void Llrateyourride_Touch(object sender, View.TouchEventArgs e)
        {
            // root is needed for its window token, so the handler does nothing until a view
            // exists.
            if (root != null)
            {
                Android.Views.InputMethods.InputMethodManager inputMethodManager = (Android.Views.InputMethods.InputMethodManager)context.GetSystemService(Android.Content.Context.InputMethodService);
                inputMethodManager.HideSoftInputFromWindow(root.WindowToken, 0);
            }
        }

        public void OnClick(View v)
        {

            try
            {
                switch (v.Id)
                {
                    // This internet check returns before the request entity is touched;
                    // MemberCompleteTripAPI checks again before it sends.
                    case Resource.Id.btnComplete:
                        Utility utility = new Utility(context);
                        var isInternetConnect = utility.CheckInternetConnection();
                        if (!isInternetConnect)
                        {
                            Toast.MakeText(context, context.Resources.GetString(Resource.String.checkInternetConnection), ToastLength.Long).Show();
                            return;
                        }

                        // jobjectTripsEntity is set either from the saved JSON in OnCreateView or
                        // by GetNotificationTrip, which fills only TripLegId. If neither has run,
                        // this read throws and the catch below shows the try-again message.
                        memberCompleteTripEntity.TripLegId = jobjectTripsEntity.TripLegId;
                        // Trim removes leading and trailing spaces, so a box holding only spaces
                        // sends an empty note.
                        memberCompleteTripEntity.Note = editSuggestions.Text.Trim();

                        // Question ids are fixed at 1, 2 and 3 and paired with the three rating
                        // fields. For example, rating the first question 4, leaving the second
                        // untouched and rating the third 5 sends rates 4, 0 and 5.
                        List<Answer> answerList = new List<Answer>();
                        var answer = new Answer();
                        answer.QuestionId = 1;
                        answer.Rate = QuesRating1;
                        answerList.Add(answer);
                        var answer2 = new Answer();
                        answer2.QuestionId = 2;
                        answer2.Rate = QuesRating2;
                        answerList.Add(answer2);
                        var answer3 = new Answer();
                        answer3.QuestionId = 3;
                        answer3.Rate = QuesRating3;
                        answerList.Add(answer3);

                        memberCompleteTripEntity.Answers = answerList;
                        // The call is async void, so OnClick returns at its first await. Errors
                        // after that point are handled inside the method, not by the catch here.
                        MemberCompleteTripAPI();
                        break;

                    // Each star case stores its own number as the rating and repaints the whole
                    // row. Tapping the second star after the fourth lowers the rating from 4 to 2
                    // and greys stars 3 and 4.
                    case Resource.Id.Ques1Star1:
                        QuesRating1 = 1;
                        SetStarImage(QuesRating1, Ques1Star1, Ques1Star2, Ques1Star3, Ques1Star4, Ques1Star5);
                        break;

                    case Resource.Id.Ques1Star2:
                        QuesRating1 = 2;
                        SetStarImage(QuesRating1, Ques1Star1, Ques1Star2, Ques1Star3, Ques1Star4, Ques1Star5);
                        break;

                    case Resource.Id.Ques1Star3:
                        QuesRating1 = 3;
                        SetStarImage(QuesRating1, Ques1Star1, Ques1Star2, Ques1Star3, Ques1Star4, Ques1Star5);
                        break;

                    case Resource.Id.Ques1Star4:
                        QuesRating1 = 4;
                        SetStarImage(QuesRating1, Ques1Star1, Ques1Star2, Ques1Star3, Ques1Star4, Ques1Star5);
                        break;

                    case Resource.Id.Ques1Star5:
                        QuesRating1 = 5;
                        SetStarImage(QuesRating1, Ques1Star1, Ques1Star2, Ques1Star3, Ques1Star4, Ques1Star5);
                        break;



                    // Same pattern for the second question, writing QuesRating2 and repainting
                    // only its own row.
                    case Resource.Id.Ques2Star1:
                        QuesRating2 = 1;
                        SetStarImage(QuesRating2, Ques2Star1, Ques2Star2, Ques2Star3, Ques2Star4, Ques2Star5);
                        break;

                    case Resource.Id.Ques2Star2:
                        QuesRating2 = 2;
                        SetStarImage(QuesRating2, Ques2Star1, Ques2Star2, Ques2Star3, Ques2Star4, Ques2Star5);
                        break;

                    case Resource.Id.Ques2Star3:
                        QuesRating2 = 3;
                        SetStarImage(QuesRating2, Ques2Star1, Ques2Star2, Ques2Star3, Ques2Star4, Ques2Star5);
                        break;

                    case Resource.Id.Ques2Star4:
                        QuesRating2 = 4;
                        SetStarImage(QuesRating2, Ques2Star1, Ques2Star2, Ques2Star3, Ques2Star4, Ques2Star5);
                        break;

                    case Resource.Id.Ques2Star5:
                        QuesRating2 = 5;
                        SetStarImage(QuesRating2, Ques2Star1, Ques2Star2, Ques2Star3, Ques2Star4, Ques2Star5);
                        break;


                    // Same pattern for the third question, writing QuesRating3 and repainting only
                    // its own row.
                    case Resource.Id.Ques3Star1:
                        QuesRating3 = 1;
                        SetStarImage(QuesRating3, Ques3Star1, Ques3Star2, Ques3Star3, Ques3Star4, Ques3Star5);
                        break;

                    case Resource.Id.Ques3Star2:
                        QuesRating3 = 2;
                        SetStarImage(QuesRating3, Ques3Star1, Ques3Star2, Ques3Star3, Ques3Star4, Ques3Star5);
                        break;

                    case Resource.Id.Ques3Star3:
                        QuesRating3 = 3;
                        SetStarImage(QuesRating3, Ques3Star1, Ques3Star2, Ques3Star3, Ques3Star4, Ques3Star5);
                        break;

                    case Resource.Id.Ques3Star4:
                        QuesRating3 = 4;
                        SetStarImage(QuesRating3, Ques3Star1, Ques3Star2, Ques3Star3, Ques3Star4, Ques3Star5);
                        break;

                    case Resource.Id.Ques3Star5:
                        QuesRating3 = 5;
                        SetStarImage(QuesRating3, Ques3Star1, Ques3Star2, Ques3Star3, Ques3Star4, Ques3Star5);
                        break;
                }

            }
            catch (Exception)
            {
                // Any exception in the branches above, including a missing trip entity, ends here
                // with a message only; nothing is retried.
                Toast.MakeText(context, Resource.String.txtTryAgain, ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// This is async void, so callers cannot await it, and exceptions are logged by the catch
        /// here, which also shows a try-again message. Every exit path dismisses the overlay in
        /// finally.
        /// </summary>
        private async void MemberCompleteTripAPI()
        {
            try
            {
                // util is disposed when the block ends. It is built from Activity, which is null
                // once the fragment is detached, while the toasts and overlay below use the static
                // context.
                using (Utility util = new Utility(Activity))
                {
                    var isInternetConnect = util.CheckInternetConnection();
                    if (!isInternetConnect)
                    {
                        Toast.MakeText(Activity, Resources.GetString(Resource.String.checkInternetConnection), ToastLength.Long).Show();
                        return;
                    }

                    // Utility.overlay is static and shared. The finally below dismisses whatever
                    // it holds, even when the internet check has already returned before this
                    // line.
                    Utility.Show_Overlay(context);

                    var request = new ServiceHelper();
                    // The header name comes from resources and the token from shared preferences;
                    // if no token is saved, the pair carries a null value.
                    List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>(Resources.GetString(Resource.String.sharedPreferenceToken),SplashActivity.sharedPreferences.GetString(Resources.GetString(Resource.String.sharedprefUserToken), null)),
                        new KeyValuePair<string, string>("ContentType", "application/json"),
                    };

                    // The entity is serialized before the await, so rating taps made while the
                    // request is in flight do not change this request.
                    string serializejson = JsonConvert.SerializeObject(memberCompleteTripEntity);
                    string content;
                    // The awaited call yields the raw response body as a string, which is then
                    // parsed as JSON.
                    var result = await request.GetRequest(serializejson, "MemberCompleteTrip", true, headers, "POST", 1);
                    content = result;

                    // An empty response shows nothing to the member; only the overlay is
                    // dismissed. A null response does not equal "", so JObject.Parse is called and
                    // the exception is logged and a try-again message is shown.
                    if (content != "")
                    {
                        JObject jobjectResponse = JObject.Parse(content);

                        // The casts to int throw if either key is missing from the response. In
                        // that case the member sees a try-again message and stays on this screen.
                        var StatusCode = (int)jobjectResponse[context.Resources.GetString(Resource.String.Json_StatusCode)];
                        var ErrorCode = (int)jobjectResponse[context.Resources.GetString(Resource.String.Json_ErrorCode)];

                        // Success needs both a status code of 200 and an error code of 0 in the
                        // body; any other pair shows the server's Message text instead.
                        if (StatusCode == 200 && ErrorCode == 0)
                        {
                            Toast.MakeText(context, Resource.String.txtNewTripRequestCompleted, ToastLength.Long).Show();

                            MemberHomeFragment.selectedTab = Constants.current;
                            AndroidX.Fragment.App.Fragment frgtmemberhome = null;
                            frgtmemberhome = new MemberHomeFragment(context);
                            // The home screen is the page shown now, so Back from it leaves the app
                            // instead of returning to this rating screen.
                            MemberHomeActivity.MemberAppPageName = "My Reservations";
                            context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, frgtmemberhome, "TabDriverFragment").AddToBackStack(null).Commit();
                        }
                        else
                        {
                            // If the body has no Message key, the indexer gives null and ToString
                            // throws, so the member sees the try-again message instead.
                            Toast.MakeText(context, jobjectResponse["Message"].ToString(), ToastLength.Long).Show();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                // Activity is null once the fragment is detached; in that case the failure is only
                // logged and no message is shown.
                if (Activity != null)
                    Toast.MakeText(Activity, Resource.String.txtTryAgain, ToastLength.Long).Show();
            }
            finally
            {
                if (Utility.overlay != null)
                    Utility.overlay.Dismiss();
            }
        }

        /// <summary>
        /// This method is public and is called from both OnCreateView and OnResume. It clears the
        /// notification flag itself, so a direct call also keeps the next OnResume from fetching
        /// again.
        /// </summary>
        public async void GetNotificationTrip()
        {
            try
            {
                Constants.isNotificationRecevied = false;
                // The request id saved for the notification selects which trip is loaded; a
                // missing preference gives null, which is passed on as is.
                string strRequestId = SplashActivity.sharedPreferences.GetString(Resources.GetString(Resource.String.sharedPreferenceNotificationRequestID), null);
                var utility = new Utility(context);
                // The await yields to the caller, and everything after it runs when the member
                // info arrives. A null anywhere along MemberDriverDetail.MemberDetail throws here,
                // and the error is only logged, so the views keep their earlier text.
                driverMemberInfoEntity = await utility.GetMemberInfo(strRequestId);
                providerMemberTripsEntity = new ProviderMemberTripsEntity();
                providerMemberTripsEntity.TripLegId = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.TripLegId;
                // Only TripLegId is copied into jobjectTripsEntity, which is all the complete
                // button reads from it; the rest of the trip goes into providerMemberTripsEntity.
                jobjectTripsEntity = new ProviderMemberTripsEntity();
                jobjectTripsEntity.TripLegId = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.TripLegId;
                providerMemberTripsEntity.ReservationId = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.ReservationId;
                providerMemberTripsEntity.Status = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.Status;

                var sourceDate = driverMemberInfoEntity.MemberDriverDetail.MemberDetail.DateOfService;
                // The server date may come in several formats. ParseExact tries each pattern and
                // uses the first that matches. A string such as "03/04/2021" matches "M/d/yyyy"
                // before "dd/MM/yyyy", so it is read month first, as 4 March.
                string[] formats = { "dd-MMM-yyyy", "yyyy-MM-dd", "dd-MM-yyyy", "M/d/yyyy", "dd MMM yyyy", "dd MMMM yyyy", "dd/MM/yyyy", "MM/dd/yyyy" };
                var myDate = DateTime.ParseExact(sourceDate, formats, System.Globalization.CultureInfo.InvariantCulture).ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                // ParseExact throws when the date is null or matches none of the formats. The
                // catch then logs it, and none of the fields below are set or shown.
                providerMemberTripsEntity.DateOfService = DateTime.ParseExact(sourceDate, formats, System.Globalization.CultureInfo.InvariantCulture);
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

                // The display rules from here on match the saved-trip path in OnCreateView, so
                // both sources show a trip the same way.
                if (!string.IsNullOrEmpty(providerMemberTripsEntity.DateOfService.ToString()))
                {
                    txtMonth.Text = Convert.ToDateTime(providerMemberTripsEntity.DateOfService).ToString("MMM");
                    txtDay.Text = Convert.ToDateTime(providerMemberTripsEntity.DateOfService).Day.ToString();
                    txtYear.Text = Convert.ToDateTime(providerMemberTripsEntity.DateOfService).Year.ToString();
                }

                txtPUAddress.Text = providerMemberTripsEntity.PickupAddress;
                txtPUCityState.Text = providerMemberTripsEntity.PickUpCity + ", " + providerMemberTripsEntity.PickupSate + " " + providerMemberTripsEntity.PickUpZipcode;

                txtDOAddress.Text = providerMemberTripsEntity.DropoffAddress;
                txtDOCityState.Text = providerMemberTripsEntity.DropOffCity + ", " + providerMemberTripsEntity.DropOffState + " " + providerMemberTripsEntity.DroppOffZipcode;

                tripIdValue.Text = providerMemberTripsEntity.ReservationId;
                txtVendorValue.Text = providerMemberTripsEntity.Vendor;
                txtLOSValue.Text = providerMemberTripsEntity.LOS;

                if (providerMemberTripsEntity.Willcall)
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
                    // As in OnCreateView, a missing pickup time leaves the label's earlier text
                    // rather than clearing it.
                    if (!string.IsNullOrEmpty(providerMemberTripsEntity.PickupTime))
                    {
                        txtPUTime.Text = providerMemberTripsEntity.PickupTime;
                    }
                    if (string.IsNullOrEmpty(providerMemberTripsEntity.DropOffTime))
                    {
                        txtDOTime.Text = string.Empty;
                    }
                    else
                    {
                        txtDOTime.Text = providerMemberTripsEntity.DropOffTime;
                    }

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
            finally
            {
                // This method shows no overlay itself; the finally dismisses whatever the shared
                // static Utility.overlay holds when the fetch ends.
                if (Utility.overlay != null)
                    Utility.overlay.Dismiss();
            }
        }

        /// <summary>
        /// Paints the first starValue buttons with the yellow drawable and the rest grey; a value
        /// of 3 gives yellow, yellow, yellow, grey, grey. A value outside 1 to 5 matches no case
        /// and leaves all five backgrounds unchanged.
        /// </summary>
        public void SetStarImage(int starValue, Button star1, Button star2, Button star3, Button star4, Button star5)
        {
            switch (starValue)
            {
                case 1:
                    star1.SetBackgroundResource(Resource.Drawable.star_yellow);
                    star2.SetBackgroundResource(Resource.Drawable.star_grey);
                    star3.SetBackgroundResource(Resource.Drawable.star_grey);
                    star4.SetBackgroundResource(Resource.Drawable.star_grey);
                    star5.SetBackgroundResource(Resource.Drawable.star_grey);
                    break;

                case 2:
                    star1.SetBackgroundResource(Resource.Drawable.star_yellow);
                    star2.SetBackgroundResource(Resource.Drawable.star_yellow);
                    star3.SetBackgroundResource(Resource.Drawable.star_grey);
                    star4.SetBackgroundResource(Resource.Drawable.star_grey);
                    star5.SetBackgroundResource(Resource.Drawable.star_grey);
                    break;

                case 3:
                    star1.SetBackgroundResource(Resource.Drawable.star_yellow);
                    star2.SetBackgroundResource(Resource.Drawable.star_yellow);
                    star3.SetBackgroundResource(Resource.Drawable.star_yellow);
                    star4.SetBackgroundResource(Resource.Drawable.star_grey);
                    star5.SetBackgroundResource(Resource.Drawable.star_grey);
                    break;

                case 4:
                    star1.SetBackgroundResource(Resource.Drawable.star_yellow);
                    star2.SetBackgroundResource(Resource.Drawable.star_yellow);
                    star3.SetBackgroundResource(Resource.Drawable.star_yellow);
                    star4.SetBackgroundResource(Resource.Drawable.star_yellow);
                    star5.SetBackgroundResource(Resource.Drawable.star_grey);
                    break;

                case 5:
                    star1.SetBackgroundResource(Resource.Drawable.star_yellow);
                    star2.SetBackgroundResource(Resource.Drawable.star_yellow);
                    star3.SetBackgroundResource(Resource.Drawable.star_yellow);
                    star4.SetBackgroundResource(Resource.Drawable.star_yellow);
                    star5.SetBackgroundResource(Resource.Drawable.star_yellow);
                    break;
            }
        }
    }
}
