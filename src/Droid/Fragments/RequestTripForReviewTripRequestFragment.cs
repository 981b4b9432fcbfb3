/*
 * Shows the trip request a member has built, one card per leg, and lets the member edit a leg,
 * change the additional-specification tags, or send the request. OnCreateView binds the legs from
 * the shared TripListDetails.memberTripModel into lnrReviewTripList. While it binds them,
 * CalculateTripConflicts flags legs whose times do not move forward and sets isConflictInTrips.
 * Tapping a leg or the tag text opens CustomCancellationPopup, whose YES either navigates to an
 * edit screen or opens the tag picker in LevelofSpecificationList. NEXT checks connectivity, then
 * either shows the overlap popup or calls SubmitRequest, which on success clears the shared model
 * and the stored preferences and returns home.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Adapter;
using MeltaVo.Droid.Helper;
using MeltaVo.Enums;
using MeltaVo.Models.RequestTrip;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Text;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace MeltaVo.Droid.Fragments
{
    /// <summary>
    /// Reads and writes static state that other screens share: TripListDetails.memberTripModel,
    /// several Constants flags and the SplashActivity shared preferences. The order in which
    /// screens run therefore matters.
    /// </summary>
    public class RequestTripForReviewTripRequestFragment : Fragment
    {
        /// <summary>
        /// Static, so every instance shares it and it outlives this fragment; both constructors and
        /// OnCreate set it, and all Utility objects, toasts and fragment transactions here use it.
        /// </summary>
        public static MemberHomeActivity context;
        private TextView txtRiderNameValue, txtLOSValue, txtAdditionalSpecificationValue, txttripCount, txttrip, txtLevelofSerivceDes, txtLevelofSerivce;
        private Button btnNEXT;
        private Button btnPoint1, btnPoint2, btnPoint3, btnPoint4, btnPoint5, btnPoint6, btnPoint7;
        private Button btnLine1, btnLine2, btnLine3, btnLine4, btnLine5, btnLine6;
        private LinearLayout llTripCount, llTripCountlist, lnrReviewTripList, llTripCount1;
        private Utility utility;
        private ListView listviewReviewTripDetails;
        /// <summary>
        /// Number of legs shown in the header; 0 when the leg list is null or empty.
        /// </summary>
        public int tripCountValue;
        /// <summary>
        /// One-based number of the leg being bound, set for each card in BindListWithLinearLayout.
        /// </summary>
        public int legcount;
        /// <summary>
        /// Holds the same list object as memberTripModel.TripLegModel, so the IsTripConflict flags
        /// written by CalculateTripConflicts land on the shared model's legs.
        /// </summary>
        private List<TripLegModel> lstTripLegModel;
        private TripModel tripModel;

        /// <summary>
        /// Set by CalculateTripConflicts and read by BtnNEXT_Click to choose between the overlap
        /// popup and SubmitRequest.
        /// </summary>
        public bool isConflictInTrips = false;
        public ImageView warnimgImage, imageViewPUIcon;
        /// <summary>
        /// Per-card views, reassigned for every leg in BindListWithLinearLayout, so after binding
        /// they refer to the last leg's card.
        /// </summary>
        public TextView txtTripLegCount, txtTripLegCountSuffix, txtTripLegText, txtMonth,
            txtDay, txtYear, txtPUTime, txtDOTime, txtPUAddress, txtPUCityState, txtDOAddress,
            txtDOCityState, txtBusinessName, txtTreatment, txtBusinessNameid, txtTreatmentid;
        private LinearLayout sender;
        /// <summary>
        /// Comma-separated tag names built in LevelofSpecificationList and stored under
        /// CreateTagValue.
        /// </summary>
        public string ddlSelectionValue = string.Empty;
        private ScrollView scrollViewMain = null;
        /// <summary>
        /// Cached tag list from TagNameForMemberAPI; both tag-picker buttons reset it to null, so
        /// each opening of the picker fetches it again.
        /// </summary>
        public MeltaVo.Models.RequestTrip.MemberLOSListResponse memberLOSListResponse = null;
        private ListView listViewSpinner;
        /// <summary>
        /// Ids of the tags whose Action is true; written into TripModel.Tags when the picker's
        /// right button is pressed.
        /// </summary>
        public int[] tagIdValue;

        /// <summary>
        /// Stores the hosting activity in the static context so it is available before OnCreate
        /// runs.
        /// </summary>
        public RequestTripForReviewTripRequestFragment(MemberHomeActivity context)
        {
            RequestTripForReviewTripRequestFragment.context = context;
        }

        /// <summary>
        /// Used when Android recreates the fragment; context then comes from OnCreate.
        /// </summary>
        public RequestTripForReviewTripRequestFragment()
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Prefers the current hosting activity; if that is not a MemberHomeActivity, the
            // previously stored static context is kept.
            context = Activity as MemberHomeActivity ?? context;
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.RequestTripForReviewTripRequest, container, false);

            txttripCount = view.FindViewById<TextView>(Resource.Id.txttripCount);            
            txttrip = view.FindViewById<TextView>(Resource.Id.txttrip);
            txtLevelofSerivce = view.FindViewById<TextView>(Resource.Id.txtLevelofSerivce);
            txtLevelofSerivceDes = view.FindViewById<TextView>(Resource.Id.txtLevelofSerivceDes);
            llTripCount1 = view.FindViewById<LinearLayout>(Resource.Id.llTripCount1);            
            btnNEXT = view.FindViewById<Button>(Resource.Id.btnReviewTripNEXT);
            listviewReviewTripDetails = view.FindViewById<ListView>(Resource.Id.listviewReviewTripDetails);
            lnrReviewTripList = view.FindViewById<LinearLayout>(Resource.Id.lnrReviewTripList);
            txtAdditionalSpecificationValue = view.FindViewById<TextView>(Resource.Id.txtAdditionalSpecificationValue);
            txtLOSValue = view.FindViewById<TextView>(Resource.Id.txtLOSValue);
            txtRiderNameValue = view.FindViewById<TextView>(Resource.Id.txtRiderNameValue);

            scrollViewMain = view.FindViewById<ScrollView>(Resource.Id.scrollViewMain);

            // These static flags mark this page as current; the navigation methods and
            // SubmitRequest clear isNoBackOnReviewYourTrip again before leaving.
            MemberHomeActivity.MemberAppPageName = "RequestTripForReviewTripRequest";
            Constants.isNoBackOnReviewYourTrip = true;

            btnNEXT.Click += BtnNEXT_Click;
            txtAdditionalSpecificationValue.Click += TxtAdditionalSpecificationValue_Click;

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

            TextView[] lstTV = { txtLevelofSerivce, txttripCount, txttrip };
            Button[] lstBtn = { btnNEXT };

            Button[] lstBtnPoint = { btnPoint1, btnPoint2, btnPoint3, btnPoint4, btnPoint5, btnPoint6, btnPoint7 };

            Button[] lstBtnLine = { btnLine1, btnLine2, btnLine3, btnLine4, btnLine5, btnLine6 };

            LinearLayout[] lstLLLight = { llTripCount1 };

            // Fonts, colours and radii are applied to the view arrays gathered above.
            Utility.SettingFonts(null, lstTV, lstBtn);

            if (utility == null)
                utility = new Utility(context);
            utility.SetButtonRadiusAndColor(lstBtn);
            utility.SetButtonColor(lstBtnPoint);
            utility.SetBtnLineColor(lstBtnLine);
            utility.SetLinerLayoutColorWithRadius(lstLLLight);

            // Reset so that a leg counts as edited only after the edit popup's YES sets it again.
            Constants.isRowEditable = false;
            // Legs are bound before the count is set; an exception during binding is rethrown and
            // escapes OnCreateView.
            BindListWithLinearLayout(container);
            // Example: a list of three legs gives tripCountValue 3, and a null or empty list gives
            // 0.
            if (MeltaVo.Models.RequestTrip.TripListDetails.memberTripModel.TripLegModel != null)
            {
                if (MeltaVo.Models.RequestTrip.TripListDetails.memberTripModel.TripLegModel.Count == 0)
                    tripCountValue = 0;
                else
                    tripCountValue = MeltaVo.Models.RequestTrip.TripListDetails.memberTripModel.TripLegModel.Count;
            }
            else
                tripCountValue = 0;

            txttripCount.Text = tripCountValue.ToString();
            if (utility == null)
                utility = new Utility(context);
            // CheckTripTextOnCount receives the count as a string to pick the label shown beside
            // it.
            txttrip.Text = utility.CheckTripTextOnCount(tripCountValue.ToString());
            return view;
        }

        /// <summary>
        /// Opens the confirmation popup in tag mode only when the tag text is non-empty; YES then
        /// opens LevelofSpecificationList. The position argument 0 is ignored in that mode, and
        /// exceptions are swallowed.
        /// </summary>
        private void TxtAdditionalSpecificationValue_Click(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(txtAdditionalSpecificationValue.Text))
                {
                    string popUpHeader = Resources.GetString(Resource.String.MemberInfoPopUpHeader);
                    string strBuilder = Resources.GetString(Resource.String.MemberInfoPopUpBody);

                    SpannableStringBuilder spanStringBuilderPopUpBody = new SpannableStringBuilder();
                    spanStringBuilderPopUpBody.Append(strBuilder);

                    CustomCancellationPopup(popUpHeader, spanStringBuilderPopUpBody, 0, true);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Inflates one RTFRTrip card per leg into lnrReviewTripList and fills the rider name,
        /// level of service and tag text from shared preferences and TripModel. Nothing is added
        /// when the leg list is null or empty.
        /// </summary>
        public void BindListWithLinearLayout(ViewGroup container)
        {
            try
            {
                lstTripLegModel = MeltaVo.Models.RequestTrip.TripListDetails.memberTripModel.TripLegModel;
                tripModel = MeltaVo.Models.RequestTrip.TripListDetails.memberTripModel.TripModel;
                int position = -1;

                // TripLegModel is checked for null here before its count is read. OnCreateView
                // checks it for null again after this call.
                if (MeltaVo.Models.RequestTrip.TripListDetails.memberTripModel.TripLegModel != null && MeltaVo.Models.RequestTrip.TripListDetails.memberTripModel.TripLegModel.Count > 0)
                {
                    // CreateTagValue is the key LevelofSpecificationList writes, so this text
                    // shows the last selection saved there.
                    string additionalSpecificationValue = SplashActivity.sharedPreferences.GetString("CreateTagValue", null);
                    string riderNameValue = SplashActivity.sharedPreferences.GetString("MemberFullName", null);

                    txtRiderNameValue.Text = riderNameValue;
                    txtLOSValue.Text = MeltaVo.Models.RequestTrip.TripListDetails.memberTripModel.TripModel.LevelOfServiceName;
                    txtAdditionalSpecificationValue.Text = additionalSpecificationValue;

                    foreach (TripLegModel getLegData in lstTripLegModel)
                    {
                        // position is the zero-based leg index; it starts at -1 so the first leg
                        // gets 0.
                        position += 1;

                        // 0   Tri-Leg Review Trip List design (xml)
                        View viewTripLegs = LayoutInflater.Inflate(Resource.Layout.RTFRTrip, container, false);

                        // The index travels with the card in Tag, so ViewTripLegs_Click can tell
                        // which leg was tapped.
                        viewTripLegs.Tag = position;
                        viewTripLegs.Click += ViewTripLegs_Click;

                        txtTripLegCount = viewTripLegs.FindViewById<TextView>(Resource.Id.txtTripLeg);
                        txtTripLegCountSuffix = viewTripLegs.FindViewById<TextView>(Resource.Id.txtTripLegSuffix);
                        txtTripLegText = viewTripLegs.FindViewById<TextView>(Resource.Id.txtTripLegText);
                        txtMonth = viewTripLegs.FindViewById<TextView>(Resource.Id.txtMonth);
                        txtDay = viewTripLegs.FindViewById<TextView>(Resource.Id.txtDay);
                        txtYear = viewTripLegs.FindViewById<TextView>(Resource.Id.txtYear);
                        txtPUTime = viewTripLegs.FindViewById<TextView>(Resource.Id.txtPUTime);
                        txtDOTime = viewTripLegs.FindViewById<TextView>(Resource.Id.txtDOTime);
                        txtPUAddress = viewTripLegs.FindViewById<TextView>(Resource.Id.txtPUAddress);
                        txtPUCityState = viewTripLegs.FindViewById<TextView>(Resource.Id.txtPUCityState);
                        txtDOAddress = viewTripLegs.FindViewById<TextView>(Resource.Id.txtDOAddress);
                        txtDOCityState = viewTripLegs.FindViewById<TextView>(Resource.Id.txtDOCityState);
                        txtBusinessName = viewTripLegs.FindViewById<TextView>(Resource.Id.txtBusinessName);
                        txtTreatment = viewTripLegs.FindViewById<TextView>(Resource.Id.txtTreatment);

                        llTripCount = viewTripLegs.FindViewById<LinearLayout>(Resource.Id.llTripCount);
                        warnimgImage = viewTripLegs.FindViewById<ImageView>(Resource.Id.imageViewTriplegWarning);

                        txtBusinessNameid = viewTripLegs.FindViewById<TextView>(Resource.Id.txtBusinessNameid);
                        txtTreatmentid = viewTripLegs.FindViewById<TextView>(Resource.Id.txtTreatmentid);


                        imageViewPUIcon = viewTripLegs.FindViewById<ImageView>(Resource.Id.imageViewPUIcon);

                        imageViewPUIcon.SetScaleType(ImageView.ScaleType.FitXy);

                        LinearLayout[] lstLL = { llTripCount };
                        if (utility == null)
                            utility = new Utility(context);
                        utility.SetLinerLayoutColorWithRadius(lstLL);

                        // Example: the third leg has position 2 and legcount 3, which is shown
                        // with the suffix returned by TripNoSuffix.
                        legcount = position + 1;
                        // Runs the full conflict scan over every leg for each card; the result
                        // depends only on the leg list, so every card sees the same flags.
                        CalculateTripConflicts();

                        // DateOfService is parsed with whichever listed format matches it, and
                        // every card shows the same trip date. A value that matches no format
                        // throws FormatException, which the catch below rethrows.
                        string[] formats = { "dd-MMM-yyyy", "yyyy-MM-dd", "dd-MM-yyyy", "M/d/yyyy", "dd MMM yyyy", "dd MMMM yyyy", "dd/MM/yyyy", "MM/dd/yyyy" };
                        DateTime dateTime = DateTime.ParseExact(tripModel.DateOfService, formats, CultureInfo.InvariantCulture, DateTimeStyles.None);
                        txtMonth.Text = dateTime.ToString("MMM"); ;
                        txtDay.Text = dateTime.Day.ToString();
                        txtYear.Text = dateTime.Year.ToString();

                        txtTripLegCount.Text = legcount.ToString();
                        if (utility == null)
                            utility = new Utility(context);
                        txtTripLegCountSuffix.Text = utility.TripNoSuffix(legcount);

                        // Relies on the flag that CalculateTripConflicts has just set on this leg.
                        if (getLegData.IsTripConflict)
                            warnimgImage.Visibility = ViewStates.Visible;
                        else
                            warnimgImage.Visibility = ViewStates.Gone;


                        string puTimeValue = getLegData.PickupTime == null ? null : getLegData.PickupTime.ToString();
                        string doTimeValue = getLegData.AppTime == null ? null : getLegData.AppTime.ToString();

                        // Will-call legs with no pickup time show WCall for both times; with a
                        // pickup time, only the pickup is shown and the drop-off is blank. Other
                        // legs show whichever times exist, and txtPUTime keeps its layout text
                        // when there is no pickup time.
                        if (getLegData.WillCall == true)
                        {
                            if (string.IsNullOrEmpty(puTimeValue))
                            {
                                txtPUTime.Text = "WCall";
                                txtDOTime.Text = "WCall";
                            }
                            else
                            {
                                txtPUTime.Text = puTimeValue;
                                txtDOTime.Text = string.Empty;
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(puTimeValue))
                            {
                                txtPUTime.Text = puTimeValue;
                            }

                            if (!string.IsNullOrEmpty(doTimeValue))
                            {
                                txtDOTime.Text = doTimeValue;
                            }
                            else
                            {
                                txtDOTime.Text = string.Empty;
                            }
                        }

                        txtPUAddress.Text = getLegData.PickUpAddressLine1;
                        // The parts are joined with single spaces, so a null state leaves two
                        // spaces between city and zip.
                        txtPUCityState.Text = getLegData.PickUpCity + " " + getLegData.PickUpState + " " + getLegData.PickUpzipcode;

                        txtDOAddress.Text = getLegData.DropAddressLine1;
                        txtDOCityState.Text = getLegData.DropCity + " " + getLegData.DropState + " " + getLegData.DropZipcode;

                        txtBusinessName.Text = getLegData.BusinessName;
                        txtTreatment.Text = getLegData.Treatment;

                        //0.1  Bind the Leg Detail Tags (xml) to Container 
                        viewTripLegs.Visibility = ViewStates.Visible;
                        lnrReviewTripList.AddView(viewTripLegs);

                        // Return-to-home legs hide the treatment and both id labels and show the
                        // common return-home text as the business name. This runs after AddView,
                        // but the fields still point to this card's views.
                        if (getLegData.IsReturnToHome)
                        {
                            txtTreatment.Visibility = ViewStates.Gone;
                            txtBusinessName.Text = Resources.GetString(Resource.String.common_return_home);
                            txtBusinessNameid.Visibility = ViewStates.Gone;
                            txtTreatmentid.Visibility = ViewStates.Gone;
                        }
                    }

                    //0.2  Bind the Leg blank space Tags (xml) to Container 
                    LinearLayout linearLayout = new LinearLayout(Context) { Orientation = Orientation.Vertical };
                    // LayoutParams take pixels, so the spacer is 300 px high whatever the screen
                    // density; its width is the list's width at bind time.
                    linearLayout.LayoutParameters = new LinearLayout.LayoutParams(lnrReviewTripList.Width, 300);
                    lnrReviewTripList.AddView(linearLayout);
                }
            }
            catch (Exception)
            {
                // Rethrows, so a failure stops OnCreateView; cards already added remain in the
                // list.
                throw;
            }
        }

        /// <summary>
        /// Reads the leg index from the tapped card's Tag and asks for confirmation before that leg
        /// is edited.
        /// </summary>
        private void ViewTripLegs_Click(object sender, EventArgs e)
        {
            var sender_ = sender as LinearLayout;
            int position = Convert.ToInt32(sender_.Tag);
            string popUpHeader = Resources.GetString(Resource.String.EditTripsPopUpHeader);
            string strBuilder = Resources.GetString(Resource.String.EditTripsPopUpBody);

            SpannableStringBuilder spanStringBuilderPopUpBody = new SpannableStringBuilder();
            spanStringBuilderPopUpBody.Append(strBuilder);

            CustomCancellationPopup(popUpHeader, spanStringBuilderPopUpBody, position);
        }

        /// <summary>
        /// Shows a non-cancelable YES/NO dialog in which NO only closes it. YES either opens the
        /// tag picker (memberInfo true) or marks position as the row being edited, clears the
        /// stored TripLegModel and TripModel preferences and navigates to the edit screen. Any
        /// exception while building the dialog shows the common error toast.
        /// </summary>
        public void CustomCancellationPopup(string popUpHeader, SpannableStringBuilder spanStringBuilderPopUpBody, int position, bool memberInfo = false)
        {
            Dialog dialog;
            try
            {
                dialog = new Dialog(this.Context);
                // 1 is Android's Window.FEATURE_NO_TITLE, which has to be requested before
                // SetContentView.
                dialog.RequestWindowFeature(1);
                dialog.SetContentView(Resource.Layout.ReusablePopupForRequestTrip);
                dialog.Show();

                var rlParentLayout = dialog.FindViewById<RelativeLayout>(Resource.Id.rlParentLayout);
                var txtPopUpHeader = dialog.FindViewById<TextView>(Resource.Id.txtPopUpHeader);
                var txtPopUpBody = dialog.FindViewById<TextView>(Resource.Id.txtPopUpBody);
                // The variable btnPopUpLeft holds the view with id btnPopUpRight, and
                // btnPopUpRight holds the view with id btnPopUpLeft. YES and its action therefore
                // sit on the view whose id is btnPopUpLeft.
                var btnPopUpLeft = dialog.FindViewById<Button>(Resource.Id.btnPopUpRight);
                var btnPopUpRight = dialog.FindViewById<Button>(Resource.Id.btnPopUpLeft);

                txtPopUpHeader.Text = popUpHeader;
                txtPopUpBody.TextFormatted = spanStringBuilderPopUpBody;
                btnPopUpRight.Text = "YES";
                btnPopUpLeft.Text = "NO";
                Button[] lstBtn = { btnPopUpLeft, btnPopUpRight };

                if (utility == null)
                    utility = new Utility(context);
                // Called before ConstantValues.HeaderRed, HeaderGreen and HeaderBlue are read for
                // the background.
                utility.SetColorCode();
                rlParentLayout.SetBackgroundColor(Android.Graphics.Color.Rgb(ConstantValues.HeaderRed, ConstantValues.HeaderGreen, ConstantValues.HeaderBlue));

                utility.SetButtonRadiusAndColor(lstBtn);

                btnPopUpLeft.Click += (s, a) =>
                {
                    dialog.Hide();
                    dialog.Dismiss();
                };
                btnPopUpRight.Click += (s, a) =>
                {
                    if (memberInfo)
                    {
                        LevelofSpecificationList();
                    }
                    else
                    {
                        // Set before NavigateForEditNextScreen runs, because that method reads
                        // editRowIndex rather than its parameter to choose the next screen.
                        Constants.isRowEditable = true;
                        Constants.editRowIndex = position;
                        SplashActivity.sharedPreferences.Edit().PutString("TripLegModel", null).Commit();
                        SplashActivity.sharedPreferences.Edit().PutString("TripModel", null).Commit();
                        NavigateForEditNextScreen(position);
                    }

                    dialog.Hide();
                    dialog.Dismiss();
                };



                // Not cancelable, so Back or a tap outside does not close it; only the buttons do.
                dialog.SetCancelable(false);
            }
            catch (Exception)
            {
                Toast.MakeText(context, Resources.GetString(Resource.String.uiCommonError), ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Clears the no-back flag, then replaces content_frame with
        /// RequestTripForCreateTagFragment and adds the change to the back stack. Exceptions are
        /// swallowed.
        /// </summary>
        public void NavigateToMemberInfoScreen()
        {
            try
            {
                Constants.isNoBackOnReviewYourTrip = false;

                Fragment fragment = null;
                fragment = new RequestTripForCreateTagFragment(context);
                context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, fragment, Constants.TabDriverFragment).AddToBackStack(null).Commit();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// When offline it shows a toast and stays here, and the edit flags and cleared preferences
        /// from the popup remain as they are. When online it opens the route fragment for a
        /// return-to-home leg and the appointment fragment for any other leg, with Back returning
        /// here. Exceptions, such as an editRowIndex outside the list, are swallowed.
        /// </summary>
        public void NavigateForEditNextScreen(int Position)
        {
            try
            {
                if (utility == null)
                    utility = new Utility(context);
                bool isInternetConnected = utility.CheckInternetConnection();

                if (!isInternetConnected)
                    Toast.MakeText(context, Resources.GetString(Resource.String.noInternet), ToastLength.Long).Show();
                else
                {
                    Constants.isNoBackOnReviewYourTrip = false;
                    Fragment fragment = null;

                    if (MeltaVo.Models.RequestTrip.TripListDetails.memberTripModel.TripLegModel[Constants.editRowIndex].IsReturnToHome)
                        fragment = new RequestTripForAppointementRouteFragment(context);
                    else
                        fragment = new RequestTripForAppointmentFragment(context);

                    context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, fragment, Constants.TabDriverFragment).AddToBackStack(null).Commit();

                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Fills the same header fields as BindListWithLinearLayout and binds the whole
        /// memberTripModel to listviewReviewTripDetails through ReviewTripDetailsAdapter. Any
        /// exception, including one from a null leg list, is swallowed.
        /// </summary>
        public void BindReviewTripDetailsList()
        {
            try
            {
                if (MeltaVo.Models.RequestTrip.TripListDetails.memberTripModel.TripLegModel.Count > 0)
                {
                    string additionalSpecificationValue = SplashActivity.sharedPreferences.GetString("CreateTagValue", null);
                    string riderNameValue = SplashActivity.sharedPreferences.GetString("MemberFullName", null);

                    txtRiderNameValue.Text = riderNameValue;
                    txtLOSValue.Text = MeltaVo.Models.RequestTrip.TripListDetails.memberTripModel.TripModel.LevelOfServiceName;
                    txtAdditionalSpecificationValue.Text = additionalSpecificationValue;

                    int count = MeltaVo.Models.RequestTrip.TripListDetails.memberTripModel.TripLegModel.Count - 1;

                    listviewReviewTripDetails.Adapter = new ReviewTripDetailsAdapter((MemberHomeActivity)Activity, MeltaVo.Models.RequestTrip.TripListDetails.memberTripModel);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// When offline it shows a toast. When online, isConflictInTrips from the last binding
        /// decides whether the overlap popup appears or SubmitRequest runs.
        /// </summary>
        private void BtnNEXT_Click(object sender, EventArgs e)
        {
            try
            {
                if (utility == null)
                    utility = new Utility(context);
                bool isInternetConnected = utility.CheckInternetConnection();

                if (!isInternetConnected)
                    Toast.MakeText(context, Resources.GetString(Resource.String.noInternet), ToastLength.Long).Show();
                else
                {
                    if (isConflictInTrips)
                    {
                        CustomPopupForConflictTrips();
                    }
                    else
                    {
                        SubmitRequest();
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// async void, so the caller does not wait for the result. utility is used without a null
        /// check here; OnCreateView creates it. A nonzero TripId counts as success.
        /// </summary>
        public async void SubmitRequest()
        {
            RequestTripsResponse requestTripDetails = new RequestTripsResponse();

            requestTripDetails = await utility.SubmitRequestTripsAPI(MeltaVo.Models.RequestTrip.TripListDetails.memberTripModel);

            if (requestTripDetails.TripId != 0)
            {
                Constants.isSaveReviewTrips = true;
                MeltaVo.Models.RequestTrip.TripListDetails.memberTripModel = null;
                SplashActivity.sharedPreferences.Edit().PutString("TripLegModel", null).Commit();
                SplashActivity.sharedPreferences.Edit().PutString("TripModel", null).Commit();

                // The request's screens leave the back stack and Back is allowed again, so the
                // home screen behaves as after sign-in.
                Constants.isNoBackOnReviewYourTrip = false;
                // A null name with PopBackStackInclusive pops every entry on the back stack.
                context.SupportFragmentManager.PopBackStack(null, AndroidX.Fragment.App.FragmentManager.PopBackStackInclusive);
                context.RedirectToHomeScreen();
            }
            else
            {
                Toast.MakeText(context, Resources.GetString(Resource.String.uiSubmitRequestFailed), ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Single-button notice shown when legs conflict; the button only closes it, and nothing is
        /// submitted.
        /// </summary>
        public void CustomPopupForConflictTrips()
        {
            try
            {
                Dialog dialog = new Dialog(this.Context);
                dialog.RequestWindowFeature(1);
                dialog.SetContentView(Resource.Layout.ReusablePopupForConflictTrip);
                dialog.Show();

                var rlParentLayout = dialog.FindViewById<RelativeLayout>(Resource.Id.rlParentLayout);
                var txtPopUpHeader = dialog.FindViewById<TextView>(Resource.Id.txtPopUpHeader);
                var txtPopUpBody = dialog.FindViewById<TextView>(Resource.Id.txtPopUpBody);
                var btnPopUpRight = dialog.FindViewById<Button>(Resource.Id.btnPopUpRight);

                txtPopUpHeader.Text = Resources.GetString(Resource.String.OverlapHeader);
                txtPopUpBody.Text = Resources.GetString(Resource.String.OverlapFooter);

                Button[] lstBtn = { btnPopUpRight };

                if (utility == null)
                    utility = new Utility(context);
                utility.SetColorCode();
                rlParentLayout.SetBackgroundColor(Android.Graphics.Color.Rgb(ConstantValues.HeaderRed, ConstantValues.HeaderGreen, ConstantValues.HeaderBlue));

                utility.SetButtonRadiusAndColor(lstBtn);

                btnPopUpRight.Click += (s, a) =>
                {
                    dialog.Hide();
                    dialog.Dismiss();
                };

                dialog.SetCancelable(false);
            }
            catch (Exception)
            {
                Toast.MakeText(context, Resources.GetString(Resource.String.uiCommonError), ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Walks the legs in order and looks for the first leg whose time is not later than the
        /// time of an earlier leg. For leg i the reference time is AppTime, or PickupTime when the
        /// leg is not will-call and AppTime is empty. A will-call leg with no AppTime is skipped.
        /// Times are parsed with Convert.ToDateTime, so an unparsable string throws.
        /// </summary>
        private void CalculateTripConflicts()
        {
            for (int i = 0; i <= lstTripLegModel.Count - 1; i++)
            {
                // The last leg has no successor, so it is only ever compared as j.
                if (i == lstTripLegModel.Count - 1)
                    break;

                var item = lstTripLegModel[i];
                DateTime dateTime;

                // Check if there is a appointement time	
                if (item.WillCall)
                {
                    if (string.IsNullOrEmpty(item.AppTime))
                        continue;

                    dateTime = Convert.ToDateTime(item.AppTime);
                }
                else
                {
                    if (!string.IsNullOrEmpty(item.AppTime))
                        dateTime = Convert.ToDateTime(item.AppTime);
                    else
                        dateTime = Convert.ToDateTime(item.PickupTime);
                }

                // Usually stops at j = i + 1. It moves on only when leg j is will-call without
                // AppTime or has neither time; later legs are then compared with leg i's time
                // while flags are written on j and j - 1.
                for (int j = i + 1; j <= lstTripLegModel.Count - 1; j++)
                {
                    DateTime dateTimeNext;

                    if (lstTripLegModel[j].WillCall)
                    {
                        if (!string.IsNullOrEmpty(lstTripLegModel[j].AppTime))
                        {
                            dateTimeNext = Convert.ToDateTime(lstTripLegModel[j].AppTime);

                            if (dateTime >= dateTimeNext)
                            {
                                lstTripLegModel[j].IsTripConflict = true;
                                lstTripLegModel[j - 1].IsTripConflict = true;
                                isConflictInTrips = true;
                                break;
                            }
                            else
                            {
                                // A passing pair clears both legs' flags and the overall flag, so
                                // only the first conflict found survives the scan.
                                lstTripLegModel[j].IsTripConflict = false;
                                lstTripLegModel[j - 1].IsTripConflict = false;
                                isConflictInTrips = false;

                                break;
                            }
                        }
                        else
                        {
                            // A will-call next leg with no appointment time cannot be compared;
                            // its flags are cleared and the inner loop continues.
                            lstTripLegModel[j].IsTripConflict = false;
                            lstTripLegModel[j - 1].IsTripConflict = false;
                            isConflictInTrips = false;
                        }
                    }
                    else
                    {
                        // For a non-will-call next leg the pickup time is preferred, then the
                        // appointment time; with neither, nothing changes and the next j is tried.
                        if (!string.IsNullOrEmpty(lstTripLegModel[j].PickupTime))
                        {
                            dateTimeNext = Convert.ToDateTime(lstTripLegModel[j].PickupTime);


                            // Example: leg i AppTime 10:00 AM and leg j PickupTime 9:30 AM give
                            // 10:00 >= 9:30, so both legs are flagged, isConflictInTrips becomes
                            // true and the scan stops. Equal times also count as a conflict.
                            if (dateTime >= dateTimeNext)
                            {
                                lstTripLegModel[j].IsTripConflict = true;
                                lstTripLegModel[j - 1].IsTripConflict = true;
                                isConflictInTrips = true;
                                break;
                            }
                            else
                            {
                                lstTripLegModel[j].IsTripConflict = false;
                                lstTripLegModel[j - 1].IsTripConflict = false;
                                isConflictInTrips = false;

                                break;
                            }
                        }
                        else if (!string.IsNullOrEmpty(lstTripLegModel[j].AppTime))
                        {
                            dateTimeNext = Convert.ToDateTime(lstTripLegModel[j].AppTime);

                            if (dateTime >= dateTimeNext)
                            {
                                lstTripLegModel[j].IsTripConflict = true;
                                lstTripLegModel[j - 1].IsTripConflict = true;
                                isConflictInTrips = true;
                                break;
                            }
                            else
                            {
                                lstTripLegModel[j].IsTripConflict = false;
                                lstTripLegModel[j - 1].IsTripConflict = false;
                                isConflictInTrips = false;

                                break;
                            }
                        }
                    }

                }
                // Stops at the first conflicting pair, so later passing pairs cannot reset
                // isConflictInTrips.
                if (isConflictInTrips)
                    break;
            }
        }

        /// <summary>
        /// Opens the tag picker. It fetches the member's tags when none are cached and marks those
        /// already in TripModel.Tags with Action true. It builds ddlSelectionValue from them,
        /// stores it under CreateTagValue, then lists all tags through a MultipleSelectionAdapter.
        /// Any exception ends the method silently.
        /// </summary>
        private async void LevelofSpecificationList()
        {
            Dialog dialog;
            try
            {
                if (memberLOSListResponse == null)
                {
                    memberLOSListResponse = new MeltaVo.Models.RequestTrip.MemberLOSListResponse();

                    memberLOSListResponse = await utility.TagNameForMemberAPI();
                }
                if (memberLOSListResponse.MemberTag != null)
                {
                    if (MeltaVo.Models.RequestTrip.TripListDetails.memberTripModel.TripModel != null)
                    {
                        // Get the assigned tag 
                        if (MeltaVo.Models.RequestTrip.TripListDetails.memberTripModel.TripModel.Tags != null)
                        {
                            List<string> Tagvalue = null;
                            foreach (var tagvalue in MeltaVo.Models.RequestTrip.TripListDetails.memberTripModel.TripModel.Tags)
                            {
                                // Every tag with a matching id is marked, so duplicate ids in
                                // MemberTag are all marked.
                                memberLOSListResponse.MemberTag.Where(m => m.TagId == tagvalue).ToList().ForEach(i => i.Action = true);

                                Tagvalue = memberLOSListResponse.MemberTag.Where(m => m.TagId == tagvalue).Select(m => m.TagName).ToList();

                                // Example with ddlSelectionValue empty and Tags {4, 7} named A and
                                // B: the first pass sets it to A and the second appends to give
                                // "A, B". An id missing from MemberTag leaves Tagvalue empty, so
                                // Tagvalue[0] throws and the catch swallows it.
                                if (MeltaVo.Models.RequestTrip.TripListDetails.memberTripModel.TripModel.Tags.Length == 1
                                || string.IsNullOrEmpty(ddlSelectionValue))
                                    ddlSelectionValue = Tagvalue[0];
                                else
                                    ddlSelectionValue = ddlSelectionValue + ", " + Tagvalue[0];
                            }

                            tagIdValue = memberLOSListResponse.MemberTag.Where(m => m.Action == true).Select(m => m.TagId).ToArray();
                        }
                        else
                        {
                            // With no assigned tags both values become null, and null is then
                            // stored under CreateTagValue.
                            tagIdValue = null;
                            ddlSelectionValue = null;
                        }

                        SplashActivity.sharedPreferences.Edit().PutString("CreateTagValue", ddlSelectionValue).Commit();
                    }

                    dialog = null;
                    AlertDialog.Builder dialogListBuilder = null;
                    // The AlertDialog from Android.App is built on the static context, not on
                    // this.Context, using the multi-selection layout.
                    dialogListBuilder = new AlertDialog.Builder(context);
                    dialogListBuilder.SetView(Resource.Layout.ReusablePopupForMultiSelection);

                    dialog = dialogListBuilder.Create();
                    dialog.Show();



                    var rlParentLayout = dialog.FindViewById<RelativeLayout>(Resource.Id.rlParentLayout);
                    var txtPopUpHeader = dialog.FindViewById<TextView>(Resource.Id.txtPopUpHeader);
                    var txtPopUpBody = dialog.FindViewById<TextView>(Resource.Id.txtPopUpBody);
                    var btnPopUpLeft = dialog.FindViewById<Button>(Resource.Id.btnPopUpLeft);
                    var btnPopUpRight = dialog.FindViewById<Button>(Resource.Id.btnPopUpRight);

                    txtPopUpHeader.Text = "Select Tag";


                    //Fill To Ddl
                    listViewSpinner = dialog.FindViewById<ListView>(Resource.Id.listViewSpinner);
                    MultipleSelectionAdapter multipleSelectionAdapter = new MultipleSelectionAdapter(context, memberLOSListResponse.MemberTag);

                    listViewSpinner.Adapter = multipleSelectionAdapter;

                    Button[] lstBtn = { btnPopUpLeft, btnPopUpRight };

                    if (utility == null)
                        utility = new Utility(context);
                    utility.SetColorCode();
                    rlParentLayout.SetBackgroundColor(Android.Graphics.Color.Rgb(ConstantValues.HeaderRed, ConstantValues.HeaderGreen, ConstantValues.HeaderBlue));

                    utility.SetButtonRadiusAndColor(lstBtn);

                    btnPopUpLeft.Click += (s, a) =>
                    {
                        dialog.Hide();
                        dialog.Dismiss();
                        // Cancelling drops the cached list, including any Action flags changed in
                        // the picker.
                        memberLOSListResponse = null;
                    };

                    dialog.SetCancelable(false);

                    btnPopUpRight.Click += (s, a) =>
                    {
                        int count = 0;

                        count = memberLOSListResponse.MemberTag.Where(m => m.Action == true).Count();

                        // Both branches give the same result. No selected tags give an empty id
                        // array and empty text, several give their names joined with ", ", and
                        // exactly one gives that name.
                        if (count != 1)
                        {
                            List<string> Tagvalue = memberLOSListResponse.MemberTag.Where(m => m.Action == true).Select(m => m.TagName).ToList();

                            tagIdValue = memberLOSListResponse.MemberTag.Where(m => m.Action == true).Select(m => m.TagId).ToArray();

                            ddlSelectionValue = string.Join(", ", Tagvalue);
                            SplashActivity.sharedPreferences.Edit().PutString("CreateTagValue", ddlSelectionValue).Commit();
                        }
                        else
                        {
                            tagIdValue = memberLOSListResponse.MemberTag.Where(m => m.Action == true).Select(m => m.TagId).ToArray();

                            ddlSelectionValue = memberLOSListResponse.MemberTag.Where(m => m.Action == true).Select(m => m.TagName).FirstOrDefault();
                            SplashActivity.sharedPreferences.Edit().PutString("CreateTagValue", ddlSelectionValue).Commit();
                        }

                        dialog.Hide();
                        dialog.Dismiss();

                        txtAdditionalSpecificationValue.Text = ddlSelectionValue;
                        // TripModel.Tags is replaced by the selected ids, so the model later
                        // passed to SubmitRequestTripsAPI carries the new selection.
                        MeltaVo.Models.RequestTrip.TripListDetails.memberTripModel.TripModel.Tags = tagIdValue;
                        memberLOSListResponse = null;
                    };

                }
                else
                {
                    // Shown when the response has no MemberTag list.
                    Toast.MakeText(context, "Tag is not available ", ToastLength.Long).Show();
                }
            }
            catch
            {
            }
        }
    }
}
