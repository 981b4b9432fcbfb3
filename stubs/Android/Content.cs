// Stand-in for the Android host (Android.Content, Android.Content.Res, Android.OS): only the members the app calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;

namespace Android.Content
{
    public partial class Context : Java.Lang.Object
    {
        public virtual Res.Resources Resources => Res.Resources.System;
        public virtual Context ApplicationContext => Application.Context;
        public virtual Context BaseContext => this;
        public virtual string PackageName => "com.meltavo";
        public virtual ContentResolver ContentResolver { get; } = new ContentResolver();
        public virtual Res.AssetManager Assets { get; } = new Res.AssetManager();
        public virtual string GetString(int resId) => Resources.GetString(resId);
        /// <summary>
        /// The mode is ignored, so every mode gives the same in-memory file; Android throws a
        /// SecurityException for WorldReadable and WorldWriteable from API 24.
        /// </summary>
        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Get(name);
        public virtual void StartActivity(Intent intent) => Host.StartActivity(this, intent, -1);
        public virtual void StartActivity(Type type) => StartActivity(new Intent(this, type));
        /// <summary>
        /// Always null and starts nothing, while Android returns the started service's component.
        /// </summary>
        public virtual ComponentName StartService(Intent service) => null;
        /// <summary>
        /// Always true, even when no such service runs; Android returns false then.
        /// </summary>
        public virtual bool StopService(Intent service) => true;
        public virtual void SendBroadcast(Intent intent) => Host.SendBroadcast(intent);
        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) => Host.RegisterReceiver(this, receiver, filter);
        public virtual void UnregisterReceiver(BroadcastReceiver receiver) => Host.UnregisterReceiver(receiver);
        public virtual Java.Lang.Object GetSystemService(string name) => Host.GetSystemService(name);
        public virtual Android.Graphics.Drawables.Drawable GetDrawable(int id) => Android.Graphics.Drawables.Drawable.ForResource(id);
        /// <summary>
        /// Every permission counts as granted here, unlike Android, which returns Denied for one
        /// the user has not granted.
        /// </summary>
        public virtual Android.Content.PM.Permission CheckSelfPermission(string permission) => Android.Content.PM.Permission.Granted;

        public const string ActivityService = "activity";
        public const string ClipboardService = "clipboard";
        public const string ConnectivityService = "connectivity";
        public const string InputMethodService = "input_method";
        public const string LayoutInflaterService = "layout_inflater";
        public const string LocationService = "location";
        public const string NotificationService = "notification";
        public const string TelephonyService = "phone";
        public const string FingerprintService = "fingerprint";
        public const string KeyguardService = "keyguard";
    }

    public partial class ContextWrapper : Context
    {
    }

    public enum FileCreationMode { Private = 0, Append = 32768, WorldReadable = 1, WorldWriteable = 2 }

    public partial class ComponentName : Java.Lang.Object
    {
        public ComponentName(Context context, Type type) { Type = type; }
        public ComponentName(Context context, Java.Lang.Class cls) { Type = cls.Type; }
        /// <summary>
        /// The package name is dropped; Android keeps it with the class name.
        /// </summary>
        public ComponentName(string pkg, string cls) { ClassName = cls; }
        public Type Type { get; }
        public string ClassName { get; }
    }

    /// <summary>Hook for the device's host: what StartActivity and GetSystemService do.</summary>
    public static partial class Host
    {
        public static Action<Context, Intent, int> OnStartActivity;
        public static Func<string, Java.Lang.Object> OnGetSystemService;
        public static void StartActivity(Context from, Intent intent, int requestCode) => OnStartActivity?.Invoke(from, intent, requestCode);
        public static Java.Lang.Object GetSystemService(string name) => OnGetSystemService?.Invoke(name) ?? DefaultSystemService(name);

        static readonly List<(Context context, BroadcastReceiver receiver, IntentFilter filter)> receivers = new List<(Context, BroadcastReceiver, IntentFilter)>();
        static readonly Dictionary<string, Intent> sticky = new Dictionary<string, Intent>();

        /// <summary>A receiver registered in code; a sticky broadcast its filter matches is delivered to it at once (as Android does).</summary>
        public static Intent RegisterReceiver(Context context, BroadcastReceiver receiver, IntentFilter filter)
        {
            Intent last = null;
            lock (receivers)
            {
                receivers.Add((context, receiver, filter));
                foreach (var action in filter?.Actions ?? new List<string>())
                    if (sticky.TryGetValue(action, out var intent)) last = intent;
            }
            if (last != null) Android.App.ActivityHost.Post(() => receiver.OnReceive(context, last));
            return last;
        }

        public static bool HasSticky(string action) { lock (receivers) return sticky.ContainsKey(action); }

        public static void UnregisterReceiver(BroadcastReceiver receiver)
        {
            lock (receivers) receivers.RemoveAll(r => r.receiver == receiver);
        }

        /// <summary>Delivers a broadcast on the UI thread to every registered receiver whose filter has its action.</summary>
        public static void SendBroadcast(Intent intent, bool isSticky = false)
        {
            (Context context, BroadcastReceiver receiver, IntentFilter filter)[] matching;
            lock (receivers)
            {
                if (isSticky) sticky[intent.Action] = intent;
                matching = receivers.Where(r => r.filter != null && r.filter.Actions.Contains(intent.Action)).ToArray();
            }
            foreach (var r in matching) Android.App.ActivityHost.Post(() => r.receiver.OnReceive(r.context, intent));
        }
    }

    public partial class ContentResolver : Java.Lang.Object
    {
    }

    public partial interface IDialogInterface : Android.Runtime.IJavaObject
    {
        void Dismiss();
        void Cancel();
    }

    public partial class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public partial interface ISharedPreferences : Android.Runtime.IJavaObject
    {
        ISharedPreferencesEditor Edit();
        string GetString(string key, string defValue);
        int GetInt(string key, int defValue);
        bool GetBoolean(string key, bool defValue);
        long GetLong(string key, long defValue);
        float GetFloat(string key, float defValue);
        bool Contains(string key);
        IDictionary<string, object> All { get; }
    }

    public partial interface ISharedPreferencesEditor : Android.Runtime.IJavaObject
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        ISharedPreferencesEditor Remove(string key);
        ISharedPreferencesEditor Clear();
        bool Commit();
        void Apply();
    }

    /// <summary>Shared preferences kept in memory (the device host persists them).</summary>
    public partial class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        static readonly Dictionary<string, SharedPreferences> files = new Dictionary<string, SharedPreferences>();
        public static Action<string, IDictionary<string, object>> OnCommit;
        public static Func<string, IDictionary<string, object>> OnLoad;
        readonly string name;
        readonly Dictionary<string, object> values;
        SharedPreferences(string name, IDictionary<string, object> initial)
        {
            this.name = name;
            values = initial == null ? new Dictionary<string, object>() : new Dictionary<string, object>(initial);
        }
        public static SharedPreferences Get(string name)
        {
            lock (files)
            {
                if (!files.TryGetValue(name ?? "", out var p))
                    files[name ?? ""] = p = new SharedPreferences(name ?? "", OnLoad?.Invoke(name ?? ""));
                return p;
            }
        }
        /// <summary>A new device: every open preferences file reloads its values from the new data folder.</summary>
        public static void Reset()
        {
            lock (files)
            {
                foreach (var p in files.Values)
                {
                    p.values.Clear();
                    foreach (var kv in OnLoad?.Invoke(p.name) ?? new Dictionary<string, object>()) p.values[kv.Key] = kv.Value;
                }
            }
        }
        public IDictionary<string, object> All => new Dictionary<string, object>(values);
        public bool Contains(string key) => values.ContainsKey(key);
        T Read<T>(string key, T defValue) => values.TryGetValue(key, out var v) && v is T t ? t : defValue;
        public string GetString(string key, string defValue) => values.TryGetValue(key, out var v) ? v as string : defValue;
        /// <summary>
        /// A stored value of another type is converted here, while Android throws a
        /// ClassCastException; GetString gives null and GetBoolean the default instead.
        /// </summary>
        public int GetInt(string key, int defValue) => values.TryGetValue(key, out var v) ? Convert.ToInt32(v) : defValue;
        public bool GetBoolean(string key, bool defValue) => Read(key, defValue);
        public long GetLong(string key, long defValue) => values.TryGetValue(key, out var v) ? Convert.ToInt64(v) : defValue;
        public float GetFloat(string key, float defValue) => values.TryGetValue(key, out var v) ? Convert.ToSingle(v) : defValue;
        public ISharedPreferencesEditor Edit() => new Editor(this);

        partial class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences owner;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            readonly HashSet<string> removed = new HashSet<string>();
            bool clear;
            public Editor(SharedPreferences owner) { this.owner = owner; }
            ISharedPreferencesEditor Put(string key, object value) { changes[key] = value; removed.Remove(key); return this; }
            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
            public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value);
            public ISharedPreferencesEditor PutFloat(string key, float value) => Put(key, value);
            public ISharedPreferencesEditor Remove(string key) { removed.Add(key); changes.Remove(key); return this; }
            public ISharedPreferencesEditor Clear() { clear = true; return this; }
            public bool Commit()
            {
                lock (owner.values)
                {
                    if (clear) owner.values.Clear();
                    foreach (var k in removed) owner.values.Remove(k);
                    foreach (var kv in changes)
                    {
                        if (kv.Value == null) owner.values.Remove(kv.Key);
                        else owner.values[kv.Key] = kv.Value;
                    }
                }
                OnCommit?.Invoke(owner.name, owner.All);
                return true;
            }
            /// <summary>
            /// Writes and calls OnCommit at once on the caller's thread, where Android persists
            /// Apply's changes in the background.
            /// </summary>
            public void Apply() => Commit();
        }
    }

    public partial class Intent : Java.Lang.Object
    {
        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context context, Type type) { Component = new ComponentName(context, type); }
        public Intent(Context context, Java.Lang.Class cls) { Component = new ComponentName(context, cls); }
        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public ComponentName Component { get; set; }
        public ActivityFlags Flags { get; set; }
        public Bundle Extras { get; private set; }
        Bundle Ensure() => Extras ??= new Bundle();
        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetClass(Context context, Type type) { Component = new ComponentName(context, type); return this; }
        public Intent SetPackage(string package) { Package = package; return this; }
        public string Package { get; set; }
        public Intent PutExtra(string name, string value) { Ensure().PutString(name, value); return this; }
        public Intent PutExtra(string name, int value) { Ensure().PutInt(name, value); return this; }
        public Intent PutExtra(string name, bool value) { Ensure().PutBoolean(name, value); return this; }
        public Intent PutExtra(string name, long value) { Ensure().PutLong(name, value); return this; }
        public Intent PutExtra(string name, Android.OS.IParcelable value) { Ensure().PutParcelable(name, value); return this; }
        public Intent PutExtras(Bundle extras) { Ensure().PutAll(extras); return this; }
        public string GetStringExtra(string name) => Extras?.GetString(name);
        public int GetIntExtra(string name, int defaultValue) => Extras == null ? defaultValue : Extras.GetInt(name, defaultValue);
        public bool GetBooleanExtra(string name, bool defaultValue) => Extras == null ? defaultValue : Extras.GetBoolean(name, defaultValue);
        public long GetLongExtra(string name, long defaultValue) => Extras == null ? defaultValue : Extras.GetLong(name, defaultValue);
        public bool HasExtra(string name) => Extras != null && Extras.ContainsKey(name);
        /// <summary>
        /// The category is discarded, while Android adds it to the intent.
        /// </summary>
        public Intent AddCategory(string category) { return this; }
        /// <summary>
        /// Returns the target itself rather than a new chooser intent that wraps it, as Android
        /// does.
        /// </summary>
        public static Intent CreateChooser(Intent target, string title) => target;
        public static Intent CreateChooser(Intent target, Java.Lang.ICharSequence title) => target;

        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionCall = "android.intent.action.CALL";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionPick = "android.intent.action.PICK";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionSend = "android.intent.action.SEND";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string CategoryOpenable = "android.intent.category.OPENABLE";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraAllowMultiple = "android.intent.extra.ALLOW_MULTIPLE";
    }

    [Flags]
    public enum ActivityFlags
    {
        NoHistory = 0x40000000,
        SingleTop = 0x20000000,
        NewTask = 0x10000000,
        MultipleTask = 0x08000000,
        ClearTop = 0x04000000,
        ForwardResult = 0x02000000,
        PreviousIsTop = 0x01000000,
        ExcludeFromRecents = 0x00800000,
        BroughtToFront = 0x00400000,
        ResetTaskIfNeeded = 0x00200000,
        LaunchedFromHistory = 0x00100000,
        ClearWhenTaskReset = 0x00080000,
        NewDocument = 0x00080000,
        NoUserAction = 0x00040000,
        ReorderToFront = 0x00020000,
        NoAnimation = 0x00010000,
        ClearTask = 0x00008000,
        TaskOnHome = 0x00004000,
        GrantReadUriPermission = 0x00000001,
    }

    public partial class BroadcastReceiver : Java.Lang.Object
    {
        public virtual void OnReceive(Context context, Intent intent) { }
    }

    public partial class IntentFilter : Java.Lang.Object
    {
        public IntentFilter() { }
        public IntentFilter(string action) { AddAction(action); }
        public List<string> Actions { get; } = new List<string>();
        public void AddAction(string action) => Actions.Add(action);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; }
        public bool Exported { get; set; }
        public string Label { get; set; }
        public string Name { get; set; }
    }
}

namespace Android.Content.Res
{
    public partial class Resources : Java.Lang.Object
    {
        public static Resources System { get; } = new Resources();
        /// <summary>Host hook: reads a string resource by its id.</summary>
        public static Func<int, string> StringLookup;
        /// <summary>
        /// An unknown id gives an empty string here, where Android throws
        /// Resources.NotFoundException.
        /// </summary>
        public virtual string GetString(int id) => StringLookup?.Invoke(id) ?? "";
        /// <summary>
        /// Uses .NET placeholders such as {0}, while Android formats with Java specifiers such as
        /// %1$s.
        /// </summary>
        public virtual string GetString(int id, params Java.Lang.Object[] formatArgs) => string.Format(GetString(id), formatArgs);
        public virtual Android.Graphics.Drawables.Drawable GetDrawable(int id) => Android.Graphics.Drawables.Drawable.ForResource(id);
        public virtual Android.Graphics.Drawables.Drawable GetDrawable(int id, Theme theme) => Android.Graphics.Drawables.Drawable.ForResource(id);
        public virtual Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
        public virtual Configuration Configuration { get; } = new Configuration();

        public partial class Theme : Java.Lang.Object { }
    }

    public partial class Configuration : Java.Lang.Object
    {
        public float FontScale { get; set; } = 1f;
    }

    public partial class AssetManager : Java.Lang.Object
    {
        /// <summary>
        /// Any file name gives an empty stream, while Android throws FileNotFoundException for a
        /// missing asset.
        /// </summary>
        public System.IO.Stream Open(string fileName) => new System.IO.MemoryStream();
    }
}

namespace Android.OS
{
    public partial interface IParcelable : Android.Runtime.IJavaObject { }

    public partial class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public Bundle() { }
        public bool ContainsKey(string key) => values.ContainsKey(key);
        public ICollection<string> KeySet() => values.Keys;
        public void PutString(string key, string value) => values[key] = value;
        public void PutInt(string key, int value) => values[key] = value;
        public void PutBoolean(string key, bool value) => values[key] = value;
        public void PutLong(string key, long value) => values[key] = value;
        public void PutParcelable(string key, IParcelable value) => values[key] = value;
        public void PutAll(Bundle bundle) { if (bundle != null) foreach (var kv in bundle.values) values[kv.Key] = kv.Value; }
        public string GetString(string key) => values.TryGetValue(key, out var v) ? v?.ToString() : null;
        public string GetString(string key, string defaultValue) => values.TryGetValue(key, out var v) ? v?.ToString() : defaultValue;
        public int GetInt(string key) => GetInt(key, 0);
        public int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public bool GetBoolean(string key) => GetBoolean(key, false);
        public bool GetBoolean(string key, bool defaultValue) => values.TryGetValue(key, out var v) && v is bool b ? b : defaultValue;
        public long GetLong(string key, long defaultValue = 0) => values.TryGetValue(key, out var v) && v is long l ? l : defaultValue;
        public Java.Lang.Object Get(string key) => values.TryGetValue(key, out var v) ? v as Java.Lang.Object ?? (v == null ? null : new Java.Lang.String(v.ToString())) : null;
        public T GetParcelable<T>(string key) where T : class => values.TryGetValue(key, out var v) ? v as T : null;
        public Java.Lang.Object GetParcelable(string key) => values.TryGetValue(key, out var v) ? v as Java.Lang.Object : null;
    }

    public partial class Build
    {
        public partial class VERSION
        {
            /// <summary>
            /// Fixed at API 28, so version checks in the app always take the P branch.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
        }
    }

    public enum BuildVersionCodes
    {
        Base = 1, Kitkat = 19, Lollipop = 21, LollipopMr1 = 22, M = 23, N = 24, NMr1 = 25, O = 26, OMr1 = 27, P = 28, Q = 29, R = 30, S = 31, Tiramisu = 33,
    }
}
