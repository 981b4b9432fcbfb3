/*
 * Shows the signed-in provider's profile in an editable form and posts the edited values back.
 * When the view is created, GetProiderDetail awaits GetStates to fill lstStates, then fetches the
 * provider detail and copies it into the fields, using lstStates to turn the stored state id into
 * a name. Touching the state field opens StateDialogActivity. When it closes, OnDismiss copies the
 * dialog's static position into this fragment's position field. Pressing the button builds a
 * ProviderAccountEntity and runs IsValidateFields; if that passes, UpdateProvider posts the entity
 * and, on status 200, returns to ProviderHomeActivity.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Helper;
using MeltaVo.Models;
using MeltaVo.Services;
using AndroidX.Core.App;
using Google.Android.Material.TextField;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using AndroidX.Fragment.App;

namespace MeltaVo.Droid.Fragments
{
    /// <summary>
    /// Serves as its own click, touch and dialog-dismiss listener, so the save button, the state
    /// field and the state dialog all call back into this one instance and share its fields.
    /// </summary>
    public class ProviderEditProfileFragment : AndroidX.Fragment.App.Fragment, View.IOnTouchListener, View.IOnClickListener, IDialogInterfaceOnDismissListener
    {
        private EditText editFirstName;
        private EditText editLastName;
        private EditText editMobile;
        private EditText editCompany;
        private EditText editAddress;
        private EditText editSuite;
        private EditText editCity;
        private EditText editState;
        private EditText editZip;
        private Button btnCreateAccount;
        private TextInputLayout txtInputLayoutFirstname;
        private TextInputLayout txtInputLayoutLastname;
        private TextInputLayout txtInputLayoutMobile;
        private TextInputLayout txtInputLayoutCompany;
        private TextInputLayout txtInputLayoutAddress;
        private TextInputLayout txtInputLayoutSuite;
        private TextInputLayout txtInputLayoutCity;
        private TextInputLayout txtInputLayoutState;
        private TextInputLayout txtInputLayoutZip;
        private ListView lvStates;
        /// <summary>
        /// Assigned only in GetStates, from the service response. If that call returns early or
        /// throws, it stays null, and the Find in GetProiderDetail then throws into that method's
        /// catch.
        /// </summary>
        private List<State> lstStates;
        /// <summary>
        /// Index into lstStates of the state picked in the dialog. -1 means no state was picked
        /// while this fragment lived, so OnClick falls back to the StateId of the loaded detail.
        /// </summary>
        int position = -1;
        ProviderHomeActivity providerHomeActivity;
        TextView txtProviderAccountSetup;
        /// <summary>
        /// Replaced by each successful detail load. OnClick reads its ProviderDetail.StateId
        /// whenever no state was picked in the dialog.
        /// </summary>
        ProviderDetailEntity providerDetailEntity = new ProviderDetailEntity();

        /// <summary>
        /// Android recreates fragments through a parameterless constructor. On that path
        /// providerHomeActivity stays null until OnCreate sets it.
        /// </summary>
        public ProviderEditProfileFragment()
        {
        }

        /// <summary>
        /// Keeps the host activity for toasts and for the overlay that the service calls show.
        /// </summary>
        public ProviderEditProfileFragment( ProviderHomeActivity providerHomeActivity) 
        {
            this.providerHomeActivity = providerHomeActivity;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Covers fragments made by the parameterless constructor. The cast throws if the host
            // is not a ProviderHomeActivity.
            if (providerHomeActivity == null)
            {
                providerHomeActivity = (ProviderHomeActivity)Activity;
            }
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.NMFragmentProviderEditProfile, container, false);
            lvStates = view.FindViewById<ListView>(Resource.Id.lvStates);
            editFirstName = view.FindViewById<EditText>(Resource.Id.editFirstName);
            editLastName = view.FindViewById<EditText>(Resource.Id.editLastName);
            editMobile = view.FindViewById<EditText>(Resource.Id.editMobile);
            editCompany = view.FindViewById<EditText>(Resource.Id.editCompany);
            editAddress = view.FindViewById<EditText>(Resource.Id.editAddress);
            editSuite = view.FindViewById<EditText>(Resource.Id.editSuite);
            editCity = view.FindViewById<EditText>(Resource.Id.editCity);
            editState = view.FindViewById<EditText>(Resource.Id.editState);
            editZip = view.FindViewById<EditText>(Resource.Id.editZip);
            btnCreateAccount = view.FindViewById<Button>(Resource.Id.btnCreateAccount);
            txtInputLayoutFirstname = view.FindViewById<Google.Android.Material.TextField.TextInputLayout>(Resource.Id.txtInputLayoutFirstname);
            txtInputLayoutLastname = view.FindViewById<Google.Android.Material.TextField.TextInputLayout>(Resource.Id.txtInputLayoutLastname);
            txtInputLayoutMobile = view.FindViewById<Google.Android.Material.TextField.TextInputLayout>(Resource.Id.txtInputLayoutMobile);
            txtInputLayoutCompany = view.FindViewById<Google.Android.Material.TextField.TextInputLayout>(Resource.Id.txtInputLayoutCompany);
            txtInputLayoutAddress = view.FindViewById<Google.Android.Material.TextField.TextInputLayout>(Resource.Id.txtInputLayoutAddress);
            txtInputLayoutSuite = view.FindViewById<Google.Android.Material.TextField.TextInputLayout>(Resource.Id.txtInputLayoutSuite);
            txtInputLayoutCity = view.FindViewById<Google.Android.Material.TextField.TextInputLayout>(Resource.Id.txtInputLayoutCity);
            txtInputLayoutState = view.FindViewById<Google.Android.Material.TextField.TextInputLayout>(Resource.Id.txtInputLayoutState);
            txtInputLayoutZip = view.FindViewById<Google.Android.Material.TextField.TextInputLayout>(Resource.Id.txtInputLayoutZip);
            btnCreateAccount.SetOnClickListener(this);
            // Without focus the field never opens the keyboard, so its text changes only through
            // the state dialog that OnTouch opens.
            editState.Focusable = false;
            editState.SetOnTouchListener(this);

            // GetProiderDetail loads the states first, because it indexes lstStates.
            GetProiderDetail();
            return view;
        }

        public void OnClick(View v)
        {
            switch (v.Id)
            {
                case Resource.Id.btnCreateAccount:
                    // The entity is built from the raw field text before validation.
                    // IsValidateFields then checks the EditTexts themselves, not this object.
                    ProviderAccountEntity providerAccountEntity = new ProviderAccountEntity();
                    providerAccountEntity.FirstName = editFirstName.Text;
                    providerAccountEntity.LastName = editLastName.Text;
                    providerAccountEntity.Phone = editMobile.Text;
                    providerAccountEntity.Company = editCompany.Text;
                    providerAccountEntity.AddressLine1 = editAddress.Text;
                    providerAccountEntity.AddressLine2 = editSuite.Text;
                    providerAccountEntity.City = editCity.Text;
                    // For example, with position -1 the id comes from the loaded detail unchanged;
                    // with position 3 it is Convert.ToInt32(lstStates[3].Value), the same list
                    // entry whose Text OnDismiss put in the field.
                    if (position == -1)
                    {
                        providerAccountEntity.StateId = providerDetailEntity.ProviderDetail.StateId;
                    }
                    else
                    {
                        providerAccountEntity.StateId = Convert.ToInt32(lstStates[position].Value);
                    }   
                    providerAccountEntity.Zipcode = editZip.Text;
                    // On failure the errors stay shown on the input layouts and nothing is sent.
                    if (IsValidateFields())
                    {
                        UpdateProvider(providerAccountEntity);
                    }
                    break;
            }

        }
        /// <summary>
        /// async void, so OnCreateView does not wait for it. The fields are filled when the awaits
        /// resume, and any exception ends up in the catch below, not with the caller.
        /// </summary>
        private async void GetProiderDetail()
        {
            try
            {
                // GetStates returns normally even when offline, so the connection is checked again
                // here, and this check shows the toast and stops the detail request.
                await GetStates();
                using (MeltaVo.Droid.Helper.Utility util = new Helper.Utility(Activity))
                {
                    var hasInternet = util.CheckInternetConnection();
                    if (!hasInternet)
                    {
                        Toast.MakeText(providerHomeActivity, Resources.GetString(Resource.String.internet_error_message), ToastLength.Long).Show();
                        return;
                    }
                    // The overlay lives in the static Utility.overlay, which the finally below
                    // dismisses. It is shown only after GetStates has finished, so the dismiss in
                    // GetStates cannot close it.
                    Utility.Show_Overlay(providerHomeActivity);
                    List<KeyValuePair<string, string>> keyValues = new List<KeyValuePair<string, string>>();
                    // The Authorization header carries the token saved in
                    // SplashActivity.sharedPreferences. If none is stored, the value passed is
                    // null.
                    keyValues.Add(new KeyValuePair<string, string>(Resources.GetString(Resource.String.Authorization), SplashActivity.sharedPreferences.GetString(Resources.GetString(Resource.String.tokenkey), null)));
                    ServiceHelper serviceHelper = new ServiceHelper();
                    string json = string.Empty;
                    // A GET with an empty body. The token header is the only input the request
                    // gets from this fragment.
                    string data = await serviceHelper.GetRequest(json, Resources.GetString(Resource.String.getprovider_methodname), true, keyValues, Resources.GetString(Resource.String.GET), 1);
                    string jwebdata = data;
                    // An empty response leaves the fields blank without a message. Only a parsed
                    // response with a bad status shows the error toast.
                    if (jwebdata != "")
                    {
                        providerDetailEntity = JsonConvert.DeserializeObject<ProviderDetailEntity>(jwebdata);
                        // Both conditions must hold: status 200 and HasError 0. Any other
                        // combination shows the generic error toast.
                        if (providerDetailEntity.StatusCode == 200 && providerDetailEntity.HasError == 0)
                        {
                            editFirstName.Text = providerDetailEntity.ProviderDetail.FirstName;
                            editLastName.Text = providerDetailEntity.ProviderDetail.LastName;
                            // The stored phone is reformatted for display. Saving sends the field
                            // text as shown, and IsValidPhone checks that formatted text.
                            editMobile.Text = Helper.Utility.formatPhoneNumber(providerDetailEntity.ProviderDetail.Phone, "");
                            editCompany.Text = providerDetailEntity.ProviderDetail.Company;
                            editAddress.Text = providerDetailEntity.ProviderDetail.AddressLine1;
                            editSuite.Text = providerDetailEntity.ProviderDetail.AddressLine2;
                            editCity.Text = providerDetailEntity.ProviderDetail.City;
                            // The state is found by its id, the Value that a save sends back. An
                            // id not in the list throws, and the exception is caught below.
                            editState.Text = lstStates.Find(x => Convert.ToInt32(x.Value) == providerDetailEntity.ProviderDetail.StateId).Text;
                            editZip.Text = providerDetailEntity.ProviderDetail.Zipcode;
                        }
                        else
                        {
                            Toast.MakeText(this.Activity, Resources.GetString(Resource.String.error_message), ToastLength.Long).Show();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The message resource has "##" replaced by the request's method name, then the
                // stack trace is added. The exception is only logged to the console; the user sees
                // nothing.
                System.Console.WriteLine(Resources.GetString(Resource.String.exception_message).Replace("##", Resources.GetString(Resource.String.getprovider_methodname)) + e.StackTrace);
            }
            finally
            {
                if (Helper.Utility.overlay != null)
                {
                    Helper.Utility.overlay.Dismiss();
                }
            }
        }
        /// <summary>
        /// The dialog receives the same lstStates that OnDismiss and OnClick index, so the position
        /// it reports refers to this list. The dismiss listener is attached after Show and reports
        /// back through OnDismiss.
        /// </summary>
        public void Show_StateDialog()
        {
            try
            {
                StateDialogActivity dialog = new StateDialogActivity(this.Activity, lstStates);
                dialog.Show();
                dialog.SetOnDismissListener(this);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }


        }
        /// <summary>
        /// async void like GetProiderDetail, so OnClick returns at once. Errors are logged in the
        /// catch, and the overlay is always closed in the finally.
        /// </summary>
        private async void UpdateProvider(ProviderAccountEntity providerAccountEntity)
        {
            try
            {
                using (MeltaVo.Droid.Helper.Utility util = new Helper.Utility(Activity))
                {
                    var hasInternet = util.CheckInternetConnection();
                    if (!hasInternet)
                    {
                        Toast.MakeText(Activity, Resources.GetString(Resource.String.internet_error_message), ToastLength.Long).Show();
                        return;
                    }
                    Utility.Show_Overlay(providerHomeActivity);

                    List<KeyValuePair<string, string>> keyValues = new List<KeyValuePair<string, string>>();
                    keyValues.Add(new KeyValuePair<string, string>(Resources.GetString(Resource.String.Authorization), SplashActivity.sharedPreferences.GetString(Resources.GetString(Resource.String.tokenkey), null)));
                    // Unlike the two GET calls, this request sends a JSON body, so it adds a
                    // Content-Type header next to the token.
                    keyValues.Add(new KeyValuePair<string, string>(Resources.GetString(Resource.String.Content_Type), Resources.GetString(Resource.String.application_json)));
                    ServiceHelper serviceHelper = new ServiceHelper();
                    string json = JsonConvert.SerializeObject(providerAccountEntity);
                    // The method is passed as a literal "POST", while the GET calls read their
                    // method from a string resource.
                    string data = await serviceHelper.GetRequest(json, Resources.GetString(Resource.String.updateprovider_methodname), true, keyValues, "POST", 1);
                    string jwebdata = data;
                    if (jwebdata != "")
                    {
                        ProviderUpdateResponseEntity providerUpdateResponse = JsonConvert.DeserializeObject<ProviderUpdateResponseEntity>(jwebdata);
                        // Only StatusCode is checked here, not HasError.
                        if (providerUpdateResponse.StatusCode == 200)
                        {
                            Intent internationalMoneyHomeActivity = new Intent(this.Activity, typeof(ProviderHomeActivity));
                            // ClearTop with NewTask reuses the ProviderHomeActivity instance
                            // already in the task and removes any activities above it, instead of
                            // stacking a second home screen.
                            internationalMoneyHomeActivity.SetFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
                            StartActivity(internationalMoneyHomeActivity);
                            Toast.MakeText(this.Activity, Resources.GetString(Resource.String.profile_update_success), ToastLength.Long).Show();
                        }
                    }
                    else
                    {
                        // Reached only when the response is empty. A parsed response with another
                        // status closes the overlay without a message.
                        Toast.MakeText(this.Activity, Resources.GetString(Resource.String.error_message), ToastLength.Long).Show();
                    }
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(Resources.GetString(Resource.String.exception_message).Replace("##", Resources.GetString(Resource.String.updateprovider_methodname)) + e.StackTrace);
            }
            finally
            {
                // Closes the overlay whether the request succeeded, failed or threw.
                if (Helper.Utility.overlay != null)
                {
                    Helper.Utility.overlay.Dismiss();
                }
            }
        }
        /// <summary>
        /// Returns a Task so that GetProiderDetail can await it before indexing lstStates. It shows
        /// no overlay itself, but its finally dismisses whatever Utility.overlay currently holds.
        /// </summary>
        private async System.Threading.Tasks.Task GetStates()
        {
            try
            {
                using (MeltaVo.Droid.Helper.Utility util = new Helper.Utility(providerHomeActivity))
                {
                    var hasInternet = util.CheckInternetConnection();
                    if (!hasInternet)
                    {
                        // The toast is shown and the method returns, leaving lstStates as it was.
                        Toast.MakeText(providerHomeActivity, Resources.GetString(Resource.String.internet_error_message), ToastLength.Long).Show();
                        return;
                    }
                    List<KeyValuePair<string, string>> keyValues = new List<KeyValuePair<string, string>>();
                    keyValues.Add(new KeyValuePair<string, string>(Resources.GetString(Resource.String.Authorization), SplashActivity.sharedPreferences.GetString(Resources.GetString(Resource.String.tokenkey), null)));
                    ServiceHelper serviceHelper = new ServiceHelper();
                    string json = string.Empty;
                    string data = await serviceHelper.GetRequest(json, Resources.GetString(Resource.String.getstates_methodname), true, keyValues, Resources.GetString(Resource.String.GET), 1);
                    string jwebdata = data;
                    if (jwebdata != "")
                    {
                        ProviderStateReponseModel providerStateReponseModel = JsonConvert.DeserializeObject<ProviderStateReponseModel>(jwebdata);
                        // Replaces the whole list on each call. Positions from the dialog are
                        // indexes into this current list.
                        lstStates = providerStateReponseModel.states.ToList();
                    }
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                if (Helper.Utility.overlay != null)
                {
                    Helper.Utility.overlay.Dismiss();
                }
            }
        }

        /// <summary>
        /// The dialog reports the chosen row through a static field. A value of -1 leaves both
        /// position and the shown state text unchanged.
        /// </summary>
        public void OnDismiss(IDialogInterface dialog)
        {
            if (StateDialogActivity.position != -1)
            {
                position = StateDialogActivity.position;
                // The field shows the state name. OnClick later reads the id from the same index.
                editState.Text = lstStates[position].Text;
            }
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            switch (v.Id)
            {
                case Resource.Id.editState:
                    // Reacting to Down only opens one dialog per tap, not one each for the move
                    // and up events.
                    if (e.Action == MotionEventActions.Down)
                    {
                        Show_StateDialog();
                    }
                    break;
            }
            // Returns false, so the touch is not consumed and other handling of the event still
            // runs.
            return false;
        }
        /// <summary>
        /// Clears every error first so that messages from an earlier attempt disappear. It then
        /// checks every field without stopping at the first failure, so all errors show together,
        /// and returns true only if none failed.
        /// </summary>
        private bool IsValidateFields()
        {
            // Letters only, tested after Trim. "Anne" passes; "Anne-Marie", "Jo Ann" and "José"
            // fail.
            Regex TEXT_REGEX = new Regex("^[a-zA-Z]+$");
            // Five digits with an optional dash and four more. "12345" and "12345-6789" pass;
            // "1234" and "123456789" fail.
            Regex ZIPCODE_REGEX = new Regex("^\\d{5}(-\\d{4})?$");
            txtInputLayoutFirstname.ErrorEnabled = false;
            txtInputLayoutLastname.ErrorEnabled = false;
            txtInputLayoutMobile.ErrorEnabled = false;
            txtInputLayoutCompany.ErrorEnabled = false;
            txtInputLayoutAddress.ErrorEnabled = false;
            txtInputLayoutSuite.ErrorEnabled = false;
            txtInputLayoutCity.ErrorEnabled = false;
            txtInputLayoutState.ErrorEnabled = false;
            txtInputLayoutZip.ErrorEnabled = false;
            Boolean isValid = true;
            // The Utility instance is needed only for IsValidPhone and is disposed when validation
            // ends.
            using (MeltaVo.Droid.Helper.Utility util = new Helper.Utility(Activity))
            {
                if (string.IsNullOrEmpty(editFirstName.Text.Trim()))
                {
                    txtInputLayoutFirstname.Error = Resources.GetString(Resource.String.firstname_required);
                    isValid = false;
                }
                if (string.IsNullOrEmpty(editLastName.Text.Trim()))
                {
                    txtInputLayoutLastname.Error = Resources.GetString(Resource.String.lastname_required);
                    isValid = false;
                }
                // A phone number is only checked for format when it is not empty, so an empty
                // field gets the required message alone.
                if (string.IsNullOrEmpty(editMobile.Text.Trim()))
                {
                    txtInputLayoutMobile.Error = Resources.GetString(Resource.String.mobileno_required);
                    isValid = false;
                }
                else if (!util.IsValidPhone(editMobile.Text.Trim()))
                {
                    txtInputLayoutMobile.Error = Resources.GetString(Resource.String.mobileno_valid);
                    isValid = false;
                }
                if (string.IsNullOrEmpty(editCompany.Text.Trim()))
                {
                    txtInputLayoutCompany.Error = Resources.GetString(Resource.String.companyname_required);
                    isValid = false;
                }
                if (string.IsNullOrEmpty(editAddress.Text.Trim()))
                {
                    txtInputLayoutAddress.Error = Resources.GetString(Resource.String.address_required);
                    isValid = false;
                }
                // The suite field, sent as AddressLine2, is required like the first address line.
                if (string.IsNullOrEmpty(editSuite.Text.Trim()))
                {
                    txtInputLayoutSuite.Error = Resources.GetString(Resource.String.suite_required);
                    isValid = false;
                }
                if (string.IsNullOrEmpty(editCity.Text.Trim()))
                {
                    txtInputLayoutCity.Error = Resources.GetString(Resource.String.city_required);
                    isValid = false;
                }
                if (string.IsNullOrEmpty(editState.Text.Trim()))
                {
                    txtInputLayoutState.Error = Resources.GetString(Resource.String.state_required);
                    isValid = false;
                }
                if (string.IsNullOrEmpty(editZip.Text.Trim()))
                {
                    txtInputLayoutZip.Error = Resources.GetString(Resource.String.zipcode_required);
                    isValid = false;
                }

                // These format checks run only on non-empty fields, and the required checks above
                // run only on empty ones, so they never overwrite each other's message.
                if (!string.IsNullOrEmpty(editFirstName.Text.Trim()))
                {
                    if (!TEXT_REGEX.IsMatch(editFirstName.Text.Trim()))
                    {
                        txtInputLayoutFirstname.Error = Resources.GetString(Resource.String.firstname_valid);
                        isValid = false;
                    }
                }
                if (!string.IsNullOrEmpty(editLastName.Text.Trim()))
                {
                    if (!TEXT_REGEX.IsMatch(editLastName.Text.Trim()))
                    {
                        txtInputLayoutLastname.Error = Resources.GetString(Resource.String.lastname_valid);
                        isValid = false;
                    }
                }
                if (!string.IsNullOrEmpty(editZip.Text.Trim()))
                {
                    if (!ZIPCODE_REGEX.IsMatch(editZip.Text.Trim()))
                    {
                        txtInputLayoutZip.Error = Resources.GetString(Resource.String.zipcode_valid);
                        isValid = false;
                    }
                }
            }
          
            return isValid;
        }
    }
}
