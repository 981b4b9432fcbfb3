// Stand-in for the Android host (Android.Webkit, and Android.Widget.Toolbar): only the members the app calls.
using Android.Content;

namespace Android.Webkit
{
    public partial class WebView : Android.Views.View
    {
        public WebView(Context context) : base(context) { }
        public WebView(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>The text of the page last loaded, for the screen print.</summary>
        public string Data { get; private set; }
        public virtual void LoadData(string data, string mimeType, string encoding) => Data = data;
    }
}

namespace Android.Widget
{
    public partial class Toolbar : Android.Views.ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        public int NavigationIcon { get; private set; }
        public virtual void SetNavigationIcon(int resId) => NavigationIcon = resId;
    }
}
