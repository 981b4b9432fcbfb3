// Stand-in for the Android host (Android.OS extras, Android.Locations, Android.Hardware.Fingerprints, Android.Telephony, Android.Provider, Android.Media, Android.Database, Android.Appwidget): only the members the app calls.
using System;
using System.Collections.Generic;
using System.Text;

namespace Android.OS
{
    public partial class Handler : Java.Lang.Object
    {
    }

    public sealed partial class Looper : Java.Lang.Object
    {
    }

    public sealed partial class CancellationSignal : Java.Lang.Object
    {
        public CancellationSignal() { }
        public bool IsCanceled { get; private set; }
        public void Cancel() => IsCanceled = true;
    }
}

namespace Android.Locations
{
    public partial class Location : Java.Lang.Object, Android.OS.IParcelable
    {
        public Location(string provider) { Provider = provider; }
        public virtual string Provider { get; set; }
        public virtual double Latitude { get; set; }
        public virtual double Longitude { get; set; }
        public virtual float Accuracy { get; set; }

        /// <summary>
        /// The distance in metres (results[0]) and, if the array is longer, the initial and final bearing
        /// in degrees (results[1], results[2]) between two points on the WGS84 ellipsoid (Vincenty's inverse formula).
        /// </summary>
        public static void DistanceBetween(double startLatitude, double startLongitude, double endLatitude, double endLongitude, float[] results)
        {
            if (results == null || results.Length < 1)
                throw new Java.Lang.IllegalArgumentException("results is null or has length < 1");

            const double a = 6378137.0;         // WGS84 semi-major axis
            const double b = 6356752.3142;      // WGS84 semi-minor axis
            const double f = (a - b) / a;
            double aSqMinusBSqOverBSq = (a * a - b * b) / (b * b);

            double lat1 = startLatitude * Math.PI / 180.0, lat2 = endLatitude * Math.PI / 180.0;
            double lon1 = startLongitude * Math.PI / 180.0, lon2 = endLongitude * Math.PI / 180.0;
            double L = lon2 - lon1;
            double U1 = Math.Atan((1.0 - f) * Math.Tan(lat1));
            double U2 = Math.Atan((1.0 - f) * Math.Tan(lat2));
            double cosU1 = Math.Cos(U1), cosU2 = Math.Cos(U2), sinU1 = Math.Sin(U1), sinU2 = Math.Sin(U2);
            double cosU1cosU2 = cosU1 * cosU2, sinU1sinU2 = sinU1 * sinU2;

            double A = 0, sigma = 0, deltaSigma = 0, cosLambda = 0, sinLambda = 0;
            double lambda = L;
            for (int iter = 0; iter < 20; iter++)
            {
                double lambdaBefore = lambda;
                cosLambda = Math.Cos(lambda);
                sinLambda = Math.Sin(lambda);
                double t1 = cosU2 * sinLambda;
                double t2 = cosU1 * sinU2 - sinU1 * cosU2 * cosLambda;
                double sinSigma = Math.Sqrt(t1 * t1 + t2 * t2);
                double cosSigma = sinU1sinU2 + cosU1cosU2 * cosLambda;
                sigma = Math.Atan2(sinSigma, cosSigma);
                double sinAlpha = sinSigma == 0 ? 0.0 : cosU1cosU2 * sinLambda / sinSigma;
                double cosSqAlpha = 1.0 - sinAlpha * sinAlpha;
                double cos2SM = cosSqAlpha == 0 ? 0.0 : cosSigma - 2.0 * sinU1sinU2 / cosSqAlpha;
                double uSquared = cosSqAlpha * aSqMinusBSqOverBSq;
                A = 1 + (uSquared / 16384.0) * (4096.0 + uSquared * (-768 + uSquared * (320.0 - 175.0 * uSquared)));
                double B = (uSquared / 1024.0) * (256.0 + uSquared * (-128.0 + uSquared * (74.0 - 47.0 * uSquared)));
                double C = (f / 16.0) * cosSqAlpha * (4.0 + f * (4.0 - 3.0 * cosSqAlpha));
                double cos2SMSq = cos2SM * cos2SM;
                deltaSigma = B * sinSigma * (cos2SM + (B / 4.0) * (cosSigma * (-1.0 + 2.0 * cos2SMSq)
                    - (B / 6.0) * cos2SM * (-3.0 + 4.0 * sinSigma * sinSigma) * (-3.0 + 4.0 * cos2SMSq)));
                lambda = L + (1.0 - C) * f * sinAlpha * (sigma + C * sinSigma * (cos2SM + C * cosSigma * (-1.0 + 2.0 * cos2SMSq)));
                if (Math.Abs((lambda - lambdaBefore) / lambda) < 1.0e-12) break;
            }

            results[0] = (float)(b * A * (sigma - deltaSigma));
            if (results.Length > 1)
                results[1] = (float)(Math.Atan2(cosU2 * sinLambda, cosU1 * sinU2 - sinU1 * cosU2 * cosLambda) * 180.0 / Math.PI);
            if (results.Length > 2)
                results[2] = (float)(Math.Atan2(cosU1 * sinLambda, -sinU1 * cosU2 + cosU1 * sinU2 * cosLambda) * 180.0 / Math.PI);
        }
    }

    public partial class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";
        /// <summary>Host hook: whether a location provider is switched on (all are, if unset).</summary>
        public static Func<string, bool> OnIsProviderEnabled;
        public virtual bool IsProviderEnabled(string provider) => OnIsProviderEnabled?.Invoke(provider) ?? true;
    }
}

namespace Android.Hardware.Fingerprints
{
    public partial class FingerprintManager : Java.Lang.Object
    {
        CryptoObject pendingCrypto;
        CancellationTarget pending;

        /// <summary>Whether the device has a reader and an enrolled finger (the device host may change them).</summary>
        public virtual bool IsHardwareDetected { get; set; } = true;
        public virtual bool HasEnrolledFingerprints { get; set; } = true;
        /// <summary>Whether an Authenticate call is waiting for a finger.</summary>
        public bool IsListening => pending != null && !(pending.Signal?.IsCanceled ?? false);

        /// <summary>
        /// The flags and handler are ignored, and callbacks run synchronously inside
        /// PerformAuthentication, while Android posts them to the handler's looper.
        /// </summary>
        public virtual void Authenticate(CryptoObject crypto, Android.OS.CancellationSignal cancel, FingerprintAuthenticationFlags flags, AuthenticationCallback callback, Android.OS.Handler handler)
        {
            if (callback == null) throw new Java.Lang.IllegalArgumentException("Must supply an authentication callback");
            // A signal canceled later is only checked when a finger is placed; Android calls
            // OnAuthenticationError on cancellation, which this never does.
            if (cancel != null && cancel.IsCanceled) return;
            pendingCrypto = crypto;
            pending = new CancellationTarget { Signal = cancel, Callback = callback };
        }

        /// <summary>
        /// A finger on the reader: a recognised one ends the authentication with OnAuthenticationSucceeded,
        /// another one gets OnAuthenticationFailed and the reader keeps listening. Returns false when nothing listens.
        /// </summary>
        public bool PerformAuthentication(bool recognized)
        {
            var target = pending;
            if (target == null || (target.Signal != null && target.Signal.IsCanceled)) { pending = null; return false; }
            if (recognized)
            {
                pending = null;
                target.Callback.OnAuthenticationSucceeded(new AuthenticationResult(pendingCrypto));
            }
            else
            {
                target.Callback.OnAuthenticationFailed();
            }
            return true;
        }

        sealed class CancellationTarget
        {
            public Android.OS.CancellationSignal Signal;
            public AuthenticationCallback Callback;
        }

        public abstract partial class AuthenticationCallback : Java.Lang.Object
        {
            public virtual void OnAuthenticationFailed() { }
            public virtual void OnAuthenticationSucceeded(AuthenticationResult result) { }
        }

        public partial class AuthenticationResult : Java.Lang.Object
        {
            public AuthenticationResult(CryptoObject crypto) { CryptoObject = crypto; }
            public virtual CryptoObject CryptoObject { get; }
        }

        public sealed partial class CryptoObject : Java.Lang.Object
        {
            public CryptoObject(Javax.Crypto.Cipher cipher) { Cipher = cipher; }
            public Javax.Crypto.Cipher Cipher { get; }
        }
    }

    [Flags]
    public enum FingerprintAuthenticationFlags { None = 0 }
}

namespace Android.Telephony
{
    public partial class PhoneNumberUtils : Java.Lang.Object
    {
        /// <summary>
        /// Formats a phone number as its country writes it. For "US": ten digits become "(555) 010-0123",
        /// eleven starting with 1 become "1 555-010-0123", "+1" and ten digits become "+1 555-010-0123";
        /// other numbers are returned as given.
        /// </summary>
        public static string FormatNumber(string phoneNumber, string defaultCountryIso)
        {
            if (phoneNumber == null) return null;
            if (phoneNumber.StartsWith("#") || phoneNumber.StartsWith("*")) return phoneNumber;
            // Only US numbers are formatted here; Android formats numbers of other countries too.
            if (!string.Equals(defaultCountryIso, "US", StringComparison.OrdinalIgnoreCase)) return phoneNumber;
            var digits = new StringBuilder();
            foreach (var c in phoneNumber)
                if (char.IsDigit(c)) digits.Append(c);
                else if (!" -().".Contains(c) && !(c == '+' && digits.Length == 0)) return phoneNumber;
            var d = digits.ToString();
            bool plus = phoneNumber.TrimStart().StartsWith("+");
            if (!plus && d.Length == 10) return $"({d.Substring(0, 3)}) {d.Substring(3, 3)}-{d.Substring(6)}";
            if (!plus && d.Length == 11 && d[0] == '1') return $"1 {d.Substring(1, 3)}-{d.Substring(4, 3)}-{d.Substring(7)}";
            if (plus && d.Length == 11 && d[0] == '1') return $"+1 {d.Substring(1, 3)}-{d.Substring(4, 3)}-{d.Substring(7)}";
            return phoneNumber;
        }
    }
}

namespace Android.Provider
{
    public sealed partial class Settings : Java.Lang.Object
    {
        public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";
    }

    public sealed partial class MediaStore : Java.Lang.Object
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";

        public sealed partial class Images : Java.Lang.Object
        {
            public sealed partial class Media : Java.Lang.Object
            {
                public static Android.Net.Uri ExternalContentUri { get; } = Android.Net.Uri.Parse("content://media/external/images/media");

                public static partial class InterfaceConsts
                {
                    public const string Id = "_id";
                    public const string Data = "_data";
                }
            }
        }
    }
}

namespace Android.Media
{
    public partial class ExifInterface : Java.Lang.Object
    {
        public const string TagOrientation = "Orientation";
        public ExifInterface(System.IO.Stream inputStream)
        {
            if (inputStream == null) throw new ArgumentNullException(nameof(inputStream));
        }
        /// <summary>The stand-in reads no tags, so every tag has its default value.</summary>
        public virtual int GetAttributeInt(string tag, int defaultValue) => defaultValue;
    }

    public enum Orientation
    {
        Undefined = 0,
        Normal = 1,
        FlipHorizontal = 2,
        Rotate180 = 3,
        FlipVertical = 4,
        Transpose = 5,
        Rotate90 = 6,
        Transverse = 7,
        Rotate270 = 8,
    }
}

namespace Android.Database
{
    public partial interface ICursor : Android.Runtime.IJavaObject
    {
        bool MoveToFirst();
        int GetColumnIndexOrThrow(string columnName);
        string GetString(int columnIndex);
    }

    /// <summary>A cursor over rows held in memory (what a content provider of the device host answers with).</summary>
    public partial class MatrixCursor : Java.Lang.Object, ICursor
    {
        readonly string[] columns;
        readonly List<Java.Lang.Object[]> rows = new List<Java.Lang.Object[]>();
        int position = -1;
        public MatrixCursor(string[] columnNames) { columns = columnNames ?? new string[0]; }
        public void AddRow(Java.Lang.Object[] columnValues)
        {
            if (columnValues == null || columnValues.Length != columns.Length)
                throw new Java.Lang.IllegalArgumentException("columnNames.length = " + columns.Length + ", columnValues.length = " + (columnValues?.Length ?? 0));
            rows.Add(columnValues);
        }
        public bool MoveToFirst() { position = 0; return rows.Count > 0; }
        public int GetColumnIndexOrThrow(string columnName)
        {
            int i = Array.IndexOf(columns, columnName);
            if (i < 0) throw new Java.Lang.IllegalArgumentException("column '" + columnName + "' does not exist");
            return i;
        }
        public string GetString(int columnIndex)
        {
            if (position < 0 || position >= rows.Count) throw new CursorIndexOutOfBoundsException(position, rows.Count);
            return rows[position][columnIndex]?.ToString();
        }
    }

    public partial class CursorIndexOutOfBoundsException : Java.Lang.Exception
    {
        public CursorIndexOutOfBoundsException(int index, int size) : base("Index " + index + " requested, with a size of " + size) { }
    }
}

namespace Android.Appwidget
{
    /// <summary>The app imports this namespace and uses none of its types.</summary>
    public partial class AppWidgetManager : Java.Lang.Object { }
}
