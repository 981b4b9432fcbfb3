// Stand-in for the Android host: the device's layout pass (adapter items on screen), finding and tapping views, and the screen print.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace AndroidHost
{
    public sealed partial class AndroidDevice
    {
        readonly Dictionary<View, (object adapter, int version, int selected)> laidOut = new Dictionary<View, (object, int, int)>();
        readonly Dictionary<object, int> versions = new Dictionary<object, int>();

        sealed class Observer : RecyclerView.AdapterDataObserver
        {
            readonly Action changed;
            public Observer(Action changed) { this.changed = changed; }
            public override void OnChanged() => changed();
        }

        int Version(object adapter)
        {
            if (!versions.ContainsKey(adapter))
            {
                versions[adapter] = 0;
                if (adapter is BaseAdapter list) list.DataSetChanged += (s, e) => versions[adapter]++;
                if (adapter is RecyclerView.Adapter recycler) recycler.RegisterAdapterDataObserver(new Observer(() => versions[adapter]++));
            }
            return versions[adapter];
        }

        /// <summary>The layout pass: every list, spinner, pager and recycler on screen asks its adapter for its items' views.</summary>
        void Layout(View view)
        {
            if (view == null || view.Visibility != ViewStates.Visible) return;
            switch (view)
            {
                case AbsSpinner spinner when spinner.Adapter != null:
                    if (Changed(spinner, spinner.Adapter, spinner.SelectedItemPosition))
                    {
                        spinner.RemoveAllViews();
                        if (spinner.SelectedItemPosition >= 0 && spinner.SelectedItemPosition < spinner.Adapter.Count)
                            spinner.AddView(spinner.Adapter.GetView(spinner.SelectedItemPosition, null, spinner));
                    }
                    break;
                case AdapterView list when list.GetType().GetProperty("Adapter")?.GetValue(list) is IAdapter adapter:
                    if (Changed(list, adapter, 0))
                    {
                        list.RemoveAllViews();
                        for (var i = 0; i < adapter.Count; i++) list.AddView(adapter.GetView(i, null, list));
                    }
                    break;
                case RecyclerView recycler when recycler.GetAdapter() != null:
                    var items = recycler.GetAdapter();
                    if (Changed(recycler, items, 0))
                    {
                        recycler.RemoveAllViews();
                        for (var i = 0; i < items.ItemCount; i++)
                        {
                            var holder = items.OnCreateViewHolder(recycler, items.GetItemViewType(i));
                            items.OnBindViewHolder(holder, i);
                            recycler.AddView(holder.ItemView);
                        }
                    }
                    break;
                case AndroidX.ViewPager.Widget.ViewPager pager when pager.Adapter != null && pager.Adapter.Count > 0:
                    if (Changed(pager, pager.Adapter, pager.CurrentItem))
                    {
                        pager.Adapter.StartUpdate(pager);
                        foreach (var page in pages.Where(p => p.Key.pager == pager && p.Key.position != pager.CurrentItem).ToList())
                        {
                            pager.Adapter.DestroyItem(pager, page.Key.position, page.Value);
                            pages.Remove(page.Key);
                        }
                        if (!pages.ContainsKey((pager, pager.CurrentItem)))
                            pages[(pager, pager.CurrentItem)] = pager.Adapter.InstantiateItem(pager, pager.CurrentItem);
                        pager.Adapter.FinishUpdate(pager);
                    }
                    break;
            }
            if (view is ViewGroup group)
            {
                foreach (var child in Visible(group)) Layout(child);
            }
        }

        readonly Dictionary<(View pager, int position), Java.Lang.Object> pages = new Dictionary<(View, int), Java.Lang.Object>();

        bool Changed(View view, object adapter, int selected)
        {
            var version = Version(adapter);
            if (laidOut.TryGetValue(view, out var last) && last.adapter == adapter && last.version == version && last.selected == selected) return false;
            laidOut[view] = (adapter, version, selected);
            return true;
        }

        /// <summary>The children on screen: a closed drawer shows only its content, a pager only its current page.</summary>
        IEnumerable<View> Visible(ViewGroup group)
        {
            var children = group.Children.ToArray();
            if (group is AndroidX.DrawerLayout.Widget.DrawerLayout drawer && children.Length > 1)
            {
                return drawer.OpenDrawerView == null ? children.Take(1) : children.Take(1).Append(drawer.OpenDrawerView).Distinct();
            }
            if (group is AndroidX.ViewPager.Widget.ViewPager pager && pages.TryGetValue((pager, pager.CurrentItem), out var shown))
            {
                return children.Where(c => pager.Adapter.IsViewFromObject(c, shown));
            }
            return children;
        }

        void LayoutAll()
        {
            foreach (var root in Roots().ToList()) Layout(root);
        }

        IEnumerable<View> Roots()
        {
            foreach (var d in dialogs.AsEnumerable().Reverse())
            {
                if (d is Dialog dialog && dialog.ContentView != null) yield return dialog.ContentView;
            }
            if (Top?.ContentView != null) yield return Top.ContentView;
        }

        IEnumerable<View> Walk(View view)
        {
            if (view == null || view.Visibility != ViewStates.Visible) yield break;
            yield return view;
            if (view is ViewGroup group)
            {
                foreach (var child in Visible(group))
                {
                    foreach (var v in Walk(child)) yield return v;
                }
            }
        }

        /// <summary>A view on screen by its id name or its visible text; the top dialog first.</summary>
        View Find(string target)
        {
            LayoutAll();
            var id = Resources.Id("Id", target);
            var buttons = dialogs.Count == 0 ? Enumerable.Empty<View>() : DialogButtons(dialogs.Last()).Cast<View>();
            var views = buttons.Concat(Roots().SelectMany(Walk)).ToList();
            return views.FirstOrDefault(v => id != 0 && v.Id == id)
                ?? views.FirstOrDefault(v => v is TextView t && t.Text == target)
                ?? views.FirstOrDefault(v => v is TextView t && t.Text.Trim().Equals(target.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        static IEnumerable<Button> DialogButtons(Java.Lang.Object dialog)
        {
            var get = dialog.GetType().GetMethod("GetButton", new[] { typeof(int) });
            if (get == null) yield break;
            foreach (var which in new[] { -1, -2, -3 })
            {
                if (get.Invoke(dialog, new object[] { which }) is Button b) yield return b;
            }
        }

        string Tap(string target, int index)
        {
            var view = Find(target);
            if (view == null) return "nothing to tap: " + target;
            if (index >= 0)
            {
                switch (view)
                {
                    case Google.Android.Material.Tabs.TabLayout tabs:
                        var tab = tabs.GetTabAt(index);
                        if (tab == null) return "no tab " + index;
                        tab.Select();
                        return null;
                    case AutoCompleteTextView auto:
                        if (auto.Adapter == null || index >= auto.Adapter.Count) return "no suggestion " + index;
                        auto.ListSelection = index;
                        auto.PerformCompletion();
                        return null;
                    case AdapterView list:
                        if (index >= list.Count) return "no item " + index;
                        var item = list is ViewGroup g && !(list is AbsSpinner) ? g.GetChildAt(index) : null;
                        if (!list.PerformItemClick(item, index, list.GetItemIdAtPosition(index)) && item != null) Click(item);
                        return null;
                    case ViewGroup group:
                        if (index >= group.ChildCount) return "no item " + index;
                        Click(group.GetChildAt(index));
                        return null;
                }
                // A view inside a list's rows: the index-th one on screen with that id.
                var id = Resources.Id("Id", target);
                if (id == 0) return target + " has no items";
                var same = Roots().SelectMany(Walk).Where(v => v.Id == id).ToList();
                if (index >= same.Count) return "no " + target + " " + index;
                Click(same[index]);
                return null;
            }
            Click(view);
            return null;
        }

        static void Click(View view)
        {
            // A tap on a pull-to-refresh list is the pull. A view with a touch listener gets the tap as a touch (down, then up)
            // at its right end, where an end icon sits; the click follows only if neither was consumed, as on Android.
            if (view is AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout pull)
            {
                pull.PerformRefresh();
                return;
            }
            if (view.HasTouchHandler)
            {
                var down = view.RaiseTouch(new MotionEvent(MotionEventActions.Down, view.Right, view.Bottom));
                var up = view.RaiseTouch(new MotionEvent(MotionEventActions.Up, view.Right, view.Bottom));
                if (down || up) return;
            }
            var clicked = view;
            while (clicked != null && !clicked.HasClickHandler && !(clicked is CompoundButton)) clicked = clicked.Parent as View;
            if (clicked is CompoundButton box && !box.HasClickHandler) box.Toggle();
            else (clicked ?? view).PerformClick();
        }

        /// <summary>The screen: the activity's name, one line a visible view with an id or text (list items indented with their
        /// index), the dialogs with their buttons, the maps' markers and routes, the notifications in the tray, then what happened since the last print.</summary>
        public string Screen()
        {
            LayoutAll();
            var sb = new StringBuilder();
            sb.AppendLine("== " + (Top == null ? "(no activity)" : Top.GetType().Name));
            Print(sb, Top?.ContentView, 0);
            foreach (var d in dialogs)
            {
                sb.AppendLine("-- dialog " + d.GetType().Name);
                var title = d.GetType().GetProperty("Title")?.GetValue(d) as string;
                var message = d.GetType().GetProperty("Message")?.GetValue(d) as string;
                if (!string.IsNullOrEmpty(title)) sb.AppendLine("  title: " + title);
                if (!string.IsNullOrEmpty(message)) sb.AppendLine("  message: " + message.Replace("\n", "\\n"));
                if (d is DatePickerDialog date) sb.AppendLine($"  date: {date.Year:0000}-{date.Month + 1:00}-{date.DayOfMonth:00}");
                if (d is TimePickerDialog time) sb.AppendLine($"  time: {time.HourOfDay:00}:{time.Minute:00}");
                if (d is Dialog dialog) Print(sb, dialog.ContentView, 1);
                foreach (var b in DialogButtons(d)) sb.AppendLine("  button \"" + b.Text + "\"");
            }
            var tray = Tray();
            if (tray.Count > 0) sb.AppendLine("-- notifications");
            for (var i = 0; i < tray.Count; i++)
                sb.AppendLine($"  notification {i} \"{tray[i].Value.Extras?.GetString(Notification.ExtraTitle)}\" \"{tray[i].Value.Extras?.GetString(Notification.ExtraText)}\"");
            foreach (var m in messages) sb.AppendLine(m);
            messages.Clear();
            return sb.ToString();
        }

        void Print(StringBuilder sb, View view, int depth)
        {
            if (view == null || view.Visibility != ViewStates.Visible) return;
            var name = view.Id > 0 ? Resources.Name("Id", view.Id) : null;
            var text = (view as TextView)?.Text;
            if (view is Android.Webkit.WebView web) text = web.Data;
            if (name != null || !string.IsNullOrEmpty(text) || (view is ImageView shown && shown.ImageResource != 0))
            {
                sb.Append(new string(' ', depth * 2));
                if (name != null) sb.Append('[').Append(name).Append("] ");
                sb.Append(view.GetType().Name);
                if (!string.IsNullOrEmpty(text)) sb.Append(" \"").Append(text.Replace("\n", "\\n")).Append('"');
                if (view is TextView field && string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(field.Hint)) sb.Append(" hint \"").Append(field.Hint).Append('"');
                if (view is ImageView image && image.ImageResource != 0) sb.Append(" image ").Append(Resources.Name("Drawable", image.ImageResource));
                if (view is CompoundButton box) sb.Append(box.Checked ? " (checked)" : " (unchecked)");
                if (!view.Enabled) sb.Append(" (disabled)");
                if (view is TextView tv && !string.IsNullOrEmpty(tv.Error)) sb.Append(" error: ").Append(tv.Error);
                if (view is Google.Android.Material.TextField.TextInputLayout til && !string.IsNullOrEmpty(til.Error)) sb.Append(" error: ").Append(til.Error);
                sb.AppendLine();
            }
            if (view is Android.Gms.Maps.MapView map && map.Map != null) PrintMap(sb, map.Map, depth + 1);
            // An address field's drop-down: its suggestions until one of them is taken.
            if (view is AutoCompleteTextView auto && auto.Adapter != null && auto.Enabled)
            {
                var suggestions = Enumerable.Range(0, auto.Adapter.Count).Select(i => auto.Adapter.GetItem(i)?.ToString() ?? "").ToList();
                if (!suggestions.Contains(auto.Text))
                    for (var i = 0; i < suggestions.Count; i++) sb.Append(new string(' ', depth * 2 + 2)).AppendLine($"item {i} \"{suggestions[i]}\"");
            }
            if (view is Google.Android.Material.Tabs.TabLayout tabs)
            {
                for (var i = 0; i < tabs.TabCount; i++)
                    sb.Append(new string(' ', depth * 2 + 2)).AppendLine($"tab {i} \"{tabs.GetTabAt(i).Text}\"{(tabs.GetTabAt(i).IsSelected ? " (selected)" : "")}");
            }
            if (view is ViewGroup group)
            {
                var items = view is AdapterView || view is RecyclerView;
                var i = 0;
                foreach (var child in Visible(group))
                {
                    if (items)
                    {
                        sb.Append(new string(' ', depth * 2 + 2)).AppendLine("item " + i++);
                        Print(sb, child, depth + 2);
                    }
                    else
                    {
                        Print(sb, child, depth);
                    }
                }
            }
        }

        static void PrintMap(StringBuilder sb, Android.Gms.Maps.GoogleMap map, int depth)
        {
            var pad = new string(' ', depth * 2);
            foreach (var m in map.Markers) sb.AppendLine($"{pad}marker {m.Position.Latitude:0.#####},{m.Position.Longitude:0.#####} \"{m.Title}\"");
            foreach (var p in map.Polylines) sb.AppendLine($"{pad}route of {p.Points.Count} points");
        }
    }
}
