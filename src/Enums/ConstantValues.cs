namespace MeltaVo.Enums
{
    /// <summary>
    /// Role names compared with the sign-in reply, the branding colours set by Utility.SetColorCode
    /// and the font sizes set by Utility.SetFontSize.
    /// </summary>
    public class ConstantValues
    {
        public const string Provider = Constants.Provider;
        public const string Driver = Constants.Driver;
        public const string SubContractorDriver = Constants.SubContractorDriver;
        public const string Member = Constants.Member;

        public static int taskBarRed = 0, taskBarGreen = 33, taskBarBlue = 71;
        public static int HeaderRed = 0, HeaderGreen = 44, HeaderBlue = 92;
        public static Android.Graphics.Color greenColor = Android.Graphics.Color.Rgb(0, 128, 0);

        /// <summary>
        /// The sizes in use; "Regular" values until SetFontSize reads the chosen size.
        /// </summary>
        public static int defaultDay24 = 24, defaultTimeYear10 = 10, defaultPUDOAddress12 = 12, defaultCityState8 = 8, defaultLOSVendor6 = 6, defaultHeaderText15 = 15, defaultQuesFeedback13 = 13, defaultPasswordText12 = 12;
        public static int largeDay24 = 28, largeTimeYear10 = 14, largePUDOAddress12 = 16, largeCityState8 = 12, largeLOSVendor6 = 10, largeHeaderText15 = 19, largetQuesFeedback13 = 17, largePasswordText12 = 16;
        public static int mediumDay24 = 26, mediumTimeYear10 = 12, mediumPUDOAddress12 = 14, mediumCityState8 = 10, mediumLOSVendor6 = 8, mediumHeaderText15 = 17;
    }
}
