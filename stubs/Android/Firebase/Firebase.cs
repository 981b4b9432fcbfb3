// Stand-in for the Android host (Firebase.Messaging, Firebase.Iid): only the members the app calls.
using System;
using System.Collections.Generic;
using Android.OS;

namespace Firebase.Messaging
{
    public partial class FirebaseMessagingService : Android.App.Service
    {
        public FirebaseMessagingService() { }
        public virtual void OnMessageReceived(RemoteMessage message) { }
    }

    /// <summary>A push message, built from its bundle as FCM delivers it: "gcm.notification.title" / "gcm.notification.body" form the notification part, the other plain keys are the data.</summary>
    public sealed partial class RemoteMessage : Java.Lang.Object
    {
        readonly Bundle bundle;
        Notification notification;
        IDictionary<string, string> data;

        public RemoteMessage(Bundle bundle) { this.bundle = bundle ?? new Bundle(); }

        public IDictionary<string, string> Data
        {
            get
            {
                if (data != null) return data;
                data = new Dictionary<string, string>();
                foreach (var key in bundle.KeySet())
                {
                    if (key.StartsWith("google.") || key.StartsWith("gcm.") || key == "from" || key == "message_type" || key == "collapse_key") continue;
                    var value = bundle.GetString(key);
                    if (value != null) data[key] = value;
                }
                return data;
            }
        }

        public Notification GetNotification()
        {
            if (notification == null && IsNotification(bundle)) notification = new Notification(bundle);
            return notification;
        }

        static bool IsNotification(Bundle b)
        {
            foreach (var key in b.KeySet()) if (key.StartsWith("gcm.n.") || key.StartsWith("gcm.notification.")) return true;
            return false;
        }

        public partial class Notification : Java.Lang.Object
        {
            internal Notification(Bundle b)
            {
                Title = b.GetString("gcm.notification.title") ?? b.GetString("gcm.n.title");
                Body = b.GetString("gcm.notification.body") ?? b.GetString("gcm.n.body");
            }
            public string Title { get; }
            public string Body { get; }
        }
    }
}

namespace Firebase.Iid
{
    public partial class FirebaseInstanceIdService : Android.App.Service
    {
        public FirebaseInstanceIdService() { }
        public virtual void OnTokenRefresh() { }
    }

    public partial class FirebaseInstanceId : Java.Lang.Object
    {
        static FirebaseInstanceId instance;
        FirebaseInstanceId() { }
        public static FirebaseInstanceId Instance => instance ??= new FirebaseInstanceId();

        /// <summary>The registration token: generated on first read, as the instance-id service does.</summary>
        public string Token => token ??= "fcm-" + Guid.NewGuid().ToString("N");
        /// <summary>
        /// The real token is issued by the FCM servers and may be null until then; here a random
        /// local value is made on first read and kept.
        /// </summary>
        string token;
    }
}
