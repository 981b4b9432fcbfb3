// Stand-in for the Android host (Android.Text, Android.Text.Style, Android.Text.Format): only the members the app calls.
using System;
using System.Collections.Generic;
using System.Text;
using Java.Lang;

namespace Android.Text
{
    public partial interface INoCopySpan : Android.Runtime.IJavaObject { }

    public partial interface ISpanned : ICharSequence, Android.Runtime.IJavaObject { }

    public partial interface ISpannable : ISpanned
    {
        void SetSpan(Java.Lang.Object what, int start, int end, [Android.Runtime.GeneratedEnum] SpanTypes flags);
    }

    public partial interface IEditable : ISpannable { }

    public partial interface ITextWatcher : INoCopySpan
    {
        void AfterTextChanged(IEditable s);
        void BeforeTextChanged(ICharSequence s, int start, int count, int after);
        void OnTextChanged(ICharSequence s, int start, int before, int count);
    }

    [Flags]
    public enum SpanTypes
    {
        InclusiveExclusive = 17, InclusiveInclusive = 18, ExclusiveExclusive = 33, ExclusiveInclusive = 34,
    }

    [Flags]
    public enum InputTypes
    {
        Null = 0, ClassText = 1, ClassNumber = 2, ClassPhone = 3, ClassDatetime = 4,
        TextVariationEmailAddress = 32, TextVariationPersonName = 96, TextVariationPassword = 128,
        TextVariationVisiblePassword = 144, NumberVariationPassword = 16,
    }

    /// <summary>Text with style spans: the spans are kept, the characters are what count here.</summary>
    public partial class SpannableString : Java.Lang.Object, ISpannable
    {
        readonly string text;
        readonly List<(Java.Lang.Object what, int start, int end)> spans = new List<(Java.Lang.Object, int, int)>();
        public SpannableString(string source) { text = source ?? ""; }
        public SpannableString(ICharSequence source) { text = source?.ToString() ?? ""; }
        /// <summary>
        /// Bounds are not checked here; Android throws IndexOutOfBoundsException when start or end
        /// lies outside the text.
        /// </summary>
        public virtual void SetSpan(Java.Lang.Object what, int start, int end, [Android.Runtime.GeneratedEnum] SpanTypes flags) => spans.Add((what, start, end));
        public int Length() => text.Length;
        public char CharAt(int index) => text[index];
        public override string ToString() => text;
        public IEnumerator<char> GetEnumerator() => text.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => text.GetEnumerator();
    }

    /// <summary>Mutable text; also the IEditable that an EditText hands to its text watchers.</summary>
    public partial class SpannableStringBuilder : Java.Lang.Object, IEditable
    {
        readonly StringBuilder text = new StringBuilder();
        public SpannableStringBuilder() { }
        public SpannableStringBuilder(string text) { this.text.Append(text); }
        public virtual SpannableStringBuilder Append(ICharSequence text) { this.text.Append(text?.ToString()); return this; }
        public SpannableStringBuilder Append(string text) { this.text.Append(text); return this; }
        /// <summary>
        /// The span is dropped and only the characters remain; Android keeps it on the text.
        /// </summary>
        public virtual void SetSpan(Java.Lang.Object what, int start, int end, [Android.Runtime.GeneratedEnum] SpanTypes flags) { }
        public int Length() => text.Length;
        public char CharAt(int index) => text[index];
        public override string ToString() => text.ToString();
        public IEnumerator<char> GetEnumerator() => text.ToString().GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public partial class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after)
        {
            Text = text; Start = start; BeforeCount = before; AfterCount = after;
        }
        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }
}

namespace Android.Text.Style
{
    public partial class CharacterStyle : Java.Lang.Object { }

    public partial class MetricAffectingSpan : CharacterStyle { }

    public partial class StyleSpan : MetricAffectingSpan
    {
        public StyleSpan([Android.Runtime.GeneratedEnum] Android.Graphics.TypefaceStyle style) { Style = style; }
        public virtual Android.Graphics.TypefaceStyle Style { get; }
    }
}

namespace Android.Text.Format
{
    public partial class DateFormat : Java.Lang.Object
    {
        /// <summary>The device's clock setting: 12-hour, as on a US device.</summary>
        public static bool Is24HourFormat(Android.Content.Context context) => false;
    }
}
