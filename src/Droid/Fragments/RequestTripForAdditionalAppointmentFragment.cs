/*
 * Shows the trip legs collected so far in the shared static `TripListDetails.memberTripModel` and
 * asks one yes/no question: either whether the member has more appointments on the date of
 * service, or whether they want a return trip home. The question is chosen in `OnCreateView` from
 * the `IsReturnToHome` flag of the last leg in the list. `BindListWithLinearLayout` inflates one
 * summary row per leg into a vertical layout. Both click handlers then read the heading text as
 * the mode flag. YES appends a new empty leg to the shared model and opens the next entry screen.
 * NO either switches this screen into return-trip mode in place or moves on to the review screen.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Adapter;
using MeltaVo.Droid.Helper;
using MeltaVo.Models.RequestTrip;

namespace MeltaVo.Droid.Fragments
{
    public class RequestTripForAdditionalAppointmentFragment : Fragment
    {
        /// <summary>
        /// Static, so every instance shares it. The constructor sets it and `OnCreate` refreshes it
        /// from `Activity`. `Utility` and both click handlers use it for navigation.
        /// </summary>
        public static MemberHomeActivity context;
        private TextView txtLosText;
        private TextView txtLosDescription;
        private TextView txttripCount;
        private TextView txttrip;
        private TextView txtLevelofSerivceDes;
        private TextView txtLevelofSerivce;
        private Button btnNO;
        private Button btnYES;

        private Button btnPoint1;
        private Button btnPoint2;
        private Button btnPoint3;
        private Button btnPoint4;
        private Button btnPoint5;

        private Button btnLine1;
        private Button btnLine2;
        private Button btnLine3;
        private Button btnLine4;

        private LinearLayout llTripCount;
        private LinearLayout llTripCountlist;
        private LinearLayout lnrAdditionalAppointmentList;

        private LinearLayout llTripCount1;
        Utility utility;
        /// <summary>
        /// Set in `OnCreateView` from the last leg. The click handlers do not read it; they compare
        /// the heading text instead.
        /// </summary>
        public bool isReturnToHome = false;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The `??` keeps the previously stored static value when `Activity` is not a
            // `MemberHomeActivity`.
            context = Activity as MemberHomeActivity ?? context;
        }
        public RequestTripForAdditionalAppointmentFragment(MemberHomeActivity context)
        {
            // Writes the static field, so it also changes the activity seen by any other live
            // instance of this fragment.
            RequestTripForAdditionalAppointmentFragment.context = context;
        }

        /// <summary>
        /// Leaves `context` at whatever the static field already holds until `OnCreate` runs.
        /// </summary>
        public RequestTripForAdditionalAppointmentFragment()
        {
        }
        /// <summary>
        /// Number of legs in the shared model, or 0 when the list is null or empty. Shown in
        /// `txttripCount` and passed to `Utility.CheckTripTextOnCount`.
        /// </summary>
        public int tripCountValue;
        private ListView listviewTripLegDetails;
        private List<TripLegModel> lstTripLegModel;
        private TripModel tripModel;
        /// <summary>
        /// This and the following public view fields are reassigned for every row in
        /// `BindListWithLinearLayout`. After binding they point at the views of the last row only.
        /// </summary>
        public ImageView warnimgImage;
        public ImageView imageViewPUIcon;
        public TextView txtTripLegCount;
        public TextView txtTripLegCountSuffix;
        public TextView txtTripLegText;
        public TextView txtMonth;
        public TextView txtDay;
        public TextView txtYear;
        public TextView txtPUTime;
        public TextView txtDOTime;
        public TextView txtPUAddress;
        public TextView txtPUCityState;
        public TextView txtDOAddress;
        public TextView txtDOCityState;
        public TextView txtBusinessName;
        public TextView txtTreatment;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflated with attachToRoot false; the framework attaches the returned view itself.
            var view = inflater.Inflate(Resource.Layout.layout_reviewrequestfora_trip_screen, container, false);

            txttripCount = view.FindViewById<TextView>(Resource.Id.txt_triptcount);
            txttrip = view.FindViewById<TextView>(Resource.Id.txt_trip);
            txtLevelofSerivce = view.FindViewById<TextView>(Resource.Id.txt_levelofservice);
            txtLevelofSerivceDes = view.FindViewById<TextView>(Resource.Id.txt_levelofservice_description);
            llTripCount1 = view.FindViewById<LinearLayout>(Resource.Id.lnr_requestrip_triptlabel2);
            lnrAdditionalAppointmentList = view.FindViewById<LinearLayout>(Resource.Id.lnrAdditionalAppointmentList);
            listviewTripLegDetails = view.FindViewById<ListView>(Resource.Id.lstTripLegs);
            btnNO = view.FindViewById<Button>(Resource.Id.btnNO);
            btnYES = view.FindViewById<Button>(Resource.Id.btnYES);
            // Static page name read elsewhere in the activity to know which screen is showing.
            MemberHomeActivity.MemberAppPageName = "RequestTripAdditonalAppointment";
            btnPoint1 = view.FindViewById<Button>(Resource.Id.btnPoint1);
            btnPoint2 = view.FindViewById<Button>(Resource.Id.btnPoint2);
            btnPoint3 = view.FindViewById<Button>(Resource.Id.btnPoint3);
            btnPoint4 = view.FindViewById<Button>(Resource.Id.btnPoint4);
            btnPoint5 = view.FindViewById<Button>(Resource.Id.btnPoint5);
            btnLine1 = view.FindViewById<Button>(Resource.Id.btnLineCircle1);
            btnLine2 = view.FindViewById<Button>(Resource.Id.btnLineCircle2);
            btnLine3 = view.FindViewById<Button>(Resource.Id.btnLineCircle3);
            btnLine4 = view.FindViewById<Button>(Resource.Id.btnLineCircle4);

            // Must run after `lnrAdditionalAppointmentList` is looked up above, because the rows
            // are added to it. `container` is passed only so the rows get the right layout
            // parameters.
            BindListWithLinearLayout(container);

            btnNO.Click += btnNO_Click;
            btnYES.Click += btnYES_Click;


            // Groups views so `Utility` can apply fonts, button radius and colours in a single
            // call per group.
            TextView[] lblTexts = { txtLevelofSerivce, txttripCount, txttrip };
            Button[] btnText = { btnYES, btnNO};

            Button[] btnPoint = { btnPoint1, btnPoint2, btnPoint3, btnPoint4, btnPoint5 };
            Button[] btnLine = { btnLine1, btnLine2, btnLine3, btnLine4 };
            LinearLayout[] LL = { llTripCount1 };

            Utility.SettingFonts(null, lblTexts, btnText);
            // `Utility` is created lazily. The same null check is repeated before each later use,
            // so whichever path runs first creates it.
            if (utility == null)
            {
                utility = new Utility(context);
            }
            utility.SetButtonRadiusAndColor(btnText);
            utility.SetButtonColor(btnPoint);
            utility.SetBtnLineColor(btnLine);
            utility.SetLinerLayoutColorWithRadius(LL);

            // The mode comes from the most recent leg. For example, with 3 legs the index is 2,
            // and that leg's `IsReturnToHome` decides the question.
            if (MeltaVo.Models.RequestTrip.TripListDetails.memberTripModel.TripLegModel.Count > 0)
            {
                var i = MeltaVo.Models.RequestTrip.TripListDetails.memberTripModel.TripLegModel.Count-1;
                isReturnToHome = MeltaVo.Models.RequestTrip.TripListDetails.memberTripModel.TripLegModel[i].IsReturnToHome;
                if (isReturnToHome)
                {
                    // These exact heading strings act as the mode flag checked by `btnYES_Click`
                    // and `btnNO_Click`, so changing the wording here breaks those checks.
                    txtLevelofSerivce.Text = "Your return trip";
                    txtLevelofSerivceDes.Text = "Would you like a return trip home?";
                }
                else
                {
                    txtLevelofSerivce.Text = "Additional appointments";
                    string[] formats = { "dd-MMM-yyyy", "yyyy-MM-dd", "dd-MM-yyyy", "M/d/yyyy", "dd MMM yyyy", "dd/MM/yyyy", "dd MMMM yyyy", "MM/dd/yyyy" };
                    // `ParseExact` tries each format in turn and throws a `FormatException` if
                    // none matches; nothing in this method catches it. Whatever input form
                    // matched, the date is shown in the text as full month name, two-digit day and
                    // four-digit year.
                    DateTime date = DateTime.ParseExact(MeltaVo.Models.RequestTrip.TripListDetails.memberTripModel.TripModel.DateOfService, formats, CultureInfo.InvariantCulture, DateTimeStyles.None);
               
                    string normalString = "Do you have any more appointments on ";
                    string boldString = date.ToString("MMMM dd, yyyy");
                    string normalString2 = " that you would like transportation to from your previous appointment? ";

                    // Only the date portion gets the bold span. It covers the whole date string
                    // from index 0 to its length.
                    SpannableString spannableString = new SpannableString(boldString);
                    spannableString.SetSpan(new StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, spannableString.Length(), 0);

                    SpannableStringBuilder spannableStringBuilder = new SpannableStringBuilder();
                    spannableStringBuilder.Append(normalString);
                    spannableStringBuilder.Append(spannableString);
                    spannableStringBuilder.Append(normalString2);
                    // `TextFormatted` is used instead of `Text` so the bold span is kept.
                    txtLevelofSerivceDes.TextFormatted = spannableStringBuilder;
                }            
            }
            if (MeltaVo.Models.RequestTrip.TripListDetails.memberTripModel.TripLegModel != null)
            {
                if (MeltaVo.Models.RequestTrip.TripListDetails.memberTripModel.TripLegModel.Count == 0)
                {
                    tripCountValue = 0;
                }
                else
                {
                    tripCountValue = MeltaVo.Models.RequestTrip.TripListDetails.memberTripModel.TripLegModel.Count;
                }
            }
            else
            {
                tripCountValue = 0;
            }
            // For example, 2 legs shows "2". `CheckTripTextOnCount` then picks the label text that
            // goes next to this count.
            txttripCount.Text = tripCountValue.ToString();

            if (utility == null)
            {
                utility = new Utility(context);
            }
            txttrip.Text = utility.CheckTripTextOnCount(tripCountValue.ToString());
            return view;
        }

        /// <summary>
        /// Binds the `ListView` to a `RequestTripLegDetailsAdapter` over the whole shared trip
        /// model, but only when at least one leg exists. Any exception is swallowed, so on failure
        /// the list is simply left unbound.
        /// </summary>
        public void BindTripLegList()
        {
            try
            {
                if (MeltaVo.Models.RequestTrip.TripListDetails.memberTripModel.TripLegModel.Count > 0)
                {
                    var i = MeltaVo.Models.RequestTrip.TripListDetails.memberTripModel.TripLegModel.Count -1;

                    var adapter = new RequestTripLegDetailsAdapter((MemberHomeActivity)Activity, MeltaVo.Models.RequestTrip.TripListDetails.memberTripModel);
                    listviewTripLegDetails.Adapter = adapter;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Builds one row per leg and appends it to `lnrAdditionalAppointmentList`, in list order.
        /// Unlike the other methods, exceptions are rethrown, so a bad date or a missing row view
        /// fails `OnCreateView`.
        /// </summary>
        public void BindListWithLinearLayout(ViewGroup container)
        {
            try
            {
                lstTripLegModel = MeltaVo.Models.RequestTrip.TripListDetails.memberTripModel.TripLegModel;
                tripModel = MeltaVo.Models.RequestTrip.TripListDetails.memberTripModel.TripModel;
                // Starts at -1 so the first row's `Tag` is 0, matching the leg's index in
                // `lstTripLegModel`.
                var i = -1;
                foreach (TripLegModel getTripLegDetails in lstTripLegModel)
                {
                    i++;
                    // attachToRoot is false, so the row only joins the screen when it is added
                    // explicitly at the end of the loop.
                    var child = LayoutInflater.Inflate(Resource.Layout.request_aditional_triplegdetails, container, false);
                    child.Tag = i;
                    txtTripLegCount = child.FindViewById<TextView>(Resource.Id.txt_triplegcount);
                    txtTripLegCountSuffix = child.FindViewById<TextView>(Resource.Id.txt_triplegcountsuffix);
                    txtTripLegText = child.FindViewById<TextView>(Resource.Id.txt_triptext);
                    txtMonth = child.FindViewById<TextView>(Resource.Id.txt_month);
                    txtDay = child.FindViewById<TextView>(Resource.Id.txt_day);
                    txtYear = child.FindViewById<TextView>(Resource.Id.txt_year);
                    txtPUTime = child.FindViewById<TextView>(Resource.Id.lbl_PickupAddressTime);
                    txtDOTime = child.FindViewById<TextView>(Resource.Id.lbl_DropAddressTime);
                    txtPUAddress = child.FindViewById<TextView>(Resource.Id.lbl_PickupAddress);
                    txtPUCityState = child.FindViewById<TextView>(Resource.Id.lbl_PickupCityState);
                    txtDOAddress = child.FindViewById<TextView>(Resource.Id.lbl_DropAddress);
                    txtDOCityState = child.FindViewById<TextView>(Resource.Id.lbl_DropAddressCityState);
                    txtBusinessName = child.FindViewById<TextView>(Resource.Id.lbl_BusinessName);
                    txtTreatment = child.FindViewById<TextView>(Resource.Id.lbl_Treatment);
                    llTripCount = child.FindViewById<LinearLayout>(Resource.Id.lnr_requestrip_trip);
                    imageViewPUIcon = child.FindViewById<ImageView>(Resource.Id.imageView_PU);
                    imageViewPUIcon.SetScaleType(ImageView.ScaleType.FitXy);
                    warnimgImage = child.FindViewById<ImageView>(Resource.Id.warnimgImage);
                    // The warning icon is hidden on every row built here.
                    warnimgImage.Visibility = ViewStates.Gone;
                    LinearLayout[] LL = { llTripCount };
                    if (utility == null)
                    {
                        utility = new Utility(context);
                    }
                    utility.SetLinerLayoutColorWithRadius(LL);
                    string[] formats = { "dd-MMM-yyyy", "yyyy-MM-dd", "dd-MM-yyyy", "M/d/yyyy", "dd MMM yyyy", "dd MMMM yyyy", "dd/MM/yyyy", "MM/dd/yyyy" };
                    // Every row shows the same trip-level date of service, not a per-leg date, so
                    // the parse runs once per leg on the same value.
                    DateTime date = DateTime.ParseExact(tripModel.DateOfService, formats, CultureInfo.InvariantCulture, DateTimeStyles.None);

                    txtMonth.Text = date.ToString("MMM");
                    txtDay.Text = date.Day.ToString();
                    txtYear.Text = date.Year.ToString();
                    txtTripLegCount.Text = getTripLegDetails.TripSeqNo.ToString();
                    if(utility == null)
                    {
                        utility = new Utility(context);
                    }
                    // `TripSeqNo` supplies both the number and, through `TripNoSuffix`, the text
                    // shown beside it.
                    txtTripLegCountSuffix.Text = utility.TripNoSuffix(getTripLegDetails.TripSeqNo);

                    // Nullable times become strings, and a null time stays null. The checks below
                    // therefore treat null and empty alike.
                    var pickupTime = (getTripLegDetails.PickupTime == null) ? null : getTripLegDetails.PickupTime.ToString();
                    var appTime = (getTripLegDetails.AppTime == null) ? null : getTripLegDetails.AppTime.ToString();

                    // Will-call legs with no pickup time show "WCall" in both slots. With a pickup
                    // time, only pickup is shown and drop-off is blank. For other legs, a missing
                    // pickup time leaves the layout's default text, while drop-off shows the
                    // appointment time or blank.
                    if (getTripLegDetails.WillCall)
                    {
                        if (string.IsNullOrEmpty(pickupTime))
                        {
                            txtPUTime.Text = "WCall";
                            txtDOTime.Text = "WCall";
                        }
                        else
                        {
                            txtPUTime.Text = pickupTime;
                            txtDOTime.Text = String.Empty;
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(pickupTime))
                        {
                            txtPUTime.Text = pickupTime;
                        }
                        if (!string.IsNullOrEmpty(appTime))
                        {
                            txtDOTime.Text = appTime;
                        }
                        else
                        {
                            txtDOTime.Text = String.Empty;
                        }
                    }
                    txtPUAddress.Text = getTripLegDetails.PickUpAddressLine1;
                    // City, state and zip are joined with single spaces. A null part becomes empty
                    // in the concatenation, so the spaces remain.
                    txtPUCityState.Text = getTripLegDetails.PickUpCity + " " + getTripLegDetails.PickUpState +" " + getTripLegDetails.PickUpzipcode;
                    txtDOAddress.Text = getTripLegDetails.DropAddressLine1;
                    txtDOCityState.Text = getTripLegDetails.DropCity + " " + getTripLegDetails.DropState+" "+ getTripLegDetails.DropZipcode;
                    txtBusinessName.Text = getTripLegDetails.BusinessName;
                    txtTreatment.Text = getTripLegDetails.Treatment;
                    child.Visibility = ViewStates.Visible;
                    lnrAdditionalAppointmentList.AddView(child);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Appends a new empty leg to the shared list before choosing the next screen, so every YES
        /// grows the trip by one leg. Exceptions are swallowed, leaving the user on this screen.
        /// </summary>
        private void btnYES_Click(object sender, EventArgs e)
        {
            try
            {
                TripLegModel LO = new TripLegModel();
                MeltaVo.Models.RequestTrip.TripListDetails.memberTripModel.TripLegModel.Add(LO);

                Fragment nextScreen = null;
                // The heading text is the mode flag. In return mode the new leg is marked
                // `IsReturnToHome`, which makes the next instance of this fragment open in return
                // mode.
                if (txtLevelofSerivce.Text == "Your return trip")
                {
                    LO.IsReturnToHome = true;
                    nextScreen = new RequestTripForAppointementRouteFragment(context);
                }
                else
                {
                    nextScreen = new RequestTripForAppointmentFragment(context);
                }

                // Replaces the content frame using the `Constants.TabDriverFragment` tag and
                // pushes the transaction to the back stack, so Back returns to this screen.
                context.SupportFragmentManager
                            .BeginTransaction()
                            .Replace(Resource.Id.content_frame, nextScreen, Constants.TabDriverFragment)
                            .AddToBackStack(null)
                            .Commit();
            }
            catch (Exception ex)
            {
            }
        }
       
        /// <summary>
        /// In return mode, NO goes to the review screen without adding a leg. Otherwise it only
        /// relabels this screen into return mode, so the next tap of either button follows the
        /// return-trip branch.
        /// </summary>
        private void btnNO_Click(object sender, EventArgs e)
        {
            if (txtLevelofSerivce.Text == "Your return trip")
            {
                Fragment nextScreen = null;
                nextScreen = new RequestTripForReviewTripRequestFragment(context);
                context.SupportFragmentManager
                       .BeginTransaction()
                       .Replace(Resource.Id.content_frame, nextScreen, Constants.TabDriverFragment)
                       .AddToBackStack(null)
                       .Commit();
               
            }
            else
            {
                // No new leg is added here. The leg count and the rows already shown stay as they
                // are.
                txtLevelofSerivce.Text = "Your return trip";
                txtLevelofSerivceDes.Text = "Would you like a return home?";
            }
            
        }
        
    }
}
