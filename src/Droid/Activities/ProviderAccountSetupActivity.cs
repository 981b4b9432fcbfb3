/*
 * First step of provider signup: the user enters an email and an authorization code, and the code
 * is checked against the server before the details screen opens. Continue rejects a blank or
 * whitespace-only code locally, then VerifyCode checks the network, shows the shared overlay,
 * stores the email in SplashActivity's shared preferences and sends email and code as key-value
 * pairs to the check endpoint. Only a reply with StatusCode 200 and IsValid 1 moves on to
 * ProviderAccountSetupDetailsActivity, which reads the email back from shared preferences. The
 * call center button opens the phone dialer.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Util;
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
    /// <summary>
    /// AdjustResize shrinks the window when the keyboard opens, so the input fields and Continue
    /// stay reachable.
    /// </summary>
    [Activity(WindowSoftInputMode =Android.Views.SoftInput.AdjustResize)]
    public class ProviderAccountSetupActivity : AppCompatActivity, View.IOnClickListener
    {
        TextView txtcallCenter, txtenterBelow, txtProviderAccountSetup;
        Button btncallcenter, btnContinue, btnBack;
        EditText editAuthorizationCode, editEmail;
        TextInputLayout txtInputLayoutAuthorizationCode;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Window.RequestFeature(Android.Views.WindowFeatures.NoTitle);
            SetContentView(Resource.Layout.ProviderAccountSetup);
            FindControlsById();
        }

        private void FindControlsById()
        {
            editEmail = FindViewById<EditText>(Resource.Id.editEmail);
            txtProviderAccountSetup = FindViewById<TextView>(Resource.Id.txtProviderAccountSetup);
            txtcallCenter = FindViewById<TextView>(Resource.Id.txtcallCenter);
            txtenterBelow = FindViewById<TextView>(Resource.Id.txtenterBelow);
            editAuthorizationCode = FindViewById<EditText>(Resource.Id.editAuthorizationCode);
            btncallcenter = FindViewById<Button>(Resource.Id.btncallcenter);
            btnBack = FindViewById<Button>(Resource.Id.btnBack);
            btnContinue = FindViewById<Button>(Resource.Id.btnContinue);
            txtInputLayoutAuthorizationCode = FindViewById<TextInputLayout>(Resource.Id.txtInputLayoutAuthorizationCode);

            btncallcenter.SetOnClickListener(this);
            btnContinue.SetOnClickListener(this);
            btnBack.SetOnClickListener(this);

            Utility.SettingFonts(null, new TextView[] {
                                    txtcallCenter,txtenterBelow,txtProviderAccountSetup
                                 }, new Button[] { btncallcenter, btnContinue});
        }

        public override void OnBackPressed()
        {
            // Back here only finishes, with no confirmation.
            this.Finish();
        }

        public void OnClick(View v)
        {
            switch (v.Id)
            {

                case Resource.Id.btnBack:
                    OnBackPressed();
                    break;

                case Resource.Id.btncallcenter:
                    // The dial URI is the callNum resource string followed by the number;
                    // ActionDial opens the dialer with it filled in and does not place the call.
                    Android.Net.Uri uri = Android.Net.Uri.Parse(this.Resources.GetString(Resource.String.callNum) + "1112223333");
                    Intent intentPhone = new Intent(Intent.ActionDial, uri);
                    this.StartActivity(intentPhone);
                    break;

                case Resource.Id.btnContinue:
                    // Clears any earlier error so a corrected code no longer shows the old
                    // message.
                    txtInputLayoutAuthorizationCode.ErrorEnabled = false;
                    if (string.IsNullOrEmpty(editAuthorizationCode.Text.Trim()))
                    {
                        txtInputLayoutAuthorizationCode.Error = this.Resources.GetString(Resource.String.validateAuthorizationCode);
                        // Leaving the switch here skips VerifyCode, so no request is sent for an
                        // empty code.
                        break;
                    }
                    VerifyCode();
                    break;

            }
        }

        //Verify user code
        private async void VerifyCode()
        {
            try
            {
                // The using block keeps the Utility alive across the await and disposes it once
                // the request and navigation are done.
                using (Utility util = new Utility(this))
                {
                    bool networkstatus = util.CheckInternetConnection();
                    if (!networkstatus)
                    {
                        Toast.MakeText(this, this.Resources.GetString(Resource.String.networkAlert), ToastLength.Long).Show();
                        // Returning inside the try still runs the finally block, which dismisses
                        // whatever Utility.overlay holds.
                        return;
                    }
                    Utility.Show_Overlay(this);

                    List<KeyValuePair<string, string>> keyValues = new List<KeyValuePair<string, string>>
                    {
                         new KeyValuePair<string, string>(this.Resources.GetString(Resource.String.email), editEmail.Text),
                         new KeyValuePair<string, string>(this.Resources.GetString(Resource.String.AuthorizationCode), editAuthorizationCode.Text),

                    };

                    // Commit writes synchronously, so the value is stored before the details
                    // screen reads this key in its OnCreate.
                    SplashActivity.sharedPreferences.Edit().PutString(this.Resources.GetString(Resource.String.Email), editEmail.Text).Commit();

                    ServiceHelper serviceHelper = new ServiceHelper();

                    string requestContent = "";
                    // The details screen opens only when the server reports the code valid.
                    string response = await serviceHelper.GetRequest(requestContent, this.Resources.GetString(Resource.String.apiCheckProviderAccount), true, keyValues, this.Resources.GetString(Resource.String.emptyString), 1);
                    // A reply that can't be parsed into the entity throws here or on the next
                    // line, and the catch below only logs it, with no message to the user.
                    AuthCodeResponseEntity authCodeResponseEntity = JsonConvert.DeserializeObject<AuthCodeResponseEntity>(response);
                    if (authCodeResponseEntity.StatusCode != 200 || authCodeResponseEntity.IsValid != 1)
                    {
                        txtInputLayoutAuthorizationCode.Error = this.Resources.GetString(Resource.String.invalidCodeMessage);
                        return;
                    }
                    Intent intent = new Intent(this, typeof(ProviderAccountSetupDetailsActivity));
                    // ClearTask with NewTask removes this screen from the stack, so back from the
                    // details screen does not return here.
                    intent.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
                    intent.PutExtra(editEmail.Text, this.Resources.GetString(Resource.String.Email));
                    this.StartActivity(intent);
                }
            }
            catch (Exception ex)
            {
                // The log text comes from a resource template whose "##" is replaced by the
                // endpoint name, followed by the stack trace.
                Console.WriteLine(this.Resources.GetString(Resource.String.exception_occurred).Replace("##", this.Resources.GetString(Resource.String.apiCheckProviderAccount)) + ex.StackTrace);
            }
            finally
            {
                // Runs on every exit, including the early return and exceptions, so the overlay
                // does not stay on screen.
                if (Utility.overlay != null)
                {
                    Utility.overlay.Dismiss();
                }
            }
        }

       
    }
}
