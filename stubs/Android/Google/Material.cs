// Stand-in for the Android host (Google.Android.Material.TextField, Google.Android.Material.Tabs): only the members the app calls.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace Google.Android.Material.TextField
{
    public partial class TextInputLayout : global::Android.Widget.LinearLayout
    {
        public TextInputLayout(Context context) : base(context) { }
        public TextInputLayout(Context context, global::Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        string error;
        bool errorEnabled;

        /// <summary>Setting a non-empty error turns the error display on; ErrorEnabled = false clears it.</summary>
        public virtual string Error
        {
            get => errorEnabled ? error : null;
            set
            {
                if (string.IsNullOrEmpty(value)) { error = null; return; }
                errorEnabled = true;
                error = value;
            }
        }

        public virtual bool ErrorEnabled
        {
            get => errorEnabled;
            set { errorEnabled = value; if (!value) error = null; }
        }
    }
}

namespace Google.Android.Material.Tabs
{
    // A HorizontalScrollView on Android; FrameLayout (its base there) here, as nothing in the app needs more.
    public partial class TabLayout : global::Android.Widget.FrameLayout
    {
        public TabLayout(Context context) : base(context) { }
        public TabLayout(Context context, global::Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        readonly List<Tab> tabs = new List<Tab>();
        readonly List<IOnTabSelectedListener> listeners = new List<IOnTabSelectedListener>();
        AndroidX.ViewPager.Widget.ViewPager viewPager;
        Tab selected;

        public virtual int TabCount => tabs.Count;
        public virtual Tab GetTabAt(int index) => index >= 0 && index < tabs.Count ? tabs[index] : null;

        public virtual void AddOnTabSelectedListener(IOnTabSelectedListener listener) { if (listener != null && !listeners.Contains(listener)) listeners.Add(listener); }

        public virtual void SetScrollPosition(int position, float positionOffset, bool updateSelectedText) { }

        public virtual void SetupWithViewPager(AndroidX.ViewPager.Widget.ViewPager viewPager)
        {
            if (this.viewPager != null)
            {
                this.viewPager.AdapterChanged -= OnPagerAdapterChanged;
                this.viewPager.PageChanged -= OnPagerPageChanged;
            }
            this.viewPager = viewPager;
            if (viewPager == null) { tabs.Clear(); selected = null; return; }
            viewPager.AdapterChanged += OnPagerAdapterChanged;
            viewPager.PageChanged += OnPagerPageChanged;
            PopulateFromPager();
        }

        void OnPagerAdapterChanged(object sender, EventArgs e) => PopulateFromPager();
        void OnPagerPageChanged(object sender, EventArgs e) => GetTabAt(viewPager.CurrentItem)?.Select();

        void PopulateFromPager()
        {
            tabs.Clear();
            selected = null;
            var adapter = viewPager?.Adapter;
            if (adapter == null) return;
            for (int i = 0; i < adapter.Count; i++)
                tabs.Add(new Tab(this, i) { Text = adapter.GetPageTitleFormatted(i)?.ToString() });
            selected = GetTabAt(viewPager.CurrentItem);
        }

        internal void SelectTab(Tab tab)
        {
            var previous = selected;
            if (previous == tab)
            {
                foreach (var l in listeners.ToArray()) l.OnTabReselected(tab);
                return;
            }
            selected = tab;
            if (previous != null) foreach (var l in listeners.ToArray()) l.OnTabUnselected(previous);
            foreach (var l in listeners.ToArray()) l.OnTabSelected(tab);
            if (viewPager != null && viewPager.CurrentItem != tab.Position) viewPager.SetCurrentItem(tab.Position, true);
        }

        public partial class Tab : Java.Lang.Object
        {
            readonly TabLayout parent;
            internal Tab(TabLayout parent, int position) { this.parent = parent; Position = position; }
            public virtual int Position { get; }
            public virtual string Text { get; set; }
            /// <summary>A tap on the tab.</summary>
            public virtual void Select() => parent.SelectTab(this);
            public virtual bool IsSelected => parent.selected == this;
        }

        public partial interface IOnTabSelectedListener : global::Android.Runtime.IJavaObject
        {
            void OnTabReselected(Tab tab);
            void OnTabSelected(Tab tab);
            void OnTabUnselected(Tab tab);
        }
    }
}
