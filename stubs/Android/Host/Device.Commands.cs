// Stand-in for the Android host: the device's typed commands (shared/DESIGN.md, "The device").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace AndroidHost
{
    public sealed partial class AndroidDevice
    {
        (Activity caller, int requestCode, Intent intent) imageRequest;

        static bool IsImageRequest(Intent intent) =>
            intent.Action == Android.Provider.MediaStore.ActionImageCapture || intent.Action == Intent.ActionGetContent || intent.Action == Intent.ActionPick;

        /// <summary>Runs one typed command, then the UI until idle, and returns the screen.</summary>
        public string Execute(string line)
        {
            var words = Words(line);
            if (words.Count == 0) return Idle();
            string error = null;
            try
            {
                switch (words[0])
                {
                    case "screen":
                        break;
                    case "wait":
                        System.Threading.Thread.Sleep(TimeSpan.FromSeconds(double.Parse(words[1], CultureInfo.InvariantCulture)));
                        break;
                    case "back":
                        Ui.Post(Back);
                        break;
                    case "tap" when words.Count > 1 && words[1] == "notification":
                        Ui.Invoke(() => error = TapNotification(words.Count > 2 ? int.Parse(words[2]) : 0));
                        break;
                    case "tap":
                        Ui.Invoke(() => error = Tap(words[1], words.Count > 2 ? int.Parse(words[2]) : -1));
                        break;
                    case "type":
                        Ui.Invoke(() => error = Find(words[1]) is TextView text ? Type(text, string.Join(" ", words.Skip(2))) : "no text field " + words[1]);
                        break;
                    case "check":
                        Ui.Invoke(() => error = Find(words[1]) is CompoundButton box ? Toggle(box) : "nothing to check: " + words[1]);
                        break;
                    case "select":
                        Ui.Invoke(() => error = Find(words[1]) is AbsSpinner spinner ? Select(spinner, int.Parse(words[2])) : "no spinner " + words[1]);
                        break;
                    case "pick":
                        Ui.Invoke(() => error = Pick(words[1]));
                        break;
                    case "location":
                        var location = new Android.Locations.Location("gps")
                        {
                            Latitude = double.Parse(words[1], CultureInfo.InvariantCulture),
                            Longitude = double.Parse(words[2], CultureInfo.InvariantCulture),
                        };
                        Android.Gms.Location.LocationHost.SetLocation(location);
                        break;
                    case "image":
                        Ui.Invoke(() => error = Image(words[1]));
                        break;
                    case "fingerprint":
                        var reader = (Android.Hardware.Fingerprints.FingerprintManager)Android.Content.Host.DefaultSystemService(Context.FingerprintService);
                        Ui.Invoke(() => error = reader.PerformAuthentication(words[1] == "ok") ? null : "the fingerprint reader is not listening");
                        break;
                    case "network":
                        Android.Net.ConnectivityManager.Connected = words[1] == "on";
                        break;
                    case "push":
                        Ui.Invoke(() => error = Push(words.Skip(1)));
                        break;
                    default:
                        error = "unknown command: " + words[0];
                        break;
                }
            }
            catch (Exception e) when (e is FormatException || e is ArgumentOutOfRangeException || e is IndexOutOfRangeException)
            {
                error = "usage: " + line;
            }
            if (error != null) messages.Add("error: " + error);
            return Idle();
        }

        (Activity caller, int requestCode) outsideRequest;

        void Back()
        {
            if (outsideRequest.caller != null)
            {
                var (caller, requestCode) = outsideRequest;
                outsideRequest = default;
                if (!stack.Contains(caller)) return;
                Call(caller, "OnActivityResult", requestCode, Result.Canceled, null);
                Call(caller, "OnRestart");
                Call(caller, "OnStart");
                Resume(caller);
                return;
            }
            var top = dialogs.LastOrDefault();
            if (top is Dialog dialog)
            {
                dialog.Cancel();
                return;
            }
            Top?.OnBackPressed();
        }

        static string Type(TextView text, string value)
        {
            text.RequestFocus();
            text.Text = value;
            return null;
        }

        static string Toggle(CompoundButton box)
        {
            box.Toggle();
            return null;
        }

        string Select(AbsSpinner spinner, int index)
        {
            if (index < 0 || index >= spinner.Count) return "no item " + index;
            spinner.SetSelection(index);
            return null;
        }

        string Pick(string value)
        {
            var top = dialogs.LastOrDefault();
            if (top is DatePickerDialog date && DateTime.TryParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var day))
            {
                date.UpdateDate(day.Year, day.Month - 1, day.Day);
                date.GetButton((int)DialogButtonType.Positive).PerformClick();
                return null;
            }
            if (top is TimePickerDialog time && TimeSpan.TryParseExact(value, "hh\\:mm", CultureInfo.InvariantCulture, out var at))
            {
                time.UpdateTime(at.Hours, at.Minutes);
                time.GetButton((int)DialogButtonType.Positive).PerformClick();
                return null;
            }
            var picker = Roots().SelectMany(Walk).OfType<TimePicker>().FirstOrDefault();
            if (picker != null && TimeSpan.TryParseExact(value, "hh\\:mm", CultureInfo.InvariantCulture, out at))
            {
                picker.Hour = at.Hours;
                picker.Minute = at.Minutes;
                return null;
            }
            return "no picker for " + value;
        }

        string Image(string file)
        {
            if (imageRequest.caller == null) return "nothing asked for an image";
            if (!File.Exists(file)) return "no file " + file;
            var (caller, requestCode, intent) = imageRequest;
            imageRequest = default;
            var data = new Intent();
            if (intent.Action == Android.Provider.MediaStore.ActionImageCapture)
            {
                var bytes = File.ReadAllBytes(file);
                var extras = new Bundle();
                extras.PutParcelable("data", Android.Graphics.BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length));
                data.PutExtras(extras);
            }
            else
            {
                data.SetData(AddMedia(Path.GetFullPath(file)));
            }
            if (stack.Contains(caller)) Call(caller, "OnActivityResult", requestCode, Result.Ok, data);
            return null;
        }

        string Push(IEnumerable<string> pairs)
        {
            var bundle = new Bundle();
            foreach (var pair in pairs)
            {
                var i = pair.IndexOf('=');
                if (i <= 0) return "push takes key=value pairs";
                var key = pair.Substring(0, i);
                var value = pair.Substring(i + 1);
                bundle.PutString(key == "title" ? "gcm.notification.title" : key == "body" ? "gcm.notification.body" : key, value);
            }
            var service = app.GetTypes().FirstOrDefault(t => typeof(Firebase.Messaging.FirebaseMessagingService).IsAssignableFrom(t) && !t.IsAbstract);
            if (service == null) return "the app has no messaging service";
            ((Firebase.Messaging.FirebaseMessagingService)Activator.CreateInstance(service)).OnMessageReceived(new Firebase.Messaging.RemoteMessage(bundle));
            return null;
        }

        static NotificationManager Notifications => (NotificationManager)Android.Content.Host.GetSystemService(Context.NotificationService);

        /// <summary>The notifications in the tray, newest first as the shade lists them ("tap notification N" takes item N).</summary>
        static List<KeyValuePair<int, Notification>> Tray() => Notifications.Active.Reverse().ToList();

        /// <summary>A tap on a notification: an auto-cancel one leaves the tray, then its content intent is sent.</summary>
        static string TapNotification(int index)
        {
            var tray = Tray();
            if (index < 0 || index >= tray.Count) return "no notification " + index;
            var (id, notification) = tray[index];
            if (notification.Flags.HasFlag(NotificationFlags.AutoCancel)) Notifications.Cancel(id);
            try
            {
                notification.ContentIntent?.Send();
            }
            catch (PendingIntent.CanceledException)
            {
                return "the notification's intent was already sent";
            }
            return null;
        }

        static List<string> Words(string line)
        {
            var words = new List<string>();
            var current = new StringBuilder();
            var quoted = false;
            foreach (var c in line.Trim())
            {
                if (c == '"') { quoted = !quoted; continue; }
                if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (current.Length > 0) { words.Add(current.ToString()); current.Clear(); }
                    continue;
                }
                current.Append(c);
            }
            if (current.Length > 0) words.Add(current.ToString());
            return words;
        }
    }
}
