/*
 * Collects an insurance ID, date of birth and home ZIP code, validates them and posts them to a
 * member search service to decide where the user goes next. OnCreate builds the portrait layout,
 * and FindControlsById binds the views, click listeners and fonts; the date field cannot take
 * focus and opens a date picker on touch instead. A Confirm click copies the field text into a
 * MemberConfirmEntity, runs IsValidFields, and only on success calls the async MemberConfirmed.
 * That method checks connectivity, shows an overlay, sends the three values as key-value pairs,
 * deserializes the reply and branches on its HasError code to open the details screen, offer a
 * dial-out dialog or show a toast.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.OS;
using Newtonsoft.Json;
using Android.Content.PM;
using MeltaVo.Droid.Fragments;
using MeltaVo.Droid.Helper;
using MeltaVo.Models.MemberModel;
using MeltaVo.Services;
using Google.Android.Material.TextField;

namespace MeltaVo.Droid.Activities
{
    /// <summary>
    /// Activities MemberAccountSetupidentityActivity class having conrol and object Events
    /// </summary>
    [Activity(WindowSoftInputMode = SoftInput.StateAlwaysHidden)]
    public class MemberAccountSetupidentityActivity : AndroidX.AppCompat.App.AppCompatActivity, View.IOnClickListener, View.IOnTouchListener
    {
        //Private
        private TextView txtMemeberAccountSetup, txtInfo;
        /// <summary>
        /// Each input field has a matching TextInputLayout below, which IsValidFields uses to show
        /// that field's validation error.
        /// </summary>
        private EditText editInsuranceId,editDateofBirth, editHomeZipCode;
        private TextInputLayout txtInputLayoutInsuranceId,txtInputLayoutDateofBirth, txtInputLayoutHomeZipCode;
        private Button btnBack,btnConfirm;

        #region - Events Methods -

        /// <summary>
        /// Add activity on create method
        /// </summary>
        /// <param name="savedInstanceState"></param>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Any exception thrown while inflating and binding the screen is caught and shown as a
            // generic toast.
            try
            {
                base.OnCreate(savedInstanceState);
                // Window features must be requested before SetContentView adds content, so this
                // order has to be kept.
                Window.RequestFeature(WindowFeatures.NoTitle);
                SetContentView(Resource.Layout.activity_memberaccountsetupidentity);
                RequestedOrientation = ScreenOrientation.Portrait;
                FindControlsById();
                // Runs after FindControlsById because btnBack is only assigned there.
                btnBack.SetBackgroundResource(Resource.Drawable.round_up_button_selected);
            }
            catch (Exception ex)
            {
                Toast.MakeText(this, GetString(Resource.String.wrong), ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// This method is used To check all controls
        /// </summary>
        private void FindControlsById()
        {
            txtMemeberAccountSetup = FindViewById<TextView>(Resource.Id.txtMemeberAccountSetup);
            txtInfo = FindViewById<TextView>(Resource.Id.txtInfo);

            editInsuranceId = FindViewById<EditText>(Resource.Id.editInsuranceId);
            editDateofBirth = FindViewById<EditText>(Resource.Id.editDateofBirth);
            editHomeZipCode = FindViewById<EditText>(Resource.Id.editHomeZipCode);

            txtInputLayoutInsuranceId = FindViewById<TextInputLayout>(Resource.Id.txtInputLayoutInsuranceId);
            txtInputLayoutDateofBirth = FindViewById<TextInputLayout>(Resource.Id.txtInputLayoutDateofBirth);
            txtInputLayoutHomeZipCode = FindViewById<TextInputLayout>(Resource.Id.txtInputLayoutHomeZipCode);

            btnBack = FindViewById<Button>(Resource.Id.btnBack);
            btnConfirm = FindViewById<Button>(Resource.Id.btnConfirm);

            btnBack.SetOnClickListener(this);
            btnConfirm.SetOnClickListener(this);

            // Making the date field non-focusable keeps the keyboard from opening, so a date can
            // only be entered through the touch listener and the picker.
            editDateofBirth.Focusable = false;
            editDateofBirth.SetOnTouchListener(this);

            Button[] buttons = { btnBack, btnConfirm };
            TextView[] textviews = { txtMemeberAccountSetup, txtInfo };
            EditText[] edittext = { editInsuranceId, editDateofBirth, editHomeZipCode };
            Utility.SettingFonts(edittext, textviews, buttons);
        }

        /// <summary>
        /// This method is used to open date picker control to select the date of bbirth
        /// </summary>
        /// <param name="v"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public bool OnTouch(View v, MotionEvent e)
        {
            int id = v.Id;
            // Only the press-down action opens the picker, so a single tap opens it once instead
            // of again on release.
            if (id == Resource.Id.editDateofBirth && e.Action == MotionEventActions.Down)
            {
                // A date already in the field is saved under the MemberDOB preference before the
                // picker opens; an empty field leaves the stored value untouched.
                if (!String.IsNullOrEmpty(editDateofBirth.Text))
                {
                    string strDOB = editDateofBirth.Text;
                    SplashActivity.sharedPreferences.Edit().PutString("MemberDOB", strDOB).Commit();
                }
                var picker = DatePickerFragment.NewInstance(delegate (DateTime time)
                {
                    // The picked date is written back in the serverDateTimeFormat resource
                    // pattern, and that text is what gets sent to the server.
                    editDateofBirth.Text = time.ToString(Resources.GetString(Resource.String.serverDateTimeFormat));
                });
                picker.Show(FragmentManager, DatePickerFragment.TAG);
            }
            // Returning false leaves the event unconsumed, so the view's own touch handling still
            // runs.
            return false;
        }

        /// <summary>
        /// This Method used to go back to last screen
        /// </summary>
        public override void OnBackPressed()
        {
            Finish();
        }

        /// <summary>
        /// This method for field Validation
        /// </summary>
        /// <returns></returns>
        private bool IsValidFields()
        {
            // Error flags from a previous attempt are cleared first so that only the current
            // failures show.
            txtInputLayoutInsuranceId.ErrorEnabled = false;
            txtInputLayoutDateofBirth.ErrorEnabled = false;
            txtInputLayoutHomeZipCode.ErrorEnabled = false;
            bool validFields = true;
            using (Utility utility = new Utility(this))
            {
                // Each check runs on its own, so every empty field gets its own message in a
                // single pass; because of Trim, input made only of whitespace counts as empty.
                if (String.IsNullOrEmpty(editInsuranceId.Text.Trim()))
                {
                    txtInputLayoutInsuranceId.Error = Resources.GetString(Resource.String.insuranceEmpty);
                    validFields = false;
                }
                if (String.IsNullOrEmpty(editDateofBirth.Text.Trim()))
                {
                    txtInputLayoutDateofBirth.Error = Resources.GetString(Resource.String.dateofbirthEmpty);
                    validFields = false;
                }
                if (String.IsNullOrEmpty(editHomeZipCode.Text.Trim()))
                {
                    txtInputLayoutHomeZipCode.Error = Resources.GetString(Resource.String.zipEmpty);
                    validFields = false;
                }               
                // This check runs after the empty check and sets its message last, so when both
                // fail the insurance field shows invalid_insurance_number instead of
                // insuranceEmpty.
                if (!utility.IsValidTextValuesCheck(editInsuranceId.Text.Trim()))
                {
                    txtInputLayoutInsuranceId.Error = Resources.GetString(Resource.String.invalid_insurance_number);
                    validFields = false;
                }
            }

            if (validFields)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// This Method used for click event
        /// </summary>
        /// <param name="v"></param>
        public void OnClick(View v)
        {
            try
            {
                int id = v.Id;
                switch (id)
                {
                    case Resource.Id.btnBack:
                        OnBackPressed();
                        break;
                    case Resource.Id.btnConfirm:
                        // The entity holds the untrimmed text; trimming in IsValidFields applies
                        // only to the checks, not to what is sent.
                        var memberConfirmEntity = new MemberConfirmEntity();
                        memberConfirmEntity.InsuranceId = editInsuranceId.Text;
                        memberConfirmEntity.DOB = editDateofBirth.Text;
                        memberConfirmEntity.ZipCode = editHomeZipCode.Text;
                        // When validation fails, only the field errors appear and no request is
                        // made.
                        if (IsValidFields())
                        {
                            MemberConfirmed(memberConfirmEntity);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Toast.MakeText(this, GetString(Resource.String.wrong), ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// This Method used for click event for confirm button
        /// </summary>
        /// <param name="memberConfirmEntity"></param>
        private async void MemberConfirmed(MemberConfirmEntity memberConfirmEntity)
        {
            try
            {
                using (Utility util = new Utility(this))
                {
                    // Without a connection the method returns before the overlay is shown; the
                    // finally block still runs on this path.
                    bool connection = util.CheckInternetConnection();
                    if (!connection)
                    {
                        Toast.MakeText(this, Resources.GetString(Resource.String.internet_problemMessage), ToastLength.Long).Show();
                        return;
                    }
                    // The overlay stays up for the whole request and is dismissed in the finally
                    // block whatever the outcome.
                    Utility.Show_Overlay(this);
                    // The keys come from string resources, so the names sent for each field are
                    // defined there and not in this method.
                    List<KeyValuePair<string, string>> lstData = new List<KeyValuePair<string, string>>();
                    lstData.Add(new KeyValuePair<string, string>(Resources.GetString(Resource.String.insuranceidtextfield),
                        memberConfirmEntity.InsuranceId));
                    lstData.Add(new KeyValuePair<string, string>(Resources.GetString(Resource.String.DateofBirth),
                        memberConfirmEntity.DOB));
                    lstData.Add(new KeyValuePair<string, string>(Resources.GetString(Resource.String.zipCodetextfield),
                        memberConfirmEntity.ZipCode));

                    ServiceHelper serviceHelper = new ServiceHelper();
                    string url = "";
                    // Control returns to the caller here, and the rest runs when the request
                    // completes; because the method is async void, any later exception is caught
                    // only by the surrounding try.
                    var response = await serviceHelper.GetRequest(url, Resources.GetString(Resource.String.membersearch), true, lstData, "POST", 1);
                    
                    string responseResult = response;
                  
                    MemberDetailResponseEntity memberDetailResponseEntity = new MemberDetailResponseEntity();
                    // A null or empty response skips every branch, so the user sees nothing beyond
                    // the overlay closing.
                    if (!string.IsNullOrEmpty(responseResult))
                    {
                        memberDetailResponseEntity = JsonConvert.DeserializeObject<MemberDetailResponseEntity>(responseResult);
                        // HasError 0 means a new member: the form is cleared, MemberId is stored
                        // as a string under the key from the MemberId resource, and the details
                        // screen opens.
                        if (memberDetailResponseEntity.HasError == 0)
                        {
                            //New Member Case
                            editInsuranceId.Text = string.Empty;
                            editHomeZipCode.Text = string.Empty;
                            editDateofBirth.Text = string.Empty;
                            SplashActivity.sharedPreferences.Edit().PutString(Resources.GetString(Resource.String.MemberId), memberDetailResponseEntity.MemberId.ToString()).Commit();
                            Toast.MakeText(this, Resources.GetString(Resource.String.accountsetupconfirmmessage) , ToastLength.Long).Show();
                            Intent memberAccountSetupIdentifyIntent = new Intent(this, typeof(MemberAccountSetupDetailsActivity));
                            // ClearTop removes any activities above an existing details screen in
                            // the task, so the user does not get a second copy stacked on top.
                            memberAccountSetupIdentifyIntent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop);
                            StartActivity(memberAccountSetupIdentifyIntent);
                        }
                        else if (memberDetailResponseEntity.HasError == 2) //Membership Information Exists
                        {
                            // For HasError 2 the Yes button is added only when MemberId is
                            // non-empty, and it dials phoneno followed by the MemberId value from
                            // the response.
                            AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                            alert.SetTitle(Resources.GetString(Resource.String.warning));
                            alert.SetMessage(Resources.GetString(Resource.String.membershipInformationExit));
                            if(!String.IsNullOrEmpty(memberDetailResponseEntity.MemberId))
                            {
                                alert.SetPositiveButton(Resources.GetString(Resource.String.yes), (senderAlert, args) =>
                                {
                                    var uri = Android.Net.Uri.Parse(Resources.GetString(Resource.String.phoneno) + memberDetailResponseEntity.MemberId);
                                    var intent = new Intent(Intent.ActionDial, uri);
                                    StartActivity(intent);
                                });
                            }
                            // Cancel only closes the dialog and leaves the user on this form.
                            alert.SetNegativeButton(Resources.GetString(Resource.String.cancel), (senderAlert, args) =>
                            {
                            });
                            var dialog = alert.Create();
                            dialog.Show();
                        }
                        else if (memberDetailResponseEntity.HasError == 1) //Invalid Membership Information
                        {
                            // HasError 1 builds a similar dialog, except that Yes dials the
                            // call_contact_number resource and Cancel opens
                            // MemberAccountSetupNotIdentifyActivity. Yes is still shown only when
                            // MemberId is non-empty.
                            AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                            alert.SetTitle(Resources.GetString(Resource.String.warning));
                            alert.SetMessage(Resources.GetString(Resource.String.membershipInformationExit));
                            if(!String.IsNullOrEmpty(memberDetailResponseEntity.MemberId))
                            { 
                                alert.SetPositiveButton(Resources.GetString(Resource.String.yes), (senderAlert, args) =>
                                {
                                    var uri = Android.Net.Uri.Parse(Resources.GetString(Resource.String.phoneno) + Resources.GetString(Resource.String.call_contact_number));
                                    var intent = new Intent(Intent.ActionDial, uri);
                                    StartActivity(intent);
                                });
                            }
                            alert.SetNegativeButton(Resources.GetString(Resource.String.cancel), (senderAlert, args) =>
                            {
                                StartActivity(new Intent(this, typeof(MemberAccountSetupNotIdentifyActivity)));
                            });
                            var dialog = alert.Create();
                            dialog.Show();
                        }
                        else if (memberDetailResponseEntity.HasError == 3)
                        {
                            // HasError 3 shows the text of the MemberId field directly as the
                            // toast message; any other HasError value gives no feedback at all.
                            Toast.MakeText(this, memberDetailResponseEntity.MemberId, ToastLength.Long).Show();
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the service call or from JSON parsing end here as a generic
                // toast.
                Toast.MakeText(this, Resources.GetString(Resource.String.wrong), ToastLength.Long).Show();
                return;
            }
            finally
            {
                // The null check matters on paths that exit before Show_Overlay runs, such as the
                // no-connection return.
                if (Helper.Utility.overlay != null)
                    Helper.Utility.overlay.Dismiss();
            }
        }
        #endregion
    }
}
