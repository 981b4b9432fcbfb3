// Stand-in for the Android host (Android.Net, Android.Content.PM, Java.IO): only the members the app calls.
using System;

namespace Android.Net
{
    public partial class Uri : Java.Lang.Object
    {
        readonly string value;
        protected Uri(string value) { this.value = value; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file?.AbsolutePath);
        /// <summary>
        /// Gives the whole string for any non-file URI; Android gives only the path part.
        /// </summary>
        public virtual string Path => value.StartsWith("file://") ? value.Substring(7) : value;
        public virtual string Scheme => value.Contains(':') ? value.Substring(0, value.IndexOf(':')) : null;
        public override string ToString() => value;
    }

    public partial class ConnectivityManager : Java.Lang.Object
    {
        public const string ConnectivityAction = "android.net.conn.CONNECTIVITY_CHANGE";
        static bool connected = true;

        /// <summary>Host hook: whether the device has a network (the `network` command sets it); a change is broadcast (sticky) as ConnectivityAction.</summary>
        public static bool Connected
        {
            get => connected;
            set
            {
                var changed = connected != value;
                connected = value;
                if (changed || !Android.Content.Host.HasSticky(ConnectivityAction))
                    Android.Content.Host.SendBroadcast(new Android.Content.Intent(ConnectivityAction), isSticky: true);
            }
        }
        public virtual NetworkInfo ActiveNetworkInfo => Connected ? new NetworkInfo(true) : null;
    }

    public partial class NetworkInfo : Java.Lang.Object
    {
        internal NetworkInfo(bool connected) { IsConnected = connected; }
        public virtual bool IsConnected { get; }
    }
}

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }
    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }
    [Flags]
    public enum ConfigChanges { Orientation = 128, ScreenSize = 1024, Keyboard = 16, KeyboardHidden = 32 }
}

namespace Java.IO
{
    public partial class File : Java.Lang.Object
    {
        public File(string path) { AbsolutePath = path; }
        public File(File dir, string name) { AbsolutePath = System.IO.Path.Combine(dir?.AbsolutePath ?? "", name); }
        public string AbsolutePath { get; }
        public string Path => AbsolutePath;
        public bool Exists() => System.IO.File.Exists(AbsolutePath) || System.IO.Directory.Exists(AbsolutePath);
        /// <summary>
        /// Always true; Java's mkdirs gives false when the folder already existed.
        /// </summary>
        public bool Mkdirs() { System.IO.Directory.CreateDirectory(AbsolutePath); return true; }
    }
}
