// Stand-in for the Android host (AndroidX.AppCompat.App, AndroidX.Fragment.App): only the members the app calls.
using System;
using Android.Content;
using Android.OS;
using Android.Views;

namespace AndroidX.Fragment.App
{
    public partial class FragmentActivity : Android.App.Activity
    {
        FragmentManager supportFragmentManager;
        public virtual FragmentManager SupportFragmentManager => supportFragmentManager ??= new FragmentManager(this);
    }

    public partial class Fragment : Java.Lang.Object
    {
        public Fragment() { }
        public virtual FragmentActivity Activity { get; internal set; }
        public virtual Context Context => Activity;
        public virtual View View { get; internal set; }
        public virtual Bundle Arguments { get; set; }
        public virtual string Tag { get; internal set; }
        public virtual bool IsAdded => Activity != null;
        public virtual bool IsVisible => IsAdded;
        public virtual Android.Content.Res.Resources Resources => Activity?.Resources ?? Android.Content.Res.Resources.System;
        public virtual FragmentManager FragmentManager => Activity?.SupportFragmentManager;
        public virtual FragmentManager ParentFragmentManager => FragmentManager;
        FragmentManager childFragmentManager;
        public virtual FragmentManager ChildFragmentManager => childFragmentManager ??= new FragmentManager(Activity);
        public virtual void OnAttach(Context context) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }
        public virtual void OnLowMemory() { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Android.App.Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Android.Content.PM.Permission[] grantResults) { }
        public virtual string GetString(int resId) => Resources.GetString(resId);
        public virtual void StartActivity(Intent intent) => Activity?.StartActivity(intent);
        public virtual void StartActivityForResult(Intent intent, int requestCode) => Activity?.StartActivityForResult(intent, requestCode);
        public virtual void RequestPermissions(string[] permissions, int requestCode) { }
        public FragmentActivity RequireActivity() => Activity;
        public Context RequireContext() => Activity;

        internal void Attach(FragmentActivity activity, string tag) { Activity = activity; Tag = tag; }
        internal void Detach() { Activity = null; }
    }

    public partial class FragmentManager : Java.Lang.Object
    {
        public FragmentManager(FragmentActivity activity) { Owner = activity; }
        public FragmentActivity Owner { get; }
        public virtual FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
        public virtual int BackStackEntryCount => 0;
        public virtual void PopBackStack() { }
        public virtual bool PopBackStackImmediate() => false;
        public virtual Fragment FindFragmentByTag(string tag) => null;
        public virtual Fragment FindFragmentById(int id) => null;
        public virtual bool ExecutePendingTransactions() => true;
    }

    public partial class FragmentTransaction : Java.Lang.Object
    {
        public FragmentTransaction(FragmentManager manager) { Manager = manager; }
        public FragmentManager Manager { get; }
        public virtual FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);
        public virtual FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => this;
        public virtual FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);
        public virtual FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => this;
        public virtual FragmentTransaction Add(Fragment fragment, string tag) => this;
        public virtual FragmentTransaction Remove(Fragment fragment) => this;
        public virtual FragmentTransaction AddToBackStack(string name) => this;
        public virtual int Commit() => 0;
        public virtual int CommitAllowingStateLoss() => Commit();
        public virtual void CommitNow() => Commit();
    }

    public partial class DialogFragment : Fragment
    {
        public virtual Android.App.Dialog Dialog { get; internal set; }
        public virtual bool Cancelable { get; set; } = true;
        public virtual Android.App.Dialog OnCreateDialog(Bundle savedInstanceState) => null;
        public virtual void Show(FragmentManager manager, string tag) { }
        public virtual void Dismiss() { }
        public virtual void DismissAllowingStateLoss() => Dismiss();
    }
}

namespace AndroidX.AppCompat.App
{
    public partial class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
    {
        public virtual ActionBar SupportActionBar { get; private set; }
        public virtual void SetSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar) { SupportActionBar = new ActionBar(); }
    }

    public partial class ActionBar : Java.Lang.Object
    {
        public virtual void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) { }
        public virtual void SetHomeButtonEnabled(bool enabled) { }
        public virtual void Hide() { }
        public virtual void Show() { }
        public virtual string Title { get; set; }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public partial class Toolbar : Android.Views.ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
    }
}
