/*
 * Shows a fixed screen from which the user can leave or start a phone call. OnCreate builds the
 * portrait layout and makes this activity the click listener for both buttons. OnClick then routes
 * by view id, either to OnBackPressed, which finishes the activity, or to the system dialer.
 */
using System;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Content.PM;
using MeltaVo.Droid.Helper;

namespace MeltaVo.Droid.Activities
{
    [Activity]
    public class MemberAccountSetupNotIdentifyActivity : AndroidX.AppCompat.App.AppCompatActivity, View.IOnClickListener
    {
        //Private
        private TextView txtMemeberAccountSetup, txtInfo;
        /// <summary>
        /// btnCallCallCenter is bound to the layout id btnCallMe, which is the id OnClick switches
        /// on.
        /// </summary>
        private Button btnBack,btnCallCallCenter;

        #region - Events Methods -

        /// <summary>
        /// Add activity on create method
        /// </summary>
        /// <param name="savedInstanceState"></param>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Window features must be requested before SetContentView adds content, so this call
            // has to stay ahead of the next line.
            Window.RequestFeature(WindowFeatures.NoTitle);
            SetContentView(Resource.Layout.activity_memberaccountsetupnotidentify);
            RequestedOrientation = ScreenOrientation.Portrait;
            FindControlsById();
        }

        /// <summary>
        /// This method is used To check all controls
        /// </summary>
        private void FindControlsById()
        {
            txtMemeberAccountSetup = FindViewById<TextView>(Resource.Id.txtMemeberAccountSetup);
            txtInfo = FindViewById<TextView>(Resource.Id.txtInfo);
            btnBack = FindViewById<Button>(Resource.Id.btnBack);
            btnCallCallCenter = FindViewById<Button>(Resource.Id.btnCallMe);
            btnBack.SetOnClickListener(this);
            btnCallCallCenter.SetOnClickListener(this);
            TextView[] textviews = { txtMemeberAccountSetup, txtInfo };
            Button[] buttons = { btnBack, btnCallCallCenter };
            // Null is passed for the edit-text group because no edit texts are looked up on this
            // screen.
            Utility.SettingFonts(null,textviews,buttons);
        }

        /// <summary>
        /// This Method used to go back to last screen
        /// </summary>
        public override void OnBackPressed()
        {
            Finish();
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
                    case Resource.Id.btnCallMe:
                        // The dial URI is the phoneno string resource followed by the
                        // call_contact_number resource; ActionDial only opens the dialer with that
                        // number filled in and does not place the call.
                        var uri = Android.Net.Uri.Parse(Resources.GetString(Resource.String.phoneno) + Resources.GetString(Resource.String.call_contact_number));
                        var intent = new Intent(Intent.ActionDial, uri);
                        StartActivity(intent);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as no activity being able to handle the dial intent, ends in a
                // generic toast instead of a crash.
                Toast.MakeText(this, GetString(Resource.String.wrong), ToastLength.Long).Show();
            }
        }
        #endregion


    }
}
