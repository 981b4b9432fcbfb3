// Stand-in for the Android host (AndroidX.Fragment.App, AndroidX.AppCompat.App, AndroidX.AppCompat.Widget): only the members the app calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;

namespace AndroidX.Fragment.App
{
    public partial class FragmentActivity : Android.App.Activity
    {
        FragmentManager supportFragmentManager;
        public virtual FragmentManager SupportFragmentManager => supportFragmentManager ??= new FragmentManager(this);

        // Results of StartActivityForResult calls made by fragments: the request code the activity
        // sees carries the fragment's slot in its upper 16 bits, as in FragmentActivity.
        readonly Dictionary<int, (Fragment fragment, int requestCode)> fragmentRequests = new Dictionary<int, (Fragment, int)>();
        int nextFragmentRequest;

        public virtual void StartActivityFromFragment(Fragment fragment, Intent intent, int requestCode)
        {
            if (requestCode == -1) { StartActivityForResult(intent, -1); return; }
            int code = ((++nextFragmentRequest & 0xffff) << 16) + (requestCode & 0xffff);
            fragmentRequests[code] = (fragment, requestCode);
            StartActivityForResult(intent, code);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SupportFragmentManager.DispatchState(FragmentState.Created);
        }

        protected override void OnStart()
        {
            base.OnStart();
            SupportFragmentManager.DispatchState(FragmentState.Started);
        }

        // As in AndroidX, the fragments resume after the activity's OnResume has returned.
        protected override void OnPostResume()
        {
            base.OnPostResume();
            SupportFragmentManager.DispatchState(FragmentState.Resumed);
        }

        protected override void OnPause()
        {
            SupportFragmentManager.DispatchState(FragmentState.Started);
            base.OnPause();
        }

        protected override void OnStop()
        {
            SupportFragmentManager.DispatchState(FragmentState.ActivityCreated);
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            SupportFragmentManager.DispatchState(FragmentState.Initializing);
            base.OnDestroy();
        }

        public override void OnLowMemory()
        {
            base.OnLowMemory();
            SupportFragmentManager.DispatchLowMemory();
        }

        public override void OnBackPressed()
        {
            if (SupportFragmentManager.PopBackStackImmediate()) return;
            base.OnBackPressed();
        }

        protected override void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Android.App.Result resultCode, Intent data)
        {
            if (fragmentRequests.TryGetValue(requestCode, out var target))
            {
                fragmentRequests.Remove(requestCode);
                target.fragment.OnActivityResult(target.requestCode, (int)resultCode, data);
                return;
            }
            base.OnActivityResult(requestCode, resultCode, data);
        }
    }

    /// <summary>Lifecycle states a fragment moves through (as FragmentManager's internal states).</summary>
    internal enum FragmentState { Initializing = 0, Created = 1, ActivityCreated = 2, Started = 3, Resumed = 4 }

    public partial class Fragment : Java.Lang.Object
    {
        public Fragment() { }
        public virtual FragmentActivity Activity { get; internal set; }
        public virtual Context Context => Activity;
        public virtual View View { get; internal set; }
        public virtual Bundle Arguments { get; set; }
        public virtual string Tag { get; internal set; }
        public virtual bool IsAdded => Activity != null && !removing;
        public virtual bool IsVisible => IsAdded && View != null && View.Visibility == ViewStates.Visible;
        /// <summary>
        /// A detached fragment gets the system resources here, so GetString also works; in
        /// AndroidX, Resources throws IllegalStateException without a host.
        /// </summary>
        public virtual Android.Content.Res.Resources Resources => Activity?.Resources ?? Android.Content.Res.Resources.System;
        public virtual LayoutInflater LayoutInflater => LayoutInflater.From(Activity);
        public virtual FragmentManager FragmentManager => manager;
        public virtual FragmentManager ParentFragmentManager => manager;
        FragmentManager childFragmentManager;
        public virtual FragmentManager ChildFragmentManager => childFragmentManager ??= new FragmentManager(this);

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
        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Android.Content.PM.Permission[] grantResults) { }
        public string GetString(int resId) => Resources.GetString(resId);
        /// <summary>
        /// Both calls silently do nothing when detached, unlike AndroidX, which throws
        /// IllegalStateException.
        /// </summary>
        public virtual void StartActivity(Intent intent) => Activity?.StartActivity(intent);
        public virtual void StartActivityForResult(Intent intent, int requestCode) => Activity?.StartActivityFromFragment(this, intent, requestCode);
        /// <summary>
        /// Empty in this stub: no prompt appears and OnRequestPermissionsResult is never called,
        /// unlike AndroidX, which asks the user and then reports back.
        /// </summary>
        public virtual void RequestPermissions(string[] permissions, int requestCode) { }
        /// <summary>
        /// Throws Java.Lang.Exception here, where AndroidX throws IllegalStateException, so a catch
        /// for that type won't match.
        /// </summary>
        public FragmentActivity RequireActivity() => Activity ?? throw new Java.Lang.Exception("Fragment " + this + " not attached to an activity.");
        public Context RequireContext() => RequireActivity();

        // Managed by FragmentManager.
        internal FragmentManager manager;
        internal FragmentState state;
        internal int containerId;
        internal bool removing;
        internal FragmentManager ChildManagerOrNull => childFragmentManager;

        /// <summary>Creates the fragment's view (DialogFragment puts it into its dialog instead).</summary>
        internal virtual View PerformCreateView(LayoutInflater inflater, ViewGroup container)
        {
            var view = OnCreateView(inflater, container, null);
            if (view != null && container != null && view.Parent == null) container.AddView(view);
            return view;
        }
    }

    public partial class FragmentManager : Java.Lang.Object
    {
        readonly List<Fragment> added = new List<Fragment>();
        readonly List<FragmentTransaction> backStack = new List<FragmentTransaction>();
        readonly List<Action> pending = new List<Action>();
        FragmentState hostState;
        int nextCommitId;

        public FragmentManager(FragmentActivity activity) { Owner = activity; }
        internal FragmentManager(Fragment parent) { ParentFragment = parent; hostState = parent.state; }

        /// <summary>The hosting activity (for a child manager, its parent fragment's activity).</summary>
        public FragmentActivity Owner { get => owner ?? ParentFragment?.Activity; private set => owner = value; }
        FragmentActivity owner;
        internal Fragment ParentFragment { get; }

        public virtual FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
        public virtual int BackStackEntryCount => backStack.Count;
        public virtual void PopBackStack() => Enqueue(() => PopOne());
        public const int PopBackStackInclusive = 1;
        /// <summary>Pops back to the last entry named <paramref name="name"/> (null: the top entry), that entry too with
        /// PopBackStackInclusive (null and inclusive: all). As on a device the entries go in one step: only the
        /// fragments of the state reached come back, the ones in between are destroyed without a view.</summary>
        public virtual void PopBackStack(string name, int flags) => Enqueue(() =>
        {
            bool inclusive = (flags & PopBackStackInclusive) != 0;
            int index = name == null ? (inclusive ? 0 : backStack.Count - 1) : backStack.FindLastIndex(t => t.BackStackName == name);
            if (index < 0 || (name != null && !inclusive && ++index >= backStack.Count)) return;
            var before = added.ToList();
            var touched = new List<Fragment>();
            while (backStack.Count > index)
            {
                var transaction = backStack[backStack.Count - 1];
                backStack.RemoveAt(backStack.Count - 1);
                for (int i = transaction.Ops.Count - 1; i >= 0; i--)
                {
                    var op = transaction.Ops[i];
                    if (op.Kind != FragmentTransaction.OpKind.Remove) { added.Remove(op.Fragment); touched.Add(op.Fragment); }
                    foreach (var f in op.Removed) { added.Remove(f); added.Add(f); touched.Add(f); }
                    op.Removed.Clear();
                }
            }
            foreach (var f in touched.Distinct().Where(f => !added.Contains(f)).ToList()) RemoveFragment(f, false);
            foreach (var f in added.Where(f => !before.Contains(f)).ToList()) AddFragment(f, f.containerId, f.Tag);
        });
        public virtual bool PopBackStackImmediate() { ExecutePendingTransactions(); return PopOne(); }
        public virtual Fragment FindFragmentByTag(string tag) =>
            added.LastOrDefault(f => f.Tag == tag) ?? backStack.SelectMany(t => t.RemovedFragments).LastOrDefault(f => f.Tag == tag);
        public virtual Fragment FindFragmentById(int id) => added.LastOrDefault(f => f.containerId == id);
        /// <summary>
        /// A nested call returns false here, where AndroidX throws IllegalStateException.
        /// </summary>
        public virtual bool ExecutePendingTransactions()
        {
            // A commit made while transactions run (e.g. from a fragment's OnResume) waits its turn.
            if (executing) return false;
            executing = true;
            bool any = false;
            try
            {
                while (pending.Count > 0)
                {
                    var next = pending[0];
                    pending.RemoveAt(0);
                    next();
                    any = true;
                }
            }
            finally { executing = false; }
            return any;
        }
        bool executing;

        void Enqueue(Action action)
        {
            pending.Add(action);
            Android.App.ActivityHost.Post(() => ExecutePendingTransactions());
        }

        internal int Schedule(FragmentTransaction transaction)
        {
            int id = transaction.AddedToBackStack ? nextCommitId++ : -1;
            Enqueue(() => Execute(transaction));
            return id;
        }

        internal void Execute(FragmentTransaction transaction)
        {
            foreach (var op in transaction.Ops)
            {
                switch (op.Kind)
                {
                    case FragmentTransaction.OpKind.Add:
                        AddFragment(op.Fragment, op.ContainerId, op.Tag);
                        break;
                    case FragmentTransaction.OpKind.Replace:
                        foreach (var old in added.Where(f => f.containerId == op.ContainerId && f != op.Fragment).ToList())
                        {
                            op.Removed.Add(old);
                            RemoveFragment(old, transaction.AddedToBackStack);
                        }
                        AddFragment(op.Fragment, op.ContainerId, op.Tag);
                        break;
                    case FragmentTransaction.OpKind.Remove:
                        if (added.Contains(op.Fragment)) { op.Removed.Add(op.Fragment); RemoveFragment(op.Fragment, transaction.AddedToBackStack); }
                        break;
                }
            }
            if (transaction.AddedToBackStack) backStack.Add(transaction);
        }

        bool PopOne()
        {
            if (backStack.Count == 0) return false;
            var transaction = backStack[backStack.Count - 1];
            backStack.RemoveAt(backStack.Count - 1);
            for (int i = transaction.Ops.Count - 1; i >= 0; i--)
            {
                var op = transaction.Ops[i];
                if (op.Kind != FragmentTransaction.OpKind.Remove && added.Contains(op.Fragment)) RemoveFragment(op.Fragment, false);
                foreach (var f in op.Removed) AddFragment(f, f.containerId, f.Tag);
                op.Removed.Clear();
            }
            return true;
        }

        void AddFragment(Fragment fragment, int containerId, string tag)
        {
            if (fragment == null) return;
            fragment.manager = this;
            fragment.containerId = containerId;
            if (tag != null) fragment.Tag = tag;
            fragment.removing = false;
            added.Remove(fragment);
            added.Add(fragment);
            MoveToState(fragment, hostState);
        }

        void RemoveFragment(Fragment fragment, bool keepForBackStack)
        {
            added.Remove(fragment);
            fragment.removing = true;
            MoveToState(fragment, keepForBackStack ? FragmentState.Created : FragmentState.Initializing);
        }

        View HostView() => ParentFragment != null ? ParentFragment.View : Owner?.ContentView;
        ViewGroup FindContainer(int id) => HostView()?.FindViewById(id) as ViewGroup;

        internal void DispatchState(FragmentState state)
        {
            hostState = state;
            if (state >= FragmentState.Created) ExecutePendingTransactions();
            foreach (var f in added.ToList()) MoveToState(f, state);
        }

        internal void DispatchLowMemory()
        {
            foreach (var f in added.ToList()) { f.OnLowMemory(); f.ChildManagerOrNull?.DispatchLowMemory(); }
        }

        void MoveToState(Fragment f, FragmentState target)
        {
            var host = Owner;
            if (f.state < target && host == null) return;
            if (f.state < FragmentState.Created && target >= FragmentState.Created)
            {
                f.Activity = host;
                f.OnAttach(host);
                // Saved state is always null here and OnSaveInstanceState is never called, unlike
                // AndroidX, which passes the saved bundle after recreation.
                f.OnCreate(null);
                f.state = FragmentState.Created;
                f.ChildManagerOrNull?.DispatchState(FragmentState.Created);
            }
            if (f.state < FragmentState.ActivityCreated && target >= FragmentState.ActivityCreated)
            {
                var container = f.containerId != 0 ? FindContainer(f.containerId) : null;
                // As on a device: a container id the host's view doesn't hold is an error.
                if (f.containerId != 0 && container == null)
                    throw new Java.Lang.Exception($"No view found for id 0x{f.containerId:x} for fragment {f.GetType().Name}");
                f.View = f.PerformCreateView(new LayoutInflater(host), container);
                if (f.View != null) f.OnViewCreated(f.View, null);
                f.OnActivityCreated(null);
                f.state = FragmentState.ActivityCreated;
                f.ChildManagerOrNull?.DispatchState(FragmentState.ActivityCreated);
            }
            if (f.state < FragmentState.Started && target >= FragmentState.Started)
            {
                f.OnStart();
                f.state = FragmentState.Started;
                f.ChildManagerOrNull?.DispatchState(FragmentState.Started);
            }
            if (f.state < FragmentState.Resumed && target >= FragmentState.Resumed)
            {
                f.OnResume();
                f.state = FragmentState.Resumed;
                f.ChildManagerOrNull?.DispatchState(FragmentState.Resumed);
            }
            if (f.state == FragmentState.Resumed && target < FragmentState.Resumed)
            {
                f.ChildManagerOrNull?.DispatchState(FragmentState.Started);
                f.OnPause();
                f.state = FragmentState.Started;
            }
            if (f.state == FragmentState.Started && target < FragmentState.Started)
            {
                f.ChildManagerOrNull?.DispatchState(FragmentState.ActivityCreated);
                f.OnStop();
                f.state = FragmentState.ActivityCreated;
            }
            if (f.state == FragmentState.ActivityCreated && target < FragmentState.ActivityCreated)
            {
                f.ChildManagerOrNull?.DispatchState(FragmentState.Created);
                f.OnDestroyView();
                if (f.View?.Parent is ViewGroup parent) parent.RemoveView(f.View);
                f.View = null;
                f.state = FragmentState.Created;
            }
            if (f.state == FragmentState.Created && target < FragmentState.Created)
            {
                f.ChildManagerOrNull?.DispatchState(FragmentState.Initializing);
                f.OnDestroy();
                f.OnDetach();
                f.Activity = null;
                f.state = FragmentState.Initializing;
            }
        }
    }

    public partial class FragmentTransaction : Java.Lang.Object
    {
        internal enum OpKind { Add, Replace, Remove }
        internal sealed class Op
        {
            public OpKind Kind;
            public Fragment Fragment;
            public int ContainerId;
            public string Tag;
            public readonly List<Fragment> Removed = new List<Fragment>();
        }

        internal readonly List<Op> Ops = new List<Op>();
        internal bool AddedToBackStack;
        internal string BackStackName;
        bool committed;
        internal IEnumerable<Fragment> RemovedFragments => Ops.SelectMany(o => o.Removed);

        public FragmentTransaction(FragmentManager manager) { Manager = manager; }
        public FragmentManager Manager { get; }

        FragmentTransaction AddOp(OpKind kind, int containerId, Fragment fragment, string tag)
        {
            Ops.Add(new Op { Kind = kind, ContainerId = containerId, Fragment = fragment, Tag = tag });
            return this;
        }

        public virtual FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);
        public virtual FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => AddOp(OpKind.Replace, containerViewId, fragment, tag);
        public virtual FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);
        public virtual FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => AddOp(OpKind.Add, containerViewId, fragment, tag);
        public virtual FragmentTransaction Add(Fragment fragment, string tag) => AddOp(OpKind.Add, 0, fragment, tag);
        public virtual FragmentTransaction Remove(Fragment fragment) => AddOp(OpKind.Remove, fragment?.containerId ?? 0, fragment, null);
        public virtual FragmentTransaction AddToBackStack(string name) { AddedToBackStack = true; BackStackName = name; return this; }
        /// <summary>
        /// No saved-state check here, unlike AndroidX, where Commit after the host saved its state
        /// throws IllegalStateException.
        /// </summary>
        public virtual int Commit()
        {
            if (committed) throw new Java.Lang.Exception("commit already called");
            committed = true;
            return Manager.Schedule(this);
        }
        public virtual int CommitAllowingStateLoss() => Commit();
        public virtual void CommitNow()
        {
            if (committed) throw new Java.Lang.Exception("commit already called");
            committed = true;
            Manager.Execute(this);
        }
        public virtual void CommitNowAllowingStateLoss() => CommitNow();
    }

    public partial class DialogFragment : Fragment
    {
        public virtual Android.App.Dialog Dialog { get; internal set; }
        public virtual bool Cancelable { get; set; } = true;
        public virtual Android.App.Dialog OnCreateDialog(Bundle savedInstanceState) => new Android.App.Dialog(Activity);
        public virtual void Show(FragmentManager manager, string tag) => manager.BeginTransaction().Add(this, tag).Commit();
        public virtual void Dismiss()
        {
            if (manager != null && IsAdded) manager.BeginTransaction().Remove(this).CommitAllowingStateLoss();
        }
        public virtual void DismissAllowingStateLoss() => Dismiss();

        internal override View PerformCreateView(LayoutInflater inflater, ViewGroup container)
        {
            Dialog = OnCreateDialog(null);
            Dialog?.SetCancelable(Cancelable);
            var view = OnCreateView(inflater, null, null);
            if (view != null) Dialog?.SetContentView(view);
            return view;
        }

        public override void OnStart() { base.OnStart(); Dialog?.Show(); }
        public override void OnDestroyView() { base.OnDestroyView(); Dialog?.Dismiss(); Dialog = null; }
    }
}

namespace AndroidX.AppCompat.App
{
    public partial class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
    {
        public virtual ActionBar SupportActionBar { get; private set; }
        /// <summary>
        /// The toolbar is ignored, unlike AppCompat, which makes it the action bar.
        /// </summary>
        public virtual void SetSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar) { SupportActionBar = new ActionBar(); }
    }

    public partial class ActionBar : Java.Lang.Object
    {
        /// <summary>
        /// These calls do nothing in this stub and Title is only stored, unlike AppCompat, where
        /// they change the bar shown.
        /// </summary>
        public virtual void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) { }
        public virtual void SetHomeButtonEnabled(bool enabled) { }
        public virtual void Hide() { }
        public virtual void Show() { }
        public virtual string Title { get; set; }
    }

    public partial class AppCompatDialog : Android.App.Dialog
    {
        public AppCompatDialog(Context context) : base(context) { }
        public AppCompatDialog(Context context, int theme) : base(context, theme) { }
    }

    public partial class AlertDialog : AppCompatDialog
    {
        const int ButtonPositive = -1, ButtonNegative = -2;
        readonly Dictionary<int, Android.Widget.Button> buttons = new Dictionary<int, Android.Widget.Button>();

        protected AlertDialog(Context context) : base(context) { }

        /// <summary>The title and message the builder set (shown on the screen print).</summary>
        public string Title { get; private set; }
        public string Message { get; private set; }

        /// <summary>The dialog's button for DialogInterface.BUTTON_POSITIVE (-1), NEGATIVE (-2) or NEUTRAL (-3); null if not set.</summary>
        public virtual Android.Widget.Button GetButton(int whichButton) => buttons.TryGetValue(whichButton, out var b) ? b : null;

        void AddButton(int which, string text, EventHandler<DialogClickEventArgs> handler)
        {
            var button = new Android.Widget.Button(Context) { Text = text };
            button.Click += (s, e) =>
            {
                handler?.Invoke(this, new DialogClickEventArgs(which));
                Dismiss();
            };
            buttons[which] = button;
        }

        public partial class Builder : Java.Lang.Object
        {
            string title, message;
            readonly List<(int which, string text, EventHandler<DialogClickEventArgs> handler)> buttonSpecs = new List<(int, string, EventHandler<DialogClickEventArgs>)>();

            public Builder(Context context) { Context = context; }
            public virtual Context Context { get; }

            public virtual Builder SetTitle(string title) { this.title = title; return this; }
            public virtual Builder SetMessage(string message) { this.message = message; return this; }
            public virtual Builder SetMessage(int messageId) { message = Context?.GetString(messageId); return this; }
            public virtual Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(ButtonPositive, text, handler);
            public virtual Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(ButtonNegative, text, handler);

            Builder SetButton(int which, string text, EventHandler<DialogClickEventArgs> handler)
            {
                buttonSpecs.RemoveAll(b => b.which == which);
                buttonSpecs.Add((which, text, handler));
                return this;
            }

            public virtual AlertDialog Create()
            {
                var dialog = new AlertDialog(Context) { Title = title, Message = message };
                foreach (var b in buttonSpecs) dialog.AddButton(b.which, b.text, b.handler);
                return dialog;
            }
        }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public partial class Toolbar : Android.Views.ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
    }

    public partial class SwitchCompat : Android.Widget.CompoundButton
    {
        public SwitchCompat(Context context) : base(context) { }
        public SwitchCompat(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
    }
}
