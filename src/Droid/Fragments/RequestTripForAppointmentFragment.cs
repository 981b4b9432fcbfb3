/*
 * Drives the appointment step of the member trip-request flow: the member picks an appointment
 * date, an appointment time (or ticks "no appointment time") and a treatment reason, and the
 * choices are written into the trip legs held in TripListDetails.memberTripModel. OnCreateView
 * binds the views, sets which controls are visible or enabled from the leg count and the edit
 * flags in Constants, and starts loading the reason list from the treatment-type API. Touching the
 * date or time field opens a picker dialog, and the ticked checkbox clears the current leg's time.
 * BtnNext_Click validates the input, checks that the time is later than the previous leg's,
 * updates or adds the leg and replaces this fragment with the route fragment on the back stack.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using MeltaVo.Droid.Activities;
using MeltaVo.Enums;
using MeltaVo.Models.RequestTrip;
using CModels = MeltaVo.Models.RequestTrip;
using TripListDetails = MeltaVo.Models.RequestTrip.TripListDetails;
using Fragment = AndroidX.Fragment.App.Fragment;
using MeltaVo.Droid.Helper;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace MeltaVo.Droid.Fragments
{
    public class RequestTripForAppointmentFragment : AndroidX.Fragment.App.Fragment, View.IOnTouchListener
    {
        /// <summary>
        /// Static, so every instance of this fragment shares the last activity given to the
        /// constructor or found in OnCreateView; toasts, dialogs and fragment transactions all go
        /// through it.
        /// </summary>
        public static MemberHomeActivity context;
        TextView txtLevelofSerivce;
        TextView txtappointment, txtreasonappointementHeader, txtNoAppointmentTime;
        TextView txttripCount, txttrip;
        Button btnNext, btnPoint1, btnPoint2, btnLine1;
        EditText edittxtappointmentDate, edittxtappointmentTime;

        CheckBox checkBoxAppointmentTime;
        LinearLayout llTripCount;
        /// <summary>
        /// Id of the chosen treatment reason; 0 means the blank first spinner entry, which
        /// BtnNext_Click rejects.
        /// </summary>
        public int treatmentTypeId;
        /// <summary>
        /// Number shown in the trip counter badge, worked out in OnCreateView from the leg count
        /// and the edit flag.
        /// </summary>
        public int tripCountValue;
        public string treatmentType;
        /// <summary>
        /// Index of the leg BtnNext_Click writes to: the edited row, or the last leg when adding.
        /// </summary>
        public int requestTripIndex;
        /// <summary>
        /// Time text built by the picker's TimeChanged handler; kept across openings of the time
        /// popup, so the second opening starts from the last picked value.
        /// </summary>
        public string appointmenttime;
        public AppointmentDatePickerFragment appointmentDatePickerFragment;
        public string oldAppointmentDate, oldApppointmentTime, oldTreatmentReasonVal, oldPickUPTime;
        MemberTreatmentTypeResponse memberTreatmentTypeResponse = new MemberTreatmentTypeResponse();
        /// <summary>
        /// Static, so the reason list built by the first instance is reused by later instances
        /// instead of being rebuilt from the new API response.
        /// </summary>
        private static ArrayAdapter<string> adapter;
        private Spinner ddlSpecification;
        private int spinerPosition;
        private string[] taglist;
        TimePicker timePickerAppointment;
        /// <summary>
        /// Mirrors the "no appointment time" checkbox; lets BtnNext_Click go on even when the time
        /// field is empty.
        /// </summary>
        public bool isCheckNoAppointmentTime;
        Utility utility = null;
        /// <summary>
        /// Stores the activity in the shared static field so the fragment can use it before it is
        /// attached.
        /// </summary>
        public RequestTripForAppointmentFragment(MemberHomeActivity context)
        {
            RequestTripForAppointmentFragment.context = context;
        }
        /// <summary>
        /// Used when the fragment is created without an activity; OnCreateView then takes the
        /// context from Activity.
        /// </summary>
        public RequestTripForAppointmentFragment() { }
        /// <summary>
        /// Builds the screen and fills it from the shared trip model; the order matters, as the
        /// checkbox handler is attached only after the fields have been filled from the model.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Prefers the activity the fragment is attached to and falls back to the static one
            // set by the constructor.
            context = Activity as MemberHomeActivity ?? context;
            View rootView = inflater.Inflate(Resource.Layout.fragment_mobilityRequest_specification_, container, false);
            txtLevelofSerivce = rootView.FindViewById<TextView>(Resource.Id.txtLevelofSerivce);

            txtappointment = rootView.FindViewById<TextView>(Resource.Id.textViewdate);
            txtreasonappointementHeader = rootView.FindViewById<TextView>(Resource.Id.textViewHeaderNavigateUp);
            txttripCount = rootView.FindViewById<TextView>(Resource.Id.tripcount);
            txttrip = rootView.FindViewById<TextView>(Resource.Id.txttrip);
            txtNoAppointmentTime = rootView.FindViewById<TextView>(Resource.Id.txtNoAppointmentTime);
            checkBoxAppointmentTime = rootView.FindViewById<CheckBox>(Resource.Id.checkBoxAppointmentTime);
            llTripCount = rootView.FindViewById<LinearLayout>(Resource.Id.llTripCount);
            btnNext = rootView.FindViewById<Button>(Resource.Id.buttonNext);

            edittxtappointmentDate = rootView.FindViewById<EditText>(Resource.Id.edittxtappointmentDate);
            edittxtappointmentTime = rootView.FindViewById<EditText>(Resource.Id.edittxtappointmentTime);

            // Records the current page name on the activity's static field.
            MemberHomeActivity.MemberAppPageName = "RequestTripAppointmentInfo";

            ddlSpecification = rootView.FindViewById<Spinner>(Resource.Id.spinnerreasonforappointment);
            btnPoint1 = rootView.FindViewById<Button>(Resource.Id.btnPoint1);
            btnPoint2 = rootView.FindViewById<Button>(Resource.Id.btnPoint2);
            btnLine1 = rootView.FindViewById<Button>(Resource.Id.btnLine1);
            btnNext.Click += BtnNext_Click;

            // The reason list loads in the background; view creation does not wait for it, so the
            // spinner stays empty until the API call returns.
            context.RunOnUiThread(async () =>
            {
                await BindCreateTagList();
            });

            // With focus turned off the field cannot be typed into, so touches reach OnTouch,
            // which opens the date picker.
            edittxtappointmentDate.Focusable = false;
            edittxtappointmentDate.SetOnTouchListener(this);

            edittxtappointmentTime.Focusable = false;
            edittxtappointmentTime.SetOnTouchListener(this);

            // Makes sure the leg list exists, so the Count checks below and later code can index
            // it.
            if (TripListDetails.memberTripModel.TripLegModel == null)
            {
                TripListDetails.memberTripModel.TripLegModel = new List<CModels.TripLegModel>();
            }
            if (TripListDetails.memberTripModel.TripLegModel == null)
            {
                txtNoAppointmentTime.Visibility = ViewStates.Gone;
                checkBoxAppointmentTime.Visibility = ViewStates.Gone;
            }
            else if (TripListDetails.memberTripModel.TripLegModel.Count > 0)
            {
                // Editing the first leg: the checkbox is hidden, so the first leg must have a
                // time, and the date is locked.
                if (Constants.isRowEditable && Constants.editRowIndex == 0)
                {
                    txtNoAppointmentTime.Visibility = ViewStates.Gone;
                    checkBoxAppointmentTime.Visibility = ViewStates.Gone;
                    edittxtappointmentDate.Enabled = false;
                }
                else
                {
                    // Otherwise the choice rests on the leg count, not on the edited row: with a
                    // single leg the date can be changed, while with two or more the checkbox
                    // appears and the date is locked, because every leg shares
                    // TripModel.DateOfService.
                    int currentIndex = TripListDetails.memberTripModel.TripLegModel.Count - 1;
                    if (currentIndex == 0)
                    {
                        txtNoAppointmentTime.Visibility = ViewStates.Gone;
                        checkBoxAppointmentTime.Visibility = ViewStates.Gone;
                        edittxtappointmentDate.Enabled = true;
                    }
                    else
                    {
                        txtNoAppointmentTime.Visibility = ViewStates.Visible;
                        checkBoxAppointmentTime.Visibility = ViewStates.Visible;
                        edittxtappointmentDate.Enabled = false;
                    }
                }
            }
            else
            {
                // No legs yet: the first trip is being entered, so the date is editable and a time
                // is required.
                txtNoAppointmentTime.Visibility = ViewStates.Gone;
                checkBoxAppointmentTime.Visibility = ViewStates.Gone;
                edittxtappointmentDate.Enabled = true;
            }
            // Edit mode: fills the fields from the leg at Constants.editRowIndex.
            if (Constants.isRowEditable)
            {
                // Snapshots of the edited leg and the trip as JSON in shared preferences; each is
                // written only when no snapshot exists yet, so coming back to this screen does not
                // overwrite the first copy.
                var getTripModel = SplashActivity.sharedPreferences.GetString("TripLegModel", null);
                var getTripModel1 = SplashActivity.sharedPreferences.GetString("TripModel", null);
                if (getTripModel == null)
                {
                    getTripModel = JsonConvert.SerializeObject(TripListDetails.memberTripModel.TripLegModel[Constants.editRowIndex]);
                    SplashActivity.sharedPreferences.Edit().PutString("TripLegModel", getTripModel).Commit();

                }
                if (getTripModel1 == null)
                {
                    getTripModel1 = JsonConvert.SerializeObject(TripListDetails.memberTripModel.TripModel);
                    SplashActivity.sharedPreferences.Edit().PutString("TripModel", getTripModel1).Commit();

                }
                if (TripListDetails.memberTripModel.TripLegModel.Count > 0)
                {
                    // DateOfService must match one of these formats exactly; it is shown again as,
                    // for example, "Mon, March 04, 2024"-style text in the "ddd, MMMM dd, yyyy"
                    // pattern.
                    string[] formats = { "dd-MMM-yyyy", "yyyy-MM-dd", "dd-MM-yyyy", "M/d/yyyy", "dd MMM yyyy", "dd MMMM yyyy", "dd/MM/yyyy", "MM/dd/yyyy" };
                    DateTime date = DateTime.ParseExact(TripListDetails.memberTripModel.TripModel.DateOfService, formats, System.Globalization.CultureInfo.InvariantCulture, DateTimeStyles.None);
                    edittxtappointmentDate.Text = date.ToString("ddd, MMMM dd, yyyy");
                    // A null AppTime means the leg was saved with "no appointment time", so the
                    // checkbox is ticked and the time field locked.
                    if (TripListDetails.memberTripModel.TripLegModel[Constants.editRowIndex].AppTime == null)
                    {
                        edittxtappointmentTime.Text = string.Empty;
                        TripListDetails.memberTripModel.TripLegModel[Constants.editRowIndex].isCheckAppTime = true;
                        edittxtappointmentTime.Enabled = false;
                        checkBoxAppointmentTime.Checked = true;
                        isCheckNoAppointmentTime = true;
                    }
                    else
                    {
                        isCheckNoAppointmentTime = false;
                        checkBoxAppointmentTime.Checked = false;
                        edittxtappointmentTime.Text = TripListDetails.memberTripModel.TripLegModel[Constants.editRowIndex].AppTime;
                    }
                    // Remembered so BindCreateTagList can select the same reason in the spinner
                    // when the adapter already exists.
                    treatmentType = TripListDetails.memberTripModel.TripLegModel[Constants.editRowIndex].Treatment;
                    oldApppointmentTime = System.Convert.ToDateTime(TripListDetails.memberTripModel.TripLegModel[Constants.editRowIndex].AppTime).ToShortTimeString();
                }
            }
            else
            {
                if (TripListDetails.memberTripModel.TripLegModel.Count == 0)
                {
                    edittxtappointmentTime.Text = string.Empty;
                }
                else
                {
                    edittxtappointmentTime.Text = string.Empty;
                }
            }
            // Fills the date field again from DateOfService when legs exist, or clears it when
            // there are none.
            CheckAppointmentTimeForDate();

            // Attached after the Checked values set above, so those settings do not run
            // CheckAndUncheck; only later changes by the user do.
            checkBoxAppointmentTime.CheckedChange += (object sender, CompoundButton.CheckedChangeEventArgs e) =>
            {
                CheckAndUncheck(View);
            };

            if (TripListDetails.memberTripModel.TripLegModel != null)
            {
                if (TripListDetails.memberTripModel.TripLegModel.Count == 0)
                {
                    tripCountValue = 0;
                }
                else
                {
                    // When editing, all legs count; when adding, the last leg is the one being
                    // filled in, so it is left out. With 3 legs this gives 3 when editing and 2
                    // when adding.
                    if (Constants.isRowEditable)
                    {
                        tripCountValue = TripListDetails.memberTripModel.TripLegModel.Count;
                    }
                    else
                    {
                        tripCountValue = TripListDetails.memberTripModel.TripLegModel.Count - 1;
                    }
                }
            }
            else
            {
                tripCountValue = 0;
            }
            txttripCount.Text = tripCountValue.ToString();
            if (utility == null)
            {
                utility = new Utility(context);
            }


            // The label next to the counter comes from Utility and depends on the count.
            txttrip.Text = utility.CheckTripTextOnCount(tripCountValue.ToString());

            TextView[] tViewMobilityTitle = new TextView[] { txtLevelofSerivce, txtappointment, txtreasonappointementHeader, txttripCount, txttrip };
            Button[] buttonViews = new Button[] { btnNext };
            Button[] buttonPointView = new Button[] { btnPoint1, btnPoint2 };
            Button[] buttonLine = new Button[] { btnLine1 };
            LinearLayout[] lvTripCount = new LinearLayout[] { llTripCount };
            // Applies the app's fonts and theme colours to the titles, buttons, the dot and line
            // decorations and the counter layout.
            Utility.SettingFonts(null, tViewMobilityTitle, buttonViews);
            if (utility == null)
            {
                utility = new Utility(context);
            }
            utility.SetButtonRadiusAndColor(buttonViews);
            utility.SetButtonColor(buttonPointView);
            utility.SetBtnLineColor(buttonLine);
            utility.SetLinerLayoutColorWithRadius(lvTripCount);
            return rootView;
        }
        int selectSpinnerValue(List<MemberTreatmentType> ListSpinner, string myString)
        {
            int index = 0;

            for (int i = 0; i < ListSpinner.Count; i++)
            {
            }
            return index;
        }

        public void SetEditTripDataOnBack()
        {
        }

        /// <summary>
        /// Handles the user ticking or clearing the "no appointment time" checkbox. The checkbox is
        /// only visible when there are two or more legs, so the list is not empty here; the leg
        /// changed is the edited row or, when adding, the last leg.
        /// </summary>
        private void CheckAndUncheck(View chkView)
        {
            int currentIndex = 0;
            if (TripListDetails.memberTripModel.TripLegModel.Count > 0)
            {
                currentIndex = TripListDetails.memberTripModel.TripLegModel.Count - 1;
            }
            if (Constants.isRowEditable)
            {
                currentIndex = Constants.editRowIndex;
            }
            else
            {
                currentIndex = TripListDetails.memberTripModel.TripLegModel.Count - 1;
            }
            // Ticked: the leg is flagged, and the time field is cleared and locked so
            // BtnNext_Click stores a null AppTime.
            if (checkBoxAppointmentTime.Checked)
            {
                TripListDetails.memberTripModel.TripLegModel[currentIndex].isCheckAppTime = true;
                edittxtappointmentTime.Enabled = false;
                edittxtappointmentTime.Text = string.Empty;
                isCheckNoAppointmentTime = true;
                // When editing, the stored pickup time and will-call setting are also reset, as
                // they were set for the old appointment time.
                if (Constants.isRowEditable)
                {
                    TripListDetails.memberTripModel.TripLegModel[currentIndex].WillCall = false;
                    TripListDetails.memberTripModel.TripLegModel[currentIndex].PickupTime = null;
                }
            }
            else
            {
                // Cleared: the time field is emptied and unlocked so the member has to pick a new
                // time before Next passes validation.
                TripListDetails.memberTripModel.TripLegModel[currentIndex].isCheckAppTime = false;
                edittxtappointmentTime.Enabled = true;
                isCheckNoAppointmentTime = false;
                if (Constants.isRowEditable)
                {
                    TripListDetails.memberTripModel.TripLegModel[currentIndex].WillCall = false;
                    edittxtappointmentTime.Text = string.Empty;
                }
                else
                {
                    edittxtappointmentTime.Text = string.Empty;

                }
            }
        }
        /// <summary>
        /// Opens the pickers for the two read-only fields. Only the Down action opens a dialog, so
        /// one tap gives one dialog and not one per touch event.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            switch (v.Id)
            {
                case Resource.Id.edittxtappointmentDate:
                    if (e.Action == MotionEventActions.Down)
                    {
                        // Passes the date already shown to Constants.tripAppointmentDate before
                        // the picker opens.
                        if (!string.IsNullOrEmpty(edittxtappointmentDate.Text))
                        {
                            var _date = edittxtappointmentDate.Text;
                            Constants.tripAppointmentDate = _date;
                        }
                        // The picker callback shows the chosen date in the display format and also
                        // saves that text to shared preferences under "RequestTripdateValue".
                        AppointmentDatePickerFragment frag = AppointmentDatePickerFragment.NewInstance(delegate (DateTime time)
                        {
                            edittxtappointmentDate.Text = time.ToString("ddd, MMMM dd, yyyy");
                            var edttxtappointmentDate = edittxtappointmentDate.Text;
                            SplashActivity.sharedPreferences.Edit().PutString("RequestTripdateValue", edttxtappointmentDate.ToString()).Commit();
                        });
                        frag.Show(context.FragmentManager, AppointmentDatePickerFragment.TAG);
                    }
                    break;
                case Resource.Id.edittxtappointmentTime:
                    if (e.Action == MotionEventActions.Down)
                    {
                        CustomCancellationPopup("Select Time", null, null);
                    }
                    break;

            }
            // Returning false leaves the touch unconsumed, so the view still handles it in the
            // usual way.
            return false;
        }

        /// <summary>
        /// Shows the time-picker dialog; despite its parameters, the only caller passes a header
        /// and nulls. YES copies the picked time into the time field and runs the next-day check;
        /// NO closes the dialog.
        /// </summary>
        public void CustomCancellationPopup(string popUpHeader, SpannableStringBuilder spanStringBuilderPopUpBody, string losValue)
        {
            try
            {
                Dialog dialog = new Dialog(Context);
                dialog.RequestWindowFeature(1);
                dialog.SetContentView(Resource.Layout.popUpUpdateVechileInformation);
                dialog.Show();
                RelativeLayout relativeLayout1 = dialog.FindViewById<RelativeLayout>(Resource.Id.relativeLayout1);
                TextView txtPopupHeader = dialog.FindViewById<TextView>(Resource.Id.textViewProfileUpdate);
                TextView txtMessage = dialog.FindViewById<TextView>(Resource.Id.textViewMessage);
                Button btnCancel = dialog.FindViewById<Button>(Resource.Id.btnupdateMobilityImgCancel);
                Button btnok = dialog.FindViewById<Button>(Resource.Id.btnupdateMobilityImgOk);
                timePickerAppointment = dialog.FindViewById<TimePicker>(Resource.Id.timePickerAppointment);
                timePickerAppointment.DescendantFocusability = DescendantFocusability.BlockDescendants;
                // Rebuilds appointmenttime in 12-hour text each time the wheel moves. Hour 14 with
                // minute 5 gives "2:05 PM"; hour 12 with minute 30 stays "12:30 PM".
                timePickerAppointment.TimeChanged += delegate (object sender, TimePicker.TimeChangedEventArgs e)
                {
                    int hour = timePickerAppointment.Hour;
                    int minutes = timePickerAppointment.Minute;
                    String minute;
                    // Append 0 before minutes if it is less than 10
                    if (minutes < 10)
                    {
                        minute = "0" + minutes;
                    }
                    else
                    {
                        minute = minutes.ToString();
                    }
                    String am_pm;
                    // If hour is greater than or equal to 12 
                    // Then the current AM PM would be PM
                    if (hour >= 12)
                    {
                        am_pm = "PM";

                        if (hour == 12)
                            hour = 12;
                        else
                            // Else we will subtract 12 from the hour to make it till 11
                            hour = hour - 12;
                    }
                    else
                        am_pm = "AM";
                    // Stored in the field and not in the text box, so the time field changes only
                    // when YES is pressed.
                    appointmenttime = hour + ":" + minute + " " + am_pm;
                };

                // First opening: the starting value is the field's current text, or the current
                // time when the field is empty; the picker wheel itself is left as it is.
                if (appointmenttime == null)
                {

                    if (!string.IsNullOrEmpty(edittxtappointmentTime.Text))
                    {
                        appointmenttime = edittxtappointmentTime.Text;
                    }
                    else
                    {
                        appointmenttime = DateTime.Now.ToString("hh:mm tt", CultureInfo.InvariantCulture);
                    }
                }
                else
                {

                    // Later openings: the last picked time is parsed and written back in "hh:mm
                    // tt" form, saved to shared preferences under "AppointmentTimeSelect", and the
                    // wheel is set to it, so "2:05 PM" becomes "02:05 PM" with the wheel at 14:05.
                    var date = Convert.ToDateTime(appointmenttime);
                    edittxtappointmentTime.Text = date.ToString("hh:mm tt", CultureInfo.InvariantCulture);
                    var timeSelect = edittxtappointmentTime.Text;
                    SplashActivity.sharedPreferences.Edit().PutString("AppointmentTimeSelect", timeSelect.ToString()).Commit();
                    timePickerAppointment.Hour = date.Hour;
                    timePickerAppointment.Minute = date.Minute;
                }
                txtPopupHeader.Text = popUpHeader;
                txtMessage.TextFormatted = spanStringBuilderPopUpBody;
                btnok.Text = "YES";
                btnCancel.Text = "NO";
                Button[] buttonView = new Button[] { btnCancel, btnok };
                if (utility == null)
                {
                    utility = new Utility(context);
                }
                utility.SetColorCode();
                relativeLayout1.SetBackgroundColor(Color.Rgb(ConstantValues.HeaderRed, ConstantValues.HeaderGreen, ConstantValues.HeaderBlue));
                utility.SetButtonRadiusAndColor(buttonView);
                // NO clears the time only when adding a leg; when editing, the time already shown
                // is kept.
                btnCancel.Click += delegate
                {
                    if (!Constants.isRowEditable)
                    {
                        edittxtappointmentTime.Text = string.Empty;
                    }
                    dialog.Hide();
                    dialog.Dismiss();
                };
                // YES sets Constants.isArrivalTimeFormDropOff, shows the picked time and then
                // applies the next-day rule, which may replace the time with the current one.
                btnok.Click += delegate
                {
                    Constants.isArrivalTimeFormDropOff = true;

                    edittxtappointmentTime.Text = appointmenttime;

                    dialog.Hide();
                    dialog.Dismiss();
                    // If YES is pressed without moving the wheel, appointmenttime still holds the
                    // starting value chosen above, so that value is what gets shown.
                    Validated24HourForTomorrow(edittxtappointmentTime.Text);
                };
                // The dialog cannot be closed with Back or an outside touch; only YES or NO closes
                // it.
                dialog.SetCancelable(false);
            }
            catch (Exception ex)
            {
                // Any failure while building the dialog shows a general message instead of the
                // picker.
                Toast.MakeText(context, GetString(Resource.String.Interminentmessage), ToastLength.Long).Show();
            }
        }
        /// <summary>
        /// Validates the screen and saves it into the current leg, then moves to the route
        /// fragment. Every path that passes validation replaces the content frame with a new
        /// RequestTripForAppointementRouteFragment and adds it to the back stack.
        /// </summary>
        void BtnNext_Click(object sender, EventArgs e)
        {
            // Any exception in here, for example a time or date text that Convert.ToDateTime
            // cannot parse, is caught with no message, and the screen stays as it is.
            try
            {
                // The validator always runs first, so with "no appointment time" ticked and an
                // empty time field it returns false without a toast and the flag lets the flow go
                // on.
                if (iSValidAppointmentDateAndTime() || isCheckNoAppointmentTime)
                {
                    // 0 is the blank placeholder that BindCreateTagList puts at the top of the
                    // list.
                    if (treatmentTypeId != 0)
                    {
                        // No legs yet: a new first leg is built, with the appointment time used as
                        // both AppTime and DropOffTime and the member's phone as pickup phone.
                        if (TripListDetails.memberTripModel.TripLegModel.Count == 0)
                        {
                            CModels.TripLegModel model = new CModels.TripLegModel();
                            string origAppTime = edittxtappointmentTime.Text;
                            model.AppTime = origAppTime;
                            model.DropOffTime = origAppTime;
                            model.PickupPhone = TripListDetails.memberTripModel.TripModel.MemberPhoneNumber;
                           
                            // The shown date text is parsed back and stored twice: as "MM/dd/yyyy"
                            // for the model and as "dd MMM yyyy" for display.
                            TripListDetails.memberTripModel.TripModel.DateOfService = Convert.ToDateTime(edittxtappointmentDate.Text).ToString("MM/dd/yyyy");
                            TripListDetails.memberTripModel.TripModel.DateOfServiceToDisplay = Convert.ToDateTime(edittxtappointmentDate.Text).ToString("dd MMM yyyy");

                            model.Treatment = treatmentType;
                            model.TreatmentTypeId = treatmentTypeId;
                            TripListDetails.memberTripModel.TripLegModel.Add(model);
                            Fragment nextFrament = null;
                            nextFrament = new RequestTripForAppointementRouteFragment(context);
                            context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, nextFrament, Constants.TabDriverFragment).AddToBackStack(null).Commit();
                        }
                        else if (TripListDetails.memberTripModel.TripLegModel.Count > 0)
                        {
                            int conflictTripIndex = 0;
                            
                            // Existing legs: picks which leg to update, as in CheckAndUncheck.
                            if (Constants.isRowEditable)
                            {
                                requestTripIndex = Constants.editRowIndex;
                            }
                            else
                            {
                                requestTripIndex = TripListDetails.memberTripModel.TripLegModel.Count - 1;
                            }
                            // A leg flagged "no appointment time" gets a null AppTime and skips
                            // the time-order check, because there is no time to compare.
                            if (TripListDetails.memberTripModel.TripLegModel[requestTripIndex].isCheckAppTime)
                            {
                                TripListDetails.memberTripModel.TripLegModel[requestTripIndex].AppTime = null;
                                TripListDetails.memberTripModel.TripLegModel[requestTripIndex].isCheckAppTime = true;
                                TripListDetails.memberTripModel.TripLegModel[requestTripIndex].Treatment = treatmentType;
                                TripListDetails.memberTripModel.TripLegModel[requestTripIndex].TreatmentTypeId = treatmentTypeId;
                                Fragment nextFrament = null;
                                nextFrament = new RequestTripForAppointementRouteFragment(context);
                                context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, nextFrament, Constants.TabDriverFragment).AddToBackStack(null).Commit();
                            }
                            else
                            {
                                // Convert.ToDateTime on a time-only text gives today's date with
                                // that time, so the comparisons below compare only the time of
                                // day.
                                var appointmentTime = edittxtappointmentTime.Text;
                                DateTime convertAppTime = System.Convert.ToDateTime(appointmentTime);
                                // With two or more legs, the new time must be strictly later than
                                // the previous leg's time; equal times are rejected too.
                                if (TripListDetails.memberTripModel.TripLegModel.Count > 1)
                                {
                                    if (Constants.isRowEditable)
                                    {
                                        // Editing the first leg: there is no previous leg, so the
                                        // time is saved without a check.
                                        if (Constants.editRowIndex == 0)
                                        {
                                            conflictTripIndex = 0;
                                            TripListDetails.memberTripModel.TripLegModel[requestTripIndex].AppTime = appointmentTime;
                                            TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropOffTime = appointmentTime;
                                            TripListDetails.memberTripModel.TripLegModel[requestTripIndex].Treatment = treatmentType;
                                            TripListDetails.memberTripModel.TripLegModel[requestTripIndex].TreatmentTypeId = treatmentTypeId;
                                            TripListDetails.memberTripModel.TripLegModel[requestTripIndex].isCheckAppTime = false;
                                            Fragment nextFrament = null;
                                            nextFrament = new RequestTripForAppointementRouteFragment(context);
                                            context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, nextFrament, Constants.TabDriverFragment).AddToBackStack(null).Commit();
                                        }
                                        else
                                        {
                                            // Editing a later leg compares with the leg just
                                            // before it. Example: previous leg at 10:00 AM and
                                            // this one at 09:30 AM shows the conflict toast and
                                            // stays on this screen.
                                            conflictTripIndex = Constants.editRowIndex - 1;
                                            DateTime conflictAppTime = System.Convert.ToDateTime(TripListDetails.memberTripModel.TripLegModel[conflictTripIndex].AppTime);
                                            var conflictAppointmentTime = System.Convert.ToDateTime(conflictAppTime).ToString("hh:mm tt", CultureInfo.InvariantCulture);
                                            if (convertAppTime > conflictAppTime)
                                            {

                                                TripListDetails.memberTripModel.TripLegModel[requestTripIndex].AppTime = appointmentTime;
                                                TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropOffTime = appointmentTime;
                                                TripListDetails.memberTripModel.TripLegModel[requestTripIndex].Treatment = treatmentType;
                                                TripListDetails.memberTripModel.TripLegModel[requestTripIndex].TreatmentTypeId = treatmentTypeId;
                                                TripListDetails.memberTripModel.TripLegModel[requestTripIndex].isCheckAppTime = false;

                                                Fragment nextFrament = null;
                                                nextFrament = new RequestTripForAppointementRouteFragment(context);
                                                context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, nextFrament, Constants.TabDriverFragment).AddToBackStack(null).Commit();

                                            }
                                            else
                                            {
                                                var message = "Your previous trip appointment time is " + conflictAppointmentTime + " and current trip appointment time is " + appointmentTime + ", which is conflicting with previous trip.";
                                                Toast.MakeText(context, message, ToastLength.Long).Show();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Adding: the last leg is the one being filled in, so the
                                        // previous one is at Count - 2.
                                        conflictTripIndex = TripListDetails.memberTripModel.TripLegModel.Count - 2;
                                        DateTime prevConvertAppTime = System.Convert.ToDateTime(TripListDetails.memberTripModel.TripLegModel[conflictTripIndex].AppTime);
                                        var prevAppointmentTime = System.Convert.ToDateTime(prevConvertAppTime).ToString("hh:mm tt", CultureInfo.InvariantCulture);
                                        if (convertAppTime > prevConvertAppTime)
                                        {
                                            TripListDetails.memberTripModel.TripLegModel[requestTripIndex].AppTime = appointmentTime;
                                            TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropOffTime = appointmentTime;
                                            TripListDetails.memberTripModel.TripLegModel[requestTripIndex].Treatment = treatmentType;
                                            TripListDetails.memberTripModel.TripLegModel[requestTripIndex].TreatmentTypeId = treatmentTypeId;
                                            TripListDetails.memberTripModel.TripLegModel[requestTripIndex].isCheckAppTime = false;
                                            Fragment nextFrament = null;
                                            nextFrament = new RequestTripForAppointementRouteFragment(context);
                                            context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, nextFrament, Constants.TabDriverFragment).AddToBackStack(null).Commit();

                                        }
                                        else
                                        {
                                            var message = "Your previous trip appointment time is " + prevAppointmentTime + " and current trip appointment time is " + appointmentTime + ", which is conflicting with previous trip.";
                                            Toast.MakeText(context, message, ToastLength.Long).Show();
                                        }
                                    }

                                }
                                else
                                {
                                    // Only one leg, the first trip: its time is saved without a
                                    // check, and the service date is taken again from the date
                                    // field, the only case after the first where the date can be
                                    // changed.
                                    conflictTripIndex = 0;
                                    TripListDetails.memberTripModel.TripModel.DateOfService = Convert.ToDateTime(edittxtappointmentDate.Text).ToString("MM/dd/yyyy");
                                    TripListDetails.memberTripModel.TripModel.DateOfServiceToDisplay = Convert.ToDateTime(edittxtappointmentDate.Text).ToString("dd MMM yyyy");
                                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].AppTime = appointmentTime;
                                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropOffTime = appointmentTime;
                                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].Treatment = treatmentType;
                                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].TreatmentTypeId = treatmentTypeId;
                                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].isCheckAppTime = false;
                                    Fragment nextFrament = null;
                                    nextFrament = new RequestTripForAppointementRouteFragment(context);
                                    context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, nextFrament, Constants.TabDriverFragment).AddToBackStack(null).Commit();
                                }
                            }
                        }

                    }
                    else
                    {
                        Toast.MakeText(context, "Please select reason for appointment.", ToastLength.Long).Show();
                    }

                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Returns true only when both the date and time fields have non-blank text, showing a
        /// toast for the first missing one; the time toast is held back when "no appointment time"
        /// is ticked.
        /// </summary>
        public bool iSValidAppointmentDateAndTime()
        {
            if (string.IsNullOrEmpty(edittxtappointmentDate.Text.Trim()))
            {
                Toast.MakeText(context, "Please select your appointment date.", ToastLength.Long).Show();
                return false;
            }
            if (string.IsNullOrEmpty(edittxtappointmentTime.Text.Trim()))
            {
                if (!isCheckNoAppointmentTime)
                {
                    Toast.MakeText(context, "Please select your appointment time.", ToastLength.Long).Show();
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Loads the treatment reasons from the API and binds them to the spinner; always returns
        /// true, and any failure leaves the spinner as it was.
        /// </summary>
        public async Task<bool> BindCreateTagList()
        {

            try
            {

                if (utility == null)
                {
                    utility = new Utility(context);
                }
                // Awaited on the UI thread through OnCreateView's RunOnUiThread call, so the
                // spinner is updated on that thread when the response arrives.
                memberTreatmentTypeResponse = await utility.TreatmentTypeForMemberAPI();
                if (memberTreatmentTypeResponse.MemberTreatmentType.Count > 0)
                {
                    // A blank entry with id 0 is put first, so position 0 means "nothing chosen"
                    // and positions in taglist match entries in MemberTreatmentType.
                    MemberTreatmentType memberTreatment = new MemberTreatmentType();
                    memberTreatment.TreatmentTypeId = 0;
                    memberTreatment.TreatmentTypeName = " ";
                    memberTreatmentTypeResponse.MemberTreatmentType.Insert(0, memberTreatment);
                    taglist = memberTreatmentTypeResponse.MemberTreatmentType.Select(x => x.TreatmentTypeName).ToArray();

                    // The first instance builds the shared adapter and starts on the blank entry.
                    if (adapter == null)
                    {
                        adapter = new ArrayAdapter<string>(context, Android.Resource.Layout.SimpleSpinnerItem, taglist);
                        adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                        ddlSpecification.Adapter = adapter;
                        ddlSpecification.ItemSelected += spinner_ItemSelected;

                        ddlSpecification.SetSelection(0);
                    }
                    else
                    {
                        // Later instances reuse the shared adapter and preselect the edited leg's
                        // reason by its text; ArrayAdapter.GetPosition returns -1 when the text is
                        // not in the list.
                        ddlSpecification.Adapter = adapter;
                        ddlSpecification.ItemSelected += spinner_ItemSelected;
                        if (string.IsNullOrEmpty(treatmentType))
                        {
                            ddlSpecification.SetSelection(0);
                        }
                        else
                        {
                            ddlSpecification.SetSelection(adapter.GetPosition(treatmentType));
                        }
                    }

                }
            }
            catch (Exception ex)
            {

            }
            return true;
        }

        /// <summary>
        /// Keeps treatmentType and treatmentTypeId in step with the spinner choice.
        /// </summary>
        private void spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            spinerPosition = e.Position;
            if (spinerPosition != -1)
            {
                treatmentType = taglist[spinerPosition];
                // The id is found by name, so with duplicate names the first match wins, and a
                // name with no match gives 0, which BtnNext_Click treats as nothing chosen.
                treatmentTypeId = (from x in memberTreatmentTypeResponse.MemberTreatmentType.Where(x => x.TreatmentTypeName == treatmentType.ToString())
                                   select x.TreatmentTypeId).FirstOrDefault();
            }
        }

        /// <summary>
        /// Sets the date field from the trip's DateOfService when legs already exist, in the same
        /// formats and display pattern as OnCreateView, and clears it when there are none; the
        /// current hour (18 or later, or earlier) picks which branch runs.
        /// </summary>
        public void CheckAppointmentTimeForDate()
        {

            TimeSpan now = DateTime.Now.TimeOfDay;
            if (now.Hours >= 18)
            {
                if (TripListDetails.memberTripModel.TripLegModel.Count > 0)
                {
                    string[] formats = { "dd-MMM-yyyy", "yyyy-MM-dd", "dd-MM-yyyy", "M/d/yyyy", "dd MMM yyyy", "dd MMMM yyyy", "dd/MM/yyyy", "MM/dd/yyyy" };

                    DateTime date = DateTime.ParseExact(TripListDetails.memberTripModel.TripModel.DateOfService, formats, System.Globalization.CultureInfo.InvariantCulture, DateTimeStyles.None);
                    edittxtappointmentDate.Text = date.ToString("ddd, MMMM dd, yyyy");
                }
                else
                {
                    edittxtappointmentDate.Text = "";
                }
            }
            else
            {
                if (TripListDetails.memberTripModel.TripLegModel.Count > 0)
                {
                    string[] formats = { "dd-MMM-yyyy", "yyyy-MM-dd", "dd-MM-yyyy", "M/d/yyyy", "dd MMM yyyy", "dd MMMM yyyy", "dd/MM/yyyy", "MM/dd/yyyy" };
                    DateTime date = DateTime.ParseExact(TripListDetails.memberTripModel.TripModel.DateOfService, formats, System.Globalization.CultureInfo.InvariantCulture, DateTimeStyles.None);
                    edittxtappointmentDate.Text = date.ToString("ddd, MMMM dd, yyyy");
                }
                else
                {
                    edittxtappointmentDate.Text = "";

                }
            }

        }

        /// <summary>
        /// Applies the next-day rule after a time is picked: for an appointment dated tomorrow, the
        /// time must not be earlier than the current time of day. Returns true when the rule holds
        /// or does not apply, false when it fails or parsing throws.
        /// </summary>
        public bool Validated24HourForTomorrow(string selectedTime)
        {
            try
            {
                if (!string.IsNullOrEmpty(selectedTime))
                {

                    // The current time is cut down to "hh:mm tt" and parsed back, so both sides
                    // carry today's date and whole minutes, and only the times of day are
                    // compared.
                    var currentDateTime = DateTime.Now.ToString("hh:mm tt", CultureInfo.InvariantCulture);
                    DateTime currentTimeValue = Convert.ToDateTime(currentDateTime);

                    DateTime selectedOriginTime = Convert.ToDateTime(selectedTime);


                    DateTime date = DateTime.Now;
                    var tomorrowDate = date.AddDays(1).ToString("MM/dd/yyyy");
                    var selectedDate = Convert.ToDateTime(edittxtappointmentDate.Text).ToString("MM/dd/yyyy");

                    // Both dates are compared as "MM/dd/yyyy" text; any other date skips the check
                    // and returns true.
                    if (selectedDate == tomorrowDate)
                    {
                        // Example: at 3:40 PM, choosing 04:00 PM for tomorrow passes and is shown
                        // as "04:00 PM".
                        if (currentTimeValue <= selectedOriginTime)
                        {
                            edittxtappointmentTime.Text = selectedOriginTime.ToString("hh:mm tt", CultureInfo.InvariantCulture);
                            return true;
                        }
                        else
                        {
                            // Choosing 02:00 PM at 3:40 PM for tomorrow fails: the field is set to
                            // "03:40 PM" and an alert with a single OK button is shown.
                            edittxtappointmentTime.Text = currentTimeValue.ToString("hh:mm tt", CultureInfo.InvariantCulture);
                            PopupAlert popupAlert = new PopupAlert(context);
                            popupAlert.ShowAlertDialogWithOK(this.GetString(Resource.String.TripBeyondTwentyfourHours1), GetString(Resource.String.OkAlertBtnAlert));
                            return false;
                        }
                    }
                    else
                    {
                        return true;
                    }

                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }

    }
}
