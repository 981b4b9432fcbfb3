/*
 * Second step of provider signup: collects the provider's details, lets the user pick a state from
 * a server-fetched list, validates the form and posts it as a ProviderAccountEntity. OnCreate
 * binds the views, starts GetStates without awaiting it, and prefills the email the previous
 * screen stored in shared preferences. Touching the state field opens StateDialogActivity; when it
 * closes, its static position is copied into this screen's position field, which Create Account
 * uses to pick the StateId from lstStates. Create Account copies every field into the entity, runs
 * IsValidateFields and, only if all checks pass, calls CreateProvider. A successful reply opens
 * SignInActivity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using MeltaVo.Droid.Helper;
using MeltaVo.Models;
using MeltaVo.Services;
using Google.Android.Material.TextField;
using Newtonsoft.Json;

namespace MeltaVo.Droid.Activities
{
    [Activity(WindowSoftInputMode = Android.Views.SoftInput.AdjustResize)]
    public class ProviderAccountSetupDetailsActivity : AppCompatActivity, View.IOnClickListener, View.IOnTouchListener, Android.Content.IDialogInterfaceOnDismissListener
    {
        TextView txtProviderAccountSetup;
        Button btnBack, btnCreateAccount;
        EditText editFirstName, editLastName, editMobile, editCompany, editAddress, editSuite, editCity,editState, editZip, editEmail, editPassword, editConfirmPassword;
        TextInputLayout txtInputLayoutFirstname,txtInputLayoutLastname,txtInputLayoutMobile,txtInputLayoutCompany,txtInputLayoutAddress,txtInputLayoutSuite,txtInputLayoutCity,txtInputLayoutState,txtInputLayoutZip,txtInputLayoutEmail,txtInputLayoutPassword,txtInputLayoutCnfrmPassword;
        ListView lvStates;
        /// <summary>
        /// One entity is kept for the whole screen; each Create Account click overwrites its text
        /// fields, while StateId keeps its last value when no valid position is set.
        /// </summary>
        ProviderAccountEntity providerAccountEntity = new ProviderAccountEntity();
        /// <summary>
        /// Stays null until GetStates receives a non-empty reply.
        /// </summary>
        List<State> lstStates;
        /// <summary>
        /// Index into lstStates of the chosen state; -1 means none chosen yet.
        /// </summary>
        int position = -1;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Window.RequestFeature(Android.Views.WindowFeatures.NoTitle);
            SetContentView(Resource.Layout.ProviderAccountSetupDetails);
            FindControlsById();
            // GetStates is async void and not awaited, so the screen shows before the list
            // arrives; opening the state dialog before then passes a null list.
            GetStates();
            // If the key is missing, the fallback is the email field's current text. Entity.Email
            // set here is overwritten from the field again on Create Account.
            providerAccountEntity.Email = SplashActivity.sharedPreferences.GetString(this.Resources.GetString(Resource.String.Email), editEmail.Text);
            editEmail.Text = SplashActivity.sharedPreferences.GetString(this.Resources.GetString(Resource.String.Email), editEmail.Text);
        }

        private void FindControlsById()
        {
            lvStates = FindViewById<ListView>(Resource.Id.lvStates);

            txtProviderAccountSetup = FindViewById<TextView>(Resource.Id.txtProviderAccountSetup);

            editFirstName = FindViewById<EditText>(Resource.Id.editFirstName);
            editLastName = FindViewById<EditText>(Resource.Id.editLastName);
            editMobile = FindViewById<EditText>(Resource.Id.editMobile);
            editCompany = FindViewById<EditText>(Resource.Id.editCompany);
            editAddress = FindViewById<EditText>(Resource.Id.editAddress);
            editSuite = FindViewById<EditText>(Resource.Id.editSuite);
            editCity = FindViewById<EditText>(Resource.Id.editCity);
            editState = FindViewById<EditText>(Resource.Id.editState);
            editZip = FindViewById<EditText>(Resource.Id.editZip);
            editEmail = FindViewById<EditText>(Resource.Id.editEmail);
            editPassword = FindViewById<EditText>(Resource.Id.editPassword);
            editConfirmPassword = FindViewById<EditText>(Resource.Id.editConfirmPassword);

            btnBack = FindViewById<Button>(Resource.Id.btnBack);
            btnCreateAccount = FindViewById<Button>(Resource.Id.btnCreateAccount);

            txtInputLayoutFirstname = FindViewById<TextInputLayout>(Resource.Id.txtInputLayoutFirstname);
            txtInputLayoutLastname = FindViewById<TextInputLayout>(Resource.Id.txtInputLayoutLastname);
            txtInputLayoutMobile = FindViewById<TextInputLayout>(Resource.Id.txtInputLayoutMobile);
            txtInputLayoutCompany = FindViewById<TextInputLayout>(Resource.Id.txtInputLayoutCompany);
            txtInputLayoutAddress = FindViewById<TextInputLayout>(Resource.Id.txtInputLayoutAddress);
            txtInputLayoutSuite = FindViewById<TextInputLayout>(Resource.Id.txtInputLayoutSuite);
            txtInputLayoutCity= FindViewById<TextInputLayout>(Resource.Id.txtInputLayoutCity);
            txtInputLayoutState = FindViewById<TextInputLayout>(Resource.Id.txtInputLayoutState);
            txtInputLayoutZip = FindViewById<TextInputLayout>(Resource.Id.txtInputLayoutZip);
            txtInputLayoutEmail = FindViewById<TextInputLayout>(Resource.Id.txtInputLayoutEmail);
            txtInputLayoutPassword = FindViewById<TextInputLayout>(Resource.Id.txtInputLayoutPassword);
            txtInputLayoutCnfrmPassword = FindViewById<TextInputLayout>(Resource.Id.txtInputLayoutCnfrmPassword);


            btnBack.SetOnClickListener(this);
            btnCreateAccount.SetOnClickListener(this);
            // Not focusable, so tapping it does not raise the keyboard; the touch listener below
            // opens the state picker instead.
            editState.Focusable = false;
            
            editState.SetOnTouchListener(this);
            editMobile.AddTextChangedListener(new MyTextWatcher(editMobile));

            Utility.SettingFonts(null, new TextView[] {
                   txtProviderAccountSetup}, new Button[] { btnBack, btnCreateAccount });
        }


        public void OnClick(View v)
        {
            switch (v.Id)
            {

                case Resource.Id.btnBack:
                    OnBackPressed();
                    break;
                case Resource.Id.btnCreateAccount:

                    providerAccountEntity.FirstName = editFirstName.Text;
                    providerAccountEntity.LastName = editLastName.Text;
                    providerAccountEntity.Phone = editMobile.Text;
                    providerAccountEntity.Company = editCompany.Text;
                    providerAccountEntity.AddressLine1 = editAddress.Text;
                    providerAccountEntity.AddressLine2 = editSuite.Text;
                    providerAccountEntity.City = editCity.Text;
                    // Guards against the list not being loaded yet or a position outside it; in
                    // those cases StateId is left unchanged.
                    if (lstStates != null && position >= 0 && position < lstStates.Count)
                    {
                        // The state's Value string is turned into the numeric id; a non-numeric
                        // Value would throw FormatException, which is not caught here.
                        providerAccountEntity.StateId = Convert.ToInt32(lstStates[position].Value);
                    }
                    providerAccountEntity.Zipcode = editZip.Text;
                    providerAccountEntity.Password = editPassword.Text;
                    providerAccountEntity.Email = editEmail.Text;
                    // The entity is filled before validation, but it is only sent when every check
                    // passes.
                    if (IsValidateFields())
                    {
                        CreateProvider();
                    }
                    break;
            }
        }

        public void Show_StateDialog()
        {
            try
            {
                // The dialog receives the same lstStates reference this screen later indexes with
                // position.
                StateDialogActivity dialog = new StateDialogActivity(this, lstStates);
                dialog.Show();
                // The listener is set right after Show; OnDismiss fires later, when the user
                // closes the dialog.
                dialog.SetOnDismissListener(this);
            }
            catch (Exception e) { Console.WriteLine(e.Message); }
        }

        public void OnDismiss(IDialogInterface dialog)
        {
            // -1 means the dialog closed without a choice, so the current state is kept.
            if (StateDialogActivity.position != -1)
            {
                // Copied into the instance field so OnClick can map the choice to a StateId even
                // after the dialog is gone.
                position = StateDialogActivity.position;
                // This text is what the state validation checks; the id sent to the server comes
                // from position.
                editState.Text = lstStates[position].Text;
            }

        }

        private async void GetStates()
        {
            try
            {
                using (Utility util = new Utility(this))
                {
                    bool networkstatus = util.CheckInternetConnection();
                    if (!networkstatus)
                    {
                        Toast.MakeText(this, this.Resources.GetString(Resource.String.networkAlert), ToastLength.Long).Show();
                        return;
                    }
                    Utility.Show_Overlay(this);
                    List<KeyValuePair<string, string>> keyValues = new List<KeyValuePair<string, string>>
                    {

                        new KeyValuePair<string, string>(this.Resources.GetString(Resource.String.provideridKey), SplashActivity.sharedPreferences.GetString(this.Resources.GetString(Resource.String.providerId), null))
                    };
                    ServiceHelper serviceHelper = new ServiceHelper();

                    string requestContent = "";
                    string response = await serviceHelper.GetRequest(requestContent, this.Resources.GetString(Resource.String.apiGetStates), true, keyValues, this.Resources.GetString(Resource.String.emptyString), 1);
                    // An empty reply leaves lstStates null and position at -1, so no state can be
                    // chosen and StateId is never set.
                    if (response != "")
                    {
                        ProviderStateReponseModel get_profile_details_Model = JsonConvert.DeserializeObject<ProviderStateReponseModel>(response);
                        // ToList turns the parsed states into a List so they can be indexed by
                        // position and counted.
                        lstStates = get_profile_details_Model.states.ToList();
                    }

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(this.Resources.GetString(Resource.String.exception_occurred).Replace("##", this.Resources.GetString(Resource.String.apiGetStates)) + ex.StackTrace);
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
        /// If the request or JSON parsing throws, the error is logged and the overlay is still
        /// dismissed.
        /// </summary>
        private async void CreateProvider()
        {
            try
            {
                using (Utility util = new Utility(this))
                {
                    bool networkstatus = util.CheckInternetConnection();
                    if (!networkstatus)
                    {
                        Toast.MakeText(this, this.Resources.GetString(Resource.String.networkAlert), ToastLength.Long).Show();
                        return;
                    }
                    Utility.Show_Overlay(this);
                    ServiceHelper serviceHelper = new ServiceHelper();
                    // The whole entity is serialized as the request body, including email and
                    // password.
                    string request = JsonConvert.SerializeObject(providerAccountEntity);
                    // Unlike GetStates, which passes the emptyString resource here, this call
                    // passes "POST" and no key-value pairs.
                    string response = await serviceHelper.GetRequest(request, this.Resources.GetString(Resource.String.apiProviderCreateAccount), true, null, "POST", 1);
                    if (response != "")
                    {
                        ProviderUserCreatedEntity providerUserCreatedEntity = JsonConvert.DeserializeObject<ProviderUserCreatedEntity>(response);
                        if (providerUserCreatedEntity.user.Succeeded)
                        {
                            Intent intent = new Intent(this, typeof(SignInActivity));
                            intent.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
                            StartActivity(intent);
                            // Finish runs before the toast; the toast still shows because it is
                            // not tied to this screen staying open.
                            Finish();
                            Toast.MakeText(this, this.Resources.GetString(Resource.String.accountcreated), ToastLength.Long).Show();
                        }
                    }
                    else
                    {
                        // Only an empty reply shows this message.
                        Toast.MakeText(this, this.Resources.GetString(Resource.String.unablecreateaccount), ToastLength.Long).Show();
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(this.Resources.GetString(Resource.String.exception_occurred).Replace("##", this.Resources.GetString(Resource.String.apiProviderCreateAccount)) + ex.StackTrace);
            }
            finally
            {
                if (Utility.overlay != null)
                {
                    Utility.overlay.Dismiss();
                }
            }
        }

        public override void OnBackPressed()
        {
            this.Finish();
        }

        //Checks that all field are entered correctly.
        private bool IsValidateFields()
        {
            // All error flags are reset first so only problems from this attempt are shown.
            txtInputLayoutFirstname.ErrorEnabled = false;
            txtInputLayoutLastname.ErrorEnabled = false;
            txtInputLayoutMobile.ErrorEnabled = false;
            txtInputLayoutCompany.ErrorEnabled = false;
            txtInputLayoutAddress.ErrorEnabled = false;
            txtInputLayoutSuite.ErrorEnabled = false;
            txtInputLayoutCity.ErrorEnabled = false;
            txtInputLayoutState.ErrorEnabled = false;
            txtInputLayoutZip.ErrorEnabled = false;
            txtInputLayoutEmail.ErrorEnabled = false;
            txtInputLayoutPassword.ErrorEnabled = false;
            txtInputLayoutCnfrmPassword.ErrorEnabled = false;
            // Every field is checked even after one fails, so all errors appear together; valid
            // only records whether any failed.
            bool valid = true;
            using (Utility util = new Utility(this))
            {
                if (string.IsNullOrEmpty(editFirstName.Text.Trim()))
                {
                    txtInputLayoutFirstname.Error = this.Resources.GetString(Resource.String.alert_firstname_msg);
                    valid = false;
                }
                if (string.IsNullOrEmpty(editLastName.Text.Trim()))
                {
                    txtInputLayoutLastname.Error = this.Resources.GetString(Resource.String.alert_lastname_msg);
                    valid = false;
                }
                if (string.IsNullOrEmpty(editMobile.Text.Trim()))
                {
                    txtInputLayoutMobile.Error = this.Resources.GetString(Resource.String.alert_phone_msg);
                    valid = false;
                }
                else if (!util.IsValidPhone(editMobile.Text.Trim()))
                {
                    txtInputLayoutMobile.Error = this.Resources.GetString(Resource.String.alert_valid_phone_msg);
                    valid = false;
                }
                if (string.IsNullOrEmpty(editCompany.Text.Trim()))
                {
                    txtInputLayoutCompany.Error = this.Resources.GetString(Resource.String.alert_company_msg);
                    valid = false;
                }

                if (string.IsNullOrEmpty(editAddress.Text.Trim()))
                {
                    txtInputLayoutAddress.Error = this.Resources.GetString(Resource.String.alert_address_msg);
                    valid = false;
                }

                // Suite is required as well; a blank suite blocks account creation.
                if (string.IsNullOrEmpty(editSuite.Text.Trim()))
                {
                    txtInputLayoutSuite.Error = this.Resources.GetString(Resource.String.alert_suite_msg);
                    valid = false;
                }

                if (string.IsNullOrEmpty(editCity.Text.Trim()))
                {
                    txtInputLayoutCity.Error = this.Resources.GetString(Resource.String.alert_city_msg);
                    valid = false;
                }

                // The field can't be typed into, so its text normally comes from OnDismiss after a
                // state was picked.
                if (string.IsNullOrEmpty(editState.Text.Trim()))
                {
                    txtInputLayoutState.Error = this.Resources.GetString(Resource.String.alert_state_msg);
                    valid = false;
                }

                if (string.IsNullOrEmpty(editZip.Text.Trim()))
                {
                    txtInputLayoutZip.Error = this.Resources.GetString(Resource.String.alert_zip_msg);
                    valid = false;
                }

                // Same pattern as the phone: blank gives one message, a non-blank value failing
                // IsValidEmail gives the other.
                if (string.IsNullOrEmpty(editEmail.Text.Trim()))
                {
                    txtInputLayoutEmail.Error = this.Resources.GetString(Resource.String.alert_email_msg);
                    valid = false;
                }
                else if (!util.IsValidEmail(editEmail.Text.Trim()))
                {
                    txtInputLayoutEmail.Error = this.Resources.GetString(Resource.String.alert_valid_email);
                    valid = false;
                }

                if (string.IsNullOrEmpty(editPassword.Text.Trim()))
                {
                    txtInputLayoutPassword.Error = this.Resources.GetString(Resource.String.alert_Password_msg);
                    valid = false;
                }

                if (string.IsNullOrEmpty(editConfirmPassword.Text.Trim()))
                {
                    txtInputLayoutCnfrmPassword.Error = this.Resources.GetString(Resource.String.alert_confirmpassword_msg);
                    valid = false;
                }
                else if (!string.IsNullOrEmpty(editConfirmPassword.Text.Trim()) && editPassword.Text.Trim() != editConfirmPassword.Text.Trim())
                {
                    txtInputLayoutCnfrmPassword.Error = this.Resources.GetString(Resource.String.alert_password_validation_msg);
                    valid = false;
                }
            }
            return valid;
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            int id = v.Id;
            switch (id)
            {
                case Resource.Id.editState:
                    // Only the Down action opens the dialog, so one tap, with its later move and
                    // up events, opens it once.
                    if (e.Action == MotionEventActions.Down)
                    {
                        Show_StateDialog();

                    }


                    break;

            }


            // Returning false leaves the event unconsumed, so the field's normal touch handling
            // still runs.
            return false;

        }

    }
}
