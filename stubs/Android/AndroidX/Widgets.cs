// Stand-in for the Android host (AndroidX.RecyclerView.Widget, AndroidX.SwipeRefreshLayout.Widget, AndroidX.DrawerLayout.Widget, AndroidX.ViewPager.Widget, AndroidX.Fragment.App pager adapters, AndroidX.AppCompat.App.ActionBarDrawerToggle): only the members the app calls.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    public partial class RecyclerView : ViewGroup
    {
        public RecyclerView(Context context) : base(context) { }
        public RecyclerView(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        LayoutManager layout;
        Adapter adapter;

        public virtual void SetLayoutManager(LayoutManager layout) => this.layout = layout;
        public virtual LayoutManager GetLayoutManager() => layout;
        public virtual void SetAdapter(Adapter adapter) => this.adapter = adapter;
        public virtual Adapter GetAdapter() => adapter;

        public abstract partial class Adapter : Java.Lang.Object
        {
            readonly List<AdapterDataObserver> observers = new List<AdapterDataObserver>();
            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public virtual int GetItemViewType(int position) => 0;
            /// <summary>
            /// A repeat registration is ignored here, while AndroidX throws IllegalStateException
            /// for an observer that is already registered.
            /// </summary>
            public virtual void RegisterAdapterDataObserver(AdapterDataObserver observer) { if (!observers.Contains(observer)) observers.Add(observer); }
            public virtual void UnregisterAdapterDataObserver(AdapterDataObserver observer) => observers.Remove(observer);
            public void NotifyDataSetChanged() { foreach (var o in observers.ToArray()) o.OnChanged(); }
        }

        public abstract partial class AdapterDataObserver : Java.Lang.Object
        {
            public virtual void OnChanged() { }
        }

        public abstract partial class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView ?? throw new Java.Lang.Exception("itemView may not be null");
            }
            public View ItemView { get; set; }
        }

        public abstract partial class LayoutManager : Java.Lang.Object
        {
        }
    }

    public partial class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public LinearLayoutManager(Context context) { }
    }
}

namespace AndroidX.SwipeRefreshLayout.Widget
{
    public partial class SwipeRefreshLayout : ViewGroup
    {
        public SwipeRefreshLayout(Context context) : base(context) { }
        public SwipeRefreshLayout(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        public virtual bool Refreshing { get; set; }
        public event EventHandler Refresh;
        /// <summary>
        /// Does nothing in this stub; AndroidX sets the refresh spinner's colours.
        /// </summary>
        public virtual void SetColorSchemeResources(params int[] colorResIds) { }

        /// <summary>The user's pull-to-refresh gesture: shows the spinner and raises Refresh.</summary>
        public void PerformRefresh()
        {
            Refreshing = true;
            Refresh?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The device has no swipe command: a tap on the layout stands for the pull-down gesture.</summary>
        public override bool PerformClick()
        {
            if (!Enabled || Refreshing) return false;
            PerformRefresh();
            return true;
        }
    }
}

namespace AndroidX.DrawerLayout.Widget
{
    public partial class DrawerLayout : ViewGroup
    {
        public DrawerLayout(Context context) : base(context) { }
        public DrawerLayout(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        readonly List<IDrawerListener> listeners = new List<IDrawerListener>();

        /// <summary>The drawer view currently open, if any.</summary>
        public View OpenDrawerView { get; private set; }

        public virtual void AddDrawerListener(IDrawerListener listener) { if (listener != null) listeners.Add(listener); }
        public virtual void RemoveDrawerListener(IDrawerListener listener) => listeners.Remove(listener);

        // The drawer is the child after the main content (DrawerLayout's first child is the content).
        View DrawerView() => ChildCount > 1 ? GetChildAt(ChildCount - 1) : null;

        /// <summary>
        /// Gravity is ignored, and the last child opens, or the layout itself if it has no second
        /// child; AndroidX opens the drawer with that gravity.
        /// </summary>
        public virtual void OpenDrawer(int gravity) => OpenDrawer(DrawerView());
        public virtual void OpenDrawer(View drawerView)
        {
            if (OpenDrawerView != null) return;
            OpenDrawerView = drawerView ?? this;
            foreach (var l in listeners.ToArray()) l.OnDrawerOpened(OpenDrawerView);
        }
        public virtual void CloseDrawers()
        {
            var drawer = OpenDrawerView;
            if (drawer == null) return;
            OpenDrawerView = null;
            foreach (var l in listeners.ToArray()) l.OnDrawerClosed(drawer);
        }
        /// <summary>
        /// True for any gravity while something is open, unlike AndroidX, which checks the drawer
        /// at that gravity.
        /// </summary>
        public virtual bool IsDrawerOpen(int drawerGravity) => OpenDrawerView != null;

        public partial interface IDrawerListener : Android.Runtime.IJavaObject
        {
            void OnDrawerClosed(View drawerView);
            void OnDrawerOpened(View drawerView);
            void OnDrawerSlide(View drawerView, float slideOffset);
            void OnDrawerStateChanged(int newState);
        }
    }
}

namespace AndroidX.ViewPager.Widget
{
    public partial class ViewPager : ViewGroup
    {
        public ViewPager(Context context) : base(context) { }
        public ViewPager(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        PagerAdapter adapter;
        int currentItem;

        public virtual PagerAdapter Adapter
        {
            get => adapter;
            set { adapter = value; currentItem = 0; AdapterChanged?.Invoke(this, EventArgs.Empty); }
        }

        public virtual int CurrentItem
        {
            get => currentItem;
            set => SetCurrentItem(value, true);
        }

        /// <summary>
        /// smoothScroll is ignored, so the page changes at once.
        /// </summary>
        public virtual void SetCurrentItem(int item, bool smoothScroll)
        {
            if (adapter == null || adapter.Count <= 0) return;
            item = Math.Max(0, Math.Min(item, adapter.Count - 1));
            if (item == currentItem) return;
            currentItem = item;
            PageChanged?.Invoke(this, EventArgs.Empty);
        }

        // What TabLayout.SetupWithViewPager follows.
        internal event EventHandler AdapterChanged;
        internal event EventHandler PageChanged;
    }

    public abstract partial class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }
        public abstract bool IsViewFromObject(View view, Java.Lang.Object @object);
        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => throw new Java.Lang.Exception("Required method instantiateItem was not overridden");
        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) => throw new Java.Lang.Exception("Required method destroyItem was not overridden");
        public virtual void StartUpdate(ViewGroup container) { }
        public virtual void FinishUpdate(ViewGroup container) { }
        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) => null;
    }
}

namespace AndroidX.Fragment.App
{
    public abstract partial class FragmentPagerAdapter : AndroidX.ViewPager.Widget.PagerAdapter
    {
        readonly FragmentManager fragmentManager;
        FragmentTransaction currentTransaction;

        public FragmentPagerAdapter(FragmentManager fm) { fragmentManager = fm; }

        public abstract Fragment GetItem(int position);
        public virtual long GetItemId(int position) => position;

        public override void StartUpdate(ViewGroup container)
        {
            if (container.Id == -1) throw new Java.Lang.Exception("ViewPager with adapter " + this + " requires a view id");
        }

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            currentTransaction ??= fragmentManager.BeginTransaction();
            string name = "android:switcher:" + container.Id + ":" + GetItemId(position);
            var fragment = fragmentManager.FindFragmentByTag(name);
            if (fragment == null || !fragment.IsAdded)
            {
                fragment ??= GetItem(position);
                currentTransaction.Add(container.Id, fragment, name);
            }
            return fragment;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            currentTransaction ??= fragmentManager.BeginTransaction();
            currentTransaction.Remove((Fragment)@object);
        }

        public override void FinishUpdate(ViewGroup container)
        {
            if (currentTransaction == null) return;
            currentTransaction.CommitNowAllowingStateLoss();
            currentTransaction = null;
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object @object) => (@object as Fragment)?.View == view;
    }
}

namespace AndroidX.AppCompat.App
{
    public partial class ActionBarDrawerToggle : Java.Lang.Object, AndroidX.DrawerLayout.Widget.DrawerLayout.IDrawerListener
    {
        public ActionBarDrawerToggle(Android.App.Activity activity, AndroidX.DrawerLayout.Widget.DrawerLayout drawerLayout, int openDrawerContentDescRes, int closeDrawerContentDescRes) { }
        public ActionBarDrawerToggle(Android.App.Activity activity, AndroidX.DrawerLayout.Widget.DrawerLayout drawerLayout, AndroidX.AppCompat.Widget.Toolbar toolbar, int openDrawerContentDescRes, int closeDrawerContentDescRes) { }
        /// <summary>
        /// These callbacks do nothing here, so the drawer icon never changes, unlike AndroidX,
        /// which animates it as the drawer moves.
        /// </summary>
        public virtual void OnDrawerClosed(View drawerView) { }
        public virtual void OnDrawerOpened(View drawerView) { }
        public virtual void OnDrawerSlide(View drawerView, float slideOffset) { }
        public virtual void OnDrawerStateChanged(int newState) { }
    }
}
