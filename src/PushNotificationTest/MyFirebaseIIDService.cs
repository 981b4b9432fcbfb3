/*
 * Android service that Firebase calls when the instance token changes; it reads the new token and
 * keeps it locally.
 */
using Android.App;
using MeltaVo.Droid.Activities;
using Firebase.Iid;
using System;

namespace PushNotificationTest
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    public class MyFirebaseIIDService : FirebaseInstanceIdService
    {
        const string TAG = "MyFirebaseIIDService";
        public override void OnTokenRefresh()
        {
            var refreshedToken = FirebaseInstanceId.Instance.Token;
            Android.Util.Log.Debug(TAG, "####Refreshed token: " + refreshedToken);
            // Stores the token under DeviceToken; SendRegistrationToServer then stores it again
            // under FCMTokenText and sets Constants.FCMToken. All of these writes need
            // SplashActivity.sharedPreferences to be set first.
            SplashActivity.sharedPreferences.Edit().PutString("DeviceToken", refreshedToken).Commit();
            SendRegistrationToServer(refreshedToken);
        }
        void SendRegistrationToServer(string token)
        {
            try
            {
                SplashActivity.sharedPreferences.Edit().PutString("FCMTokenText", token).Commit();
                MeltaVo.Constants.FCMToken = token;
            }
            catch (Exception ex)
            {

            }
        }
    }
}
