// Stand-in for the Android host (Android.Widget): only the members the app calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public partial class TextView : View
    {
        public TextView(Context context) : base(context) { }
        public TextView(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        string text = "";
        public virtual string Text
        {
            get => text;
            set
            {
                var before = text;
                // As ViewRootImpl.checkThread: a shown view is changed on the UI thread only.
                if (Parent != null && !(System.Threading.SynchronizationContext.Current is AndroidHost.UiThread))
                    throw new Java.Lang.RuntimeException("Only the original thread that created a view hierarchy can touch its views.");
                text = value ?? "";
                // Setting the same text raises nothing here, but Android's setText notifies the
                // text watchers even when the text is unchanged.
                if (before != text) OnTextSet(before);
            }
        }
        /// <summary>A text change: the text watchers and the TextChanged event, as a user's typing raises them.</summary>
        protected virtual void OnTextSet(string before)
        {
            var now = new Java.Lang.String(text);
            foreach (var w in watchers.ToArray()) w.BeforeTextChanged(new Java.Lang.String(before), 0, before.Length, text.Length);
            foreach (var w in watchers.ToArray()) w.OnTextChanged(now, 0, before.Length, text.Length);
            TextChanged?.Invoke(this, new Android.Text.TextChangedEventArgs(text, 0, before.Length, text.Length));
            var editable = new Android.Text.SpannableStringBuilder(text);
            foreach (var w in watchers.ToArray()) w.AfterTextChanged(editable);
        }
        readonly List<Android.Text.ITextWatcher> watchers = new List<Android.Text.ITextWatcher>();
        public virtual void AddTextChangedListener(Android.Text.ITextWatcher watcher) { if (watcher != null) watchers.Add(watcher); }
        public virtual void RemoveTextChangedListener(Android.Text.ITextWatcher watcher) => watchers.Remove(watcher);
        public event EventHandler<Android.Text.TextChangedEventArgs> TextChanged;
        public virtual Android.Text.InputTypes InputType { get; set; } = Android.Text.InputTypes.ClassText;
        public virtual Android.Graphics.PaintFlags PaintFlags { get; set; }
        public virtual void SetAllCaps(bool allCaps) => AllCaps = allCaps;
        public bool AllCaps { get; private set; }
        public virtual Java.Lang.ICharSequence TextFormatted { get => new Java.Lang.String(Text); set => Text = value?.ToString(); }
        public virtual string Hint { get; set; }
        public virtual Java.Lang.ICharSequence HintFormatted { get => Hint == null ? null : new Java.Lang.String(Hint); set => Hint = value?.ToString(); }
        public virtual string Error { get; set; }
        public virtual float TextSize { get; set; } = 14f;
        public virtual Android.Graphics.Typeface Typeface { get; set; }
        public virtual Android.Graphics.Color CurrentTextColor { get; private set; }
        public virtual GravityFlags Gravity { get; set; }
        public virtual void SetText(string value, BufferType type) => Text = value;
        public virtual void SetText(Java.Lang.ICharSequence value, BufferType type) => Text = value?.ToString();
        public virtual void SetText(int resId) => Text = Context?.GetString(resId);
        public virtual void SetTextColor(Android.Graphics.Color color) => CurrentTextColor = color;
        /// <summary>
        /// The unit is ignored here, so TextSize keeps the raw number; Android converts the size by
        /// the unit.
        /// </summary>
        public virtual void SetTextSize(Android.Util.ComplexUnitType unit, float size) => TextSize = size;
        /// <summary>
        /// The style is ignored here; Android applies it, for example as bold or italic.
        /// </summary>
        public virtual void SetTypeface(Android.Graphics.Typeface tf, Android.Graphics.TypefaceStyle style) => Typeface = tf;
        readonly Android.Graphics.Drawables.Drawable[] compoundDrawables = new Android.Graphics.Drawables.Drawable[4];
        public virtual void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom)
        {
            static Android.Graphics.Drawables.Drawable Of(int id) => id == 0 ? null : Android.Graphics.Drawables.Drawable.ForResource(id);
            SetCompoundDrawablesWithIntrinsicBounds(Of(left), Of(top), Of(right), Of(bottom));
        }
        public virtual void SetCompoundDrawablesWithIntrinsicBounds(Android.Graphics.Drawables.Drawable left, Android.Graphics.Drawables.Drawable top, Android.Graphics.Drawables.Drawable right, Android.Graphics.Drawables.Drawable bottom)
        {
            var ds = new[] { left, top, right, bottom };
            for (int i = 0; i < 4; i++)
            {
                ds[i]?.SetBounds(0, 0, ds[i].IntrinsicWidth, ds[i].IntrinsicHeight);
                compoundDrawables[i] = ds[i];
            }
        }
        /// <summary>The left, top, right and bottom drawables (null where there is none).</summary>
        public virtual Android.Graphics.Drawables.Drawable[] GetCompoundDrawables() => (Android.Graphics.Drawables.Drawable[])compoundDrawables.Clone();

        public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }
    }

    public partial class Button : TextView
    {
        public Button(Context context) : base(context) { }
        public Button(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
    }

    public partial class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
        public EditText(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>The cursor position.</summary>
        public int SelectionStart { get; private set; }
        /// <summary>
        /// There is no range check here; Android throws IndexOutOfBoundsException for an index
        /// outside the text.
        /// </summary>
        public virtual void SetSelection(int index) => SelectionStart = index;
    }

    public partial class AutoCompleteTextView : EditText
    {
        public AutoCompleteTextView(Context context) : base(context) { }
        public AutoCompleteTextView(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>The suggestions shown under the field.</summary>
        public virtual IListAdapter Adapter { get; set; }
        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;
        /// <summary>The highlighted suggestion (-1: none).</summary>
        public virtual int ListSelection { get; set; } = -1;
        /// <summary>Takes the highlighted suggestion: its text goes into the field, then ItemClick, as a tap on it does.</summary>
        public virtual void PerformCompletion()
        {
            int position = ListSelection;
            if (Adapter == null || position < 0 || position >= Adapter.Count) return;
            Text = Adapter.GetItem(position)?.ToString();
            ItemClick?.Invoke(this, new AdapterView.ItemClickEventArgs(null, null, position, Adapter.GetItemId(position)));
        }
    }

    public partial class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        public int ImageResource { get; private set; }
        public Android.Graphics.Bitmap ImageBitmap { get; private set; }
        public Android.Net.Uri ImageUri { get; private set; }
        /// <summary>The drawable shown: the one of the resource, bitmap, uri or drawable last set.</summary>
        public virtual Android.Graphics.Drawables.Drawable Drawable { get; private set; }
        void Show(int resId, Android.Graphics.Bitmap bm, Android.Net.Uri uri, Android.Graphics.Drawables.Drawable drawable)
        {
            ImageResource = resId; ImageBitmap = bm; ImageUri = uri; Drawable = drawable;
        }
        public virtual void SetImageResource(int resId) => Show(resId, null, null, resId == 0 ? null : Android.Graphics.Drawables.Drawable.ForResource(resId));
        public virtual void SetImageBitmap(Android.Graphics.Bitmap bm) => Show(0, bm, null, bm == null ? null : new Android.Graphics.Drawables.BitmapDrawable(bm));
        /// <summary>
        /// A blank drawable stands for the image here; Android loads the image the uri names.
        /// </summary>
        public virtual void SetImageURI(Android.Net.Uri uri) => Show(0, null, uri, uri == null ? null : new Android.Graphics.Drawables.Drawable());
        public virtual void SetImageDrawable(Android.Graphics.Drawables.Drawable drawable) => Show(0, (drawable as Android.Graphics.Drawables.BitmapDrawable)?.Bitmap, null, drawable);
        ScaleType scaleType = ScaleType.FitCenter;
        public virtual void SetScaleType(ScaleType scaleType) => this.scaleType = scaleType;
        public virtual ScaleType GetScaleType() => scaleType;

        public sealed partial class ScaleType : Java.Lang.Object
        {
            readonly string name;
            ScaleType(string name) { this.name = name; }
            public static ScaleType Center { get; } = new ScaleType("CENTER");
            public static ScaleType CenterCrop { get; } = new ScaleType("CENTER_CROP");
            public static ScaleType CenterInside { get; } = new ScaleType("CENTER_INSIDE");
            public static ScaleType FitCenter { get; } = new ScaleType("FIT_CENTER");
            public static ScaleType FitEnd { get; } = new ScaleType("FIT_END");
            public static ScaleType FitStart { get; } = new ScaleType("FIT_START");
            public static ScaleType FitXy { get; } = new ScaleType("FIT_XY");
            public static ScaleType Matrix { get; } = new ScaleType("MATRIX");
            public override string ToString() => name;
        }
    }

    public partial class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
    }

    public partial class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        public virtual Orientation Orientation { get; set; }
    }

    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public partial class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
    }

    public enum ToastLength { Short = 0, Long = 1 }

    public partial class Toast : Java.Lang.Object
    {
        /// <summary>Host hook: a toast was shown.</summary>
        public static Action<string> Shown;
        string text;
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { text = text };
        public static Toast MakeText(Context context, int resId, ToastLength duration) => new Toast { text = context?.GetString(resId) };
        public static Toast MakeText(Context context, Java.Lang.ICharSequence text, ToastLength duration) => new Toast { text = text?.ToString() };
        public virtual void Show() => Shown?.Invoke(text);
        /// <summary>
        /// Ignored here; on Android it sets where the toast appears on screen.
        /// </summary>
        public virtual void SetGravity(GravityFlags gravity, int xOffset, int yOffset) { }
    }
}

namespace Android.Widget
{
    public partial class CompoundButton : Button
    {
        public CompoundButton(Context context) : base(context) { }
        public CompoundButton(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        bool isChecked;
        /// <summary>Setting a new value raises CheckedChange, as on a device.</summary>
        public virtual bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }
        public virtual void Toggle() => Checked = !Checked;
        /// <summary>A tap toggles the button, then the click listeners run.</summary>
        public override bool PerformClick()
        {
            // A disabled button does nothing and returns false here, but Android's performClick
            // toggles it and runs the listeners even when disabled, and returns whether a listener
            // handled the click.
            if (!Enabled) return false;
            Toggle();
            base.PerformClick();
            return true;
        }
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public partial class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }

    public partial class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
    }

    public partial class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
    }

    public partial class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
    }

    public partial class AbsSeekBar : ProgressBar
    {
        public AbsSeekBar(Context context) : base(context) { }
        public AbsSeekBar(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
    }

    public partial class RatingBar : AbsSeekBar
    {
        public RatingBar(Context context) : base(context) { }
        public RatingBar(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
    }

    public partial class TimePicker : FrameLayout
    {
        public TimePicker(Context context) : base(context) { }
        public TimePicker(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        int hour = DateTime.Now.Hour, minute = DateTime.Now.Minute;
        /// <summary>The hour, 0-23; a new value raises TimeChanged.</summary>
        public virtual int Hour { get => hour; set { if (hour == value) return; hour = value; RaiseTimeChanged(); } }
        /// <summary>The minute; a new value raises TimeChanged.</summary>
        public virtual int Minute { get => minute; set { if (minute == value) return; minute = value; RaiseTimeChanged(); } }
        void RaiseTimeChanged() => TimeChanged?.Invoke(this, new TimeChangedEventArgs(this, hour, minute));
        public event EventHandler<TimeChangedEventArgs> TimeChanged;

        public partial class TimeChangedEventArgs : EventArgs
        {
            public TimeChangedEventArgs(TimePicker view, int hourOfDay, int minute) { View = view; HourOfDay = hourOfDay; Minute = minute; }
            public TimePicker View { get; }
            public int HourOfDay { get; }
            public int Minute { get; }
        }
    }

    public partial class DatePicker : FrameLayout
    {
        public DatePicker(Context context) : base(context) { }
        public DatePicker(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>The earliest date that can be picked, in milliseconds since 1970-01-01.</summary>
        public virtual long MinDate { get; set; }
        /// <summary>The latest date that can be picked, in milliseconds since 1970-01-01.</summary>
        public virtual long MaxDate { get; set; }
    }

    // ---- adapters ----

    public partial interface IAdapter : Android.Runtime.IJavaObject
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        int GetItemViewType(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public partial interface IListAdapter : IAdapter { }

    public partial interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }

    public abstract partial class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        public BaseAdapter() { }
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
        public virtual int GetItemViewType(int position) => 0;
        public virtual int ViewTypeCount => 1;
        /// <summary>Tells the views showing this adapter that its items changed.</summary>
        public virtual void NotifyDataSetChanged() => DataSetChanged?.Invoke(this, EventArgs.Empty);
        /// <summary>Host hook: raised by NotifyDataSetChanged (Android's DataSetObserver).</summary>
        public event EventHandler DataSetChanged;
    }

    public abstract partial class BaseAdapter<T> : BaseAdapter
    {
        public BaseAdapter() { }
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => this[position] switch
        {
            null => null,
            Java.Lang.Object o => o,
            string s => new Java.Lang.String(s),
            var other => new Java.Lang.String(other.ToString()),
        };
    }

    public partial interface IFilterable : Android.Runtime.IJavaObject { }

    /// <summary>A list of items shown as text, one TextView an item.</summary>
    public partial class ArrayAdapter : BaseAdapter, IFilterable
    {
        private protected readonly List<object> items;
        readonly Context context;
        readonly int resource, textViewResourceId;
        int dropDownResource;
        private protected ArrayAdapter(Context context, int resource, int textViewResourceId, IEnumerable<object> objects)
        {
            this.context = context; this.resource = resource; this.textViewResourceId = textViewResourceId; dropDownResource = resource;
            items = objects == null ? new List<object>() : objects.ToList();
        }
        public override int Count => items.Count;
        public override Java.Lang.Object GetItem(int position) => items[position] switch
        {
            null => null,
            Java.Lang.Object o => o,
            var other => new Java.Lang.String(other.ToString()),
        };
        public override long GetItemId(int position) => position;
        public virtual int GetPosition(Java.Lang.Object item) => items.FindIndex(x => Equals(x, item) || (x is string s && item is Java.Lang.String && s == item.ToString()));
        public virtual void SetDropDownViewResource(int resource) => dropDownResource = resource;
        public override View GetView(int position, View convertView, ViewGroup parent) => CreateView(position, convertView, parent, resource);
        public override View GetDropDownView(int position, View convertView, ViewGroup parent) => CreateView(position, convertView, parent, dropDownResource);
        View CreateView(int position, View convertView, ViewGroup parent, int layout)
        {
            // Android's own item layouts (Android.Resource.Layout.*, ids 0x01xxxxxx) are a single TextView.
            var view = convertView ?? ((layout >> 24) == 0x01 ? new TextView(context) : LayoutInflater.From(context).Inflate(layout, parent, false));
            var text = textViewResourceId == 0 ? view as TextView : view?.FindViewById<TextView>(textViewResourceId);
            if (text == null) { text = new TextView(context); view = text; }
            text.Text = items[position]?.ToString();
            return view;
        }
    }

    public partial class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) : base(context, textViewResourceId, 0, objects?.Cast<object>()) { }
        public ArrayAdapter(Context context, int textViewResourceId, T[] objects) : base(context, textViewResourceId, 0, objects?.Cast<object>()) { }
        public virtual int GetPosition(T item) => items.IndexOf(item);
    }

    // ---- adapter views ----

    public abstract partial class AdapterView : ViewGroup
    {
        public AdapterView(Context context) : base(context) { }
        public AdapterView(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        protected abstract Java.Lang.Object RawAdapter { get; set; }
        IAdapter CurrentAdapter => RawAdapter as IAdapter;
        public virtual int Count => CurrentAdapter?.Count ?? 0;
        public virtual Java.Lang.Object GetItemAtPosition(int position) => position >= 0 && position < Count ? CurrentAdapter.GetItem(position) : null;
        public virtual long GetItemIdAtPosition(int position) => position >= 0 && position < Count ? CurrentAdapter.GetItemId(position) : long.MinValue;
        public virtual int SelectedItemPosition { get; protected set; } = -1;

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        /// <summary>The user taps item <paramref name="position"/> (its view, if shown, is <paramref name="view"/>).</summary>
        public virtual bool PerformItemClick(View view, int position, long id)
        {
            if (ItemClick == null) return false;
            ItemClick.Invoke(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }
        protected void RaiseItemSelected(View view, int position)
        {
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, view, position, GetItemIdAtPosition(position)));
        }

        public partial class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public partial class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public abstract partial class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        public AdapterView(Context context) : base(context) { }
        public AdapterView(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        public abstract T Adapter { get; set; }
        protected override Java.Lang.Object RawAdapter { get => Adapter as Java.Lang.Object; set => Adapter = value as T; }
    }

    public abstract partial class AbsListView : AdapterView<IListAdapter>
    {
        public AbsListView(Context context) : base(context) { }
        public AbsListView(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        readonly HashSet<int> checkedItems = new HashSet<int>();
        /// <summary>
        /// The choice mode is not checked here; on Android this does nothing while the choice mode
        /// is none.
        /// </summary>
        public virtual void SetItemChecked(int position, bool value) { if (value) checkedItems.Add(position); else checkedItems.Remove(position); }
        public virtual bool IsItemChecked(int position) => checkedItems.Contains(position);
    }

    public partial class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
        public ListView(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        public override IListAdapter Adapter { get; set; }
    }

    public abstract partial class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        public AbsSpinner(Context context) : base(context) { }
        public AbsSpinner(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        ISpinnerAdapter adapter;
        int notifiedPosition = -1;
        bool notifyPosted;
        /// <summary>Setting an adapter with items selects the first one, as on a device.</summary>
        public override ISpinnerAdapter Adapter
        {
            get => adapter;
            set
            {
                adapter = value;
                SelectedItemPosition = notifiedPosition = -1;
                if (value != null && value.Count > 0) SetSelection(0);
            }
        }
        /// <summary>Selects item <paramref name="position"/>. As on a device, ItemSelected comes with the next layout pass
        /// (posted to the UI thread), once, if the selection then differs from the one last reported.</summary>
        public virtual void SetSelection(int position)
        {
            if (position < 0 || position >= Count) return;
            SelectedItemPosition = position;
            if (notifyPosted) return;
            notifyPosted = true;
            Post(() =>
            {
                notifyPosted = false;
                if (SelectedItemPosition == notifiedPosition) return;
                notifiedPosition = SelectedItemPosition;
                RaiseItemSelected(null, notifiedPosition);
            });
        }
    }

    public partial class Spinner : AbsSpinner
    {
        public Spinner(Context context) : base(context) { }
        public Spinner(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
    }
}
