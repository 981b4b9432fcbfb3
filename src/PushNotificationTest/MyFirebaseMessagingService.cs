/*
 * Android service that receives Firebase messages and turns each one into a notification that
 * opens SplashActivity when tapped. OnMessageReceived picks the title and body. SendNotification
 * then copies every data entry into an Intent, wraps it in a one-shot PendingIntent and posts the
 * notification. Any exception while building or posting is caught, so a failing message produces
 * no notification instead of a crash.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Firebase.Messaging;
using AndroidX.Core.App;
using Android.Media;
using Android.Graphics;
using Android.Content;
using MeltaVo;
using MeltaVo.Droid.Activities;
using Android.OS;
using Android;
using Android.Util;

namespace PushNotificationTest
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class MyFirebaseMessagingService : FirebaseMessagingService
    {
        const string TAG = "MyFirebaseMsgService";
        static string NOTIFICATION_CHANNEL_ID = "10002";
        private static string place = string.Empty;
        static NotificationManager manager;
        private static int countNotification = 0;
        // A data-only message has no notification part; its title is then the data's
        // NotificationTitle.
        public override void OnMessageReceived(RemoteMessage message)
        {
            var notification = message.GetNotification();
            message.Data.TryGetValue(Constants.NotificationTitle, out string title);
            SendNotification(notification?.Title ?? title, notification?.Body, message.Data);
            // This flag is cleared after each message, whatever the message contains.
            Constants.isNotificationBackground = false;
        }

        void SendNotification(string messageTitle, string messageBody, IDictionary<string, string> data)
        {
            try
            {
                Intent intent = new Intent(this, typeof(SplashActivity));
                // ClearTop closes any activities above an existing SplashActivity in the task
                // instead of stacking another copy on top.
                intent.AddFlags(ActivityFlags.ClearTop);
                string title = messageTitle;
                string body = messageBody;

                foreach (var key in data.Keys)
                {
                    intent.PutExtra(key, data[key]);
                }
                Random random = new Random();
                // One random number serves as both the PendingIntent request code and the
                // notification id. Each message therefore gets its own PendingIntent with its own
                // extras, and its own notification, rather than replacing the previous one.
                int pending = random.Next();

                var pendingIntent = PendingIntent.GetActivity(this, pending, intent, PendingIntentFlags.OneShot);
                // Uses the channel from SplashActivity, and Android 8+ shows the notification only
                // if that channel already exists.
                var notificationBuilder = new NotificationCompat.Builder(this, SplashActivity.CHANNEL_ID)
                .SetSmallIcon(MeltaVo.Droid.Resource.Mipmap.ic_launcher_round)
                .SetContentTitle(messageTitle)
                .SetContentText(messageBody)
                .SetAutoCancel(true)
                .SetContentIntent(pendingIntent);

                var manager = GetSystemService(Context.NotificationService) as NotificationManager;

                manager.Notify(pending, notificationBuilder.Build());
            }
            catch (Exception ex)
            {

            }
        }

    }
}
