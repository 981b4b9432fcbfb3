// Stand-in for the Android host (Android.Content: dialog listeners, clipboard, content queries, system services): only the members the app calls.
using System;
using System.Collections.Generic;

namespace Android.Content
{
    public enum DialogButtonType { Neutral = -3, Negative = -2, Positive = -1 }

    public partial interface IDialogInterfaceOnDismissListener : Android.Runtime.IJavaObject
    {
        void OnDismiss(IDialogInterface dialog);
    }

    public partial interface IDialogInterfaceOnCancelListener : Android.Runtime.IJavaObject
    {
        void OnCancel(IDialogInterface dialog);
    }

    public partial class ClipData : Java.Lang.Object
    {
        readonly List<Item> items = new List<Item>();
        public ClipData(string label, string[] mimeTypes, Item item)
        {
            Label = label;
            MimeTypes = mimeTypes;
            items.Add(item);
        }
        /// <summary>The clip's label (ClipDescription.Label on Android).</summary>
        public string Label { get; }
        public string[] MimeTypes { get; }
        public int ItemCount => items.Count;
        public Item GetItemAt(int index) => items[index];
        public static ClipData NewPlainText(string label, string text) => new ClipData(label, new[] { "text/plain" }, new Item(text));

        public partial class Item : Java.Lang.Object
        {
            public Item(string text) { Text = text; }
            public string Text { get; }
        }
    }

    public partial class ClipboardManager : Java.Lang.Object
    {
        public virtual ClipData PrimaryClip { get; set; }
        public virtual bool HasPrimaryClip => PrimaryClip != null;
    }

    public partial class IntentSender : Java.Lang.Object
    {
        public partial class SendIntentException : Java.Lang.Exception
        {
            public SendIntentException() { }
            public SendIntentException(string message) : base(message) { }
        }
    }

    public partial class ContentResolver
    {
        /// <summary>Host hook: answers a query (uri, projection, selection, selectionArgs, sortOrder); null means no provider.</summary>
        public static Func<Android.Net.Uri, string[], string, string[], string, Android.Database.ICursor> OnQuery;

        public Android.Database.ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
            => OnQuery?.Invoke(uri, projection, selection, selectionArgs, sortOrder);
    }

    public static partial class Host
    {
        static readonly Dictionary<string, Java.Lang.Object> services = new Dictionary<string, Java.Lang.Object>();

        /// <summary>The stand-in's own system service for a name, made once, when the device's hook gives none.</summary>
        public static Java.Lang.Object DefaultSystemService(string name)
        {
            lock (services)
            {
                if (services.TryGetValue(name ?? "", out var service)) return service;
                // Names such as activity, phone, keyguard and layout_inflater get null here, while
                // Android returns their managers.
                service = name switch
                {
                    Context.ClipboardService => new ClipboardManager(),
                    Context.ConnectivityService => new Android.Net.ConnectivityManager(),
                    Context.LocationService => new Android.Locations.LocationManager(),
                    Context.NotificationService => new Android.App.NotificationManager(),
                    Context.FingerprintService => new Android.Hardware.Fingerprints.FingerprintManager(),
                    Context.InputMethodService => new Android.Views.InputMethods.InputMethodManager(),
                    _ => null,
                };
                if (service != null) services[name] = service;
                return service;
            }
        }

        /// <summary>Forgets the services made so far (a fresh device).</summary>
        public static void ResetSystemServices()
        {
            lock (services) services.Clear();
            lock (receivers) { receivers.Clear(); sticky.Clear(); }
        }
    }
}
