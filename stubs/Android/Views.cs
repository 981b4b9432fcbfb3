// Stand-in for the Android host (Android.Views): only the members the app calls.
using System;
using System.Collections.Generic;
using Android.Content;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    [Flags]
    public enum SoftInput { StateUnspecified = 0, StateUnchanged = 1, StateHidden = 2, StateAlwaysHidden = 3, StateVisible = 4, StateAlwaysVisible = 5, AdjustUnspecified = 0, AdjustResize = 16, AdjustPan = 32, AdjustNothing = 48 }

    public partial class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; }
        public View(Context context, Android.Util.IAttributeSet attrs) : this(context) { }
        public virtual Context Context { get; }
        public virtual int Id { get; set; } = -1;
        public virtual ViewStates Visibility { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public virtual bool Clickable { get; set; } = true;
        public virtual bool Focusable { get; set; } = true;
        public virtual bool Selected { get; set; }
        public virtual Java.Lang.Object Tag { get; set; }
        public virtual IViewParent Parent { get; internal set; }
        public virtual ViewGroup.LayoutParams LayoutParameters { get; set; }
        public virtual Android.Graphics.Drawables.Drawable Background { get; set; }
        public virtual float Alpha { get; set; } = 1f;
        public virtual int Width { get; set; }
        public virtual int Height { get; set; }
        public virtual int Left { get; set; }
        public virtual int Right { get; set; }
        public virtual int Top { get; set; }
        public virtual int Bottom { get; set; }
        public virtual bool IsFocused { get; set; }
        public virtual string TransitionName { get; set; }
        public virtual bool VerticalScrollBarEnabled { get; set; } = true;

        public event EventHandler Click;
        public event EventHandler<LongClickEventArgs> LongClick;
        public event EventHandler<TouchEventArgs> Touch;
        public event EventHandler<FocusChangeEventArgs> FocusChange;

        IOnClickListener clickListener;
        public virtual void SetOnClickListener(IOnClickListener l) => clickListener = l;
        public virtual bool PerformClick()
        {
            // A disabled view returns false without calling anything; Android's performClick calls
            // the click listener even when the view is disabled.
            if (!Enabled) return false;
            clickListener?.OnClick(this);
            Click?.Invoke(this, EventArgs.Empty);
            return clickListener != null || Click != null;
        }
        public virtual bool PerformLongClick() { LongClick?.Invoke(this, new LongClickEventArgs(true)); return true; }
        IOnTouchListener touchListener;
        public virtual void SetOnTouchListener(IOnTouchListener l) => touchListener = l;
        /// <summary>A touch of the user: the touch listener first, then the Touch event; true when one handled it.</summary>
        public virtual bool RaiseTouch(MotionEvent e)
        {
            if (touchListener != null && touchListener.OnTouch(this, e)) return true;
            var args = new TouchEventArgs(Touch != null, e);
            Touch?.Invoke(this, args);
            return args.Handled;
        }
        public virtual IOnFocusChangeListener OnFocusChangeListener { get; set; }
        public virtual void RaiseFocusChange(bool hasFocus)
        {
            IsFocused = hasFocus;
            OnFocusChangeListener?.OnFocusChange(this, hasFocus);
            FocusChange?.Invoke(this, new FocusChangeEventArgs(false, hasFocus));
        }
        public bool HasClickHandler => clickListener != null || Click != null;
        public bool HasTouchHandler => touchListener != null || Touch != null;
        /// <summary>The token of the window the view is attached to (there are no windows here).</summary>
        public virtual Android.OS.IBinder WindowToken => null;

        /// <summary>
        /// A view with no id (-1) matches a lookup for -1 here; Android returns null for that id.
        /// </summary>
        public virtual View FindViewById(int id) => id == Id ? this : null;
        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;
        public virtual View FindViewWithTag(Java.Lang.Object tag) => Equals(Tag, tag) ? this : null;
        public virtual View RootView { get { View v = this; while (v.Parent is View p) v = p; return v; } }
        public virtual bool Post(Action action) { Android.App.ActivityHost.Post(action); return true; }
        /// <summary>
        /// The delay is ignored and the action is queued at once, where Android waits delayMillis.
        /// </summary>
        public virtual bool PostDelayed(Action action, long delayMillis) => Post(action);
        /// <summary>Moves the window's focus here: the view that had it hears it lose focus, then this one hears it gain it.</summary>
        public virtual bool RequestFocus()
        {
            // Focusable, Enabled and Visibility are not checked, so this always returns true;
            // Android returns false for a view that cannot take focus.
            if (IsFocused) return true;
            FocusedIn(RootView)?.RaiseFocusChange(false);
            RaiseFocusChange(true);
            return true;
        }
        public virtual void ClearFocus() { if (IsFocused) RaiseFocusChange(false); }
        static View FocusedIn(View view)
        {
            if (view.IsFocused) return view;
            if (view is ViewGroup group)
            {
                foreach (var child in group.Children)
                {
                    var focused = FocusedIn(child);
                    if (focused != null) return focused;
                }
            }
            return null;
        }
        public virtual void SetBackgroundColor(Android.Graphics.Color color) { BackgroundColor = color; }
        public Android.Graphics.Color BackgroundColor { get; private set; }
        public virtual void SetBackgroundResource(int resid) { BackgroundResource = resid; }
        public int BackgroundResource { get; private set; }
        public virtual void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable d) => Background = d;
        public virtual void SetPadding(int left, int top, int right, int bottom) { }
        public virtual void Invalidate() { }
        public virtual void RequestLayout() { }
        public virtual void BringToFront() { }

        public partial interface IOnClickListener : Android.Runtime.IJavaObject
        {
            void OnClick(View v);
        }

        public partial interface IOnTouchListener : Android.Runtime.IJavaObject
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public partial interface IOnFocusChangeListener : Android.Runtime.IJavaObject
        {
            void OnFocusChange(View v, bool hasFocus);
        }

        public partial class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }

        public partial class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }

        public partial class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool handled, bool hasFocus) { Handled = handled; HasFocus = hasFocus; }
            public bool Handled { get; set; }
            public bool HasFocus { get; }
        }
    }

    public partial interface IViewParent : Android.Runtime.IJavaObject { }

    public enum DescendantFocusability { BeforeDescendants = 131072, AfterDescendants = 262144, BlockDescendants = 393216 }

    public partial class ViewGroup : View, IViewParent
    {
        readonly List<View> children = new List<View>();
        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        public virtual DescendantFocusability DescendantFocusability { get; set; } = DescendantFocusability.BeforeDescendants;
        public virtual int ChildCount => children.Count;
        public virtual View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;
        public IReadOnlyList<View> Children => children;
        public virtual void AddView(View child) => AddView(child, -1);
        public virtual void AddView(View child, int index)
        {
            if (child == null) return;
            // A child that already has a parent is moved here; Android throws
            // IllegalStateException instead.
            if (child.Parent is ViewGroup old) old.RemoveView(child);
            child.Parent = this;
            if (index < 0 || index > children.Count) children.Add(child); else children.Insert(index, child);
        }
        public virtual void AddView(View child, LayoutParams lp) { child.LayoutParameters = lp; AddView(child); }
        /// <summary>
        /// Width and height are dropped; Android gives the child layout params of that size.
        /// </summary>
        public virtual void AddView(View child, int width, int height) => AddView(child);
        public virtual void RemoveView(View child) { if (children.Remove(child)) child.Parent = null; }
        public virtual void RemoveViewAt(int index) => RemoveView(GetChildAt(index));
        public virtual void RemoveAllViews() { foreach (var c in children) c.Parent = null; children.Clear(); }
        public override View FindViewById(int id)
        {
            if (id == Id) return this;
            foreach (var c in children.ToArray())
            {
                var found = c.FindViewById(id);
                if (found != null) return found;
            }
            return null;
        }
        public override View FindViewWithTag(Java.Lang.Object tag)
        {
            if (Equals(Tag, tag)) return this;
            foreach (var c in children.ToArray())
            {
                var found = c.FindViewWithTag(tag);
                if (found != null) return found;
            }
            return null;
        }

        public partial class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;
            public const int FillParent = -1;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }

        public partial class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
            public void SetMargins(int left, int top, int right, int bottom) { LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom; }
        }
    }

    public partial class LayoutInflater : Java.Lang.Object
    {
        /// <summary>Host hook: builds the view tree of a layout resource.</summary>
        public static Func<Context, int, View> Inflater;
        public LayoutInflater(Context context) { Context = context; }
        public Context Context { get; }
        public static LayoutInflater From(Context context) => new LayoutInflater(context);
        public virtual View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);
        public virtual View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            // With no Inflater hook set, an empty FrameLayout comes back; Android would inflate
            // the layout or throw.
            var view = Inflater?.Invoke(Context, resource) ?? new Android.Widget.FrameLayout(Context);
            if (attachToRoot && root != null) { root.AddView(view); return root; }
            return view;
        }
    }

    public partial class Window : Java.Lang.Object
    {
        public virtual void SetStatusBarColor(Android.Graphics.Color color) { }
        public virtual void AddFlags(WindowManagerFlags flags) { }
        public virtual void ClearFlags(WindowManagerFlags flags) { }
        public virtual void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) { }
        public virtual void SetSoftInputMode(SoftInput mode) { }
        public virtual void RequestFeature(WindowFeatures featureId) { }
        public virtual void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable drawable) { }
        public virtual void SetLayout(int width, int height) { }
        public virtual View DecorView { get; } = null;
        public virtual WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();
    }

    public partial class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(-1, -1) { }
        public GravityFlags Gravity { get; set; }
    }

    [Flags]
    public enum WindowManagerFlags { DrawsSystemBarBackgrounds = unchecked((int)0x80000000), TranslucentStatus = 0x04000000, Fullscreen = 0x00000400, NotTouchable = 0x00000010, KeepScreenOn = 0x00000080, DimBehind = 0x00000002, LayoutNoLimits = 0x00000200 }

    public enum WindowFeatures { NoTitle = 1 }

    [Flags]
    public enum GravityFlags { NoGravity = 0, Left = 3, Right = 5, Top = 48, Bottom = 80, CenterHorizontal = 1, CenterVertical = 16, Center = 17, Start = 8388611, End = 8388613 }

    public enum Keycode { Back = 4, Enter = 66 }

    public partial class KeyEvent : Java.Lang.Object { }

    public partial interface IMenuItem : Android.Runtime.IJavaObject
    {
        int ItemId { get; }
    }

    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }

    public partial class MotionEvent : Java.Lang.Object
    {
        public MotionEvent(MotionEventActions action, float x, float y) { Action = action; RawX = x; RawY = y; }
        public virtual MotionEventActions Action { get; }
        public virtual float RawX { get; }
        public virtual float RawY { get; }
        public virtual float GetX() => RawX;
        public virtual float GetY() => RawY;
    }
}

namespace Android.Views.InputMethods
{
    [System.Flags]
    public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }

    /// <summary>The soft keyboard: there is none, so hiding it is done at once.</summary>
    public partial class InputMethodManager : Java.Lang.Object
    {
        public virtual bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, [Android.Runtime.GeneratedEnum] HideSoftInputFlags flags) => true;
    }
}

namespace Android.OS
{
    public partial interface IBinder : Android.Runtime.IJavaObject { }
}
