/*
 * Shows two switches for location and push notification settings, loads their start values from
 * the shared preferences held by SplashActivity, and sends the current values to the server on
 * save. OnCreate binds the views first and then sets the switches, so the switch fields are not
 * null when SetSwitchValue reads into them. Saving builds a MemberConfigurationEntity from both
 * switches and the stored "driverId", then awaits Utility.MemberSettingAPI and opens
 * MemberHomeActivity only if that returns true. Leaving by the back button or the system back key
 * goes through a confirmation dialog.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using MeltaVo.Droid.Helper;
using MeltaVo.Models.MemberModel;

namespace MeltaVo.Droid.Activities
{
    [Activity()]
    public class MemberSettingsActivity : AppCompatActivity, View.IOnClickListener
    {
        TextView txtConfigureSettings, txtHeading, txtPushNotifications, txtLocations;
        Button btnSaveSettings, btnBack;
        /// <summary>
        /// Toggling a switch only changes its own state; the values are read at save time, not on
        /// each click.
        /// </summary>
        SwitchCompat switchPush, switchLocations;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Window features must be requested before SetContentView adds content, or Android
            // throws.
            Window.RequestFeature(Android.Views.WindowFeatures.NoTitle);
            SetContentView(Resource.Layout.MemberSettings);
            this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            // Binding must come first: SetSwitchValue writes to switchLocations and switchPush,
            // which are null until FindControlsById runs.
            FindControlsById();
            SetSwitchValue();
        }

        private void FindControlsById()
        {
            txtHeading = FindViewById<TextView>(Resource.Id.txtHeading);
            txtConfigureSettings = FindViewById<TextView>(Resource.Id.txtConfigureSettings);
            txtPushNotifications = FindViewById<TextView>(Resource.Id.txtPushNotifications);
            txtLocations = FindViewById<TextView>(Resource.Id.txtLocations);

            btnSaveSettings = FindViewById<Button>(Resource.Id.btnSaveSettings);
            btnBack = FindViewById<Button>(Resource.Id.btnBack);

            switchPush = FindViewById<SwitchCompat>(Resource.Id.switchPush);
            switchLocations = FindViewById<SwitchCompat>(Resource.Id.switchLocations);

            btnSaveSettings.SetOnClickListener(this);
            btnBack.SetOnClickListener(this);

            // Switch clicks also reach OnClick, but the switch ids only hit an empty case or no
            // case, so they trigger nothing beyond the toggle itself.
            switchPush.SetOnClickListener(this);
            switchLocations.SetOnClickListener(this);

            Utility.SettingFonts(null, new TextView[] {
                                    txtConfigureSettings,txtHeading,txtPushNotifications,txtLocations
                                 }, new Button[] { btnSaveSettings });
        }

        public void OnClick(View v)
        {
            switch (v.Id)
            {
                case Resource.Id.btnBack:
                    // Calls the override below rather than finishing directly, so the on-screen
                    // back button also asks for confirmation.
                    this.OnBackPressed();
                    break;

                case Resource.Id.btnSaveSettings:
                    SaveLocationNotificationServices();
                    break;

                case Resource.Id.switchLocations:
                    break;

            }
        }

        /// <summary>
        /// The base method is never called, so back alone does not leave this screen; only the
        /// Confirm button does.
        /// </summary>
        public override void OnBackPressed()
        {
            Android.App.Dialog dialog = null;
            var builder = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
            builder.SetTitle("Alert");
            builder.SetMessage(Resource.String.validationSettingMessage);
            builder.SetPositiveButton("Confirm", (senderAlert, args) =>
            {
                Intent i = new Intent(this, typeof(MemberHomeActivity));
                // ClearTask with NewTask makes MemberHomeActivity the root of a fresh task,
                // removing this screen and anything beneath it.
                i.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
                StartActivity(i);
                Finish();

            });

            // The empty handler only dismisses the dialog and leaves the user on this screen.
            builder.SetNegativeButton("Cancel", (senderAlert, args) =>
            {
            });

            dialog = builder.Create();
            dialog.Show();
        }

        public void SetSwitchValue()
        {
            // Reads the stored flags and defaults to off when a key is missing; MemberSettingAPI
            // writes these keys before it saves to the server.
            var locationservices = SplashActivity.sharedPreferences.GetBoolean("locationServices", false);
            var pushnotificationservices = SplashActivity.sharedPreferences.GetBoolean("pushNotificationService", false);

            switchLocations.Checked = locationservices;
            switchPush.Checked = pushnotificationservices;
        }

        public void SaveLocationNotificationServices()
        {
            try
            {
                // Convert.ToInt32 turns a missing (null) id into 0; a non-numeric stored id throws
                // FormatException, which the catch below rethrows.
                var memberid = Convert.ToInt32(SplashActivity.sharedPreferences.GetString("driverId", null));

                MemberConfigurationEntity memberConfigurationEntity = new MemberConfigurationEntity();
                memberConfigurationEntity.IsLocNotification = switchLocations.Checked;
                memberConfigurationEntity.IsPushNotification = switchPush.Checked;
                memberConfigurationEntity.MemberId = memberid;
                SaveLocationServiceAndPushNotification(memberConfigurationEntity);

            }
            catch (Exception)
            {
                // A bare throw rethrows with the original stack; called from OnClick, the
                // exception is not handled further here.
                throw;
            }
        }


        /// <summary>
        /// Async void, so SaveLocationNotificationServices returns before the API call finishes,
        /// and any exception from MemberSettingAPI is not caught by the caller's try.
        /// </summary>
        public async void SaveLocationServiceAndPushNotification(MemberConfigurationEntity memberConfigurationEntity)
        {
            Utility utility = new Utility(this);
            bool isSuccess = await utility.MemberSettingAPI(memberConfigurationEntity);
            // On false nothing changes on screen and the user stays here with the switches as set.
            if (isSuccess)
            {
                Intent intent = new Intent(this, typeof(MemberHomeActivity));
                intent.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
                StartActivity(intent);
            }

        }
    }
}
