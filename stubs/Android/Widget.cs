// Stand-in for the Android host (Android.Widget): only the members the app calls.
using System;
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
                text = value ?? "";
                if (before != text) OnTextSet(before);
            }
        }
        protected virtual void OnTextSet(string before) { }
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
        public virtual void SetTextSize(Android.Util.ComplexUnitType unit, float size) => TextSize = size;
        public virtual void SetTypeface(Android.Graphics.Typeface tf, Android.Graphics.TypefaceStyle style) => Typeface = tf;
        public virtual void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom) { }
        public virtual void SetCompoundDrawablesWithIntrinsicBounds(Android.Graphics.Drawables.Drawable left, Android.Graphics.Drawables.Drawable top, Android.Graphics.Drawables.Drawable right, Android.Graphics.Drawables.Drawable bottom) { }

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
    }

    public partial class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        public int ImageResource { get; private set; }
        public Android.Graphics.Bitmap ImageBitmap { get; private set; }
        public virtual void SetImageResource(int resId) => ImageResource = resId;
        public virtual void SetImageBitmap(Android.Graphics.Bitmap bm) => ImageBitmap = bm;
        public virtual void SetImageDrawable(Android.Graphics.Drawables.Drawable drawable) { }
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
        public virtual void SetGravity(GravityFlags gravity, int xOffset, int yOffset) { }
    }
}
