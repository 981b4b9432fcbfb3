// Stand-in for the Android host (AndroidX.Core.App, AndroidX.Core.Content, AndroidX.Core.View): only the members the app calls.
using System;
using System.Linq;
using Android.Content;

namespace AndroidX.Core.Content
{
    public partial class ContextCompat : Java.Lang.Object
    {
        [return: Android.Runtime.GeneratedEnum]
        public static Android.Content.PM.Permission CheckSelfPermission(Context context, string permission)
        {
            if (permission == null) throw new Java.Lang.Exception("permission must be non-null");
            return context.CheckSelfPermission(permission);
        }
    }
}

namespace AndroidX.Core.App
{
    public partial class ActivityCompat : AndroidX.Core.Content.ContextCompat
    {
        /// <summary>Permissions are granted on this device: the answer arrives through OnRequestPermissionsResult, posted as the system dialog's would be.</summary>
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode)
        {
            var results = permissions.Select(p => activity.CheckSelfPermission(p)).ToArray();
            Android.App.ActivityHost.Post(() => activity.OnRequestPermissionsResult(requestCode, permissions, results));
        }
    }

    public partial class NotificationCompat : Java.Lang.Object
    {
        public partial class Builder : Java.Lang.Object
        {
            readonly Context context;
            readonly string channelId;
            int smallIcon;
            string title, text;
            bool autoCancel;
            Android.App.PendingIntent contentIntent;

            public Builder(Context context, string channelId) { this.context = context; this.channelId = channelId; }

            public virtual Builder SetSmallIcon(int icon) { smallIcon = icon; return this; }
            public Builder SetContentTitle(string title) { this.title = title; return this; }
            public Builder SetContentText(string text) { this.text = text; return this; }
            public virtual Builder SetAutoCancel(bool autoCancel) { this.autoCancel = autoCancel; return this; }
            public virtual Builder SetContentIntent(Android.App.PendingIntent intent) { contentIntent = intent; return this; }

            public virtual Android.App.Notification Build()
            {
                var notification = new Android.App.Notification { Icon = smallIcon, ContentIntent = contentIntent, ChannelId = channelId };
                notification.Extras.PutString(Android.App.Notification.ExtraTitle, title);
                notification.Extras.PutString(Android.App.Notification.ExtraText, text);
                if (autoCancel) notification.Flags |= Android.App.NotificationFlags.AutoCancel;
                return notification;
            }
        }
    }

    public partial class NotificationManagerCompat : Java.Lang.Object
    {
        NotificationManagerCompat() { }
        public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat();
        /// <summary>
        /// Always true in this stub, unlike AndroidX, which reports whether the user has blocked
        /// notifications for the app.
        /// </summary>
        public virtual bool AreNotificationsEnabled() => true;
    }
}

namespace AndroidX.Core.View
{
    public partial class GravityCompat : Java.Lang.Object
    {
        public const int Start = 8388611;
    }
}
