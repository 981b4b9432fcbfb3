/*
 * Drives the step of an Android trip request where the user confirms or picks the pickup time for
 * one leg of the trip. The leg lives in the shared static
 * TripListDetails.memberTripModel.TripLegModel list, and every method picks it again:
 * Constants.editRowIndex when Constants.isRowEditable is set, otherwise the last leg. Touching the
 * pickup field opens a time picker dialog. Its YES button runs CheckValidSelected, which compares
 * the time with the previous leg and with the system estimate in defaultAppTime, and then
 * SetDescriptionMessage rebuilds the explanation text. The Next button writes the pickup time or
 * Will Call back to the leg, refuses times that are not after earlier legs, and SetTripData moves
 * on to the review or additional appointment fragment. A MapView shows the pickup and drop-off
 * markers, and the fragment passes its lifecycle calls on to it.
 */
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Helper;
using MeltaVo.Enums;
using MeltaVo;
using MeltaVo.Models.Common;
using MeltaVo.Models.RequestTrip;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading.Tasks;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;

namespace MeltaVo.Droid.Fragments
{
    /// <summary>
    /// Implements IOnMapReadyCallback and View.IOnTouchListener itself, so OnMapReady is entered
    /// from GetMapAsync and OnTouch from the pickup EditText, not from calls in this class.
    /// </summary>
    public class RequestTripForPickUpTimeFragment : Fragment, IOnMapReadyCallback, View.IOnTouchListener
    {
        /// <summary>
        /// Static, so every instance shares the last activity assigned by the constructor or
        /// OnCreate. It is used for toasts, for building Utility objects and for the fragment
        /// transactions that leave this screen.
        /// </summary>
        public static MemberHomeActivity context = null;

        TextView txtLosText, txtLosDescription, txttripCount, txttrip, txtLevelofSerivceValue, txtLevelofSerivceDes, txtWillCall, txtLevelofSerivce;

        public string strPickTimeValue = string.Empty;

        /// <summary>
        /// Half-width in minutes of the pickup window shown to the user. For example, a pickup of
        /// 9:00 AM is shown as between 08:45 AM and 09:15 AM.
        /// </summary>
        public int timeIntervalforPickUp = 15;
        /// <summary>
        /// Call-center number shown in bold in the Will Call texts. It is loaded from shared
        /// preferences in OnCreateView, with null as the fallback, or replaced by
        /// GetCallCenterNumber.
        /// </summary>
        public string requestTripcallCenter = string.Empty;

        EditText txPickUpTime, txtDropOffTime;

        /// <summary>
        /// The point and line buttons are never wired to clicks here. OnCreateView only colors
        /// them, using more of them for a return trip than for an appointment leg.
        /// </summary>
        Button btnNext, btnPoint1, btnPoint2, btnPoint3, btnPoint4, btnPoint5, btnPoint6, btnPoint7;

        Button btnLine1, btnLine2, btnLine3, btnLine4, btnLine5, btnLine6;

        LinearLayout llTripCount;

        CheckBox checkBoxWillCall;

        /// <summary>
        /// Number shown in the trip counter badge. OnCreateView sets it to the leg count when
        /// editing and to one less when adding a leg.
        /// </summary>
        public int tripCountValue;

        /// <summary>
        /// Copied from the leg. When true, the header reads as a return trip, the drop-off field is
        /// hidden, six points and five lines are colored, and Next goes straight to review.
        /// </summary>
        public bool isReturnToHome = false;

        /// <summary>
        /// Upper limit for a picked time on a leg with an appointment. It is parsed from the
        /// estimated pickup shown in the field. It stays default(DateTime) when the leg has no
        /// estimate, and ValidatedPickUpTimeFormAppointmentTime treats that as "no limit".
        /// </summary>
        public DateTime defaultAppTime;

        /// <summary>
        /// Values shown in the description: the pickup itself, plus the window start and end, each
        /// timeIntervalforPickUp minutes away and written in invariant "hh:mm tt" format.
        /// </summary>
        public string pickUpTime, pickUpTimeBefore15, pickUpTimeAfter15;

        /// <summary>
        /// Filled by CheckTimeConflictWithPreviousTrip with the earlier leg's time in "hh:mm tt"
        /// format, so that BtnNext_Click can quote it in its error toast.
        /// </summary>
        public string previousAppointmentTime = string.Empty;

        /// <summary>
        /// One-shot flag. CheckValidSelected raises it when a picked time was put into the field,
        /// and SetDescriptionMessage clears it while building the "You have selected" text from the
        /// field instead of from the leg.
        /// </summary>
        public bool iSSelectFromTimePicker = false;

        /// <summary>
        /// Reloaded from the "LOSDelayValue" preference on each SetDescriptionMessage call.
        /// CalculateHourToMintues writes that preference after asking the server.
        /// </summary>
        public int losDelayTime = 0;

        ImageView imageViewPUIcon;

        /// <summary>
        /// Created on demand in OnCreateView, CustomCancellationPopup and FindDirection.
        /// GetCallCenterNumber, CalculateArrivleTime and SetCameraPostion use it without a null
        /// check, so they depend on OnCreateView having run first.
        /// </summary>
        Utility utility;

        GoogleMap map;

        /// <summary>
        /// Addresses of the current leg, set in OnCreateView and handed to FnProcessOnMap in
        /// OnMapReady. CalculateArrivleTime uses locals with its own names and never touches these.
        /// </summary>
        string pickupaddress = string.Empty;
        string dropaddress = string.Empty;
        MapView mMapView;

        /// <summary>
        /// The map that OnMapReady receives. SetCameraPostion and FindDirection draw on it, so it
        /// is null until the map is ready.
        /// </summary>
        GoogleMap map12 = null;

        /// <summary>
        /// Index of the leg just before the current one: editRowIndex - 1 when editing, Count - 2
        /// when adding. The first leg of an edit has no previous leg and is never checked.
        /// </summary>
        public int requestTripPerviousIndex = 0;

        /// <summary>
        /// Pieces of the description sentence. SetDescriptionMessage wraps only some of them in
        /// bold spans before joining them, so these fields hold the last message built.
        /// </summary>
        public string losTextValue1;
        public string losTextValue2;
        public string losTextValue3;
        public string losTextValue4;
        public string losTextValue5;
        public string losTextValue6;

        public string losTextValue7;

        TimePicker timePickerAppointment;
        /// <summary>
        /// Picker value as "h:mm AM/PM" text, written by the TimeChanged handler or seeded when the
        /// dialog opens. Being a field, it survives from one dialog opening to the next.
        /// </summary>
        public string selectedPickertime;

        /// <summary>
        /// Index of the leg this screen edits. Most methods recompute it from Constants before use,
        /// so a change to Constants.editRowIndex takes effect on the next call.
        /// </summary>
        public int requestTripIndex;

        /// <summary>
        /// Last parsed Distance Matrix reply from CalculateArrivleTime.
        /// </summary>
        private GoogleMapArriveTime objGoogleMapArriveTime;

        /// <summary>
        /// Pickup parsed from the field at the moment Next is pressed.
        /// </summary>
        public DateTime currentTrippickUpTime;
        /// <summary>
        /// Used when the flow opens this screen. The activity is stored in the static field rather
        /// than in the instance.
        /// </summary>
        public RequestTripForPickUpTimeFragment(MemberHomeActivity context)
        {
            RequestTripForPickUpTimeFragment.context = context;
        }

        /// <summary>
        /// Parameterless form that Android needs to re-create the fragment. The context is then
        /// taken from the host activity in OnCreate.
        /// </summary>
        public RequestTripForPickUpTimeFragment()
        {
        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Prefers the real host activity. If the host is not a MemberHomeActivity, the earlier
            // static value is kept.
            context = Activity as MemberHomeActivity ?? context;
        }


        /// <summary>
        /// Inflates the layout and binds the views. It then fills the pickup and drop-off fields
        /// and the Will Call visibility from the current leg, sets the trip counter and styling,
        /// starts the map, and wires the Next button and the Will Call checkbox.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.request_trip_fragment_for_pu_time, container, false);
            btnNext = view.FindViewById<Button>(Resource.Id.btnNext);

            txttripCount = view.FindViewById<TextView>(Resource.Id.txttripCount);
            txttrip = view.FindViewById<TextView>(Resource.Id.txttrip);

            llTripCount = view.FindViewById<LinearLayout>(Resource.Id.llTripCount);

            txtLevelofSerivceValue = view.FindViewById<TextView>(Resource.Id.txtLevelofSerivceValue);
            txtLevelofSerivceDes = view.FindViewById<TextView>(Resource.Id.txtLevelofSerivceDes);
            txtLevelofSerivce = view.FindViewById<TextView>(Resource.Id.txtLevelofSerivce);

            txPickUpTime = view.FindViewById<EditText>(Resource.Id.txPickUpTime);
            txtDropOffTime = view.FindViewById<EditText>(Resource.Id.txtDropOffTime);

            checkBoxWillCall = view.FindViewById<CheckBox>(Resource.Id.checkBoxWillCall);
            txtWillCall = view.FindViewById<TextView>(Resource.Id.txtWillCall);

            // A non-focusable field never shows the keyboard. Together with the touch listener, a
            // tap only opens the time picker dialog through OnTouch.
            txPickUpTime.Focusable = false;

            txPickUpTime.SetOnTouchListener(this);

            // The drop-off field is display-only and shows the leg's appointment time when one
            // exists.
            txtDropOffTime.Enabled = false;


            // Publishes this screen's name in a static field of MemberHomeActivity, where other
            // code can read which step is showing.
            MemberHomeActivity.MemberAppPageName = "RequestTripForPickUpTimeTrip";

            btnPoint1 = view.FindViewById<Button>(Resource.Id.btnPoint1);
            btnPoint2 = view.FindViewById<Button>(Resource.Id.btnPoint2);
            btnPoint3 = view.FindViewById<Button>(Resource.Id.btnPoint3);
            btnPoint4 = view.FindViewById<Button>(Resource.Id.btnPoint4);
            btnPoint5 = view.FindViewById<Button>(Resource.Id.btnPoint5);
            btnPoint6 = view.FindViewById<Button>(Resource.Id.btnPoint6);
            btnPoint7 = view.FindViewById<Button>(Resource.Id.btnPoint7);

            btnLine1 = view.FindViewById<Button>(Resource.Id.btnLine1);
            btnLine2 = view.FindViewById<Button>(Resource.Id.btnLine2);
            btnLine3 = view.FindViewById<Button>(Resource.Id.btnLine3);
            btnLine4 = view.FindViewById<Button>(Resource.Id.btnLine4);
            btnLine5 = view.FindViewById<Button>(Resource.Id.btnLine5);
            btnLine6 = view.FindViewById<Button>(Resource.Id.btnLine6);

            // With no stored preference the number is null until GetCallCenterNumber replaces it.
            requestTripcallCenter = SplashActivity.sharedPreferences.GetString("RequestTripcallCenter", null);

            // Runs after txtLevelofSerivceDes is bound, which it writes to. iSSelectFromTimePicker
            // is false on a new instance, so the message comes from the leg model and does not
            // depend on the field texts filled in below.
            SetDescriptionMessage();

            // MapView must receive OnCreate with the saved state before GetMapAsync. OnMapReady
            // then runs once the map is available.
            mMapView = (MapView)view.FindViewById(Resource.Id.mapView);
            mMapView.OnCreate(savedInstanceState);
            if (mMapView != null)
            {
                mMapView.GetMapAsync(this);
            }


            // Only fills fields when at least one leg exists. With an empty list both fields keep
            // their layout defaults.
            if (TripListDetails.memberTripModel.TripLegModel.Count > 0)
            {

                if (Constants.isRowEditable)
                {
                    requestTripIndex = Constants.editRowIndex;
                }
                else
                {
                    requestTripIndex = TripListDetails.memberTripModel.TripLegModel.Count - 1;
                }


                // Editing an existing row. A Will Call leg ends with the pickup field disabled and
                // empty and the checkbox checked, and only the drop-off text depends on whether
                // AppTime is set.
                if (Constants.isRowEditable)
                {
                    if (TripListDetails.memberTripModel.TripLegModel[requestTripIndex].WillCall)
                    {
                        if (TripListDetails.memberTripModel.TripLegModel[requestTripIndex].AppTime != null)
                        {
                            txPickUpTime.Enabled = false;
                            txtDropOffTime.Text = " " + TripListDetails.memberTripModel.TripLegModel[requestTripIndex].AppTime;
                        }
                        else if (TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupTime != null)
                        {
                            txPickUpTime.Enabled = false;
                        }
                        else
                        {
                            txPickUpTime.Enabled = true;
                        }


                        txPickUpTime.Enabled = false;
                        txPickUpTime.Text = String.Empty;
                        // The CheckedChange handler is attached near the end of OnCreateView, so
                        // this assignment does not run CheckAndUncheck and leaves the leg model
                        // untouched.
                        checkBoxWillCall.Checked = true;
                    }
                    else
                    {
                        // A leg with an appointment shows the estimated pickup and the appointment
                        // time, and Will Call is hidden for it.
                        if (TripListDetails.memberTripModel.TripLegModel[requestTripIndex].AppTime != null)
                        {
                            // A leg whose estimate failed has no pickup yet. Its field stays
                            // empty, and the picker has no limit.
                            if (TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupTime != null)
                            {
                                // Texts in these fields carry a leading space. Trim removes it
                                // before saving, and the DateTime parsers below accept it.
                                txPickUpTime.Text = " " + TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupTime;
                            }
                            txtDropOffTime.Text = " " + TripListDetails.memberTripModel.TripLegModel[requestTripIndex].AppTime;

                            if (TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupTime != null)
                            {
                                // A time-only string parses to today's date at that time. For
                                // example, " 9:20 AM" becomes today at 09:20, which later caps the
                                // user's choice.
                                defaultAppTime = Convert.ToDateTime(txPickUpTime.Text);
                            }

                            checkBoxWillCall.Visibility = ViewStates.Gone;
                            txtWillCall.Visibility = ViewStates.Gone;
                        }
                        else
                        {

                            // Without an appointment the user may choose Will Call, and the pickup
                            // field is left enabled whether or not a pickup time was stored.
                            checkBoxWillCall.Visibility = ViewStates.Visible;
                            txtWillCall.Visibility = ViewStates.Visible;

                            if (TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupTime != null)
                            {
                                txPickUpTime.Text = " " + TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupTime;
                            }
                            else
                            {
                                txPickUpTime.Text = String.Empty;
                                txPickUpTime.Enabled = true;
                            }

                            txPickUpTime.Enabled = true;


                        }
                    }
                }
                else
                {
                    // Adding a new leg, with the same split as editing: an appointment leg shows
                    // the estimate and sets defaultAppTime, and any other leg offers Will Call.
                    if (TripListDetails.memberTripModel.TripLegModel[requestTripIndex].AppTime != null)
                    {
                        if (TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupTime != null)
                        {
                            txPickUpTime.Text = " " + TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupTime;
                        }
                        txtDropOffTime.Text = " " + TripListDetails.memberTripModel.TripLegModel[requestTripIndex].AppTime;

                        checkBoxWillCall.Visibility = ViewStates.Gone;
                        txtWillCall.Visibility = ViewStates.Gone;

                        if (TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupTime != null)
                        {
                            defaultAppTime = Convert.ToDateTime(txPickUpTime.Text);
                        }
                    }
                    else
                    {
                        checkBoxWillCall.Visibility = ViewStates.Visible;
                        txtWillCall.Visibility = ViewStates.Visible;
                        // A new leg without an appointment shows no drop-off time.
                        txtDropOffTime.Text = string.Empty;
                        txtDropOffTime.Enabled = false;

                    }
                }



                // These overrides run after the branches above, so they win. With several legs the
                // first leg never offers Will Call. With one leg the checkbox is Invisible, which
                // hides it but keeps its layout space.
                if (TripListDetails.memberTripModel.TripLegModel.Count > 1)
                {
                    if (requestTripIndex == 0)
                    {
                        checkBoxWillCall.Visibility = ViewStates.Gone;
                        txtWillCall.Visibility = ViewStates.Gone;
                    }
                }
                else
                {
                    checkBoxWillCall.Visibility = ViewStates.Invisible;
                    txtWillCall.Visibility = ViewStates.Invisible;
                }

                // For a return trip the header changes and the drop-off time is hidden, since the
                // return leg has no appointment to show.
                isReturnToHome = TripListDetails.memberTripModel.TripLegModel[requestTripIndex].IsReturnToHome;
                if (isReturnToHome)
                {
                    txtLevelofSerivce.Text = "Your return trip";
                    txtDropOffTime.Visibility = ViewStates.Gone;
                }
                else
                {
                    txtLevelofSerivce.Text = "Confirm pickup time";
                }

            }

            // Badge value: 0 with no legs, the leg count when editing, one less when adding. For
            // example, with 3 legs the badge shows 3 when editing and 2 when adding.
            if (TripListDetails.memberTripModel.TripLegModel != null)
            {
                if (TripListDetails.memberTripModel.TripLegModel.Count == 0)
                {
                    tripCountValue = 0;
                }
                else if (Constants.isRowEditable)
                {
                    tripCountValue = TripListDetails.memberTripModel.TripLegModel.Count;
                }
                else
                {
                    tripCountValue = TripListDetails.memberTripModel.TripLegModel.Count - 1;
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
            // The helper chooses the word shown next to the count, based on the count's text.
            txttrip.Text = utility.CheckTripTextOnCount(tripCountValue.ToString());


            // Repeats the leg choice because the block above only runs when legs exist. The
            // addresses below are read from this index.
            if (Constants.isRowEditable)
            {
                requestTripIndex = Constants.editRowIndex;
            }
            else
            {
                requestTripIndex = TripListDetails.memberTripModel.TripLegModel.Count - 1;
            }

            // The map markers use these labels. The coordinates come from Constants.latlngPU and
            // Constants.latlngDO, not from the leg.
            pickupaddress = TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupAddress;
            dropaddress = TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropOffAddress;


            TextView[] textViewsCTA = { txttripCount, txttrip, txtLevelofSerivce, txtLevelofSerivceDes };

            Button[] btnsCTA = { btnNext };

            LinearLayout[] llTripCountCTA = { llTripCount };

            // Fonts are applied before the colors and shadows below.
            Utility.SettingFonts(null, textViewsCTA, btnsCTA);


            if (utility == null)
            {
                utility = new Utility(context);
            }
            utility.SetButtonColorWithShadow(btnsCTA);

            utility.SetLinearLayoutColorWithShadow(llTripCountCTA);

            // The number of progress points and lines colored depends on the kind of leg: six
            // points and five lines for a return trip, four and three otherwise.
            if (isReturnToHome)
            {
                Button[] pointButton = { btnPoint1, btnPoint2, btnPoint3, btnPoint4, btnPoint5, btnPoint6 };

                Button[] lineButton = { btnLine1, btnLine2, btnLine3, btnLine4, btnLine5 };

                utility.SetButtonColor(pointButton);
                utility.SetBtnLineColor(lineButton);
            }
            else
            {
                Button[] pointButton = { btnPoint1, btnPoint2, btnPoint3, btnPoint4 };

                Button[] lineButton = { btnLine1, btnLine2, btnLine3 };

                utility.SetButtonColor(pointButton);
                utility.SetBtnLineColor(lineButton);
            }


            btnNext.Click += BtnNext_Click;

            // Attached after the initial Checked value was set from the model. Only the user's
            // toggles reach CheckAndUncheck.
            checkBoxWillCall.CheckedChange += (Object, EventArgs) =>
            {
                this.CheckAndUncheck(View);
            };

            return view;
        }

        /// <summary>
        /// Fetches the number, waits one second, then rebuilds the description so that the Will
        /// Call texts show it. Being async void, callers do not wait for it, and
        /// GetCallCenterNumber catches its own errors.
        /// </summary>
        public async void SetCallCenterNumber()
        {
            requestTripcallCenter = await GetCallCenterNumber();
            await Task.Delay(1000);
            SetDescriptionMessage();
        }


        /// <summary>
        /// Applies the Will Call toggle to the current leg and then rebuilds the description.
        /// Checking it drops both times, and unchecking it only re-enables the pickup field.
        /// </summary>
        void CheckAndUncheck(View chkView)
        {

            if (Constants.isRowEditable)
            {
                requestTripIndex = Constants.editRowIndex;
            }
            else
            {
                requestTripIndex = TripListDetails.memberTripModel.TripLegModel.Count - 1;
            }


            if (checkBoxWillCall.Checked)
            {
                // Clearing PickupTime and AppTime moves the leg into the no-appointment Will Call
                // branch of SetDescriptionMessage. Next then saves it as Will Call with no pickup.
                TripListDetails.memberTripModel.TripLegModel[requestTripIndex].WillCall = true;

                TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupTime = null;
                txPickUpTime.Enabled = false;
                txPickUpTime.Text = string.Empty;
                txtDropOffTime.Text = string.Empty;
                TripListDetails.memberTripModel.TripLegModel[requestTripIndex].AppTime = null;



            }
            else
            {
                TripListDetails.memberTripModel.TripLegModel[requestTripIndex].WillCall = false;
                txPickUpTime.Enabled = true;

                // When unchecking, the leg's isCheckAppTime flag decides whether AppTime is
                // dropped as well.
                if (TripListDetails.memberTripModel.TripLegModel[requestTripIndex].isCheckAppTime)
                {
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].AppTime = null;
                }
                else
                {
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].isCheckAppTime = false;
                }

            }



            SetDescriptionMessage();

        }
        /// <summary>
        /// Checks a picked time for a leg that has an appointment. The time must not be later than
        /// the estimate in defaultAppTime and must be strictly later than the previous leg's
        /// appointment, or its pickup when it has none. CheckValidSelected calls it, and a refused
        /// time is replaced by the estimate.
        /// </summary>
        public void ValidatedPickUpTimeFormAppointmentTime(string selectedPickUpTime)
        {
            string selectedTime = selectedPickUpTime;


            if (TripListDetails.memberTripModel.TripLegModel.Count > 0)
            {


                if (Constants.isRowEditable)
                {
                    requestTripIndex = Constants.editRowIndex;
                }
                else
                {
                    requestTripIndex = TripListDetails.memberTripModel.TripLegModel.Count - 1;
                }

                if (TripListDetails.memberTripModel.TripLegModel[requestTripIndex].AppTime != null)
                {
                    // Both sides parse to today's date, so only the time of day is compared.
                    DateTime newSelectedPickUpTime = Convert.ToDateTime(selectedTime);
                    // When the leg has an appointment, the system's estimate in defaultAppTime is
                    // an upper limit. The user may only choose the same time or earlier. For
                    // example, with an estimate of 9:20, picking 9:30 is refused and the field is
                    // reset to 9:20. Without an estimate any time is taken.
                    if (newSelectedPickUpTime <= defaultAppTime || defaultAppTime == default)
                    {
                        // The previous-leg check only applies with several legs. A leg being
                        // edited at row 0 has nothing before it.
                        if (TripListDetails.memberTripModel.TripLegModel.Count > 1)
                        {
                            if (Constants.isRowEditable)
                            {
                                if (Constants.editRowIndex == 0)
                                {
                                    txPickUpTime.Text = " " + newSelectedPickUpTime.ToShortTimeString();
                                }
                                else
                                {
                                    requestTripPerviousIndex = Constants.editRowIndex - 1;

                                    DateTime dt;
                                    String strPreviousAppTime;



                                    // The previous leg is judged by its appointment when it has
                                    // one, otherwise by its pickup time.
                                    if (!string.IsNullOrEmpty(TripListDetails.memberTripModel.TripLegModel[requestTripPerviousIndex].AppTime))
                                    {
                                        dt = Convert.ToDateTime(TripListDetails.memberTripModel.TripLegModel[requestTripPerviousIndex].AppTime);
                                        strPreviousAppTime = dt.ToShortTimeString();
                                    }
                                    else
                                    {
                                        dt = Convert.ToDateTime(TripListDetails.memberTripModel.TripLegModel[requestTripPerviousIndex].PickupTime);
                                        strPreviousAppTime = dt.ToShortTimeString();
                                    }


                                    // Strictly later is required. For example, with a previous
                                    // appointment at 10:00 AM, picking 10:00 AM is refused and
                                    // 10:05 AM is accepted.
                                    if (newSelectedPickUpTime > dt)
                                    {
                                        txPickUpTime.Text =" "+ newSelectedPickUpTime.ToShortTimeString();
                                    }
                                    else
                                    {
                                        Toast.MakeText(context, "Pickup time must be greater than previous trip's appointment time.", ToastLength.Long).Show();
                                        // On refusal the field returns to the system estimate
                                        // rather than being cleared.
                                        txPickUpTime.Text = " " + defaultAppTime.ToShortTimeString();
                                    }
                                }
                            }
                            else
                            {

                                // When adding, the current leg is the last one, so the previous
                                // leg is second to last.
                                requestTripPerviousIndex = TripListDetails.memberTripModel.TripLegModel.Count - 2;

                                DateTime dt;
                                String strPreviousAppTime;



                                if (!string.IsNullOrEmpty(TripListDetails.memberTripModel.TripLegModel[requestTripPerviousIndex].AppTime))
                                {
                                    dt = Convert.ToDateTime(TripListDetails.memberTripModel.TripLegModel[requestTripPerviousIndex].AppTime);
                                    strPreviousAppTime = dt.ToShortTimeString();
                                }
                                else
                                {
                                    dt = Convert.ToDateTime(TripListDetails.memberTripModel.TripLegModel[requestTripPerviousIndex].PickupTime);
                                    strPreviousAppTime = dt.ToShortTimeString();
                                }

                                if (newSelectedPickUpTime > dt)
                                {
                                    txPickUpTime.Text = " "+newSelectedPickUpTime.ToShortTimeString();
                                }
                                else
                                {
                                    Toast.MakeText(context, "Pickup time must be greater than previous trip's appointment time.", ToastLength.Long).Show();
                                    txPickUpTime.Text = " " + defaultAppTime.ToShortTimeString();
                                }

                            }

                        }
                        else
                        {
                            // A single leg only faces the upper limit.
                            txPickUpTime.Text = " "+newSelectedPickUpTime.ToShortTimeString();
                        }

                    }
                    else
                    {

                        Toast.MakeText(context, "Pickup time must be less than default system pickup time.", ToastLength.Long).Show();
                        // Invariant "hh:mm tt" keeps a leading zero, for example "09:20 AM", while
                        // the accepted values above use the current culture's short time format.
                        txPickUpTime.Text = " " + defaultAppTime.ToString("hh:mm tt", CultureInfo.InvariantCulture);
                    }

                }
            }

        }

        /// <summary>
        /// Rebuilds the explanation under the pickup field as a bold-spanned sentence, choosing
        /// from four forms: Will Call, "You have selected" after the picker, "Please enter", or "We
        /// have determined" for a stored estimate. Legs with an appointment choose by WillCall,
        /// then the picker flag, then whether a pickup exists. Other legs also depend on editing
        /// mode. Any exception is swallowed and the previous text stays.
        /// </summary>
        public void SetDescriptionMessage()
        {

            try
            {

                // Refreshes losDelayTime from the preference that CalculateHourToMintues stores.
                losDelayTime = SplashActivity.sharedPreferences.GetInt("LOSDelayValue", 0);

                if (TripListDetails.memberTripModel.TripLegModel.Count > 0)
                {


                    // isReturnToHome is re-read from the leg only when editing. When adding, the
                    // value set in OnCreateView stays.
                    if (Constants.isRowEditable)
                    {
                        requestTripIndex = Constants.editRowIndex;
                        isReturnToHome = TripListDetails.memberTripModel.TripLegModel[requestTripIndex].IsReturnToHome;
                    }
                    else
                    {
                        requestTripIndex = TripListDetails.memberTripModel.TripLegModel.Count - 1;
                    }

                    if (TripListDetails.memberTripModel.TripLegModel[requestTripIndex].AppTime != null)
                    {
                        // A Will Call leg bolds the words "Will Call" and the call-center number
                        // followed by a period.
                        if (TripListDetails.memberTripModel.TripLegModel[requestTripIndex].WillCall)
                        {
                            pickUpTime = "Will Call";
                            pickUpTimeBefore15 = requestTripcallCenter;

                            losTextValue1 = "Making your pickup time a ";
                            losTextValue2 = pickUpTime;

                            losTextValue3 = " means you don't know when you'll be done. When you are ready to go, you will need to give us a call at ";
                            losTextValue4 = pickUpTimeBefore15 + ".";





                            SpannableString spannableStringContent = new SpannableString(losTextValue2);
                            // Each bold part is its own SpannableString spanning its whole length.
                            // Append keeps the spans, so only these pieces come out bold in the
                            // joined sentence.
                            spannableStringContent.SetSpan(new Android.Text.Style.StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, spannableStringContent.Length(),
                                0);


                            SpannableString spannableStringContentPhoneNo = new SpannableString(losTextValue4);
                            spannableStringContentPhoneNo.SetSpan(new Android.Text.Style.StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, spannableStringContentPhoneNo.Length(),
                                0);


                            SpannableStringBuilder spanStringBuilder = new SpannableStringBuilder();

                            spanStringBuilder.Append(losTextValue1);
                            spanStringBuilder.Append(spannableStringContent);
                            spanStringBuilder.Append(losTextValue3);
                            spanStringBuilder.Append(spannableStringContentPhoneNo);


                            txtLevelofSerivceDes.TextFormatted = spanStringBuilder;

                        }
                        else if (iSSelectFromTimePicker)
                        {
                            iSSelectFromTimePicker = false;


                            pickUpTime = txPickUpTime.Text.Trim();

                            pickUpTimeBefore15 = Convert.ToDateTime(txPickUpTime.Text.Trim()).AddMinutes(-timeIntervalforPickUp).ToString("hh:mm tt", CultureInfo.InvariantCulture); ;
                            pickUpTimeAfter15 = Convert.ToDateTime(txPickUpTime.Text.Trim()).AddMinutes(timeIntervalforPickUp).ToString("hh:mm tt", CultureInfo.InvariantCulture); ;

                            string timepickerContent1 = "You have selected ";
                            string timeintervalDelayText3 = " as your preferred pickup time for appointment. Your driver will pick you up sometime between ";
                            string timepickerContent2 = pickUpTimeBefore15;
                            string timepickerContent3 = " and ";
                            string timepickerContent4 = pickUpTimeAfter15 + ".";

                            SpannableString timepickerBeforeText = new SpannableString(pickUpTime);
                            timepickerBeforeText.SetSpan(new Android.Text.Style.StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, timepickerBeforeText.Length(),
                                0);

                            SpannableString timepickerText2 = new SpannableString(timepickerContent2);
                            timepickerText2.SetSpan(new Android.Text.Style.StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, timepickerText2.Length(),
                                0);

                            SpannableString timepickerText4 = new SpannableString(timepickerContent4);
                            timepickerText4.SetSpan(new Android.Text.Style.StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, timepickerText4.Length(),
                                0);


                            SpannableStringBuilder timepickerContentSpan = new SpannableStringBuilder();

                            timepickerContentSpan.Append(timepickerContent1);
                            timepickerContentSpan.Append(timepickerBeforeText);
                            timepickerContentSpan.Append(timeintervalDelayText3);
                            timepickerContentSpan.Append(timepickerText2);
                            timepickerContentSpan.Append(timepickerContent3);
                            timepickerContentSpan.Append(timepickerText4);

                            txtLevelofSerivceDes.TextFormatted = timepickerContentSpan;


                        }
                        else if (TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupTime == null)
                        {
                            losTextValue1 = "Please ";

                            losTextValue7 = "enter";

                            losTextValue2 = " your preferred pickup time. Or if you don't know when you'll be done, make your pickup time a ";
                            losTextValue3 = "Will Call";
                            losTextValue4 = " and call us at ";
                            losTextValue5 = requestTripcallCenter;
                            losTextValue6 = " when you're ready to go.";


                            SpannableString spannableStringEnter = new SpannableString(losTextValue7);
                            spannableStringEnter.SetSpan(new Android.Text.Style.StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, spannableStringEnter.Length(),
                                0);



                            SpannableString spannableStringContentWillCall = new SpannableString(losTextValue3);
                            spannableStringContentWillCall.SetSpan(new Android.Text.Style.StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, spannableStringContentWillCall.Length(),
                                0);

                            SpannableString spannableStringContentPhoneNo = new SpannableString(losTextValue5);
                            spannableStringContentPhoneNo.SetSpan(new Android.Text.Style.StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, spannableStringContentPhoneNo.Length(),
                                0);


                            SpannableStringBuilder spanStringBuilder = new SpannableStringBuilder();

                            spanStringBuilder.Append(losTextValue1);
                            spanStringBuilder.Append(spannableStringEnter);
                            spanStringBuilder.Append(losTextValue2);
                            spanStringBuilder.Append(spannableStringContentWillCall);
                            spanStringBuilder.Append(losTextValue4);
                            spanStringBuilder.Append(spannableStringContentPhoneNo);
                            spanStringBuilder.Append(losTextValue6);



                            txtLevelofSerivceDes.TextFormatted = spanStringBuilder;
                        }
                        else
                        {
                            // A stored estimate is shown with its window, computed from the
                            // model's PickupTime with timeIntervalforPickUp on each side.
                            pickUpTime = TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupTime;

                            pickUpTimeBefore15 = Convert.ToDateTime(TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupTime).AddMinutes(-timeIntervalforPickUp).ToString("hh:mm tt", CultureInfo.InvariantCulture); ;
                            pickUpTimeAfter15 = Convert.ToDateTime(TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupTime).AddMinutes(timeIntervalforPickUp).ToString("hh:mm tt", CultureInfo.InvariantCulture); ;

                            losTextValue1 = "We have determined that ";
                            losTextValue2 = pickUpTime;
                            losTextValue3 = " would be an ideal pickup time for your appointment given typical traffic conditions at this time. Your driver will pick you up sometime between ";
                            losTextValue4 = pickUpTimeBefore15;
                            losTextValue5 = " and ";
                            losTextValue6 = pickUpTimeAfter15 + ".";

                            SpannableString spannableStringContent = new SpannableString(losTextValue2);
                            spannableStringContent.SetSpan(new Android.Text.Style.StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, spannableStringContent.Length(),
                                0);



                            SpannableString spannableStringBefore = new SpannableString(losTextValue4);
                            spannableStringBefore.SetSpan(new Android.Text.Style.StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, spannableStringBefore.Length(),
                                0);

                            SpannableString spannableStringAfter = new SpannableString(losTextValue6);
                            spannableStringAfter.SetSpan(new Android.Text.Style.StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, spannableStringAfter.Length(),
                                0);


                            SpannableStringBuilder spanStringBuilder = new SpannableStringBuilder();

                            spanStringBuilder.Append(losTextValue1);
                            spanStringBuilder.Append(spannableStringContent);
                            spanStringBuilder.Append(losTextValue3);
                            spanStringBuilder.Append(spannableStringBefore);
                            spanStringBuilder.Append(losTextValue5);
                            spanStringBuilder.Append(spannableStringAfter);


                            txtLevelofSerivceDes.TextFormatted = spanStringBuilder;



                        }


                    }
                    else
                    {
                        // Legs without an appointment, such as a return ride, follow a separate
                        // tree.
                        if (TripListDetails.memberTripModel.TripLegModel[requestTripIndex].WillCall)
                        {
                            pickUpTime = "Will Call";
                            pickUpTimeBefore15 = requestTripcallCenter;

                            losTextValue1 = "Making your pickup time a ";
                            losTextValue2 = pickUpTime;

                            losTextValue3 = " means you don't know when you'll be done. When you are ready to go, you will need to give us a call at ";
                            losTextValue4 = pickUpTimeBefore15 + ".";






                            SpannableString spannableStringContent = new SpannableString(losTextValue2);
                            spannableStringContent.SetSpan(new Android.Text.Style.StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, spannableStringContent.Length(),
                                0);


                            SpannableString spannableStringContentPhoneNo = new SpannableString(losTextValue4);
                            spannableStringContentPhoneNo.SetSpan(new Android.Text.Style.StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, spannableStringContentPhoneNo.Length(),
                                0);


                            SpannableStringBuilder spanStringBuilder = new SpannableStringBuilder();

                            spanStringBuilder.Append(losTextValue1);
                            spanStringBuilder.Append(spannableStringContent);
                            spanStringBuilder.Append(losTextValue3);
                            spanStringBuilder.Append(spannableStringContentPhoneNo);


                            txtLevelofSerivceDes.TextFormatted = spanStringBuilder;
                        }
                        else
                        {
                            // Names the kind of trip inside the "You have selected" sentence:
                            // "return ride" for a return trip, "appointment" otherwise.
                            string strAppointTripType = "appointment";

                            if (isReturnToHome)
                            {
                                strAppointTripType = "return ride";
                            }
                            else
                            {
                                strAppointTripType = "appointment";
                            }
                            if (iSSelectFromTimePicker)
                            {
                                iSSelectFromTimePicker = false;

                                // Choosing a time from the picker also turns Will Call off on the
                                // leg.
                                TripListDetails.memberTripModel.TripLegModel[requestTripIndex].WillCall = false;

                                pickUpTime = txPickUpTime.Text.Trim();

                                pickUpTimeBefore15 = Convert.ToDateTime(txPickUpTime.Text.Trim()).AddMinutes(-timeIntervalforPickUp).ToString("hh:mm tt", CultureInfo.InvariantCulture); ;
                                pickUpTimeAfter15 = Convert.ToDateTime(txPickUpTime.Text.Trim()).AddMinutes(timeIntervalforPickUp).ToString("hh:mm tt", CultureInfo.InvariantCulture); ;

                                losTextValue1 = "You have selected ";
                                losTextValue2 = pickUpTime;

                                losTextValue3 = " as your preferred pickup time for your " + strAppointTripType + ". Your driver will pick up you up sometime between ";
                                losTextValue4 = pickUpTimeBefore15;
                                losTextValue5 = " and ";
                                losTextValue6 = pickUpTimeAfter15 + ".";

                                SpannableString spannableStringContent = new SpannableString(losTextValue2);
                                spannableStringContent.SetSpan(new Android.Text.Style.StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, spannableStringContent.Length(),
                                    0);



                                SpannableString spannableStringBefore = new SpannableString(losTextValue4);
                                spannableStringBefore.SetSpan(new Android.Text.Style.StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, spannableStringBefore.Length(),
                                    0);

                                SpannableString spannableStringAfter = new SpannableString(losTextValue6);
                                spannableStringAfter.SetSpan(new Android.Text.Style.StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, spannableStringAfter.Length(),
                                    0);


                                SpannableStringBuilder spanStringBuilder = new SpannableStringBuilder();

                                spanStringBuilder.Append(losTextValue1);
                                spanStringBuilder.Append(spannableStringContent);
                                spanStringBuilder.Append(losTextValue3);
                                spanStringBuilder.Append(spannableStringBefore);
                                spanStringBuilder.Append(losTextValue5);
                                spanStringBuilder.Append(spannableStringAfter);


                                txtLevelofSerivceDes.TextFormatted = spanStringBuilder;

                            }
                            else
                            {
                                // When editing, a stored pickup is shown as an estimate, and with
                                // none the user is prompted. AppTime is null in this branch, so
                                // only PickupTime decides which.
                                if (Constants.isRowEditable)
                                {
                                    if (TripListDetails.memberTripModel.TripLegModel[requestTripIndex].AppTime != null || TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupTime != null)
                                    {
                                        pickUpTime = TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupTime;

                                        pickUpTimeBefore15 = Convert.ToDateTime(TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupTime).AddMinutes(-timeIntervalforPickUp).ToString("hh:mm tt", CultureInfo.InvariantCulture); ;
                                        pickUpTimeAfter15 = Convert.ToDateTime(TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupTime).AddMinutes(timeIntervalforPickUp).ToString("hh:mm tt", CultureInfo.InvariantCulture); ;

                                        losTextValue1 = "We have determined that ";
                                        losTextValue2 = pickUpTime;

                                        losTextValue3 = " would be an ideal pickup time for your return ride given typical traffic conditions at this time. Your driver will pick you up sometime between ";
                                        losTextValue4 = pickUpTimeBefore15;
                                        losTextValue5 = " and ";
                                        losTextValue6 = pickUpTimeAfter15 + ".";

                                        SpannableString spannableStringContent = new SpannableString(losTextValue2);
                                        spannableStringContent.SetSpan(new Android.Text.Style.StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, spannableStringContent.Length(),
                                            0);



                                        SpannableString spannableStringBefore = new SpannableString(losTextValue4);
                                        spannableStringBefore.SetSpan(new Android.Text.Style.StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, spannableStringBefore.Length(),
                                            0);


                                        SpannableString spannableStringAfter = new SpannableString(losTextValue6);
                                        spannableStringAfter.SetSpan(new Android.Text.Style.StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, spannableStringAfter.Length(),
                                            0);


                                        SpannableStringBuilder spanStringBuilder = new SpannableStringBuilder();

                                        spanStringBuilder.Append(losTextValue1);
                                        spanStringBuilder.Append(spannableStringContent);
                                        spanStringBuilder.Append(losTextValue3);
                                        spanStringBuilder.Append(spannableStringBefore);
                                        spanStringBuilder.Append(losTextValue5);
                                        spanStringBuilder.Append(spannableStringAfter);


                                        txtLevelofSerivceDes.TextFormatted = spanStringBuilder;


                                    }
                                    else if (TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupTime == null)
                                    {
                                        losTextValue1 = "Please ";

                                        losTextValue7 = "enter";

                                        losTextValue2 = " your preferred pickup time. Or if you don't know when you'll be done, make your pickup time a ";
                                        losTextValue3 = "Will Call";
                                        losTextValue4 = " and call us at ";
                                        losTextValue5 = requestTripcallCenter;
                                        losTextValue6 = " when you're ready to go.";


                                        SpannableString spannableStringEnter = new SpannableString(losTextValue7);
                                        spannableStringEnter.SetSpan(new Android.Text.Style.StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, spannableStringEnter.Length(),
                                            0);



                                        SpannableString spannableStringContentWillCall = new SpannableString(losTextValue3);
                                        spannableStringContentWillCall.SetSpan(new Android.Text.Style.StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, spannableStringContentWillCall.Length(),
                                            0);

                                        SpannableString spannableStringContentPhoneNo = new SpannableString(losTextValue5);
                                        spannableStringContentPhoneNo.SetSpan(new Android.Text.Style.StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, spannableStringContentPhoneNo.Length(),
                                            0);


                                        SpannableStringBuilder spanStringBuilder = new SpannableStringBuilder();

                                        spanStringBuilder.Append(losTextValue1);
                                        spanStringBuilder.Append(spannableStringEnter);
                                        spanStringBuilder.Append(losTextValue2);
                                        spanStringBuilder.Append(spannableStringContentWillCall);
                                        spanStringBuilder.Append(losTextValue4);
                                        spanStringBuilder.Append(spannableStringContentPhoneNo);
                                        spanStringBuilder.Append(losTextValue6);



                                        txtLevelofSerivceDes.TextFormatted = spanStringBuilder;
                                    }
                                }
                                else
                                {
                                    // When adding a leg without an appointment and not coming from
                                    // the picker, the prompt is always shown.
                                    losTextValue1 = "Please ";

                                    losTextValue7 = "enter";

                                    losTextValue2 = " your preferred pickup time. Or if you don't know when you'll be done, make your pickup time a ";
                                    losTextValue3 = "Will Call";
                                    losTextValue4 = " and call us at ";
                                    losTextValue5 = requestTripcallCenter;
                                    losTextValue6 = " when you're ready to go.";


                                    SpannableString spannableStringEnter = new SpannableString(losTextValue7);
                                    spannableStringEnter.SetSpan(new Android.Text.Style.StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, spannableStringEnter.Length(),
                                        0);



                                    SpannableString spannableStringContentWillCall = new SpannableString(losTextValue3);
                                    spannableStringContentWillCall.SetSpan(new Android.Text.Style.StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, spannableStringContentWillCall.Length(),
                                        0);

                                    SpannableString spannableStringContentPhoneNo = new SpannableString(losTextValue5);
                                    spannableStringContentPhoneNo.SetSpan(new Android.Text.Style.StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, spannableStringContentPhoneNo.Length(),
                                        0);


                                    SpannableStringBuilder spanStringBuilder = new SpannableStringBuilder();

                                    spanStringBuilder.Append(losTextValue1);
                                    spanStringBuilder.Append(spannableStringEnter);
                                    spanStringBuilder.Append(losTextValue2);
                                    spanStringBuilder.Append(spannableStringContentWillCall);
                                    spanStringBuilder.Append(losTextValue4);
                                    spanStringBuilder.Append(spannableStringContentPhoneNo);
                                    spanStringBuilder.Append(losTextValue6);



                                    txtLevelofSerivceDes.TextFormatted = spanStringBuilder;
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
            }
        }


        /// <summary>
        /// Asks the server for the call-center number and caches it in requestTripcallCenter. On
        /// any exception the cached value, possibly null, is returned.
        /// </summary>
        public async Task<String> GetCallCenterNumber()
        {
            try
            {
                requestTripcallCenter = await utility.CallNumberAPI();
                return requestTripcallCenter;
            }
            catch (System.Exception ex)
            {
                return requestTripcallCenter;
            }
        }



        /// <summary>
        /// Saves the pickup choice for the current leg and moves on. It requires either pickup text
        /// or Will Call. With several legs, except when editing row 0, a pickup that is not after
        /// the nearest earlier leg's time shows a toast and keeps the user here. A pickup that
        /// fails to parse is only logged.
        /// </summary>
        private void BtnNext_Click(object sender, EventArgs e)
        {
            try
            {
                if (TripListDetails.memberTripModel.TripLegModel.Count > 0)
                {
                    if (Constants.isRowEditable)
                    {
                        requestTripIndex = Constants.editRowIndex;
                    }
                    else
                    {
                        requestTripIndex = TripListDetails.memberTripModel.TripLegModel.Count - 1;
                    }

                    if (!string.IsNullOrEmpty(txPickUpTime.Text.Trim()) || TripListDetails.memberTripModel.TripLegModel[requestTripIndex].WillCall)
                    {
                        if (TripListDetails.memberTripModel.TripLegModel[requestTripIndex].WillCall)
                        {
                            // Will Call legs are saved with no pickup time and skip the conflict
                            // check.
                            TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupTime = null;
                            TripListDetails.memberTripModel.TripLegModel[requestTripIndex].WillCall = true;

                            SetTripData(requestTripIndex);
                        }
                        else
                        {
                            // Saves the trimmed field text, so the stored time is the field's
                            // format without its leading space, for example "9:05 AM".
                            TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupTime = txPickUpTime.Text.Trim();
                            TripListDetails.memberTripModel.TripLegModel[requestTripIndex].WillCall = false;

                            pickUpTime = TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupTime;


                            currentTrippickUpTime = Convert.ToDateTime(pickUpTime);

                            if (TripListDetails.memberTripModel.TripLegModel.Count > 1)
                            {
                                if (Constants.isRowEditable)
                                {
                                    if (Constants.editRowIndex == 0)
                                    {
                                        requestTripPerviousIndex = 0;
                                        SetTripData(requestTripIndex);
                                    }
                                    else
                                    {

                                        // The check also fills previousAppointmentTime, which the
                                        // message quotes.
                                        if (CheckTimeConflictWithPreviousTrip(requestTripIndex))
                                        {
                                            String errMessage = "Your estimated pickup time for current trip is " + pickUpTime + " which is before the previous trip appointment time " + previousAppointmentTime + ". Please correct your appointment time for the current trip.";
                                            Toast.MakeText(context, errMessage, ToastLength.Long).Show();
                                        }
                                        else
                                        {
                                            SetTripData(requestTripIndex);
                                        }



                                    }
                                }
                                else
                                {
                                   

                                    if (CheckTimeConflictWithPreviousTrip(requestTripIndex))
                                    {
                                        String errMessage = "Your estimated pickup time for current trip is " + pickUpTime + " which is before the previous trip appointment time " + previousAppointmentTime + ". Please correct your appointment time for the current trip.";
                                        Toast.MakeText(context, errMessage, ToastLength.Long).Show();
                                    }
                                    else
                                    {
                                        SetTripData(requestTripIndex);
                                    }
                                }
                            }
                            else
                            {

                                // With a single leg there is nothing earlier to compare against.
                                requestTripPerviousIndex = 0;
                                SetTripData((requestTripIndex));
                            }
                        }
                    }
                    else
                    {
                        Toast.MakeText(context, "Please choose pickup time or Will Call." , ToastLength.Long).Show();
                    }
                }
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }


        /// <summary>
        /// Moves on after the pickup is saved. When editing a leg whose address changed and that is
        /// not the last one, it copies the leg's drop-off into the next leg's pickup so that
        /// consecutive legs stay joined, and restarts that leg's pickup estimate. When adding, a
        /// return trip goes to review and any other leg to the additional appointment screen.
        /// </summary>
        public void SetTripData(int requestTripIndex)
        {
            if (Constants.isRowEditable)
            {
                int lastIndex = TripListDetails.memberTripModel.TripLegModel.Count - 1;
                if (TripListDetails.memberTripModel.TripLegModel[requestTripIndex].IsAddressEdited)
                {
                    // The last leg has no following leg to update, so only its flag is reset.
                    if (requestTripIndex < lastIndex)
                    {
                        TripListDetails.memberTripModel.TripLegModel[requestTripIndex].IsAddressEdited = false;
                        TripListDetails.memberTripModel.TripLegModel[requestTripIndex + 1].PickupAddress = TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropOffAddress;

                        TripListDetails.memberTripModel.TripLegModel[requestTripIndex + 1].PickUpAddressLine1 = TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropAddressLine1;
                        TripListDetails.memberTripModel.TripLegModel[requestTripIndex + 1].PickUpCity = TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropCity;
                        TripListDetails.memberTripModel.TripLegModel[requestTripIndex + 1].PickUpState = TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropState;
                        TripListDetails.memberTripModel.TripLegModel[requestTripIndex + 1].PickUpzipcode = TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropZipcode;
                        TripListDetails.memberTripModel.TripLegModel[requestTripIndex + 1].PickUpLatitude = TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropOffLatitude;
                        TripListDetails.memberTripModel.TripLegModel[requestTripIndex + 1].PickUpLongitude = TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropOffLongitude;
                        TripListDetails.memberTripModel.TripLegModel[requestTripIndex + 1].PickUpName = TripListDetails.memberTripModel.TripLegModel[requestTripIndex].BusinessName;
                        TripListDetails.memberTripModel.TripLegModel[requestTripIndex + 1].PickupPhone = TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropPhone;

                        // The map's pickup point now follows the edited drop-off coordinates.
                        Constants.latlngPU = new Android.Gms.Maps.Model.LatLng(Convert.ToDouble(TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropOffLatitude), Convert.ToDouble(TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropOffLongitude));

                        // Only a following leg with an appointment gets a new estimate, since the
                        // estimate is counted back from AppTime.
                        if (!string.IsNullOrEmpty(TripListDetails.memberTripModel.TripLegModel[requestTripIndex+1].AppTime))
                        {
                            // Not awaited. Navigation happens at once, and the next leg's
                            // PickupTime and EstMiles change when the reply arrives.
                            CalculateArrivleTime(requestTripIndex + 1);
                        }
                        NavigateToReviewTripScreen();
                    }
                    else
                    {
                        TripListDetails.memberTripModel.TripLegModel[requestTripIndex].IsAddressEdited = false;
                        NavigateToReviewTripScreen();
                    }

                }
                else
                {
                    NavigateToReviewTripScreen();
                }

            }
            else
            {
                if (isReturnToHome)
                {
                    Fragment fragment = null;
                    fragment = new RequestTripForReviewTripRequestFragment(context);
                    // Replace with AddToBackStack, so Back returns to this screen.
                    context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, fragment, Constants.TabDriverFragment).AddToBackStack(null).Commit();
                }
                else
                {
                    Fragment fragment = null;
                    fragment = new RequestTripForAdditionalAppointmentFragment(context);
                    context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, fragment, Constants.TabDriverFragment).AddToBackStack(null).Commit();
                }
            }
        }

        public void NavigateToReviewTripScreen()
        {
            Fragment fragment = null;
            fragment = new RequestTripForReviewTripRequestFragment(context);
            context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, fragment, Constants.TabDriverFragment).AddToBackStack(null).Commit();
        }

        /// <summary>
        /// Estimates a leg's pickup by counting back from its appointment: the driving time from
        /// the Distance Matrix service plus the LOS delay. For example, an AppTime of 10:00 AM,
        /// 1800 seconds of travel and a 10-minute delay give 10:00 minus 40 minutes, which is 9:20
        /// AM. It also stores the distance in miles. Failures leave the leg unchanged.
        /// </summary>
        public async void CalculateArrivleTime(int requestTripIndex)
        {
            try
            {

                DateTime appTime = DateTime.Now;

                string pickupaddress = TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupAddress;
                string dropoffaddress = TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropOffAddress;


                if (TripListDetails.memberTripModel.TripLegModel.Count > 0)
                {

                    // Sets tripCountValue to one less than the leg count. The badge text is not
                    // refreshed here.
                    tripCountValue = TripListDetails.memberTripModel.TripLegModel == null ? 0 : TripListDetails.memberTripModel.TripLegModel.Count - 1;

                    if (TripListDetails.memberTripModel.TripLegModel[requestTripIndex].AppTime != null)
                    {
                        appTime = Convert.ToDateTime(TripListDetails.memberTripModel.TripLegModel[requestTripIndex].AppTime);

                        StringBuilder sb = new StringBuilder();
                        sb.Append(Constants.strGoogleDirectionMatrix);
                        // Addresses are percent-escaped so that spaces and commas survive in the
                        // query string.
                        sb.Append("?origins=").Append(Uri.EscapeDataString(pickupaddress));
                        sb.Append("&destinations=").Append(Uri.EscapeDataString(dropoffaddress));
                        sb.Append("&mode=driving");
                        sb.Append("&key=").Append(Constants.strGooglePlaceAPILey);
                        sb.Append("&avoid=highways&avoid=tolls");


                        var res = await utility.fnForMapDownloadString(sb.ToString());
                        var result = res;
                        // The download helper's "Exception" text ends the method before parsing,
                        // leaving the leg as it was.
                        if (result == "Exception")
                        {
                            return;
                        }

                        objGoogleMapArriveTime = JsonConvert.DeserializeObject<GoogleMapArriveTime>(result);

                        // One origin and one destination give a single row with a single element.
                        // Its duration is in seconds and its distance in metres.
                        var expDuration = objGoogleMapArriveTime.rows[0].elements[0].duration.value;

                        var newDuration = await CalculateHourToMintues(expDuration);
                        int intNewDuration = newDuration;

                       

                        var estPickUpTime = appTime.AddMinutes(-intNewDuration);

                        // ToShortTimeString uses the current culture, matching the format that the
                        // pickup field shows.
                        TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupTime = estPickUpTime.ToShortTimeString();

                        TripListDetails.memberTripModel.TripLegModel[requestTripIndex].EstMiles = convertKMToMIles(objGoogleMapArriveTime.rows[0].elements[0].distance.value).ToString();



                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Fetches the service arrangement time for the member and the trip's level of service. It
        /// returns the first entry's value, or 0 when the call fails or the list is empty.
        /// </summary>
        public async Task<int> GetLOSDeayTime()
        {
            int serviceArrangementTime = 0;

            try
            {

                var memberId = TripListDetails.memberTripModel.TripModel.MemberUserName;

                var losName = TripListDetails.memberTripModel.TripModel.LevelOfServiceName;

                LosDelayResponse losDelayResponse = new LosDelayResponse();
                losDelayResponse = await utility.LosDelayAPI(memberId, losName);
                serviceArrangementTime = losDelayResponse.LosDelay[0].ServiceArrangementTime;
                return serviceArrangementTime;
            }
            catch (Exception ex)
            {
                return serviceArrangementTime;
            }
        }
        /// <summary>
        /// Converts Google's travel seconds to whole minutes and adds the LOS delay. It also stores
        /// the delay in the "LOSDelayValue" preference that SetDescriptionMessage reads.
        /// </summary>
        public async Task<int> CalculateHourToMintues(int durationSeconds)
        {
            int expMintues = 0;
            int losDelayTime = await this.GetLOSDeayTime();

            SplashActivity.sharedPreferences.Edit().PutInt("LOSDelayValue", losDelayTime).Commit();

            // Google's duration value is in seconds. For example, 4800 seconds give 80 minutes.
            expMintues = (int)Math.Round(durationSeconds / 60.0);

            // Math.Round above rounds halves to even: 1830 seconds give 30 minutes and 1890 give
            // 32. The delay is then added, for example 80 + 15 = 95 minutes.
            expMintues = expMintues + losDelayTime;

            return expMintues;
        }

        public double convertKMToMIles(int metres)
        {
            // Google's distance value is in metres. For example, 12300 metres give 7.64 miles.
            double newMiles = metres * 0.000621371; // Miles
            return newMiles;
        }

        /// <summary>
        /// Returns true when the leg's time is not strictly after the nearest earlier leg that has
        /// a time. It walks backwards and stops at the first leg with an AppTime, or else a
        /// PickupTime, skipping legs with neither. If no earlier leg has a time, it returns false.
        /// With one leg or none it returns true.
        /// </summary>
        public bool CheckTimeConflictWithPreviousTrip(int lastIndex)
        {
            bool isTimeConflict = false;
            DateTime dt = DateTime.Now;
            DateTime dtPickup = DateTime.Now;
            DateTime dtAppTime = DateTime.Now;
            DateTime currentTripPickupTime = DateTime.Now;
            if (TripListDetails.memberTripModel != null & TripListDetails.memberTripModel.TripLegModel.Count > 1)
            {


                TripLegModel lastRequestTrip = TripListDetails.memberTripModel.TripLegModel[lastIndex];

                // A Will Call leg is compared by its AppTime, since it has no pickup.
                if (lastRequestTrip.WillCall)
                {
                    currentTripPickupTime = Convert.ToDateTime(lastRequestTrip.AppTime);
                }
                else
                {
                    currentTripPickupTime = Convert.ToDateTime(lastRequestTrip.PickupTime);
                }


                for (int i = (lastIndex - 1); i >= 0; i--)
                {

                    if (!string.IsNullOrEmpty(TripListDetails.memberTripModel.TripLegModel[i].AppTime))
                    {
                        dt = Convert.ToDateTime(TripListDetails.memberTripModel.TripLegModel[i].AppTime);
                        previousAppointmentTime = Convert.ToDateTime(dt).ToString("hh:mm tt", CultureInfo.InvariantCulture);
                        // For example, a pickup of 10:30 AM against an earlier appointment at
                        // 10:00 AM passes, while 9:45 AM is a conflict and is quoted as "10:00
                        // AM".
                        if (currentTripPickupTime > dt)
                        {
                            isTimeConflict = false;
                            break;

                        }
                        else
                        {
                            isTimeConflict = true; break;
                        }

                    }
                    else if (!string.IsNullOrEmpty(TripListDetails.memberTripModel.TripLegModel[i].PickupTime))
                    {
                        dtPickup = Convert.ToDateTime(TripListDetails.memberTripModel.TripLegModel[i].PickupTime);
                        previousAppointmentTime = Convert.ToDateTime(dtPickup).ToString("hh:mm tt", CultureInfo.InvariantCulture);
                        if (currentTripPickupTime > dtPickup)
                        {

                            isTimeConflict = false;
                            break;

                        }
                        else
                        {
                            isTimeConflict = true; break;
                        }


                    }
                }
            }
            else
            {
                isTimeConflict = true;
            }
            return isTimeConflict;

        }




        /// <summary>
        /// MapView needs the host's lifecycle calls passed on. These overrides do that, and OnPause
        /// and OnDestroy call the map before the base class.
        /// </summary>
        public async override void OnResume()
        {
            base.OnResume();
            if (mMapView != null)
            {
                mMapView.OnResume();
            }
        }

        public override void OnPause()
        {
            if (mMapView != null)
            {
                mMapView.OnPause();
            }

            base.OnPause();
        }

        public override void OnDestroy()
        {
            if (mMapView != null)
            {
                try
                {
                    mMapView.OnDestroy();
                }
                catch (NullReferenceException ex)
                {
                    Console.WriteLine(ex.Message);
                }

            }
            base.OnDestroy();
        }

        public override void OnLowMemory()
        {
            base.OnLowMemory();
            if (mMapView != null)
            {
                mMapView.OnLowMemory();
            }
        }
        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            if (mMapView != null)
            {
                mMapView.OnSaveInstanceState(outState);
            }
        }

        /// <summary>
        /// Once the map is ready and the device is online, it stores the map in map12, frames both
        /// points, and lets FnProcessOnMap draw pickup and drop-off with the address labels. Errors
        /// show a generic toast.
        /// </summary>
        public void OnMapReady(GoogleMap googleMap)
        {
            try
            {
                Utility utilityObj = new Utility(context);



                if (!utilityObj.CheckInternetConnection())
                {
                    Toast.MakeText(context, Resource.String.no_internet, ToastLength.Long).Show();
                    return;
                }






                map12 = googleMap;
                map12.MapType = GoogleMap.MapTypeNormal;

                // SetCameraPostion draws on map12, so map12 has to be assigned first.
                SetCameraPostion(map12);
                Utility utility = new Utility(context);
                utility.FnProcessOnMap(Constants.latlngPU, pickupaddress, Constants.latlngDO, dropaddress, map12);


            }
            catch (Exception ex)
            {
                Toast.MakeText(context, Resource.String.some_error, ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Fits the camera around the pickup and drop-off coordinates in Constants with a padding
        /// of 10% of the screen width. It then puts the two markers on map12 using the utility
        /// field created in OnCreateView.
        /// </summary>
        private void SetCameraPostion(GoogleMap map)
        {

            try
            {
                Utility utilityObj = new Utility(context);
                if (!utilityObj.CheckInternetConnection())
                {
                    Toast.MakeText(context, Resource.String.no_internet, ToastLength.Long).Show();
                    return;
                }


                LatLngBounds.Builder b = new LatLngBounds.Builder();

                List<LatLng> markerPosition = new List<LatLng>();
                markerPosition.Add(Constants.latlngPU);
                markerPosition.Add(Constants.latlngDO);
                foreach (LatLng m in markerPosition)
                {
                    b.Include(m);
                }

                DisplayMetrics displaymetrics = Resources.DisplayMetrics;

                int width = displaymetrics.WidthPixels;

                int padding = (int)(width * 0.1); // offset from edges of the map 10% of screen


                LatLngBounds bound1 = b.Build();
                map12.AnimateCamera(CameraUpdateFactory.NewLatLngBounds(bound1, padding));

                LatLng startLatLng = Constants.latlngPU;

                LatLng endLatLng = Constants.latlngDO;

                utility.ShowMarkerOnMap("Pick Up Address", startLatLng, map12, 0);
                utility.ShowMarkerOnMap("Drop Off Address", endLatLng, map12, 1);
                return;

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error for Map ready :- " + ex.ToString());
            }
        }

        /// <summary>
        /// Opens the dialog only on the Down action, so a tap opens one dialog. Returning false
        /// lets the EditText still receive the event.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            if (e.Action == MotionEventActions.Down)
            {
                // create the custom dialog
                CustomCancellationPopup("Select Time", null, null);
            }
            return false;
        }

        /// <summary>
        /// Builds the time picker dialog from timepicker_layout. The header and body come from the
        /// caller, and OnTouch passes no body. YES validates and applies the time, NO closes
        /// without changes.
        /// </summary>
        public void CustomCancellationPopup(string popUpHeader, SpannableStringBuilder spanStringBuilderPopUpBody, string losValue)
        {
            try
            {

                Android.App.Dialog dialog = new Android.App.Dialog(this.Context);
                dialog.RequestWindowFeature(1); // Window.FEATURE_NO_TITLE
                dialog.SetContentView(Resource.Layout.timepicker_layout);
                dialog.Show();
                //Init components on popup view

                RelativeLayout rlCTA;
                rlCTA = dialog.FindViewById<RelativeLayout>(Resource.Id.rlCTA);


                TextView txtHeader;
                txtHeader = dialog.FindViewById<TextView>(Resource.Id.txtHeader);

                TextView txtBody;
                txtBody = dialog.FindViewById<TextView>(Resource.Id.txtBody);

                Button btnNo;
                btnNo = dialog.FindViewById<Button>(Resource.Id.btnNo);

                Button btnYes;
                btnYes = dialog.FindViewById<Button>(Resource.Id.btnYes);

                timePickerAppointment = dialog.FindViewById<TimePicker>(Resource.Id.timepicker);
                // Blocking descendant focus stops the picker's inner text inputs from taking
                // focus.
                timePickerAppointment.DescendantFocusability = DescendantFocusability.BlockDescendants;


                // Turns the 24-hour picker value into "h:mm AM/PM" text. For example, 13:05 gives
                // "1:05 PM", 12:30 gives "12:30 PM" and 9:07 gives "9:07 AM".
                timePickerAppointment.TimeChanged += (a, e) =>
                {
                    int myHour = timePickerAppointment.Hour;
                    int myMinute = timePickerAppointment.Minute;


                    string newMinute;

                    String am_pm;
                    if (myMinute < 10)
                    {
                        newMinute = "0" + myMinute.ToString();
                    }
                    else
                    {
                        newMinute = myMinute.ToString();
                    }

                    if (myHour >= 12)
                    {
                        am_pm = "PM";

                        if (myHour == 12)
                        {
                            myHour = 12;
                        }
                        else
                        {
                            myHour -= 12;
                        }
                    }
                    else
                    {
                        am_pm = "AM";
                    }



                    selectedPickertime = myHour.ToString() + ":" + newMinute +" "+ am_pm;
                };

                // On the first opening with an empty field, the current time in "hh:mm tt" is
                // used, so YES without touching the picker takes now. When the field has a time,
                // the picker is moved to it. On a later opening with an empty field, the earlier
                // selection is kept.
                if (selectedPickertime == null)
                {
                    if (!string.IsNullOrEmpty(txPickUpTime.Text))
                    {
                        selectedPickertime = txPickUpTime.Text;

                        DateTime dtPickUpTime = Convert.ToDateTime(selectedPickertime);

                        timePickerAppointment.Hour = dtPickUpTime.Hour;
                        timePickerAppointment.Minute = dtPickUpTime.Minute;
                    }
                    else
                    {
                        selectedPickertime = DateTime.Now.ToString("hh:mm tt", CultureInfo.InvariantCulture);
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(txPickUpTime.Text))
                    {
                        selectedPickertime = txPickUpTime.Text;

                        DateTime dtPickUpTime = Convert.ToDateTime(selectedPickertime);

                        timePickerAppointment.Hour = dtPickUpTime.Hour;
                        timePickerAppointment.Minute = dtPickUpTime.Minute;
                    }
                }

                txtHeader.Text = popUpHeader;
                txtBody.TextFormatted = spanStringBuilderPopUpBody;

                btnYes.Text = "YES";
                btnNo.Text = "NO";

                Button[] btnCTA = { btnNo, btnYes };

                if (utility == null)
                {
                    utility = new Utility(context);
                }
                // SetColorCode runs before the ConstantValues header color is read.
                utility.SetColorCode();

                rlCTA.SetBackgroundColor(Android.Graphics.Color.Rgb(ConstantValues.HeaderRed, ConstantValues.HeaderGreen, ConstantValues.HeaderBlue));

                utility.SetButtonRadiusAndColor(btnCTA);
                btnNo.Click += (a, e) =>
                {
                    dialog.Hide(); dialog.Dismiss();

                };

                // CheckValidSelected must run first, because it sets iSSelectFromTimePicker, which
                // SetDescriptionMessage uses to choose the "You have selected" text.
                btnYes.Click += (a, e) =>
                {
                    CheckValidSelected();

                    SetDescriptionMessage();
                    dialog.Hide(); dialog.Dismiss();
                };

                // Not cancelable, so Back or a touch outside does not close it. Only YES or NO
                // does.
                dialog.SetCancelable(false);


            }
            catch (Exception ex)
            {
                Toast.MakeText(context, Resources.GetString(Resource.String.some_error), ToastLength.Long).Show();
                return;

            }
        }


        /// <summary>
        /// Applies the picked time to the pickup field. A leg without an appointment only needs a
        /// time strictly later than the previous leg's appointment, or its pickup, and a refused
        /// time clears the field. A leg with an appointment is checked by
        /// ValidatedPickUpTimeFormAppointmentTime. Exceptions are swallowed, leaving the field as
        /// it was.
        /// </summary>
        public void CheckValidSelected()
        {
            try
            {
                if (TripListDetails.memberTripModel.TripLegModel.Count > 0)
                {
                    int index;
                    if (Constants.isRowEditable)
                    {
                        index = Constants.editRowIndex;
                    }
                    else
                    {
                        index = TripListDetails.memberTripModel.TripLegModel.Count - 1;
                    }

                    if (TripListDetails.memberTripModel.TripLegModel[index].AppTime == null)
                    {
                        if (TripListDetails.memberTripModel.TripLegModel.Count > 1)
                        {
                            if (Constants.isRowEditable)
                            {
                                if (Constants.editRowIndex == 0)
                                {
                                    txPickUpTime.Text = selectedPickertime;
                                    iSSelectFromTimePicker = true;
                                }
                                else
                                {
                                    DateTime currentPickTime = Convert.ToDateTime(selectedPickertime);
                                    requestTripPerviousIndex = Constants.editRowIndex - 1;

                                    DateTime dt;
                                    String strPreviousAppTime;



                                    if (!string.IsNullOrEmpty(TripListDetails.memberTripModel.TripLegModel[requestTripPerviousIndex].AppTime))
                                    {
                                        dt = Convert.ToDateTime(TripListDetails.memberTripModel.TripLegModel[requestTripPerviousIndex].AppTime);
                                        strPreviousAppTime = dt.ToShortTimeString();
                                    }
                                    else
                                    {
                                        dt = Convert.ToDateTime(TripListDetails.memberTripModel.TripLegModel[requestTripPerviousIndex].PickupTime);
                                        strPreviousAppTime = dt.ToShortTimeString();
                                    }


                                    if (currentPickTime > dt)
                                    {
                                        txPickUpTime.Text = selectedPickertime;
                                        // Only this branch turns Will Call off on the leg.
                                        TripListDetails.memberTripModel.TripLegModel[index].WillCall = false;
                                        iSSelectFromTimePicker = true;
                                    }
                                    else
                                    {
                                        Toast.MakeText(context, "Pickup time must be greater than previous trip's appointment or pickup time.", ToastLength.Long).Show();

                                        txPickUpTime.Text = string.Empty;
                                        iSSelectFromTimePicker = false;

                                    }
                                }
                            }
                            else
                            {
                                // When adding, the previous leg is second to last. For example,
                                // with a previous appointment at 2:00 PM, picking 1:45 PM clears
                                // the field.
                                DateTime currentPickTime = Convert.ToDateTime(selectedPickertime);

                                requestTripPerviousIndex = TripListDetails.memberTripModel.TripLegModel.Count - 2;

                                DateTime dt;
                                String strPreviousAppTime;



                                if (!string.IsNullOrEmpty(TripListDetails.memberTripModel.TripLegModel[requestTripPerviousIndex].AppTime))
                                {
                                    dt = Convert.ToDateTime(TripListDetails.memberTripModel.TripLegModel[requestTripPerviousIndex].AppTime);
                                    strPreviousAppTime = dt.ToShortTimeString();
                                }
                                else
                                {
                                    dt = Convert.ToDateTime(TripListDetails.memberTripModel.TripLegModel[requestTripPerviousIndex].PickupTime);
                                    strPreviousAppTime = dt.ToShortTimeString();
                                }

                                if (currentPickTime > dt)
                                {
                                    txPickUpTime.Text = selectedPickertime;
                                    iSSelectFromTimePicker = true;
                                }
                                else
                                {
                                    Toast.MakeText(context, "Pickup time must be greater than previous trip's appointment time.", ToastLength.Long).Show();

                                    txPickUpTime.Text = string.Empty;
                                    iSSelectFromTimePicker = false;

                                }

                            }

                        }
                        else
                        {
                            // A single leg without an appointment takes any time.
                            txPickUpTime.Text = selectedPickertime;
                            iSSelectFromTimePicker = true;
                        }

                    }
                    else
                    {
                        ValidatedPickUpTimeFormAppointmentTime(selectedPickertime);
                        // Raised whichever way the check went, so the message shows whatever the
                        // field now holds: the accepted time or the restored estimate.
                        iSSelectFromTimePicker = true;
                    }

                }


            }
            catch (Exception ex)
            {
            }


        }



        /// <summary>
        /// Requests driving directions between the two locations, decodes the route's overview
        /// polyline into coordinates, and draws it on map12 as a red geodesic line. Only the first
        /// route is used, and nothing is drawn when there are no routes.
        /// </summary>
        public async void FindDirection(String src_locn, String dest_lcn)
        {
            PolylineOptions polylineoption;

            if (utility == null)
            {
                utility = new Utility(context);
            }
            string url = string.Format(Constants.strGoogleDirectionUrlPolyLine, src_locn, dest_lcn, Constants.strGooglePlaceAPILey);

            string response;

            var result = await utility.FnHttpRequest(url);
            response = result;

            MeltaVo.Models.GoogleDirectionClass googleResult = JsonConvert.DeserializeObject<MeltaVo.Models.GoogleDirectionClass>(response);
            if (googleResult.routes.Count > 0)
            {
                string encodedPoints = googleResult.routes[0].overview_polyline.points;

                List<MeltaVo.Models.Location> points = utility.FnDecodePolylinePoints(encodedPoints);
                LatLng[] latLngList = new LatLng[points.Count];
                int index = 0;
                foreach (MeltaVo.Models.Location point in points)
                {
                    latLngList[index++] = new LatLng(point.lat, point.lng);
                }
                polylineoption = new PolylineOptions();
                polylineoption.Geodesic(true);
                polylineoption.InvokeColor(Android.Graphics.Color.Red.ToArgb());
                polylineoption.Add(latLngList);

                // map12 must already be set by OnMapReady. The line is added through the
                // activity's UI thread.
                context.RunOnUiThread(() => { map12.AddPolyline(polylineoption); });
            }
        }
    }
}
