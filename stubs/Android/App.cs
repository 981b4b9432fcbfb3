// Stand-in for the Android host (Android.App): only the members the app calls.
using System;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
        public string Name { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public bool Exported { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
        public Android.Content.PM.LaunchMode LaunchMode { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class ServiceAttribute : Attribute
    {
        public bool Exported { get; set; }
        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed partial class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class ApplicationAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
    }

    public partial class Application : ContextWrapper
    {
        static Context context;
        /// <summary>The application context; the device host sets it.</summary>
        public static Context Context { get => context ??= new Application(); set => context = value; }
        public virtual void OnCreate() { }
    }

    public enum Result { Canceled = 0, FirstUser = 1, Ok = -1 }

    public partial class Activity : ContextWrapper
    {
        public virtual Intent Intent { get; set; }
        public virtual Window Window { get; } = new Window();
        public virtual bool IsFinishing { get; internal set; }
        public virtual View ContentView { get; protected internal set; }
        public virtual LayoutInflater LayoutInflater => new LayoutInflater(this);
        public virtual Android.Content.PM.ScreenOrientation RequestedOrientation { get; set; }
        FragmentManager fragmentManager;
        public virtual FragmentManager FragmentManager => fragmentManager ??= new FragmentManager(this);
        public virtual Activity Parent => null;
        public virtual string Title { get; set; }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnRestart() { }
        protected virtual void OnPostCreate(Bundle savedInstanceState) { }
        protected virtual void OnPostResume() { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        protected virtual void OnRestoreInstanceState(Bundle savedInstanceState) { }
        protected virtual void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data) { }
        protected virtual void OnNewIntent(Intent intent) { }
        public virtual void OnBackPressed() => Finish();
        public virtual void OnLowMemory() { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Android.Content.PM.Permission[] grantResults) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual bool OnKeyDown([Android.Runtime.GeneratedEnum] Keycode keyCode, KeyEvent e) => false;

        public virtual void SetContentView(int layoutResID) => SetContentView(LayoutInflater.Inflate(layoutResID, null));
        public virtual void SetContentView(View view) { ContentView = view; }
        public virtual View FindViewById(int id) => ContentView?.FindViewById(id);
        public virtual T FindViewById<T>(int id) where T : View => FindViewById(id) as T;
        public virtual void Finish() { IsFinishing = true; ActivityHost.Finish(this); }
        /// <summary>
        /// Finishes only this activity, unlike Android, which also finishes the activities below it
        /// in the task that share its affinity.
        /// </summary>
        public virtual void FinishAffinity() => Finish();
        public virtual void SetResult(Result resultCode) => SetResult(resultCode, null);
        public virtual void SetResult(Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }
        public Result ResultCode { get; private set; } = Result.Canceled;
        public Intent ResultData { get; private set; }
        public virtual void StartActivityForResult(Intent intent, int requestCode) => Host.StartActivity(this, intent, requestCode);
        public virtual void StartActivityForResult(Type activityType, int requestCode) => StartActivityForResult(new Intent(this, activityType), requestCode);
        public virtual void RunOnUiThread(Action action) => ActivityHost.Post(action);
        /// <summary>The device grants every permission: the answer arrives on the UI thread, as after the system prompt.</summary>
        public virtual void RequestPermissions(string[] permissions, int requestCode)
            => ActivityHost.Post(() => OnRequestPermissionsResult(requestCode, permissions, Array.ConvertAll(permissions ?? new string[0], _ => Android.Content.PM.Permission.Granted)));
        public virtual bool ShouldShowRequestPermissionRationale(string permission) => false;
        public virtual void OverridePendingTransition(int enterAnim, int exitAnim) { }

        // Lifecycle entry points for the device host.
        public void PerformCreate(Bundle state) => OnCreate(state);
        public void PerformStart() => OnStart();
        public void PerformResume() => OnResume();
        public void PerformPause() => OnPause();
        public void PerformStop() => OnStop();
        public void PerformDestroy() => OnDestroy();
        public void PerformActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // A result asked for by a framework fragment goes to that fragment, not to the activity.
            if (fragmentRequests.TryGetValue(requestCode, out var fragment))
            {
                fragmentRequests.Remove(requestCode);
                fragment.OnActivityResult(requestCode, resultCode, data);
            }
            else OnActivityResult(requestCode, resultCode, data);
        }

        readonly System.Collections.Generic.Dictionary<int, Fragment> fragmentRequests = new System.Collections.Generic.Dictionary<int, Fragment>();
        public virtual void StartActivityFromFragment(Fragment fragment, Intent intent, int requestCode)
        {
            if (requestCode >= 0 && fragment != null) fragmentRequests[requestCode] = fragment;
            Host.StartActivity(this, intent, requestCode);
        }
    }

    /// <summary>Hook for the device's host: activity stack and UI thread.</summary>
    public static partial class ActivityHost
    {
        public static Action<Activity> OnFinish;
        public static Action<Action> OnPost;
        public static void Finish(Activity activity) => OnFinish?.Invoke(activity);
        public static void Post(Action action) { if (OnPost != null) OnPost(action); else action(); }
    }

    public partial class Service : ContextWrapper
    {
        public virtual void OnCreate() { }
        public virtual void OnDestroy() { }
    }

}

namespace Android.App
{
    public partial class Dialog : Java.Lang.Object, IDialogInterface
    {
        public Dialog(Context context) { Context = context; }
        /// <summary>
        /// The theme is ignored in this stub, while Android styles the dialog with it.
        /// </summary>
        public Dialog(Context context, int themeResId) : this(context) { }
        public virtual Context Context { get; }
        public virtual Window Window { get; } = new Window();
        public virtual bool IsShowing { get; protected set; }
        public virtual View ContentView { get; protected set; }
        public string Title { get; private set; }
        public bool Cancelable { get; private set; } = true;
        public bool CanceledOnTouchOutside { get; private set; } = true;
        bool created;
        IDialogInterfaceOnDismissListener dismissListener;
        IDialogInterfaceOnCancelListener cancelListener;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnStop() { }
        /// <summary>Runs OnCreate once, as showing the dialog the first time does.</summary>
        public virtual void Create() { if (created) return; created = true; OnCreate(null); }
        public virtual void SetContentView(int layoutResID) => SetContentView(LayoutInflater.From(Context).Inflate(layoutResID, null));
        public virtual void SetContentView(View view) => ContentView = view;
        public virtual View FindViewById(int id) => ContentView?.FindViewById(id);
        public virtual T FindViewById<T>(int id) where T : View => FindViewById(id) as T;
        public virtual void SetCancelable(bool flag) => Cancelable = flag;
        public virtual void SetCanceledOnTouchOutside(bool cancel) => CanceledOnTouchOutside = cancel;
        public virtual void SetTitle(string title) => Title = title;
        public virtual void SetTitle(int titleId) => Title = Context?.GetString(titleId);
        /// <summary>
        /// Always true in this stub, while Android throws if the feature is requested after content
        /// was added.
        /// </summary>
        public virtual bool RequestWindowFeature(int featureId) => true;
        public virtual void SetOnDismissListener(IDialogInterfaceOnDismissListener listener) => dismissListener = listener;
        public virtual void SetOnCancelListener(IDialogInterfaceOnCancelListener listener) => cancelListener = listener;
        public virtual void Show()
        {
            if (IsShowing) return;
            Create();
            OnStart();
            IsShowing = true;
            DialogHost.Show(this);
        }
        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            OnStop();
            DialogHost.Dismiss(this);
            dismissListener?.OnDismiss(this);
        }
        public virtual void Cancel()
        {
            if (IsShowing) cancelListener?.OnCancel(this);
            Dismiss();
        }
        public virtual void Hide() { IsShowing = false; DialogHost.Dismiss(this); }
        /// <summary>What the back key (or a tap outside) does to a shown dialog.</summary>
        public virtual void OnBackPressed() { if (Cancelable) Cancel(); }
    }

    /// <summary>Hook for the device's host: shown and dismissed dialogs.</summary>
    public static partial class DialogHost
    {
        public static Action<Java.Lang.Object> OnShow;
        public static Action<Java.Lang.Object> OnDismiss;
        public static void Show(Java.Lang.Object dialog) => OnShow?.Invoke(dialog);
        public static void Dismiss(Java.Lang.Object dialog) => OnDismiss?.Invoke(dialog);
    }
}
