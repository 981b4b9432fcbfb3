// Stand-in for the Android host (Android.App: dialogs, framework fragments, notifications, pending intents): only the members the app calls.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public partial class AlertDialog : Dialog
    {
        readonly Dictionary<DialogButtonType, Button> buttons = new Dictionary<DialogButtonType, Button>();

        protected AlertDialog(Context context) : base(context) { }
        /// <summary>
        /// The theme is dropped here as in Dialog, while Android applies it to the dialog.
        /// </summary>
        protected AlertDialog(Context context, int themeResId) : base(context, themeResId) { }

        public string Message { get; private set; }
        /// <summary>The layout given to Builder.SetView(int); inflated when the dialog is created.</summary>
        public int ViewLayoutResId { get; private set; }
        /// <summary>The view given to SetView / Builder.SetView(View), or inflated from ViewLayoutResId.</summary>
        public View CustomView { get; private set; }

        public virtual void SetMessage(string message) => Message = message;
        public virtual void SetView(View view) => CustomView = view;

        /// <summary>Sets a button; a tap on it runs the handler and dismisses the dialog.</summary>
        public virtual void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler)
        {
            var which = (DialogButtonType)whichButton;
            var button = new Button(Context) { Text = text ?? "" };
            button.Click += (s, e) =>
            {
                handler?.Invoke(this, new DialogClickEventArgs(whichButton));
                Dismiss();
            };
            buttons[which] = button;
        }

        /// <summary>The button (Positive, Negative or Neutral), or null if none was set.</summary>
        public virtual Button GetButton(int whichButton) => buttons.TryGetValue((DialogButtonType)whichButton, out var b) ? b : null;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (CustomView == null && ViewLayoutResId != 0)
                CustomView = LayoutInflater.From(Context).Inflate(ViewLayoutResId, null);
            if (ContentView == null && CustomView != null)
                ContentView = CustomView;
        }

        public partial class Builder : Java.Lang.Object
        {
            string title, message;
            int viewLayoutResId;
            View view;
            bool cancelable = true;
            readonly List<(DialogButtonType which, string text, EventHandler<DialogClickEventArgs> handler)> buttons = new List<(DialogButtonType, string, EventHandler<DialogClickEventArgs>)>();

            public Builder(Context context) { Context = context; }
            /// <summary>
            /// The theme is ignored, while on Android the dialog this builder makes uses it.
            /// </summary>
            public Builder(Context context, int themeResId) : this(context) { }
            public virtual Context Context { get; }

            public virtual Builder SetTitle(string title) { this.title = title; return this; }
            public virtual Builder SetTitle(int titleId) => SetTitle(Context?.GetString(titleId));
            public virtual Builder SetMessage(string message) { this.message = message; return this; }
            public virtual Builder SetMessage(int messageId) => SetMessage(Context?.GetString(messageId));
            public virtual Builder SetView(int layoutResId) { viewLayoutResId = layoutResId; return this; }
            public virtual Builder SetView(View view) { this.view = view; return this; }
            public virtual Builder SetCancelable(bool cancelable) { this.cancelable = cancelable; return this; }
            public virtual Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Positive, text, handler);
            public virtual Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Negative, text, handler);
            public virtual Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Neutral, text, handler);
            Builder Button(DialogButtonType which, string text, EventHandler<DialogClickEventArgs> handler)
            {
                buttons.RemoveAll(b => b.which == which);
                buttons.Add((which, text, handler));
                return this;
            }

            public virtual AlertDialog Create()
            {
                var dialog = new AlertDialog(Context);
                dialog.SetTitle(title);
                dialog.Message = message;
                dialog.ViewLayoutResId = viewLayoutResId;
                dialog.CustomView = view;
                dialog.SetCancelable(cancelable);
                foreach (var b in buttons) dialog.SetButton((int)b.which, b.text, b.handler);
                return dialog;
            }

            public virtual AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }

    public partial class DatePickerDialog : AlertDialog
    {
        readonly IOnDateSetListener listener;

        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int month, int dayOfMonth) : this(context, 0, listener, year, month, dayOfMonth) { }
        public DatePickerDialog(Context context, int themeResId, IOnDateSetListener listener, int year, int monthOfYear, int dayOfMonth) : base(context, themeResId)
        {
            this.listener = listener;
            DatePicker = new DatePicker(context);
            UpdateDate(year, monthOfYear, dayOfMonth);
            SetButton((int)DialogButtonType.Positive, "OK", (s, e) => listener?.OnDateSet(DatePicker, Year, Month, DayOfMonth));
            SetButton((int)DialogButtonType.Negative, "Cancel", null);
        }

        public virtual DatePicker DatePicker { get; }
        /// <summary>The date on the picker; Month counts from 0, as on Android.</summary>
        public int Year { get; private set; }
        public int Month { get; private set; }
        public int DayOfMonth { get; private set; }
        /// <summary>Sets the date; as on a device it keeps to the picker's MinDate..MaxDate (milliseconds since 1970, where set).</summary>
        public virtual void UpdateDate(int year, int month, int dayOfMonth)
        {
            var date = new DateTime(year, month + 1, dayOfMonth);
            // As on Android, the bounds are UTC instants shown as the device's local dates.
            DateTime Local(long ms) => DateTimeOffset.FromUnixTimeMilliseconds(ms).LocalDateTime.Date;
            if (DatePicker.MinDate != 0 && date < Local(DatePicker.MinDate)) date = Local(DatePicker.MinDate);
            if (DatePicker.MaxDate != 0 && date > Local(DatePicker.MaxDate)) date = Local(DatePicker.MaxDate);
            Year = date.Year; Month = date.Month - 1; DayOfMonth = date.Day;
        }

        public partial interface IOnDateSetListener : Android.Runtime.IJavaObject
        {
            void OnDateSet(DatePicker view, int year, int month, int dayOfMonth);
        }
    }

    public partial class TimePickerDialog : AlertDialog
    {
        readonly IOnTimeSetListener listener;

        public TimePickerDialog(Context context, IOnTimeSetListener listener, int hourOfDay, int minute, bool is24HourView) : this(context, 0, listener, hourOfDay, minute, is24HourView) { }
        public TimePickerDialog(Context context, int themeResId, IOnTimeSetListener listener, int hourOfDay, int minute, bool is24HourView) : base(context, themeResId)
        {
            this.listener = listener;
            Is24HourView = is24HourView;
            TimePicker = new TimePicker(context);
            UpdateTime(hourOfDay, minute);
            SetButton((int)DialogButtonType.Positive, "OK", (s, e) => listener?.OnTimeSet(TimePicker, HourOfDay, Minute));
            SetButton((int)DialogButtonType.Negative, "Cancel", null);
        }

        /// <summary>The picker the listener receives (not public on Android; kept for the host).</summary>
        internal TimePicker TimePicker { get; }
        public int HourOfDay { get; private set; }
        public int Minute { get; private set; }
        public bool Is24HourView { get; }
        public virtual void UpdateTime(int hourOfDay, int minuteOfHour) { HourOfDay = hourOfDay; Minute = minuteOfHour; }

        public partial interface IOnTimeSetListener : Android.Runtime.IJavaObject
        {
            void OnTimeSet(TimePicker view, int hourOfDay, int minute);
        }
    }

    /// <summary>The framework (android.app) fragment, which the app's dialog fragments derive from.</summary>
    public partial class Fragment : Java.Lang.Object
    {
        public Fragment() { }
        public Activity Activity { get; internal set; }
        public Context Context => Activity;
        public Android.Content.Res.Resources Resources => Activity?.Resources ?? Android.Content.Res.Resources.System;
        public FragmentManager FragmentManager { get; internal set; }
        public string Tag { get; internal set; }
        public virtual View View { get; internal set; }
        public bool IsAdded => Activity != null;

        public virtual void OnAttach(Context context) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }
        public virtual void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data) { }
        /// <summary>
        /// The body is empty, so no prompt appears and the fragment never gets an answer, unlike
        /// Android, which asks and reports the result to the fragment.
        /// </summary>
        public void RequestPermissions(string[] permissions, int requestCode) { }

        public string GetString(int resId) => Resources.GetString(resId);
        public virtual void StartActivity(Intent intent) => Activity?.StartActivity(intent);
        public virtual void StartActivityForResult(Intent intent, int requestCode) => Activity?.StartActivityFromFragment(this, intent, requestCode);

        internal void Attach(FragmentManager manager, string tag)
        {
            FragmentManager = manager;
            Activity = manager.Owner;
            Tag = tag;
            manager.Added.Add(this);
            OnAttach(Activity);
        }

        internal void Detach()
        {
            FragmentManager?.Added.Remove(this);
            OnDetach();
            Activity = null;
            FragmentManager = null;
        }
    }

    public partial class DialogFragment : Fragment, IDialogInterfaceOnCancelListener, IDialogInterfaceOnDismissListener
    {
        public DialogFragment() { }
        public Dialog Dialog { get; private set; }
        bool cancelable = true;
        public bool Cancelable { get => cancelable; set { cancelable = value; Dialog?.SetCancelable(value); } }
        public bool ShowsDialog { get; set; } = true;
        public int Theme { get; private set; }

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity, Theme);

        /// <summary>
        /// Commit here runs the add at once, so the dialog is already showing when Show returns,
        /// while Android schedules the commit on the main thread and shows the dialog later.
        /// </summary>
        public virtual void Show(FragmentManager manager, string tag) => manager.BeginTransaction().Add(this, tag).Commit();
        public virtual int Show(FragmentTransaction transaction, string tag) => transaction.Add(this, tag).Commit();

        public virtual void Dismiss()
        {
            if (Dialog == null) return;
            var dialog = Dialog;
            Dialog = null;
            dialog.SetOnDismissListener(null);
            dialog.Dismiss();
            Remove();
        }
        public virtual void DismissAllowingStateLoss() => Dismiss();

        public virtual void OnCancel(IDialogInterface dialog) { }
        public virtual void OnDismiss(IDialogInterface dialog)
        {
            // The dialog went away by itself (a button, back, a tap outside): the fragment goes with it.
            if (Dialog == null) return;
            Dialog = null;
            Remove();
        }

        /// <summary>What adding the fragment does: its lifecycle up to a shown dialog holding its view.</summary>
        internal void ShowNow(FragmentManager manager, string tag)
        {
            Attach(manager, tag);
            OnCreate(null);
            Dialog = OnCreateDialog(null);
            View = OnCreateView(LayoutInflater.From(Activity), null, null);
            if (View != null)
            {
                Dialog.SetContentView(View);
                OnViewCreated(View, null);
            }
            Dialog.SetCancelable(Cancelable);
            Dialog.SetOnCancelListener(this);
            Dialog.SetOnDismissListener(this);
            OnActivityCreated(null);
            OnStart();
            Dialog.Show();
            OnResume();
        }

        void Remove()
        {
            OnPause();
            OnStop();
            if (View != null) OnDestroyView();
            View = null;
            OnDestroy();
            Detach();
        }
    }

    public partial class FragmentManager : Java.Lang.Object
    {
        public FragmentManager(Activity owner) { Owner = owner; }
        public Activity Owner { get; }
        internal List<Fragment> Added { get; } = new List<Fragment>();
        public virtual FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
    }

    public partial class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        readonly List<Action> operations = new List<Action>();
        static int nextId;
        public FragmentTransaction(FragmentManager manager) { this.manager = manager; }

        public virtual FragmentTransaction Add(Fragment fragment, string tag)
        {
            operations.Add(() =>
            {
                if (fragment is DialogFragment dialog) dialog.ShowNow(manager, tag);
                else fragment.Attach(manager, tag);
            });
            return this;
        }

        public virtual int Commit()
        {
            foreach (var op in operations) op();
            operations.Clear();
            // Each commit returns a new positive number here, while Android returns the back-stack
            // entry id only after AddToBackStack and a negative number otherwise.
            return ++nextId;
        }
    }

    public partial class Notification : Java.Lang.Object
    {
        public const string ExtraTitle = "android.title";
        public const string ExtraText = "android.text";
        public Notification() { }
        /// <summary>Title and text live here under ExtraTitle / ExtraText, as on Android.</summary>
        public Bundle Extras { get; set; } = new Bundle();
        public PendingIntent ContentIntent { get; set; }
        public NotificationFlags Flags { get; set; }
        public int Icon { get; set; }
        public string ChannelId { get; internal set; }
    }

    [Flags]
    public enum NotificationFlags { ShowLights = 1, OngoingEvent = 2, Insistent = 4, OnlyAlertOnce = 8, AutoCancel = 16, NoClear = 32, ForegroundService = 64 }

    public enum NotificationImportance { Unspecified = -1000, None = 0, Min = 1, Low = 2, Default = 3, High = 4, Max = 5 }

    public partial class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, [Android.Runtime.GeneratedEnum] NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }
        public string Id { get; }
        public string Name { get; set; }
        public NotificationImportance Importance { get; set; }
        public string Description { get; set; }
    }

    public partial class NotificationManager : Java.Lang.Object
    {
        /// <summary>Host hook: a notification was posted (id, notification).</summary>
        public static Action<int, Notification> OnNotify;
        /// <summary>Host hook: a notification was cancelled.</summary>
        public static Action<int> OnCancel;
        readonly Dictionary<string, NotificationChannel> channels = new Dictionary<string, NotificationChannel>();
        readonly List<KeyValuePair<int, Notification>> active = new List<KeyValuePair<int, Notification>>();

        /// <summary>The notifications posted and not cancelled (id, notification), oldest first.</summary>
        public IReadOnlyList<KeyValuePair<int, Notification>> Active => active;

        public virtual void CreateNotificationChannel(NotificationChannel channel) { if (channel != null) channels[channel.Id] = channel; }
        public virtual NotificationChannel GetNotificationChannel(string channelId) => channelId != null && channels.TryGetValue(channelId, out var c) ? c : null;
        public virtual void Notify(int id, Notification notification)
        {
            // From Android 8 on, a notification whose channel was never created is dropped.
            if (notification == null) return;
            if (notification.ChannelId != null && !channels.ContainsKey(notification.ChannelId)) return;
            active.RemoveAll(p => p.Key == id);
            active.Add(new KeyValuePair<int, Notification>(id, notification));
            OnNotify?.Invoke(id, notification);
        }
        public virtual void Cancel(int id) { if (active.RemoveAll(p => p.Key == id) > 0) OnCancel?.Invoke(id); }
        public virtual void CancelAll() { foreach (var p in active.ToArray()) Cancel(p.Key); }
    }

    public partial class PendingIntent : Java.Lang.Object
    {
        PendingIntent(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            Context = context;
            RequestCode = requestCode;
            Intent = intent;
            Flags = flags;
        }
        /// <summary>What the pending intent will start (kept for the host).</summary>
        public Context Context { get; }
        public int RequestCode { get; }
        public Intent Intent { get; }
        public PendingIntentFlags Flags { get; }
        bool sent;

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, [Android.Runtime.GeneratedEnum] PendingIntentFlags flags)
            => new PendingIntent(context, requestCode, intent, flags);

        /// <summary>Starts the intent, as a tap on the notification does.</summary>
        public virtual void Send()
        {
            if (sent && (Flags & PendingIntentFlags.OneShot) != 0) throw new CanceledException();
            sent = true;
            var intent = Intent;
            if (intent != null && !(Context is Activity)) intent.AddFlags(ActivityFlags.NewTask);
            Android.Content.Host.StartActivity(Context, intent, -1);
        }

        public partial class CanceledException : Java.Lang.Exception
        {
            public CanceledException() { }
        }
    }

    [Flags]
    public enum PendingIntentFlags
    {
        OneShot = 0x40000000,
        NoCreate = 0x20000000,
        CancelCurrent = 0x10000000,
        UpdateCurrent = 0x08000000,
        Immutable = 0x04000000,
        Mutable = 0x02000000,
    }
}
