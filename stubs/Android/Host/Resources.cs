// Stand-in for the Android host: the app's resources (the Resource id tables, values/strings.xml, layout/*.xml).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Views;

namespace AndroidHost
{
    public sealed class AppResources
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        readonly Dictionary<string, Dictionary<string, int>> byName = new Dictionary<string, Dictionary<string, int>>();
        readonly Dictionary<string, Dictionary<int, string>> byId = new Dictionary<string, Dictionary<int, string>>();
        readonly Dictionary<string, string> strings = new Dictionary<string, string>();
        readonly Dictionary<string, Type> viewTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        public string Folder { get; }

        public AppResources(Assembly app, string folder)
        {
            Folder = folder;
            var table = app.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Id") != null);
            foreach (var kind in table?.GetNestedTypes() ?? Type.EmptyTypes)
            {
                var names = new Dictionary<string, int>();
                var ids = new Dictionary<int, string>();
                foreach (var f in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                {
                    var value = (int)f.GetValue(null);
                    names[f.Name] = value;
                    ids.TryAdd(value, f.Name);
                }
                byName[kind.Name] = names;
                byId[kind.Name] = ids;
            }
            var values = Path.Combine(folder, "values", "strings.xml");
            if (File.Exists(values))
            {
                foreach (var s in XDocument.Load(values).Root.Elements("string"))
                {
                    strings[(string)s.Attribute("name")] = Unescape(s.Value);
                }
            }
            foreach (var t in typeof(View).Assembly.GetTypes().Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract))
            {
                viewTypes.TryAdd(t.FullName, t);
                if (t.Namespace == "Android.Widget" || t.Namespace == "Android.Views" || t.Namespace == "Android.Webkit")
                {
                    viewTypes.TryAdd(t.Name, t);
                }
            }
            foreach (var t in app.GetTypes().Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract))
            {
                viewTypes.TryAdd(t.FullName, t);
            }
        }

        static string Unescape(string s) => s.Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\n", "\n");

        public int Id(string kind, string name) => byName.TryGetValue(kind, out var n) && n.TryGetValue(name, out var v) ? v : 0;
        public string Name(string kind, int id) => byId.TryGetValue(kind, out var n) && n.TryGetValue(id, out var v) ? v : null;

        public string GetString(int id)
        {
            var name = Name("String", id);
            // An unknown id or name gives null here; Android's getString throws
            // Resources.NotFoundException.
            return name != null && strings.TryGetValue(name, out var s) ? s : null;
        }

        /// <summary>Resolves "@string/x" and plain text.</summary>
        public string Text(string value)
        {
            if (value != null && value.StartsWith("@string/"))
            {
                return strings.TryGetValue(value.Substring(8), out var s) ? s : "";
            }
            return value;
        }

        public View Inflate(Context context, int layoutId)
        {
            var name = Name("Layout", layoutId);
            var file = name == null ? null : Path.Combine(Folder, "layout", name + ".xml");
            if (file == null || !File.Exists(file))
            {
                throw new InvalidOperationException("Resources$NotFoundException: layout " + (name ?? "0x" + layoutId.ToString("x")));
            }
            return Build(context, XDocument.Load(file).Root);
        }

        View Build(Context context, XElement element)
        {
            if (element.Name.LocalName == "include")
            {
                // Attributes on the include element itself, such as android:id, are ignored;
                // Android applies that id to the included root.
                var included = ((string)element.Attribute("layout") ?? "").Replace("@layout/", "");
                return Inflate(context, Id("Layout", included));
            }
            var tag = element.Name.LocalName == "view" ? (string)element.Attribute("class") : element.Name.LocalName;
            var type = ViewType(tag, element.HasElements);
            var view = (View)(type.GetConstructor(new[] { typeof(Context) }) != null
                ? Activator.CreateInstance(type, context)
                : Activator.CreateInstance(type, context, null));
            var id = (string)element.Attribute(android + "id");
            if (id != null)
            {
                view.Id = Id("Id", id.Substring(id.IndexOf('/') + 1));
            }
            switch ((string)element.Attribute(android + "visibility"))
            {
                case "gone": view.Visibility = ViewStates.Gone; break;
                case "invisible": view.Visibility = ViewStates.Invisible; break;
            }
            if ((string)element.Attribute(android + "enabled") == "false")
            {
                view.Enabled = false;
            }
            if (view is Android.Widget.TextView text)
            {
                var value = (string)element.Attribute(android + "text");
                if (value != null) text.Text = Text(value);
                var hint = (string)element.Attribute(android + "hint");
                if (hint != null) text.Hint = Text(hint);
                // Compound drawables (left/start, top, right/end, bottom), as the app reads them back with GetCompoundDrawables.
                int Drawable(params string[] names) => names.Select(n => ((string)element.Attribute(android + n) ?? "").Replace("@drawable/", "")).Where(n => n.Length > 0).Select(n => Id("Drawable", n)).FirstOrDefault();
                int left = Drawable("drawableLeft", "drawableStart"), top = Drawable("drawableTop"), right = Drawable("drawableRight", "drawableEnd"), bottom = Drawable("drawableBottom");
                if (left != 0 || top != 0 || right != 0 || bottom != 0) text.SetCompoundDrawablesWithIntrinsicBounds(left, top, right, bottom);
            }
            var src = (string)element.Attribute(android + "src");
            if (src != null && src.StartsWith("@drawable/") && view is Android.Widget.ImageView image)
            {
                image.SetImageResource(Id("Drawable", src.Substring(10)));
            }
            if ((string)element.Attribute(android + "checked") == "true")
            {
                type.GetProperty("Checked")?.SetValue(view, true);
            }
            if (view is ViewGroup group)
            {
                foreach (var child in element.Elements())
                {
                    group.AddView(Build(context, child));
                }
            }
            return view;
        }

        Type ViewType(string tag, bool hasChildren)
        {
            if (viewTypes.TryGetValue(tag, out var type)) return type;
            var key = tag.Replace(".", "").ToLowerInvariant();
            var simple = tag.Substring(tag.LastIndexOf('.') + 1);
            type = viewTypes.Values.FirstOrDefault(t => key.EndsWith(t.FullName.Replace(".", "").ToLowerInvariant()))
                ?? viewTypes.Values.FirstOrDefault(t => t.Name.Equals(simple, StringComparison.OrdinalIgnoreCase));
            // An unknown tag falls back to FrameLayout or View; Android's LayoutInflater throws
            // InflateException for a class it cannot find.
            return type ?? (hasChildren ? typeof(Android.Widget.FrameLayout) : typeof(View));
        }
    }
}
