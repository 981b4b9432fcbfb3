using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.App;
using MeltaVo.Droid.Helper;

namespace MeltaVo.Droid.Activities
{
    /// <summary>
    /// Start screen and target of a tapped notification: takes the notification's data, then signs
    /// in again with the stored credentials, or opens sign-in.
    /// </summary>
    [Activity(MainLauncher = true, NoHistory = true, Exported = true)]
    public class SplashActivity : AppCompatActivity
    {
        /// <summary>
        /// The app's preferences; set when the class is first used, so services that run without
        /// any screen can read them too.
        /// </summary>
        public static ISharedPreferences sharedPreferences = Application.Context.GetSharedPreferences("MeltaVo", FileCreationMode.Private);
        public const string CHANNEL_ID = "MeltaVoNotifications";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                var channel = new NotificationChannel(CHANNEL_ID, GetString(Resource.String.app_name), NotificationImportance.Default);
                ((NotificationManager)GetSystemService(Context.NotificationService)).CreateNotificationChannel(channel);
            }

            // A notification tap carries the message data as extras (MyFirebaseMessagingService).
            string title = Intent?.GetStringExtra(Constants.NotificationTitle);
            if (!string.IsNullOrEmpty(title))
            {
                string tripLegId = Intent.GetStringExtra(Constants.TripLegId);
                Constants.isNotificationRecevied = true;
                sharedPreferences.Edit()
                    .PutString("NotificaionTitleMSG", title)
                    .PutString(GetString(Resource.String.username), Intent.GetStringExtra(Constants.UserName))
                    .PutString(GetString(Resource.String.tripId), Intent.GetStringExtra("TripId"))
                    .PutString(GetString(Resource.String.notificationTripId), tripLegId)
                    .PutString(GetString(Resource.String.str_userId), tripLegId)
                    .PutString(GetString(Resource.String.sharedPreferenceNotificationRequestID), tripLegId)
                    .Commit();
            }

            Utility utility = new Utility(this);
            utility.SetFontSize();
            if (!string.IsNullOrEmpty(sharedPreferences.GetString("email", null)) && !string.IsNullOrEmpty(sharedPreferences.GetString("password", null)) && sharedPreferences.GetString("isLoggedOut", null) != "true")
            {
                // Opens the role's home screen (or terms / password reset) and finishes this one.
                utility.HitSignInAPI(this);
            }
            else
            {
                StartActivity(new Intent(this, typeof(SignInActivity)));
                Finish();
            }
        }
    }
}
