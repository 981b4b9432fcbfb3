using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.AppCompat.App;
using MeltaVo.Droid.Helper;
using MeltaVo.Enums;

namespace MeltaVo.Droid.Activities
{
    /// <summary>
    /// Terms and conditions on first sign-in. Accept reports it to the server and goes on to the
    /// member's home (opening Settings), or the driver's home or password reset; Reject goes back
    /// to sign-in.
    /// </summary>
    [Activity]
    public class TermsConditionsActivity : AppCompatActivity, View.IOnClickListener
    {
        Button btnAccept, btnReject;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.TermsConditionsLayout);
            btnAccept = FindViewById<Button>(Resource.Id.btnAccept);
            btnReject = FindViewById<Button>(Resource.Id.btnReject);
            FindViewById<WebView>(Resource.Id.webViewTermsCondition).LoadData(GetString(Resource.String.TermConditionText), "text/html", "utf-8");
            btnAccept.SetOnClickListener(this);
            btnReject.SetOnClickListener(this);
        }

        public async void OnClick(View v)
        {
            Intent intent = null;
            try
            {
                Utility utility = new Utility(this);
                if (v.Id == Resource.Id.btnReject)
                {
                    Toast.MakeText(this, Resource.String.Termsandconditionnotaccepted, ToastLength.Long).Show();
                    intent = new Intent(this, typeof(SignInActivity));
                }
                else if (SplashActivity.sharedPreferences.GetString("role", null) == ConstantValues.Member)
                {
                    if (await utility.GetMemberUserLogin())
                    {
                        Constants.isTermsAndConditionAccepted = true;
                        intent = new Intent(this, typeof(MemberHomeActivity));
                    }
                }
                else if (await utility.UpdateDriverTermsAndCondition())
                {
                    bool isPasswordChanged = SplashActivity.sharedPreferences.GetBoolean("DriverIsPasswordChanged", false);
                    intent = new Intent(this, isPasswordChanged ? typeof(DriverHomeActivity) : typeof(ResetPasswordActivity));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            if (intent != null)
            {
                StartActivity(intent);
                Finish();
            }
            else
            {
                Toast.MakeText(this, Resource.String.SomethingWentWrong, ToastLength.Long).Show();
            }
        }
    }
}
