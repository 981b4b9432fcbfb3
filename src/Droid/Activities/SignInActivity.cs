using Android.App;
using Android.Content;
using Android.Hardware.Fingerprints;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using Google.Android.Material.TextField;
using MeltaVo.Droid.Helper;

namespace MeltaVo.Droid.Activities
{
    /// <summary>
    /// Sign-in screen: checks the typed e-mail and password, stores them and signs in through
    /// Utility.HitSignInAPI; also sends the forgotten-password mail and opens account creation.
    /// With the fingerprint setting on, a recognised finger signs in with the stored credentials.
    /// </summary>
    [Activity(WindowSoftInputMode = SoftInput.StateAlwaysHidden)]
    public class SignInActivity : AppCompatActivity, View.IOnClickListener
    {
        EditText editEmail, editPassword;
        TextInputLayout txtInputLayoutEmail, txtInputLayoutPassword;
        Button btnSignin, btnCreateAccount;
        TextView txtForgotpassword;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.SignInLayout);
            editEmail = FindViewById<EditText>(Resource.Id.editEmail);
            editPassword = FindViewById<EditText>(Resource.Id.editPassword);
            txtInputLayoutEmail = FindViewById<TextInputLayout>(Resource.Id.txtInputLayoutEmail);
            txtInputLayoutPassword = FindViewById<TextInputLayout>(Resource.Id.txtInputLayoutPassword);
            btnSignin = FindViewById<Button>(Resource.Id.btnSignin);
            btnCreateAccount = FindViewById<Button>(Resource.Id.btnCreateAccount);
            txtForgotpassword = FindViewById<TextView>(Resource.Id.txtForgotpassword);
            btnSignin.SetOnClickListener(this);
            btnCreateAccount.SetOnClickListener(this);
            txtForgotpassword.SetOnClickListener(this);
            if (SplashActivity.sharedPreferences.GetBoolean(GetString(Resource.String.isRemembered), false))
            {
                editEmail.Text = SplashActivity.sharedPreferences.GetString("email", string.Empty);
            }

            // True when the device has no usable fingerprint; the member's settings then hide the switch.
            FingerprintManager fingerprintManager = (FingerprintManager)GetSystemService(FingerprintService);
            Constants.isFingerprintOnDevice = fingerprintManager == null || !fingerprintManager.IsHardwareDetected || !fingerprintManager.HasEnrolledFingerprints;
            if (!Constants.isFingerprintOnDevice && SplashActivity.sharedPreferences.GetBoolean(GetString(Resource.String.RequestFingerOnKey), false))
            {
                // A recognised finger signs in with the stored credentials.
                new FingerprintHandler(this).StartAuthentication(fingerprintManager, null);
            }
        }

        public void OnClick(View v)
        {
            switch (v.Id)
            {
                case Resource.Id.btnSignin:
                    SignIn();
                    break;
                case Resource.Id.txtForgotpassword:
                    ForgotPassword();
                    break;
                case Resource.Id.btnCreateAccount:
                    StartActivity(new Intent(this, typeof(CreateAccountActivity)));
                    break;
            }
        }

        private void SignIn()
        {
            Utility utility = new Utility(this);
            bool isValidEmail = IsValidEmail(utility);
            bool isValidPassword = !string.IsNullOrEmpty(editPassword.Text);
            txtInputLayoutPassword.Error = isValidPassword ? null : GetString(Resource.String.RequirePassword);
            if (isValidEmail && isValidPassword)
            {
                // HitSignInAPI reads the credentials from the preferences.
                SplashActivity.sharedPreferences.Edit()
                    .PutString("email", editEmail.Text.Trim())
                    .PutString("password", editPassword.Text)
                    .PutBoolean(GetString(Resource.String.isRemembered), true)
                    .Commit();
                utility.HitSignInAPI(this);
            }
        }

        private async void ForgotPassword()
        {
            Utility utility = new Utility(this);
            if (IsValidEmail(utility))
            {
                SplashActivity.sharedPreferences.Edit().PutString(GetString(Resource.String.pref_email), editEmail.Text.Trim()).Commit();
                bool isSent = await utility.ForgotPasswordAPI(this);
                Toast.MakeText(this, isSent ? Resource.String.ForgotPasswordMessage : Resource.String.SomethingWentWrong, ToastLength.Long).Show();
            }
        }

        private bool IsValidEmail(Utility utility)
        {
            string email = editEmail.Text.Trim();
            bool isValid = !string.IsNullOrEmpty(email) && utility.IsValidEmail(email);
            txtInputLayoutEmail.Error = isValid ? null : GetString(string.IsNullOrEmpty(email) ? Resource.String.RequireEmail : Resource.String.InvalidEmail);
            return isValid;
        }
    }
}
