/*
 * Shows a portrait screen with no title bar where the user enters a validation code. Once its
 * views are looked up, fonts are applied to them. The back button closes the screen, and the
 * validate button only checks that the code field is not blank, showing an error on the input
 * layout when it is. OnCreate must run FindControlsById before any click, because OnClick uses the
 * fields it fills.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using Android.Views;
using Google.Android.Material.TextField;
using System;
using MeltaVo.Droid.Helper;


namespace MeltaVo.Droid.Activities
{
    [Activity(WindowSoftInputMode = SoftInput.StateAlwaysHidden)]
    public class EmailValidationActivity : AppCompatActivity, View.IOnClickListener
    {
        TextView txtHeading;
        TextView txtEnterValidationCode;
        EditText editValidationCode;

        TextInputLayout txtInputLayoutValidationCode;

        Button btnBack;
        Button btnValidateLogin;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                // Create your application here
                Window.RequestFeature(WindowFeatures.NoTitle);
                // This comes after the NoTitle request above because Android rejects window
                // feature requests once the content view has been set.
                SetContentView(Resource.Layout.activity_email_validation);
                RequestedOrientation = ScreenOrientation.Portrait;

                this.FindControlsById();
            }
            catch (Exception ex)
            {
                // Any failure during setup is shown in a dialog with the stack trace rather than
                // crashing the activity; for example, a missing view that leaves a button null
                // would fail here.
                PopupAlert p = new PopupAlert(this);
                p.ShowAlertDialog(Resources.GetString(Resource.String.app_name), ex.StackTrace);
            }


        }

        private void FindControlsById()
        {
            txtHeading = FindViewById<TextView>(Resource.Id.txtHeading);
            txtEnterValidationCode = FindViewById<TextView>(Resource.Id.txtEnterValidationCode);
            editValidationCode = FindViewById<EditText>(Resource.Id.editValidationCode);

            txtInputLayoutValidationCode = FindViewById<TextInputLayout>(Resource.Id.txtInputLayoutValidationCode);

            btnBack = FindViewById<Button>(Resource.Id.btnBack);
            btnValidateLogin = FindViewById<Button>(Resource.Id.btnValidateLogin);


            btnBack.SetOnClickListener(this);
            btnValidateLogin.SetOnClickListener(this);

            Button[] buttonArray = new Button[] { this.btnBack, this.btnValidateLogin };
            TextView[] textViewArray = new TextView[] { txtHeading, txtEnterValidationCode };
            EditText[] editTextArray = new EditText[] { editValidationCode };
            Utility.SettingFonts(editTextArray, textViewArray, buttonArray);

        }

        public override void OnBackPressed()
        {
            this.Finish();
        }

        public void OnClick(View v)
        {
            int id = v.Id;
            switch (id)
            {
                case Resource.Id.btnBack:
                    // The back button goes through OnBackPressed, so the button and the system
                    // back key both just finish the activity.
                    OnBackPressed();  
                    break;

                case Resource.Id.btnValidateLogin:

                    // Any earlier error is cleared first, so a corrected entry stops showing it.
                    // The error is set again below only when the trimmed text is empty; for
                    // example, three spaces count as empty.
                    txtInputLayoutValidationCode.ErrorEnabled = false;
                    using (Utility utility = new Utility(this))
                    {
                        if (string.IsNullOrEmpty(editValidationCode.Text.Trim()))
                        {
                            txtInputLayoutValidationCode.Error = this.Resources.GetString(Resource.String.enter_validationcode);

                        }
                    }

                    break;

            }
        }
    }
}
