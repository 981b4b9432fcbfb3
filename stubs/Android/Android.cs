// Stand-in for the Android host (Android: Manifest, Resource): only the members the app calls.
namespace Android
{
    public sealed partial class Manifest
    {
        public sealed partial class Permission
        {
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string AccessNotificationPolicy = "android.permission.ACCESS_NOTIFICATION_POLICY";
            public const string Camera = "android.permission.CAMERA";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string UseFingerprint = "android.permission.USE_FINGERPRINT";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }

    /// <summary>The framework's own resource ids (android.R).</summary>
    public sealed partial class Resource
    {
        public sealed partial class Color
        {
            public const int HoloBlueBright = 17170459;   // 0x0106001b
            public const int HoloGreenLight = 17170452;   // 0x01060014
            public const int HoloOrangeLight = 17170456;  // 0x01060018
            public const int HoloRedLight = 17170454;     // 0x01060016
        }

        public sealed partial class Layout
        {
            public const int SimpleSpinnerItem = 17367048;          // 0x01090008
            public const int SimpleSpinnerDropDownItem = 17367049;  // 0x01090009
            public const int SimpleDropDownItem1Line = 17367050;    // 0x0109000a
        }
    }
}
