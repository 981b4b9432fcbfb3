/*
 * Drives a trip-request step where the member confirms the level of service, picks tags and enters
 * a callback phone number before moving on. OnCreateView binds the views, reads stored
 * level-of-service values from shared preferences, and starts async void loaders for the
 * call-center number, tag names, default phone and the client's levels of service, which fill
 * fields through a shared Utility without being awaited. The tag dialog and SetTagDataOnScreen
 * both mark MemberTag entries through their Action flag, then turn the marked entries into
 * tagIdValue and the comma-joined ddlSelectionValue. BtnNext_Click checks the phone, maps the
 * shown service name to an id through ClientMemberLOS, and writes both into
 * TripListDetails.memberTripModel.TripModel. It then either opens a coverage popup or replaces the
 * content frame with the next fragment.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Adapter;
using MeltaVo.Droid.Helper;
using MeltaVo.Enums;
using MeltaVo.Models.RequestTrip;
using MeltaVo.Models.RequestTrip;
using Java.Lang;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace MeltaVo.Droid.Fragments
{
    /// <summary>
    /// Hosted by MemberHomeActivity; it reads and writes TripListDetails.memberTripModel rather
    /// than keeping a trip of its own.
    /// </summary>
    public class RequestTripForCreateTagFragment : AndroidX.Fragment.App.Fragment
    {
        /// <summary>
        /// Static, so its value is shared by every instance. The context-taking constructor and
        /// OnCreate set it, and it is the context for dialogs, toasts, Utility and fragment
        /// transactions.
        /// </summary>
        public static MemberHomeActivity context;
        private TextView txtLevelofSerivceValue, txtLevelofSerivceHeader;
        private TextView txtLOSspecifications, txttripCount, txttrip;
        private TextView txtMemberPhone;
        private TextView txtLosText;
        private Button btnNext;
        Button btnPoint1;
        LinearLayout llTripCount;
        public EditText txtMemberPhoneValue;
        public int textLength;
        private ArrayAdapter<string> adapter;
        private Spinner ddlSpecification1;
        private Button ddlSpecification;
        private int spinerPosition;
        private string[] questions;
        AlertDialog.Builder alert;
        ListView listViewSpinner;
        public int tripCountValue;
        public View root;
        Utility utility;
        /// <summary>
        /// Ids of the tags whose Action flag is true, rebuilt by SetTagDataOnScreen and by the tag
        /// dialog's OK handler. BtnNext_Click copies it into the trip's Tags only when
        /// ddlSelectionValue is non-empty.
        /// </summary>
        public int[] tagIdValue;
        /// <summary>
        /// Names of the selected tags joined with a comma and space. It is shown on
        /// ddlSpecification and saved under the CreateTagValue preference, and an empty value makes
        /// BtnNext_Click send no tags.
        /// </summary>
        public string ddlSelectionValue = string.Empty;
        public string requestTripcallCenter = string.Empty;
        /// <summary>
        /// Filled asynchronously by CallTheCallCenter and empty until that call returns. It
        /// supplies the bold number in the coverage popup and the tel: URI.
        /// </summary>
        private string callCenterNumber = string.Empty;
        /// <summary>
        /// Fixed labels, read only by spinner_ItemSelected.
        /// </summary>
        string[] strArray = new string[] { "Wheelchair", "Ambulatory Door to Door", "Ambulatory Curb to Curb", "Cane, Oxygen" };
        /// <summary>
        /// Levels of service from ClientLOSforMember, used to turn the displayed service name into
        /// its id; null until that call succeeds.
        /// </summary>
        public List<ClientMemberLOS> ClientMemberLOS;
        /// <summary>
        /// Working copy of the phone text inside the formatter, overwritten on every change.
        /// </summary>
        public string mobileNumberFormat;
        /// <summary>
        /// Cached tag list: fetched while still null by SetTagDataOnScreen or
        /// LevelofSpecificationList, and reused by later calls.
        /// </summary>
        MemberLOSListResponse memberLOSListResponse;
        /// <summary>
        /// Cached response behind ClientMemberLOS; reset to null on a failed fetch so that a later
        /// call retries.
        /// </summary>
        ClientMemberLOSResponse ClientMemberLOSResponse;

        public RequestTripForCreateTagFragment(MemberHomeActivity context)
        {
            // Writes the static field, so a fragment created later with the parameterless
            // constructor still has this activity.
            RequestTripForCreateTagFragment.context = context;
        }

        public RequestTripForCreateTagFragment() { }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Prefers the activity actually hosting the fragment, as after the system recreates it
            // through the parameterless constructor. It keeps the earlier static value when the
            // host is not a MemberHomeActivity.
            context = Activity as MemberHomeActivity ?? context;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
           root = inflater.Inflate(Resource.Layout.RequestTripForCreateTagFragment, container, false);
            txtLosText = root.FindViewById<TextView>(Resource.Id.txtLosText);

            txtLevelofSerivceHeader = root.FindViewById<TextView>(Resource.Id.txtLevelofSerivceHeader);

            txtLevelofSerivceValue = root.FindViewById<TextView>(Resource.Id.txtLevelofSerivceValue);

            txtLOSspecifications = root.FindViewById<TextView>(Resource.Id.txtLOSspecifications);

            txttripCount = root.FindViewById<TextView>(Resource.Id.txttripCount);

            txttrip = root.FindViewById<TextView>(Resource.Id.txttrip);

            llTripCount = root.FindViewById<LinearLayout>(Resource.Id.llTripCount);

            ddlSpecification = root.FindViewById<Button>(Resource.Id.ddlSpecification);

            txtMemberPhone = root.FindViewById<TextView>(Resource.Id.txtMemberPhone);

            txtMemberPhoneValue = root.FindViewById<EditText>(Resource.Id.txtMemberPhoneValue);

            btnNext = root.FindViewById<Button>(Resource.Id.btnNext);
            btnPoint1 = root.FindViewById<Button>(Resource.Id.btnPoint1);
            // Records the current screen in a static on MemberHomeActivity.
            MemberHomeActivity.MemberAppPageName = "RequestTripCreateTag";

            // Values saved by an earlier step; a missing key yields null, which leaves the label
            // empty.
            requestTripcallCenter = SplashActivity.sharedPreferences.GetString("RequestTripcallCenter", null);
            string losValue = SplashActivity.sharedPreferences.GetString("RequestTriplosValue", null);
            txtLevelofSerivceValue.Text = losValue;

            // When the trip's id converts to a non-empty string, the trip's own service name
            // replaces the preference value.
            if (!string.IsNullOrEmpty(TripListDetails.memberTripModel.TripModel.LevelOfServiceId.ToString()))
            {
                txtLevelofSerivceValue.Text = TripListDetails.memberTripModel.TripModel.LevelOfServiceName;
            }

            // tripCountValue is the number of legs minus one, floored at zero: 3 legs give 2,
            // while 0 legs or a null leg list give 0.
            if (TripListDetails.memberTripModel.TripLegModel != null)
            {
                if (TripListDetails.memberTripModel.TripLegModel.Count == 0)
                {
                    tripCountValue = 0;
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
            // CallTheCallCenter is async void but runs synchronously up to its first await, so it
            // creates utility here. SetTagDataOnScreen, called just below, uses utility without a
            // null check.
            CallTheCallCenter();
            btnNext.Click += BtnNext_Click;
            ddlSpecification.Click += DdlSpecification_Click;
            // Only an editable existing trip preloads its tags into the selector.
            if (Constants.isRowEditable)
            {
                SetTagDataOnScreen();
            }
            GetMemberDefaultPhoneNumber();

            #region Change Font
            Utility.SettingFonts(null, new TextView[]{ txtLosText, txtLevelofSerivceValue, txtLevelofSerivceHeader, txtLOSspecifications, txttripCount, txttrip, txtMemberPhone },
                new Button[]{ btnNext});
            Utility.SettingFonts(null, null,
                new Button[] { ddlSpecification});

            #endregion

            // Normally already set by CallTheCallCenter; the check keeps the styling calls below
            // from running on a null utility.
            if (utility == null)
            {
                utility = new Utility(context);
            }

            utility.SetButtonRadiusAndColor(new Button[]{btnNext });
            utility.SetButtonColor(new Button[] { btnPoint1 });
            utility.SetLinerLayoutColorWithRadius(new LinearLayout[] { llTripCount });
            // Started without awaiting; BtnNext_Click handles the case where the list has not
            // arrived yet.
            ClientLOSforMember();
            // Attached last, after the initial text is set, so the formatter reacts to later edits
            // and to the default number that loads asynchronously.
            txtMemberPhoneValue.TextChanged += TxtMemberPhoneValue_TextChanged;
            return root;
        }

        /// <summary>
        /// Reformats the phone box to (XXX) XXX-XXXX once it holds exactly ten digits, whether or
        /// not it already carries the punctuation this method adds.
        /// </summary>
        private void TxtMemberPhoneValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            mobileNumberFormat = txtMemberPhoneValue.Text.Trim();
            // Detached while this method sets Text, because the assignment would otherwise raise
            // TextChanged again and re-enter this handler; it is reattached at the end.
            txtMemberPhoneValue.TextChanged -= TxtMemberPhoneValue_TextChanged;

            // Text containing a parenthesis is treated as formatted or partly edited, and is first
            // reduced to bare digits.
            if (mobileNumberFormat.Contains('('))
            {
                mobileNumberFormat = txtMemberPhoneValue.Text.Trim().Replace("(", string.Empty,StringComparison.OrdinalIgnoreCase);
                // This strips ")" and spaces, so the form that the formatting above produces and
                // one typed without a space both reduce to digits.
                mobileNumberFormat = mobileNumberFormat.Trim().Replace(")", string.Empty, StringComparison.OrdinalIgnoreCase).Replace(" ", string.Empty, StringComparison.OrdinalIgnoreCase);
                // Example: (555) 000-1234 becomes 5550001234 after the three replacements.
                mobileNumberFormat = mobileNumberFormat.Trim().Replace("-", string.Empty, StringComparison.OrdinalIgnoreCase);
                // NumberStyles.None accepts digits only, so a leftover letter, sign or symbol
                // fails the parse and the text stays as typed. A value of 5550001234 is written
                // back as (555) 000-1234 through the custom numeric format.
                if (mobileNumberFormat.Length == 10 && double.TryParse(mobileNumberFormat, NumberStyles.None, new CultureInfo("en-US"), out double phoneDigits))
                {
                    var cultureInfo = new CultureInfo("en-US");
                    txtMemberPhoneValue.Text = string.Format(cultureInfo, "{0:(###) ###-####}", phoneDigits);
                    HideKeyboard();
                }
            }
             else if (mobileNumberFormat.Length == 10 && double.TryParse(mobileNumberFormat, NumberStyles.None, new CultureInfo("en-US"), out double plainDigits))
            {
                // Text without a parenthesis is formatted only when it is exactly ten characters
                // that parse as digits. 555-000-1234 is twelve characters, so it is left alone.
                var cultureInfo = new CultureInfo("en-US");
                txtMemberPhoneValue.Text = string.Format(cultureInfo, "{0:(###) ###-####}", plainDigits);
                HideKeyboard();
            }
            txtMemberPhoneValue.TextChanged += TxtMemberPhoneValue_TextChanged;
            // Moves the cursor to the end after any replacement of the text.
            txtMemberPhoneValue.SetSelection(txtMemberPhoneValue.Text.Length);
        }

        /// <summary>
        /// Preselects the trip's existing tags. It fetches the tag list if needed, flags each
        /// matching MemberTag entry as selected and builds the display text. Tags [4, 7] named A
        /// and B give tagIdValue {4, 7} and the text A, B.
        /// </summary>
        public async void SetTagDataOnScreen()
        {
            try
            {
                if (memberLOSListResponse == null)
                {
                    memberLOSListResponse = new MemberLOSListResponse();
                    // Relies on utility having been created by CallTheCallCenter earlier in
                    // OnCreateView.
                    memberLOSListResponse = await utility.TagNameForMemberAPI();
                }

                if (TripListDetails.memberTripModel.TripModel != null)
                {
                    List<string> tagname = null;
                    var list = TripListDetails.memberTripModel.TripModel.Tags;
                    if (list != null)
                    {
                        foreach (var tagvalue in list)
                        {
                            // Matching entries get Action = true, the same flag that the tag
                            // dialog's list and OK handler read.
                            memberLOSListResponse.MemberTag.Where(m => m.TagId == tagvalue).ToList().ForEach(i => i.Action = true);
                            tagname = memberLOSListResponse.MemberTag.Where(m => m.TagId == tagvalue).Select(m => m.TagName).ToList();
                            // The first name starts the text and later names are appended with a
                            // comma and space. A tag id with no matching entry makes tagname[0]
                            // throw, and the catch below ends the method with the remaining tags
                            // unprocessed.
                            if (list.Length == 1 || string.IsNullOrEmpty(ddlSelectionValue))
                            {
                                ddlSelectionValue = tagname[0];
                            }
                            else
                            {
                                ddlSelectionValue = ddlSelectionValue + ", " + tagname[0];
                            }
                        }
                        // Ids come from every flagged entry in the list, so entries flagged
                        // earlier in this instance are included as well as those from the loop.
                        tagIdValue = memberLOSListResponse.MemberTag.Where(m => m.Action == true).Select(m => m.TagId).ToArray();
                    }
                    else
                    {
                        // A trip without tags clears both the ids and the text.
                        tagIdValue = null;
                        ddlSelectionValue = null;
                    }
                    // Saved under CreateTagValue; the value is null when the trip has no tags.
                    SplashActivity.sharedPreferences.Edit().PutString("CreateTagValue", ddlSelectionValue).Commit();
                    ddlSpecification.Text = ddlSelectionValue;
                }
            }
            catch (System.Exception ex)
            {

            }
        }

        /// <summary>
        /// Delegates to USPhoneNumberFormat.
        /// </summary>
        private void TxtMemberPhoneValue_Click(object sender, EventArgs e)
        {
            USPhoneNumberFormat();
        }

        /// <summary>
        /// Strips dashes, spaces, parentheses, asterisks and exclamation marks, then acts on the
        /// count left. Exactly ten formats the original text as a US number, and more than ten
        /// keeps the first ten. Fewer than ten, but not none, shows an alert and clears the box,
        /// and an empty result changes nothing.
        /// </summary>
        public void USPhoneNumberFormat()
        {

            string phoneNumber = txtMemberPhoneValue.Text;
            string phoneNo = Regex.Replace(phoneNumber, @"[- ()\*\!]", "");

            try
            {
                if (phoneNo.Length == 10)
                {
                    // Formats phoneNumber, the text as typed, rather than the stripped phoneNo.
                    string formatedNumber = Android.Telephony.PhoneNumberUtils.FormatNumber(phoneNumber, "US");
                    txtMemberPhoneValue.Text = formatedNumber;
                    HideKeyboard();
                }

                else if (phoneNo.Length > 10)
                {
                    // Remove(start) with start = Length - (Length - 10) = 10 cuts everything from
                    // index 10 on, so 12 stripped characters keep their first 10.
                    phoneNo = phoneNo.Remove(phoneNo.Length - (phoneNo.Length - 10));
                    string formatedNumber = Android.Telephony.PhoneNumberUtils.FormatNumber(phoneNo, "US");
                    txtMemberPhoneValue.Text = formatedNumber;
                    HideKeyboard();
                }

                else if (phoneNo != "")
                {
                    PopupAlert popupAlert = new PopupAlert(context);
                    popupAlert.ShowAlertDialogWithOK(Resources.GetString(Resource.String.IncorrectPhoneNumber), Resources.GetString(Resource.String.PleaseEnterTenDigitPhoneNumber));
                    txtMemberPhoneValue.Text = "";
                }
                // Puts the cursor after the last character of whatever text remains.
                txtMemberPhoneValue.SetSelection(txtMemberPhoneValue.Text.Length);
            }
            catch (System.Exception ex)
            {

            }
        }

        /// <summary>
        /// Hides the soft keyboard for the window that holds root. It does nothing before
        /// OnCreateView has inflated root, and any exception is swallowed.
        /// </summary>
        public void HideKeyboard()
        {
            try
            {
                if (root != null)
                {
                    var imm = (InputMethodManager)context.GetSystemService(Context.InputMethodService);
                    imm.HideSoftInputFromWindow(this.root.WindowToken, 0);
                }
            }
            catch (System.Exception ex)
            {

            }
        }

        /// <summary>
        /// LevelofSpecificationList is async void, so this catch sees only exceptions raised before
        /// its first await.
        /// </summary>
        private void DdlSpecification_Click(object sender, EventArgs e)
        {
            try
            {
                LevelofSpecificationList();
            }
            catch (System.Exception ex)
            {

            }
        }

        /// <summary>
        /// Validates and commits this step, then navigates. The loading overlay shown first is
        /// dismissed in finally, so early returns and exceptions still remove it.
        /// </summary>
        private void BtnNext_Click(object sender, EventArgs e)
        {
            try
            {
                Utility.Show_Overlay(context);
                string phoneNumber = txtMemberPhoneValue.Text;
                // Ten digits are required after stripping the same characters as
                // USPhoneNumberFormat. (555) 000-1234 passes, while 555-0001 fails, clears the box
                // and stays on this screen.
                string phoneNo = Regex.Replace(phoneNumber, @"[- ()\*\!]", "");

                if (phoneNumber == "" || phoneNo.Length != 10)
                {
                    PopupAlert popupAlert = new PopupAlert(context);
                    popupAlert.ShowAlertDialogWithOK(Resources.GetString(Resource.String.IncorrectPhoneNumber), Resources.GetString(Resource.String.PleaseEnterTenDigitPhoneNumber));
                    txtMemberPhoneValue.Text = "";
                    return;
                }
                else
                {
                    // The phone is stored as displayed, formatting included.
                    TripListDetails.memberTripModel.TripModel.MemberPhoneNumber = txtMemberPhoneValue.Text;
                    // Started without await, so navigation does not wait for the server update and
                    // its returned bool is not examined here.
                    UpdateMemberDefaultPhoneNumber(txtMemberPhoneValue.Text);
                        string losValue = txtLevelofSerivceValue.Text;
                    // The service list loads asynchronously from OnCreateView. If it is still
                    // missing, the user is told to try again and the load is restarted.
                    if (ClientMemberLOS == null)
                    {
                        Toast.MakeText(context, Resources.GetString(Resource.String.SOMETHINGWENTWRONGPLEASETRYAGAIN), ToastLength.Long).Show();
                        ClientLOSforMember();
                        return;
                    }
                    // Looks up the id by exact name match; no match gives FirstOrDefault's default
                    // of 0.
                    var losid = ClientMemberLOS.Where(x => x.LevelOfServiceName == losValue).Select(x=>x.LevelOfServiceId).FirstOrDefault();
                    TripListDetails.memberTripModel.TripModel.LevelOfServiceId = losid;
                    TripListDetails.memberTripModel.TripModel.LevelOfServiceName = losValue;
                    // An id of 0 means the displayed service is not in the client's list, so the
                    // coverage popup is shown instead of moving on. The name and id have already
                    // been written to the trip.
                    if(losid == 0 )
                    {
                        LOSMemberCheck();
                        return;
                    }
                    else
                    {
                        // An empty selection text sends no tags even when tagIdValue holds an
                        // array, such as the empty one left after confirming zero tags.
                        if (string.IsNullOrEmpty(ddlSelectionValue))
                        {
                            TripListDetails.memberTripModel.TripModel.Tags = null;
                        }
                        else
                        {
                            TripListDetails.memberTripModel.TripModel.Tags = tagIdValue;
                        }

                        AndroidX.Fragment.App.Fragment fragment = null;
                        // Editing an existing trip goes straight to the review screen; a new
                        // request goes to the appointment step.
                        if (Constants.isRowEditable)
                        {
                            fragment = new RequestTripForReviewTripRequestFragment(context);
                        }
                        else
                        {
                            fragment = new RequestTripForAppointmentFragment(context);
                        }
                        // Added to the back stack so Back returns to this fragment, where OnResume
                        // restores the tag text.
                        context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, fragment, Constants.TabDriverFragment).AddToBackStack(null).Commit();

                    }
                }
            }
            catch (System.Exception ex)
            {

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
        /// Reads the label at the selected position from strArray; position -1 is skipped as no
        /// selection.
        /// </summary>
        private void spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;
            spinerPosition = e.Position;
            if (spinerPosition != -1)
            {
                string ddlTxt = strArray[spinerPosition];
            }
        }

        /// <summary>
        /// Loads the client's levels of service while no response is cached. On failure the
        /// response is reset to null, so the next call, such as the one from BtnNext_Click, fetches
        /// again.
        /// </summary>
        private async void ClientLOSforMember()
        {
            try
            {
                if (ClientMemberLOSResponse == null)
                {
                    ClientMemberLOSResponse = new ClientMemberLOSResponse();
                    ClientMemberLOSResponse = await utility.ClientLOSforMemberAPI();
                    ClientMemberLOS = new List<ClientMemberLOS>();
                    ClientMemberLOS = ClientMemberLOSResponse.MemberLOS;
                }
            }
            catch (System.Exception ex)
            {
                ClientMemberLOSResponse = null;
            }
        }


        /// <summary>
        /// Shows a non-cancelable multi-select dialog over the cached MemberTag list. On OK it
        /// turns the flagged entries into tagIdValue, ddlSelectionValue, the button text and the
        /// saved preference.
        /// </summary>
        private async void LevelofSpecificationList()
        {
            Dialog dialog;
            try
            {
                if (memberLOSListResponse == null)
                {
                    memberLOSListResponse = new MemberLOSListResponse();
                    memberLOSListResponse = await utility.TagNameForMemberAPI();
                }

                // A null tag list skips the dialog and falls through to the toast below.
                if (memberLOSListResponse.MemberTag != null)
                {
                    dialog = null;
                    AlertDialog.Builder builder = null;
                    builder = new AlertDialog.Builder(context);
                    builder.SetView(Resource.Layout.ListViewWithTableHeader);
                    dialog = builder.Create();
                    dialog.Show();
                    RelativeLayout llLogInDialogHeader = dialog.FindViewById<RelativeLayout>(Resource.Id.llLogInDialogHeader);
                    var txtPopUpMessageHeader = dialog.FindViewById<TextView>(Resource.Id.txtPopUpMessageHeader);
                    var txtPopUpMessage = dialog.FindViewById<TextView>(Resource.Id.txtPopUpMessage);
                    var btnPopUpCancel = dialog.FindViewById<Button>(Resource.Id.btnPopUpCancel);
                    var btnPopUpOk = dialog.FindViewById<Button>(Resource.Id.btnPopUpOk);
                    txtPopUpMessageHeader.Text = "Select Tag";
                    listViewSpinner = dialog.FindViewById<ListView>(Resource.Id.listViewSpinner);
                    // The adapter gets the same MemberTag list that the OK handler reads back, so
                    // selections are taken from those entries' Action flags.
                    var adapter = new MultipleSelectionAdapter(context, memberLOSListResponse.MemberTag);
                    listViewSpinner.Adapter = adapter;

                    Button[] buttons = new Button[] { btnPopUpCancel, btnPopUpOk };
                    if (utility == null)
                    {
                        utility = new Utility(context);
                    }
                    utility.SetColorCode();
                    llLogInDialogHeader.SetBackgroundColor(Color.Rgb(ConstantValues.HeaderRed, ConstantValues.HeaderGreen, ConstantValues.HeaderBlue));
                    utility.SetButtonRadiusAndColor(buttons);
                    // Disabled while the dialog is up so another tap cannot open a second dialog;
                    // both buttons enable it again.
                    ddlSpecification.Enabled = false;
                   
                    btnPopUpCancel.Click += (object sender, EventArgs e) =>
                    {                       
                        dialog.Hide();
                        dialog.Dismiss();
                        ddlSpecification.Enabled = true;
                    };
                    // Back presses and outside taps cannot close the dialog, leaving only the two
                    // buttons.
                    dialog.SetCancelable(false);
                    btnPopUpOk.Click += (object sender, EventArgs e) =>
                    {
                        int checkTagCount = 0;
                        checkTagCount = memberLOSListResponse.MemberTag.Count(m => m.Action == true);
                        // Zero or several flagged tags are joined with a comma and space: A and B
                        // give A, B, while none gives an empty string and an empty id array.
                        if (checkTagCount != 1)
                        {
                            List<string> tagName = memberLOSListResponse.MemberTag.Where(m => m.Action == true).Select(m => m.TagName).ToList();
                            tagIdValue = memberLOSListResponse.MemberTag.Where(m => m.Action == true).Select(m => m.TagId).ToArray();
                            ddlSelectionValue = string.Join(", ", tagName);

                            SplashActivity.sharedPreferences.Edit().PutString("CreateTagValue", ddlSelectionValue).Commit();
                            ddlSpecification.Text = ddlSelectionValue;
                        }
                        else
                        {
                            // Exactly one flagged tag gives its name directly, the same result the
                            // join would give.
                            tagIdValue = memberLOSListResponse.MemberTag.Where(m => m.Action == true).Select(m => m.TagId).ToArray();
                            ddlSelectionValue = memberLOSListResponse.MemberTag.Where(m => m.Action == true).Select(m => m.TagName).FirstOrDefault();
                            ddlSpecification.Text = ddlSelectionValue;
                            SplashActivity.sharedPreferences.Edit().PutString("CreateTagValue", ddlSelectionValue).Commit();
                        }

                        dialog.Hide();
                        dialog.Dismiss();
                        ddlSpecification.Enabled = true;
                    };
                    // Returning here limits the not-available toast to the null-list case.
                    return;
                }
                Toast.MakeText(context, "Tag is not available ", ToastLength.Long).Show();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Builds the not-covered message with the call-center number appended in bold. If
        /// callCenterNumber has not loaded yet it is empty, and the bold span has length zero.
        /// </summary>
        private void LOSMemberCheck()
        {
            string popupHeader = Resources.GetString(Resource.String.CancelRequestTrip);
            string popupBodyText = "It appears the service you selected is not covered by your health plan. if you believe you are receiving this in error,please call us at ";
            string popupBodyHighlightedTextValue = callCenterNumber;
            SpannableString popupBodyHighlightedText = new SpannableString(popupBodyHighlightedTextValue);
            // The span runs from 0 to the number's length, so the whole number is bold.
            popupBodyHighlightedText.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, popupBodyHighlightedText.Length(), 0);
            SpannableStringBuilder spanStringBuilderPopUpBody = new SpannableStringBuilder();
            spanStringBuilderPopUpBody.Append(popupBodyText);
            spanStringBuilderPopUpBody.Append(popupBodyHighlightedText);
            CustomCancelPopup(popupHeader, spanStringBuilderPopUpBody);
        }

        /// <summary>
        /// Two-button dialog: the view with id btnPopUpCancel is labeled CALL and opens the dialer,
        /// and the view with id btnPopUpOk is labeled BACK and closes the dialog.
        /// </summary>
        public void CustomCancelPopup(string popUpHeader, SpannableStringBuilder spanStringBuilderPopUpBody)
        {
            Dialog dialog;
            try
            {
                // Uses the fragment's Context property, while the rest of the class uses the
                // static context.
                dialog = new Dialog(Context);
                dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
                dialog.SetContentView(Resource.Layout.RequestTripPopUpWithTwoButtons);
                dialog.Show();
                RelativeLayout llLogInDialogHeader = dialog.FindViewById<RelativeLayout>(Resource.Id.llLogInDialogHeader);
                var txtPopUpMessageHeader = dialog.FindViewById<TextView>(Resource.Id.txtPopUpMessageHeader);
                var txtPopUpMessage = dialog.FindViewById<TextView>(Resource.Id.txtPopUpMessage);
                var btnPopUpCancel = dialog.FindViewById<Button>(Resource.Id.btnPopUpOk);
                var btnPopUpOk = dialog.FindViewById<Button>(Resource.Id.btnPopUpCancel);
                txtPopUpMessageHeader.Text = popUpHeader;
                txtPopUpMessage.TextFormatted = spanStringBuilderPopUpBody;
                btnPopUpOk.Text = "CALL";
                btnPopUpCancel.Text = "BACK";
                Button[] buttons = new Button[] { btnPopUpCancel, btnPopUpOk };
                if (utility == null)
                {
                    utility = new Utility(context);
                }
                utility.SetColorCode();
                llLogInDialogHeader.SetBackgroundColor(Color.Rgb(ConstantValues.HeaderRed, ConstantValues.HeaderGreen, ConstantValues.HeaderBlue));
                utility.SetButtonRadiusAndColor(buttons);
                btnPopUpCancel.Click += (object sender, EventArgs e) =>
                {
                    dialog.Hide();
                    dialog.Dismiss();
                };
               
                btnPopUpOk.Click += (object sender, EventArgs e) =>
                {
                    // ActionDial opens the dialer with the number filled in, without placing the
                    // call.
                    var uri = Android.Net.Uri.Parse("tel:" + callCenterNumber);
                    var intent = new Intent(Intent.ActionDial, uri);
                    StartActivity(intent);
                    dialog.Hide();
                    dialog.Dismiss();
                };
                // Only the two buttons can close the dialog.
                dialog.SetCancelable(false);
            }
            catch (System.Exception ex)
            {
                // Any failure while building the dialog is reported as a generic retry message.
                Toast.MakeText(context, Resources.GetString(Resource.String.SOMETHINGWENTWRONGPLEASETRYAGAIN), ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Shows the tag list with a header message and YES/NO buttons. YES writes the flagged
        /// names only to the button text and leaves tagIdValue, ddlSelectionValue and the
        /// preference unchanged, so OnResume would restore the older text. Both buttons only hide
        /// the dialog.
        /// </summary>
        public void CustomCancellationPopup(string popUpHeader, SpannableStringBuilder spanStringBuilderPopUpBody, string losValue, MemberLOSListResponse memberLOSListResponse)
        {
            Dialog dialog;
            try
            {
                dialog = new Dialog(Context);
                dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
                dialog.SetContentView(Resource.Layout.ListViewWithTableHeader);
                dialog.Show();
                RelativeLayout llLogInDialogHeader = dialog.FindViewById<RelativeLayout>(Resource.Id.llLogInDialogHeader);
                var txtPopUpMessageHeader = dialog.FindViewById<TextView>(Resource.Id.txtPopUpMessageHeader);
                var txtPopUpMessage = dialog.FindViewById<TextView>(Resource.Id.txtPopUpMessage);
                var btnPopUpCancel = dialog.FindViewById<Button>(Resource.Id.btnPopUpOk);
                var btnPopUpOk = dialog.FindViewById<Button>(Resource.Id.btnPopUpCancel);
                txtPopUpMessageHeader.Text = popUpHeader;
                txtPopUpMessage.TextFormatted = spanStringBuilderPopUpBody;
                btnPopUpOk.Text = "YES";
                btnPopUpCancel.Text = "NO";
                listViewSpinner = dialog.FindViewById<ListView>(Resource.Id.listViewSpinner);
                var adapter = new MultipleSelectionAdapter(context, memberLOSListResponse.MemberTag);
                listViewSpinner.Adapter = adapter;

                Button[] buttons = new Button[] { btnPopUpCancel, btnPopUpOk };
                if (utility == null)
                {
                    utility = new Utility(context);
                }
                utility.SetColorCode();
                llLogInDialogHeader.SetBackgroundColor(Color.Rgb(ConstantValues.HeaderRed, ConstantValues.HeaderGreen, ConstantValues.HeaderBlue));
                utility.SetButtonRadiusAndColor(buttons);
                btnPopUpCancel.Click += (object sender, EventArgs e) =>
                {
                    dialog.Hide();
                };

                btnPopUpOk.Click += (object sender, EventArgs e) =>
                {

                    int checkTagCount = 0;
                    checkTagCount = memberLOSListResponse.MemberTag.Count(m => m.Action == true);
                    // Same joining rule as the tag dialog: several names become A, B, and none
                    // becomes empty.
                    if (checkTagCount != 1)
                    {
                        List<string> tagName = memberLOSListResponse.MemberTag.Where(m => m.Action == true).Select(m => m.TagName).ToList();
                        string selectedTagName = string.Join(", ", tagName);
                        ddlSpecification.Text = selectedTagName;
                    }
                    else
                    {
                        ddlSpecification.Text = memberLOSListResponse.MemberTag.Where(m => m.Action == true).Select(m => m.TagName).FirstOrDefault();
                    }

                    dialog.Hide();
                };

                dialog.SetCancelable(false);
            }
            catch (System.Exception ex)
            {
                Toast.MakeText(context, Resources.GetString(Resource.String.SOMETHINGWENTWRONGPLEASETRYAGAIN), ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Fetches the call-center number used by the coverage popup, creating utility first if
        /// needed, which OnCreateView relies on.
        /// </summary>
        public async void CallTheCallCenter()
        {
            try
            {
                if(utility == null)
                {
                    utility = new Utility(context);
                }
                callCenterNumber = await utility.CallNumberAPI();
            }
            catch (System.Exception ex)
            {
                // This overload takes the string resource id directly.
                Toast.MakeText(context, Resource.String.SOMETHINGWENTWRONGPLEASETRYAGAIN, ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Loads the member's saved phone into the box. Setting Text can fire
        /// TxtMemberPhoneValue_TextChanged once it is attached, which formats a ten-digit value. A
        /// failure leaves the box as it was.
        /// </summary>
        public async void GetMemberDefaultPhoneNumber()
        {
            try
            {
                if (utility == null)
                {
                    utility = new Utility(context);
                }
                string mobile = await utility.MemberDefaultPhoneNumberAPI();
                txtMemberPhoneValue.Text = mobile;
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns the server's result, or false when the call throws.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> UpdateMemberDefaultPhoneNumber(string MobileNumber)
        {
            bool responsevalue = false;
            try
            {
                if (utility == null)
                {
                    utility = new Utility(context);
                }
                responsevalue = await utility.UpdateMemberDefaultPhoneNumberAPI(MobileNumber);
                return responsevalue;
            }
            catch (System.Exception ex)
            {
                return responsevalue;
            }
        }
        /// <summary>
        /// OnCreateView recreates the views when the user returns through the back stack, so the
        /// button text is restored here from ddlSelectionValue.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            ddlSpecification.Text = ddlSelectionValue;


        }

    }


}
