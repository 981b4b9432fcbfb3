using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Locations;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Core.Content;


using MeltaVo.Droid;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Fragments;
using MeltaVo.Enums;
using MeltaVo.Models;
using MeltaVo.Models.DriverModel;
using MeltaVo.Models.MemberModel;
using MeltaVo.Models.RequestTrip;
using MeltaVo.Models.RequestTrip;
using MeltaVo.Services;
using Microsoft.AspNet.SignalR.Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace MeltaVo.Droid.Helper
{
    /// <summary>
    /// Instance state holds the Activity used for system services, string resources, toasts and
    /// UI-thread posting, plus the map the drawing methods share, while the static fields are
    /// shared by every instance. Dispose has an empty body, so the using blocks that wrap new
    /// Utility(context) below only limit the scope of the helper and release nothing.
    /// </summary>
    public class Utility : IDisposable
    {
        /// <summary>
        /// Set by the constructor and overwritten by CheckEnableGPS; every toast, resource lookup
        /// and RunOnUiThread call in this class goes through it, so it must refer to a live
        /// Activity.
        /// </summary>
        public Activity context;
        /// <summary>
        /// Created only by StartHub and then reused by InsertGeocodesAsync, which reads its State
        /// without a null check, so StartHub has to run before any location is posted.
        /// </summary>
        private static HubConnection hubconnection;
        /// <summary>
        /// Proxy for the hub named "MainClass" on hubconnection; InsertGeocodesAsync invokes
        /// "PostLocation" through it.
        /// </summary>
        private static IHubProxy chathubProxy;
        /// <summary>
        /// Filled from the login result in HitSignInAPI for driver roles before being sorted and
        /// saved to preferences.
        /// </summary>
        public List<VehicleList> vehicleLists;
        /// <summary>
        /// Loaded from the "VehicleId" preference by SubmitDriverEventDetail and then read by
        /// InsertOfflineDataSync, so an offline event records the vehicle read in that same call;
        /// on a fresh instance it is null and Convert.ToInt32 turns it into 0.
        /// </summary>
        private string vehicleId;
        /// <summary>
        /// Assigned by FnProcessOnMap, FnProcessOnMapForDriver and ShowMarkerOnMap; MarkOnMap,
        /// FnUpdateCameraPosition and the polyline methods draw on whichever map was assigned last.
        /// </summary>
        private Android.Gms.Maps.GoogleMap map;
        /// <summary>
        /// Created at the start of each FnHttpRequest call and disposed and set back to null in its
        /// finally block.
        /// </summary>
        private WebClient webclient = null;
        private Android.Gms.Maps.Model.CameraPosition cameraPosition;
        private Android.Gms.Maps.CameraUpdate cameraUpdate;
        /// <summary>
        /// Static so any method can dismiss the dialog that Show_Overlay put up last; each
        /// Show_Overlay call replaces the reference with a new dialog.
        /// </summary>
        public static OverlayActivity overlay;
        /// <summary>
        /// Static counter handed to offline records and post-incremented, so the first queued event
        /// gets 1, the next 2, and so on; it starts again at 1 whenever the process restarts,
        /// because the value is not stored.
        /// </summary>
        public static int sequesnceId = 1;
        public static DriverTripDetailEntity driverTripDetailEntity = null;
        private string img64;

        /// <summary>
        /// Only stores the activity; the try/catch logs any failure and rethrows it to the caller.
        /// </summary>
        public Utility(Activity context)
        {
            try
            {
                this.context = context;
            }
            catch (System.Exception e)
            {
                Console.WriteLine("Error while creating utility: " + e.ToString());
                throw;
            }

        }
        /// <summary>
        /// Strips every non-digit, parses what is left as an Int64 and applies a .NET custom
        /// numeric format in which each # takes one digit, filled from the right. For example
        /// "555-123-4567" becomes 5551234567 and then "(555) 123-4567". Leading zeros are lost in
        /// the Int64 step, an input with no digits comes back as an empty string, and a digit
        /// string above Int64.MaxValue makes Convert.ToInt64 throw OverflowException.
        /// </summary>
        public static string formatPhoneNumber(string phoneNum, string phoneFormat)
        {
            // Only an empty format string switches to the default pattern.
            if (phoneFormat == "")
            {
                phoneFormat = "(###) ###-####";//default phone format
            }
            System.Text.RegularExpressions.Regex pattern = new System.Text.RegularExpressions.Regex("[^\\d]");
            phoneNum = pattern.Replace(phoneNum, "");
            if (phoneNum.Length > 0)
            {
                phoneNum = Convert.ToInt64(phoneNum).ToString(phoneFormat);
            }
            return phoneNum;
        }

        /// <summary>
        /// Normalises free-form input into US-style display text that depends on how many digits
        /// remain. Null or empty input returns an empty string. Lengths that match none of the
        /// cases below (for example 5 or 8 digits) come back as the bare digits with no
        /// punctuation.
        /// </summary>
        public static string PhoneNumber(string value)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;

            value = new System.Text.RegularExpressions.Regex(@"\D")
            .Replace(value, string.Empty);

            // Removes every leading '1', not just one, so "15551234567" becomes "5551234567" and
            // "1112" becomes "2".
            value = value.TrimStart('1');

            // Partial entries are formatted as they grow: "5551" becomes "(555) 1" and, below,
            // "5551234" becomes "(555) 1234".
            if (value.Length == 4)
                return Convert.ToInt64(value).ToString(@"(###) #");

            if (value.Length == 7)
                return Convert.ToInt64(value).ToString(@"(###) ####");

            if (value.Length == 10)
                return Convert.ToInt64(value).ToString(@"(###) ###-####");

            // Digits beyond ten are appended after a space: the pattern gains one # for each extra
            // digit, so "555123456789" becomes "(555) 123-4567 89".
            if (value.Length > 10)
                return Convert.ToInt64(value)
                .ToString(@"(###) ###-#### " + new string('#', value.Length - 10));

            return value;
        }

        /// <summary>
        /// Replaces the instance's context with the activity passed in, so later calls on this
        /// instance use that activity. Only the GPS provider is checked; a location fix from the
        /// network provider does not make this return true.
        /// </summary>
        public bool CheckEnableGPS(Activity activityContext)
        {
            context = activityContext;
            LocationManager lm = (LocationManager)context.GetSystemService(Context.LocationService);
            bool GPSMobile = lm.IsProviderEnabled(LocationManager.GpsProvider);
            return GPSMobile;
        }

        /// <summary>
        /// ActiveNetworkInfo is null when there is no default network, which gives false; any
        /// exception while querying the service also returns false. Nearly every API method below
        /// calls this first and skips its request when it returns false.
        /// </summary>
        public bool CheckInternetConnection()
        {
            try
            {
                var cm = (Android.Net.ConnectivityManager)context.GetSystemService(Context.ConnectivityService);
                var netInfo = cm.ActiveNetworkInfo;
                bool flag = netInfo != null && netInfo.IsConnected;
                return flag;
            }
            catch (System.Exception e)
            {
                Console.WriteLine("Error while Checking Internet Connection: " + e.ToString());
                return false;
            }

        }

        public bool IsValidEmailWitoutCharCheck(string strValue)
        {

            string sExpression = "^[a-zA-Z0-9._%+-]+@[a-zA-Z0-9.-]+\\.[a-zA-Z]{2,4}$";
            System.Text.RegularExpressions.Match oMatch = System.Text.RegularExpressions.Regex.Match(strValue, sExpression);
            return oMatch.Success;
        }


        /// <summary>
        /// Accepts ASCII letters and digits only. Because of the * quantifier an empty string also
        /// matches, and a null argument makes Regex.Match throw ArgumentNullException.
        /// </summary>
        public bool IsValidTextValuesCheck(string strValue)
        {
            string sExpression = "^[a-zA-Z0-9]*$";
            System.Text.RegularExpressions.Match oMatch = System.Text.RegularExpressions.Regex.Match(strValue, sExpression);
            return oMatch.Success;
        }


        /// <summary>
        /// The result comes from splitting at '@' and testing the two parts separately against the
        /// length and character rules below. A null argument throws at the Split call, which sits
        /// outside the try, so the catch only covers the checks that follow it.
        /// </summary>
        public bool IsValidEmail(string strValue)
        {
            bool validation = false;
            bool emailName = false;
            bool emailDomain = false;


            //validate by REGEX
            string sExpression = "^([\\w-\\.]+[a-zA-Z0-9]+@([\\w-]+\\.)+[\\w-]{2,4})?$";
            System.Text.RegularExpressions.Match oMatch = System.Text.RegularExpressions.Regex.Match(strValue, sExpression);

            string emailNameRegex = "^[a-zA-Z0-9_.-]*$";
            string emailDomainRegex = "^[a-zA-Z.]*$";

            System.Text.RegularExpressions.Match emailNameMatch = null;
            System.Text.RegularExpressions.Match emailDomainMatch = null;

            string[] validateEmail = strValue.Split('@');
            int countMaotus = 0;
            try
            {
                foreach (string item in validateEmail)
                {
                    countMaotus = countMaotus + 1;
                }
                if (!String.IsNullOrEmpty(validateEmail[0]) && validateEmail[0].Length <= 64)
                {
                    emailNameMatch = System.Text.RegularExpressions.Regex.Match(validateEmail[0], emailNameRegex);
                    emailName = emailNameMatch.Success;
                }

                // The domain is tested only when there is exactly one '@'. It must be non-empty,
                // contain a '.', be at most 255 characters and consist only of letters and dots,
                // so "mail-box.com" and "mail2.com" both fail.
                if (countMaotus == 2 && !String.IsNullOrEmpty(validateEmail[1]) && validateEmail[1].Contains('.') && validateEmail[1].Length <= 255)
                {
                    emailDomainMatch = System.Text.RegularExpressions.Regex.Match(validateEmail[1], emailDomainRegex);
                    emailDomain = emailDomainMatch.Success;
                }

                // Both parts must pass; emailDomain stays false whenever the address did not have
                // exactly one '@'.
                if (emailName == true && emailDomain != false)
                {
                    validation = true;
                }
                else
                {
                    validation = false;
                }

                return validation;
            }
            catch (System.Exception e)
            {
                Console.WriteLine(e.StackTrace);
                return validation;
            }

        }

        /// <summary>
        /// Tests only the raw length, not the characters: "(555) 12" (8 characters) fails, while
        /// any 10-character string passes. A null argument throws NullReferenceException.
        /// </summary>
        public bool IsValidPhone(string strValue)
        {
            if (strValue.Length >= 10)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The four lookaheads each require at least one lowercase letter, one uppercase letter,
        /// one digit and one of the symbols $@!%*?&amp;, and the class that follows requires at
        /// least 8 characters from letters, digits and those symbols, starting at the beginning.
        /// "Abcdef1!" passes; "abcdef1!" fails for lack of an uppercase letter.
        /// </summary>
        public bool IsValidPassword(string strValue)
        {
            //validate by REGEX
            string sExpression = "^(?=.*[a-z])(?=.*[A-Z])(?=.*\\d)(?=.*[$@$!%*?&])[A-Za-z\\d$@$!%*?&]{8,}";
            System.Text.RegularExpressions.Match oMatch = System.Text.RegularExpressions.Regex.Match(strValue, sExpression);
            return oMatch.Success;
        }

        /// <summary>
        /// Applies the bundled DroidSans typefaces to whatever arrays are passed; a null array is
        /// skipped. The typefaces are loaded from the app assets on every call. Any exception, such
        /// as a missing font asset or a null button or edit box in an array, is swallowed and
        /// leaves the remaining views unstyled.
        /// </summary>
        public static void SettingFonts(EditText[] arrBackupEditText = null, TextView[] arrBackupTextView = null, Button[] arrBackupPost = null)
        {
            try
            {
                Typeface robotoLight = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "DroidSans.ttf");
                Typeface robotoRegular = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "DroidSans.ttf");
                Typeface robotBold = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "DroidSans-Bold.ttf");

                //Set Font at runtime
                if (arrBackupTextView != null)
                {
                    foreach (TextView txt in arrBackupTextView)
                    {
                        if (txt != null)
                        {
                            // A TextView whose Tag is the string "Heading" gets the bold face;
                            // every other TextView gets the regular face. Null entries in this
                            // array are skipped, unlike the button and edit-text arrays.
                            if (txt.Tag != null && txt.Tag.ToString() == "Heading")
                            {
                                txt.SetTypeface(robotBold, TypefaceStyle.Normal);
                            }
                            else
                            {
                                txt.SetTypeface(robotoLight, TypefaceStyle.Normal);
                            }
                        }
                    }
                }
                if (arrBackupPost != null)
                {
                    foreach (Button btn in arrBackupPost)
                    {
                        btn.SetTypeface(robotoLight, TypefaceStyle.Normal);
                    }
                }
                if (arrBackupEditText != null)
                {
                    foreach (EditText edt in arrBackupEditText)
                    {
                        edt.SetTypeface(robotoLight, TypefaceStyle.Normal);
                    }
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Turns a content URI into a file path in two queries. The first reads column 0 of the
        /// URI's first row and keeps the text after its last ':' as an id. The second looks that id
        /// up among external MediaStore images and returns its Data column. Null is returned only
        /// when the second cursor is null; a null first cursor, or an empty one, makes MoveToFirst
        /// or GetString throw to the caller.
        /// </summary>
        public string GetPathToImage(Android.Net.Uri uri)
        {
            string doc_id = "";
            using (var c1 = context.ContentResolver.
                     Query(uri, null, null, null, null))
            {
                c1.MoveToFirst();
                String document_id = c1.GetString(0);
                // LastIndexOf returns -1 when there is no colon, so adding 1 keeps the whole
                // string; "image:42" yields "42" and "42" stays "42".
                doc_id = document_id.Substring(document_id.LastIndexOf(":") + 1);
            }

            string path = null;

            // The projection contains the columns we want to return in our query.
            string selection = Android.Provider.MediaStore.Images.Media.InterfaceConsts.Id + " =? ";
            // The id is passed as a selection argument bound to the "=?" placeholder rather than
            // joined into the selection text.
            using (var cursor = context.ContentResolver.
                     Query(Android.Provider.MediaStore.Images.Media.ExternalContentUri,
                     null, selection, new string[] { doc_id }, null))
            {
                if (cursor == null)
                    return path;
                // GetColumnIndexOrThrow throws if the Data column is absent from the cursor.
                var columnIndex = cursor.GetColumnIndexOrThrow(Android.Provider.MediaStore.Images.Media.InterfaceConsts.Data);
                cursor.MoveToFirst();
                path = cursor.GetString(columnIndex);
            }
            return path;
        }

        /// <summary>
        /// Left empty; instances hold no resource that is freed here.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Stores the map for the helper methods, then draws only when both pickup and dropoff are
        /// given. With a driver position the camera first animates to the driver and the driver
        /// marker is added; without one the camera stays where it is. In both cases the route
        /// requested is pickup to dropoff, and the driver is shown only as a marker.
        /// </summary>
        public void FnProcessOnMap(Android.Gms.Maps.Model.LatLng latLngPU, string strPUAddress, Android.Gms.Maps.Model.LatLng latLngDO, string strDOAddress, Android.Gms.Maps.GoogleMap map, Android.Gms.Maps.Model.LatLng latlngDriver = null)
        {
            this.map = map;//assigning GoogleMap at class level

            if (latLngPU != null && latLngDO != null)
            {
                if (latlngDriver != null)
                {
                    FnUpdateCameraPosition(latlngDriver);
                    FnDrawPathForMemberAPI(latlngDriver, strPUAddress, strDOAddress, latLngPU, latLngDO);
                    return;
                }
                // Reached only when latlngDriver is null, so the drawing call below receives null
                // and skips the driver marker.
                FnDrawPathForMemberAPI(latlngDriver, strPUAddress, strDOAddress, latLngPU, latLngDO);
            }
        }
        /// <summary>
        /// Draws the leg a driver still has to cover. The camera moves to the driver before the
        /// null checks, and the route is drawn only when both the driver and pickup positions are
        /// present.
        /// </summary>
        public void FnProcessOnMapForDriver(Android.Gms.Maps.Model.LatLng latlngDriver, Android.Gms.Maps.Model.LatLng latLngPU, string strPUAddress, Android.Gms.Maps.GoogleMap map)
        {
            this.map = map;//assigning GoogleMap at class level

            // FnUpdateCameraPosition catches and logs its own exceptions, so a failure here does
            // not stop the route drawing.
            FnUpdateCameraPosition(latlngDriver);

            if (latlngDriver != null && latLngPU != null)
            {
                FnDrawPathForDriverAPI(strPUAddress, latlngDriver, latLngPU);
            }


        }

        /// <summary>
        /// Builds the Google Directions URL from Constants.strGoogleDirectionUrl with the driver as
        /// origin and the pickup as destination. FnHttpRequest returns the literal text "Exception"
        /// on any failure, which is what selects the toast branch below.
        /// </summary>
        private async void FnDrawPathForDriver(string strPU, Android.Gms.Maps.Model.LatLng latLngDriver, Android.Gms.Maps.Model.LatLng latLngPU)
        {
            string MapsApiWaypoints = latLngPU.Latitude.ToString() + "," + latLngPU.Longitude.ToString();
            string origin = latLngDriver.Latitude.ToString() + "," + latLngDriver.Longitude.ToString();
            string strBuildURL = string.Format(Constants.strGoogleDirectionUrl, origin, MapsApiWaypoints);
            string _FnHttpRequest = await FnHttpRequest(strBuildURL);
            string output = _FnHttpRequest;
            // The clear and the markers are queued on the UI thread before FnSetDirectionQuery
            // queues the polyline, so the new line is added after the map was cleared rather than
            // wiped by it.
            if (output != "Exception")
            {
                context.RunOnUiThread(() =>
                {

                    if (map != null)
                    {
                        Android.Gms.Maps.Model.MarkerOptions markerOptions = new Android.Gms.Maps.Model.MarkerOptions();
                        map.Clear();// clears map of all Polylines, Markers, Circles, etc.
                        MarkOnMap(strPU, latLngPU, 0);//pickup marker
                        MarkOnMap("", latLngDriver, 2);//driver marker
                    }
                });
                // Runs on the calling thread; only the final AddPolyline inside it is posted to
                // the UI thread.
                FnSetDirectionQuery(output);
            }
            else
            {
                context.RunOnUiThread(() =>
                {
                    Toast.MakeText(context, Resource.String.service_not_accessible, ToastLength.Short).Show();
                });
            }
        }

        /// <summary>
        /// Same flow as FnDrawPathForDriver, but the route runs from pickup to dropoff and both
        /// ends get markers; the driver marker is added only when a driver position is given.
        /// </summary>
        private async void FnDrawPathForMember(Android.Gms.Maps.Model.LatLng latLngDriver, string strPU, string strDO, Android.Gms.Maps.Model.LatLng latLngPU, Android.Gms.Maps.Model.LatLng latLngDO)
        {
            string MapsApiWaypoints = latLngPU.Latitude.ToString() + "," + latLngPU.Longitude.ToString();
            string MapsApiWaydrop = latLngDO.Latitude.ToString() + "," + latLngDO.Longitude.ToString();
            string strBuildURL = string.Format(Constants.strGoogleDirectionUrl, MapsApiWaypoints, MapsApiWaydrop);
            string _FnHttpRequest = await FnHttpRequest(strBuildURL);
            string output = _FnHttpRequest;
            if (output != "Exception")
            {
                context.RunOnUiThread(() =>
                {
                    if (map != null)
                    {
                        Android.Gms.Maps.Model.MarkerOptions markerOptions = new Android.Gms.Maps.Model.MarkerOptions();
                        map.Clear();// clears map of all Polylines, Markers, Circles, etc.
                        MarkOnMap(strPU, latLngPU, 0);//pickup marker
                        MarkOnMap(strDO, latLngDO, 1);//dropoff marker
                        if (latLngDriver != null)
                        {
                            MarkOnMap("", latLngDriver, 2);//driver marker
                        }
                    }
                });
                FnSetDirectionQuery(output);

            }
            else
            {
                context.RunOnUiThread(() =>
                {
                    Android.Widget.Toast.MakeText(context, Resource.String.service_not_accessible, Android.Widget.ToastLength.Short).Show();
                });
            }
        }

        /// <summary>
        /// Despite its name, this returns the duration text of the first row and first element of a
        /// Google Distance Matrix response, for example "15 mins". Any failure, including an empty
        /// rows array, a network error or a JSON error, is logged and yields an empty string, so
        /// callers must treat "" as "no estimate".
        /// </summary>
        public async Task<string> DistanceAPI(Android.Gms.Maps.Model.LatLng PU, Android.Gms.Maps.Model.LatLng DO)
        {
            try
            {
                string MapsApiWaypoints = PU.Latitude.ToString() + "," + PU.Longitude.ToString();
                string MapsApiWaydrop = DO.Latitude.ToString() + "," + DO.Longitude.ToString();
                // The placeholders are filled by plain text replacement, and "&mode=driving" is
                // appended to the destination so that it lands after the {1} value in the query
                // string.
                string url = Constants.strGoogleDistancematrixUrl.Replace("{0}", MapsApiWaypoints).Replace("{1}", MapsApiWaydrop + "&mode=driving");
                var httpWebRequest = (HttpWebRequest)WebRequest.Create(new Uri(url));
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.Method = "GET";

                using (WebResponse response = await httpWebRequest.GetResponseAsync())
                {
                    using (var streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        var result = streamReader.ReadToEnd();

                        var RootObject = JsonConvert.DeserializeObject<DistanceMatrixResponseEntity>(result);
                        var distance = RootObject.rows[0].elements[0].duration.text;

                        return distance;
                    }
                };

            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine("##FatchGeoCodes" + ex?.ToString());
                return "";
            }
        }




        /// <summary>
        /// Deserializes a raw Google Directions response and draws only its first route's overview
        /// polyline as a geodesic red line. A response with zero routes draws nothing. The
        /// PolylineOptions are built off the UI thread; only AddPolyline is posted to it.
        /// </summary>
        private void FnSetDirectionQuery(string strJSONDirectionResponse)
        {
            var googleDirectionClass = JsonConvert.DeserializeObject<GoogleDirectionClass>(strJSONDirectionResponse);//using third party json library/Newtonsoft

            if (googleDirectionClass.routes.Count > 0)
            {
                // The decoder returns a list of degree pairs; each pair is copied into a LatLng
                // array because PolylineOptions.Add takes LatLng values.
                var polyLinePositions = FnDecodePolylinePoints(googleDirectionClass.routes[0].overview_polyline.points);
                Android.Gms.Maps.Model.LatLng[] latLng = new Android.Gms.Maps.Model.LatLng[polyLinePositions.Count];
                int k = 0;
                foreach (MeltaVo.Models.Location item in polyLinePositions)
                {
                    latLng[k] = new Android.Gms.Maps.Model.LatLng(item.lat, item.lng);
                    k += 1;
                }
                var polylineoption = new Android.Gms.Maps.Model.PolylineOptions();
                // Geodesic makes each segment follow the Earth's curvature instead of a straight
                // line on the map projection.
                polylineoption.Geodesic(true);
                polylineoption.InvokeColor((int)Android.Graphics.Color.Red);

                polylineoption.Add(latLng);
                context.RunOnUiThread(() =>
                {
                    map.AddPolyline(polylineoption);
                });
            }
        }

        /// <summary>
        /// Server-backed variant of FnSetDirectionQuery: the route object comes from the
        /// PolyLineResponse that GetPolyLineAPI returns rather than from a raw Google response, and
        /// the rest of the drawing is identical.
        /// </summary>
        private void FnSetDirectionQueryAPI(Models.Common.PolyLineResponse polyLineResponse)
        {
            GoogleDirectionClassResult googleDirectionClassResult = new GoogleDirectionClassResult();
            googleDirectionClassResult = polyLineResponse.Result;
            var googleDirectionClass = googleDirectionClassResult;
            if (googleDirectionClass.routes.Count > 0)
            {
                var polyLinePositions = FnDecodePolylinePoints(googleDirectionClass.routes[0].overview_polyline.points);
                // The decoder returns null for a null or empty encoded string, so this stops
                // before building an empty polyline.
                if (polyLinePositions == null)
                {
                    return;
                }
                Android.Gms.Maps.Model.LatLng[] latLng = new Android.Gms.Maps.Model.LatLng[polyLinePositions.Count];
                int k = 0;
                foreach (MeltaVo.Models.Location item in polyLinePositions)
                {
                    latLng[k] = new Android.Gms.Maps.Model.LatLng(item.lat, item.lng);
                    k += 1;
                }
                var polylineoption = new Android.Gms.Maps.Model.PolylineOptions();
                polylineoption.Geodesic(true);
                polylineoption.InvokeColor((int)Android.Graphics.Color.Red);

                polylineoption.Add(latLng);
                context.RunOnUiThread(() =>
                {
                    map.AddPolyline(polylineoption);
                });
            }
        }

        #region TestingGetPolyLines
        /// <summary>
        /// Sends pickup as the source and dropoff as the destination to GetPolyLineAPI. When a
        /// route is returned, the map is cleared and re-marked and then the polyline is drawn;
        /// otherwise a "service not accessible" toast is shown.
        /// </summary>
        private async void FnDrawPathForMemberAPI(Android.Gms.Maps.Model.LatLng latLngDriver, string strPU, string strDO, Android.Gms.Maps.Model.LatLng latLngPU, Android.Gms.Maps.Model.LatLng latLngDO)
        {
            string MapsApiWaypoints = latLngPU.Latitude.ToString() + "," + latLngPU.Longitude.ToString();
            string MapsApiWaydrop = latLngDO.Latitude.ToString() + "," + latLngDO.Longitude.ToString();

            //New PolyLine Data Input
            Models.Common.PolyLineRequest polyLineRequest = new Models.Common.PolyLineRequest();
            Models.Common.PolyLineResponse polyLineResponse = new Models.Common.PolyLineResponse();
            polyLineRequest.SourceLat = latLngPU.Latitude.ToString();
            polyLineRequest.SourceLong = latLngPU.Longitude.ToString();
            polyLineRequest.DestinationLat = latLngDO.Latitude.ToString();
            polyLineRequest.DestinationLong = latLngDO.Longitude.ToString();

            polyLineResponse = await GetPolyLineAPI(polyLineRequest);
            // The null-conditional chain sends a null response, a null Result or null routes to
            // the toast branch instead of throwing.
            if (polyLineResponse?.Result?.routes != null)
            {
                context.RunOnUiThread(() =>
                {

                    if (map != null)
                    {
                        Android.Gms.Maps.Model.MarkerOptions markerOptions = new Android.Gms.Maps.Model.MarkerOptions();
                        map.Clear();// clears map of all Polylines, Markers, Circles, etc.
                        MarkOnMap(strPU, latLngPU, 0);//pickup marker
                        MarkOnMap(strDO, latLngDO, 1);//dropoff marker
                        if (latLngDriver != null)
                        {
                            MarkOnMap("", latLngDriver, 2);//driver marker
                        }
                    }
                });
                FnSetDirectionQueryAPI(polyLineResponse);

            }
            else
            {
                context.RunOnUiThread(() =>
                {
                    Android.Widget.Toast.MakeText(context, Resource.String.service_not_accessible, Android.Widget.ToastLength.Short).Show();
                });
            }

        }
        /// <summary>
        /// Route for a driver heading to a pickup. The request uses the pickup as source and the
        /// driver as destination, the reverse of the origin order in FnDrawPathForDriver, so the
        /// decoded line starts at the pickup.
        /// </summary>
        private async void FnDrawPathForDriverAPI(string strPU, Android.Gms.Maps.Model.LatLng latLngDriver, Android.Gms.Maps.Model.LatLng latLngPU)
        {
            string Waypoints = latLngPU.Latitude.ToString() + "," + latLngPU.Longitude.ToString();
            string origin = latLngDriver.Latitude.ToString() + "," + latLngDriver.Longitude.ToString();

            //New PolyLine Data Input
            Models.Common.PolyLineRequest polyLineRequest = new Models.Common.PolyLineRequest();
            Models.Common.PolyLineResponse polyLineResponse = new Models.Common.PolyLineResponse();
            polyLineRequest.SourceLat = latLngPU.Latitude.ToString();
            polyLineRequest.SourceLong = latLngPU.Longitude.ToString();
            polyLineRequest.DestinationLat = latLngDriver.Latitude.ToString();
            polyLineRequest.DestinationLong = latLngDriver.Longitude.ToString();

            polyLineResponse = await GetPolyLineAPI(polyLineRequest);
            // Only Result is tested here; the routes list itself is checked later, inside
            // FnSetDirectionQueryAPI.
            if (polyLineResponse.Result != null)
            {
                context.RunOnUiThread(() =>
                {
                    if (map != null)
                    {
                        Android.Gms.Maps.Model.MarkerOptions markerOptions = new Android.Gms.Maps.Model.MarkerOptions();
                        map.Clear();// clears map of all Polylines, Markers, Circles, etc.
                        MarkOnMap(strPU, latLngPU, 0);//pickup marker
                        MarkOnMap("", latLngDriver, 2);//driver marker
                    }
                });
                FnSetDirectionQueryAPI(polyLineResponse);
            }
            else
            {
                context.RunOnUiThread(() =>
                {
                    Android.Widget.Toast.MakeText(context, Resource.String.service_not_accessible, Android.Widget.ToastLength.Short).Show();
                });
            }
        }

        #endregion
        /// <summary>
        /// Decodes the encoded polyline format used by Google map services into a list of lat/lng
        /// degrees. Each value is a signed delta from the previous point, stored in 5-bit chunks,
        /// and latitude and longitude alternate. Returns null for null or empty input; if decoding
        /// throws, a toast is posted and the points decoded so far are returned.
        /// </summary>
        public List<MeltaVo.Models.Location> FnDecodePolylinePoints(string encodedPoints)
        {
            if (string.IsNullOrEmpty(encodedPoints))
                return null;
            var poly = new List<MeltaVo.Models.Location>();
            char[] polylinechars = encodedPoints.ToCharArray();
            int index = 0;

            int currentLat = 0;
            int currentLng = 0;
            int next5bits;
            try
            {
                // Each pass of the loop reads one latitude delta and then one longitude delta, and
                // emits one point.
                while (index < polylinechars.Length)
                {
                    // calculate next latitude
                    int sum = 0;
                    int shifter = 0;
                    do
                    {
                        // Characters are offset by 63 so that every chunk is a printable
                        // character; '?' (63) stands for chunk value 0.
                        next5bits = (int)polylinechars[index++] - 63;
                        // The low 5 bits carry data and are placed above the bits already read, so
                        // the first chunk is the least significant.
                        sum |= (next5bits & 31) << shifter;
                        shifter += 5;
                    } while (next5bits >= 32 && index < polylinechars.Length);

                    // If the string ends right after a latitude, that latitude has no longitude
                    // partner and is dropped.
                    if (index >= polylinechars.Length)
                        break;

                    // Zigzag sign decoding: an odd sum means negative, so ~(sum >> 1) is used. For
                    // example chunk value 2 gives +1 and chunk value 1 gives ~0 = -1.
                    currentLat += (sum & 1) == 1 ? ~(sum >> 1) : (sum >> 1);

                    // calculate next longitude
                    sum = 0;
                    shifter = 0;
                    do
                    {
                        next5bits = (int)polylinechars[index++] - 63;
                        sum |= (next5bits & 31) << shifter;
                        shifter += 5;
                    } while (next5bits >= 32 && index < polylinechars.Length);

                    // Stops only when the string ran out in the middle of a longitude, that is
                    // while the continuation bit was still set.
                    if (index >= polylinechars.Length && next5bits >= 32)
                        break;

                    currentLng += (sum & 1) == 1 ? ~(sum >> 1) : (sum >> 1);
                    MeltaVo.Models.Location p = new MeltaVo.Models.Location();
                    // Coordinates are fixed-point with 5 decimals. Worked trace: "A@" gives 'A' =
                    // 65 - 63 = 2, so latitude +1, and '@' = 64 - 63 = 1, so longitude -1, for one
                    // point at (0.00001, -0.00001).
                    p.lat = Convert.ToDouble(currentLat) / 1E5;
                    p.lng = Convert.ToDouble(currentLng) / 1E5;

                    poly.Add(p);
                }
            }
            catch//catched exception not in main ui thread
            {
                // Toasts must run on the UI thread and this method can be called from a background
                // continuation, so the toast is posted through RunOnUiThread.
                context.RunOnUiThread(() =>
                {
                    Toast.MakeText(context, Resource.String.map_failed_to_deserialized, ToastLength.Short).Show();
                });
            }

            return poly;
        }

        /// <summary>
        /// Draws only the route line, from pickup to dropoff: the map is neither cleared nor given
        /// markers, so the line is added on top of whatever the map already shows.
        /// </summary>
        private async void FnDrawPathForRequestTripAPI(Android.Gms.Maps.Model.LatLng latLngDriver, string strPU, string strDO, Android.Gms.Maps.Model.LatLng latLngPU, Android.Gms.Maps.Model.LatLng latLngDO)
        {
            string MapsApiWaypoints = latLngPU.Latitude.ToString() + "," + latLngPU.Longitude.ToString();
            string MapsApiWaydrop = latLngDO.Latitude.ToString() + "," + latLngDO.Longitude.ToString();

            Models.Common.PolyLineRequest polyLineRequest = new Models.Common.PolyLineRequest();
            Models.Common.PolyLineResponse polyLineResponse = new Models.Common.PolyLineResponse();
            polyLineRequest.SourceLat = latLngPU.Latitude.ToString();
            polyLineRequest.SourceLong = latLngPU.Longitude.ToString();
            polyLineRequest.DestinationLat = latLngDO.Latitude.ToString();
            polyLineRequest.DestinationLong = latLngDO.Longitude.ToString();

            polyLineResponse = await GetPolyLineAPI(polyLineRequest);
            // On failure only the toast is shown and nothing already on the map is removed.
            if (polyLineResponse?.Result != null)
            {
                FnSetDirectionQueryAPI(polyLineResponse);
            }
            else
            {
                context.RunOnUiThread(() =>
                {
                    Android.Widget.Toast.MakeText(context, Resource.String.service_not_accessible, Android.Widget.ToastLength.Short).Show();
                });
            }
        }

        /// <summary>
        /// To plot LatLong on google Maps
        /// </summary>
        /// <param name="strPU_DO">can be PU i.e Pickup or DO i.e Dropoff</param>
        public void ShowMarkerOnMap(string strPU_DO, Android.Gms.Maps.Model.LatLng latLngPU_DO, Android.Gms.Maps.GoogleMap map, int iconValue = 0)
        {
            try
            {
                // Stores the map so that MarkOnMap, which draws on the field and not on the
                // parameter, targets this same map.
                this.map = map;//assigning GoogleMap at class level
                context.RunOnUiThread(() =>
                    {

                        if (map != null)
                        {
                            Android.Gms.Maps.Model.MarkerOptions markerOptions = new Android.Gms.Maps.Model.MarkerOptions();
                            // An iconValue of 0 clears the map and puts down the pickup marker;
                            // any other value adds the dropoff marker without clearing. Showing
                            // both ends therefore takes a call with 0 followed by a call with a
                            // non-zero value.
                            if (iconValue == 0)
                            {
                                map.Clear();// clears map of all Polylines, Markers, Circles, etc.
                                MarkOnMap(strPU_DO, latLngPU_DO, 0);//pickup marker
                            }
                            else
                            {
                                MarkOnMap(strPU_DO, latLngPU_DO, 1);//dropoff marker
                            }


                        }
                    });
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Adds one draggable marker on the UI thread, choosing its icon by what: 0 for pickup, 1
        /// for dropoff, 2 for driver. Any other value leaves the resource id at 0 when the icon is
        /// created. Exceptions, including a null map field, are only logged.
        /// </summary>
        private void MarkOnMap(string title, Android.Gms.Maps.Model.LatLng pos, int what)
        {
            context.RunOnUiThread(() =>
            {
                try
                {
                    int adrawable = 0;
                    if (what == 0)//Pickup Marker
                    {
                        adrawable = Resource.Drawable.start_dot;
                    }
                    else if (what == 1)//Dropoff Marker
                    {
                        adrawable = Resource.Drawable.end_dot;
                    }
                    else if (what == 2)//Driver marker
                    {
                        adrawable = Resource.Drawable.SelectLocMapPin64;
                    }

                    // The title set here is what Google Maps shows in the marker's info window
                    // when the marker is tapped.
                    Android.Gms.Maps.Model.MarkerOptions mapMarker = new Android.Gms.Maps.Model.MarkerOptions()
                        .SetPosition(pos)
                        .SetTitle(title)
                        .SetIcon(Android.Gms.Maps.Model.BitmapDescriptorFactory.FromResource(adrawable))
                        .Draggable(true);
                    map.AddMarker(mapMarker);
                }
                catch (System.Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }

            });
        }
    

        /// <summary>
        /// Animates the map held in the field to a fixed view centred on pos, so the map must be
        /// assigned first; both callers assign it before calling. Errors such as a null map are
        /// logged and ignored.
        /// </summary>
        private void FnUpdateCameraPosition(Android.Gms.Maps.Model.LatLng pos)
        {
            try
            {
                Android.Gms.Maps.Model.CameraPosition.Builder cameraposition = Android.Gms.Maps.Model.CameraPosition.InvokeBuilder();
                cameraposition.Target(pos);
                // Zoom 10 and a 10 degree tilt are fixed values for every call, whatever the
                // distance between the points shown.
                cameraposition.Zoom(10f);
                cameraposition.Tilt(10f);
                Android.Gms.Maps.Model.CameraPosition cameraPosition = cameraposition.Build();
                Android.Gms.Maps.CameraUpdate cameraUpdate = Android.Gms.Maps.CameraUpdateFactory.NewCameraPosition(cameraPosition);
                map.AnimateCamera(cameraUpdate);
            }
            catch (System.Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Downloads a URL as a string. Every failure is turned into the literal text "Exception",
        /// which FnDrawPathForDriver and FnDrawPathForMember compare against instead of catching
        /// errors themselves.
        /// </summary>
        public async Task<string> FnHttpRequest(string strUri)
        {
            webclient = new WebClient();
            string output;
            try
            {
                // The whole response body is also written to the console before it is returned.
                var result = await webclient.DownloadStringTaskAsync(new Uri(strUri));
                output = result;
                Console.WriteLine(output);
                return output;
            }
            catch
            {
                output = "Exception";
                return output;
            }
            finally
            {
                // Runs after both the return and the catch, so the client is disposed on success
                // and on failure alike.
                if (webclient != null)
                {
                    webclient.Dispose();
                    webclient = null;
                }
            }
        }

        /// <summary>
        /// Computes the initial great-circle bearing from latLng1 to latLng2 using atan2 on the
        /// usual spherical formula, then mirrors it. Worked examples: going due east along the
        /// equator gives atan2(y, 0) = 90, normalised to 90, then returned as 360 - 90 = 270; going
        /// due north gives 0, which is returned as 360.
        /// </summary>
        public static float BearingBetweenLocations(Android.Gms.Maps.Model.LatLng latLng1, Android.Gms.Maps.Model.LatLng latLng2)
        {
            // The trigonometric functions in System.Math take radians, so every coordinate is
            // converted first.
            var lat1 = latLng1.Latitude * Math.PI / 180;
            var long1 = latLng1.Longitude * Math.PI / 180;
            var lat2 = latLng2.Latitude * Math.PI / 180;
            var long2 = latLng2.Longitude * Math.PI / 180;

            var dLon = (long2 - long1);

            var y = Math.Sin(dLon) * Math.Cos(lat2);
            var x = Math.Cos(lat1) * Math.Sin(lat2) - Math.Sin(lat1) * Math.Cos(lat2) * Math.Cos(dLon);

            // Math.Atan2 returns a value in (-pi, pi], so after conversion the bearing lies
            // between -180 and 180 degrees.
            var brng = RadiansToDegrees(Math.Atan2(y, x));

            // Adding 360 and taking % 360 maps the value into [0, 360); subtracting that from 360
            // reverses the direction of rotation and turns 0 into 360.
            brng = 360 - ((brng + 360) % 360);
            float bearing = (float)brng;
            return bearing;
        }

        public static double RadiansToDegrees(double radians)
        {
            return radians * 180 / Math.PI;
        }

        /// <summary>
        /// Creates a new OverlayActivity dialog for the given activity, shows it and makes it
        /// impossible to dismiss by tapping outside or pressing back, so only an explicit
        /// overlay.Dismiss() removes it. The reference goes into the static field that the finally
        /// blocks elsewhere dismiss. Errors are logged and leave the field as it was before.
        /// </summary>
        public static void Show_Overlay(Activity activity)
        {
            try
            {
                overlay = new OverlayActivity(activity);
                overlay.Show();
                // Both flags are set after Show and apply to the dialog that is already visible.
                overlay.SetCanceledOnTouchOutside(false);
                overlay.SetCancelable(false);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }


        }

        /// <summary>
        /// Signs out on the server and, on success, marks the session as logged out and restarts at
        /// SignInActivity. The finally block runs on every path, including the early return when
        /// offline, so the SignalR timer held in PickupDropInfoFragment is always stopped, disposed
        /// and cleared, and the overlay is dismissed.
        /// </summary>
        public async void LogoutAPI()
        {
            try
            {
                // When offline only the toast is shown; no session preference changes.
                bool isConnected = CheckInternetConnection();
                if (!isConnected)
                {
                    Toast.MakeText(context, context.Resources.GetString(Resource.String.connection_error), ToastLength.Long).Show();
                    return;
                }
                Show_Overlay(context);

                List<KeyValuePair<string, string>> headerList = new List<KeyValuePair<string, string>>();
                // The header name and the preference key both come from string resources; the
                // value is the stored token, which HitSignInAPI saves with a "bearer " prefix.
                headerList.Add(new KeyValuePair<string, string>(context.Resources.GetString(Resource.String.header_accept), SplashActivity.sharedPreferences.GetString(context.Resources.GetString(Resource.String.pref_token), null)));
                ServiceHelper service = new ServiceHelper();
                string content = "";
                string json = await service.GetRequest(content, context.Resources.GetString(Resource.String.service_signout), true, headerList, "POST", 1);
                string responseStr = json;
                // JObject.Parse and the integer casts throw when the response is not JSON or lacks
                // these keys, which sends control to the catch, where it is only logged.
                JObject jobject = JObject.Parse(responseStr);
                if ((int)jobject[(context.Resources.GetString(Resource.String.status))] == (int)Constants.SUCCESS_RESULT && (int)jobject[(context.Resources.GetString(Resource.String.response_hasError))] == 0)
                {

                    // isLoggedOut is stored as the text "true", not as a boolean preference;
                    // HitSignInAPI writes "false" to the same key.
                    SplashActivity.sharedPreferences.Edit().PutString("isLoggedOut", "true").Commit();
                    Intent intent = new Intent(context, typeof(SignInActivity));
                    // ClearTask together with NewTask removes every earlier activity, so back
                    // cannot return to a signed-in screen.
                    intent.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);//remove all previous activities
                    context.StartActivity(intent);
                    this.context.Finish();
                }
                return;
            }
            catch (System.Exception e)
            {
                Console.WriteLine(context.Resources.GetString(Resource.String.exception_is).Replace("##", context.Resources.GetString(Resource.String.log_tag)) + e.StackTrace);
            }
            finally
            {


                // stopping timer, to clear memory when BackPress.
                if (PickupDropInfoFragment.timerForSignalR != null)
                {
                    PickupDropInfoFragment.timerForSignalR.Stop();
                    PickupDropInfoFragment.timerForSignalR.Dispose();
                    PickupDropInfoFragment.timerForSignalR = null;
                }

                if (overlay != null)
                {
                    overlay.Dismiss();
                }

            }
        }


        /// <summary>
        /// Parses the text with the current culture and returns 24-hour "HH:mm", so "2:30 PM"
        /// becomes "14:30". Text that cannot be parsed makes Convert.ToDateTime throw
        /// FormatException to the caller.
        /// </summary>
        public static string ConvertTime(string time)
        {
            return Convert.ToDateTime(time).ToString("HH:mm", System.Globalization.CultureInfo.InvariantCulture);
        }


        /// <summary>
        /// Moves the Street View panorama to latLng, enables street names, panning and zooming, and
        /// then animates the camera over 1000 ms to a fixed orientation while keeping the current
        /// zoom.
        /// </summary>
        public static void PopulateStreetview(Android.Gms.Maps.StreetViewPanorama panorama, Android.Gms.Maps.Model.LatLng latLng)
        {
            panorama.SetPosition(latLng);
            panorama.StreetNamesEnabled = true;
            panorama.PanningGesturesEnabled = true;
            panorama.ZoomGesturesEnabled = true;
            panorama.AnimateTo(new Android.Gms.Maps.Model.StreetViewPanoramaCamera.Builder().Orientation(new Android.Gms.Maps.Model.StreetViewPanoramaOrientation(15, 90))//bearing,tilt
               .Zoom(panorama.PanoramaCamera.Zoom).Build(), 1000);


        }

        /// <summary>
        /// Signs in silently with the email and password stored in preferences and routes the user
        /// by role. On success it stores the session in preferences (token, role, flags, ids and
        /// theme colours), creates the local SQLite tables, and for driver roles also saves the
        /// vehicle list, starts SignalR and flushes queued offline data before choosing the next
        /// screen. Every failure path shows a toast and, unless the current screen is already
        /// SignInActivity, goes to sign-in.
        /// </summary>
        public async void HitSignInAPI(Activity activity)
        {
            Intent intent = null;
            string responseStr = "";

            try
            {
                // Offline sign-in cannot proceed, so the user is sent to SignInActivity unless
                // that is already the current screen, which avoids restarting the same screen over
                // itself.
                bool isConnected = CheckInternetConnection();
                if (!isConnected)
                {
                    Toast.MakeText(activity, activity.GetString(Resource.String.connection_error), ToastLength.Long).Show();
                    if (activity.Class.SimpleName != "SignInActivity")
                    {
                        intent = new Intent(activity, typeof(SignInActivity));
                        intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop);
                        activity.StartActivity(intent);
                        activity.Finish();
                    }

                    return;
                }

                // The overlay is dismissed on most exits below, but not when the catch at the end
                // runs.
                Show_Overlay(activity);

                string username = SplashActivity.sharedPreferences.GetString("email", null);
                string emailPassword = SplashActivity.sharedPreferences.GetString("password", null);



                // Both stored credentials must be present; ResetPasswordAPI clears them, which
                // forces the user through manual sign-in afterwards.
                if (!string.IsNullOrEmpty(SplashActivity.sharedPreferences.GetString("email", null)) && !string.IsNullOrEmpty(SplashActivity.sharedPreferences.GetString("password", null)))
                {
                    LoginRequestEntity loginRequestEntity = new LoginRequestEntity();
                    loginRequestEntity.username = username;
                    loginRequestEntity.password = emailPassword;
                    loginRequestEntity.grant_type = Constants.GRANT_TYPE;


                    string requestJson = JsonConvert.SerializeObject(loginRequestEntity);

                    ServiceHelper service = new ServiceHelper();

                    List<KeyValuePair<string, string>> headerList = new List<KeyValuePair<string, string>>();

                    // The device token stored under "DeviceToken" goes as the DeviceId header with
                    // the login request.
                    headerList.Add(new KeyValuePair<string, string>("DeviceId", SplashActivity.sharedPreferences.GetString("DeviceToken", null)));
                    System.Console.WriteLine("FCM TOKEN :- "+SplashActivity.sharedPreferences.GetString("DeviceToken", null));

                    responseStr = await service.GetRequest(requestJson, "user/Authentication", true, headerList, "POST", 1);

                    // An empty response only dismisses the overlay; no toast or navigation
                    // happens, so the user stays on the current screen.
                    if (responseStr != "")
                    {
                        if (overlay != null)
                            overlay.Dismiss();

                        // ServiceHelper reports a timeout with the literal text "Timeout"; in that
                        // case the current activity is finished instead of being redirected to
                        // sign-in.
                        if(responseStr == "Timeout")
                        {
                            Toast.MakeText(activity, Resource.String.timeout_error, ToastLength.Long).Show();
                            activity.Finish();
                            return;
                        }


                        // A body that is not a valid login response makes this throw, and the
                        // catch then shows the raw response text together with the error message.
                        LoginResponseEntity jobject = JsonConvert.DeserializeObject<LoginResponseEntity>(responseStr);
                        if (jobject.StatusCode == Constants.SUCCESS_RESULT && jobject.HasError == 0)
                        {
                            string accessToken = jobject.result.access_token;

                            SplashActivity.sharedPreferences.Edit().PutString("isLoggedOut", "false").Commit();
                            // The token is saved with a "bearer " prefix, so the other calls can
                            // send the stored value as it is.
                            SplashActivity.sharedPreferences.Edit().PutString("token", "bearer " + accessToken).Commit();
                            SplashActivity.sharedPreferences.Edit().PutString("role", jobject.result.role).Commit();
                            SplashActivity.sharedPreferences.Edit().PutInt("memberFIrstLogin", jobject.result.IsFirstTimeLogin).Commit();
                            SplashActivity.sharedPreferences.Edit().PutBoolean("isTermandCondition", jobject.result.IsTermAndCondition).Commit();
                            SplashActivity.sharedPreferences.Edit().PutString("isLoggedOut", "false").Commit();
                            SplashActivity.sharedPreferences.Edit().PutString("driverId", jobject.result.Id.ToString()).Commit();
                            SplashActivity.sharedPreferences.Edit().PutString("username", jobject.result.UserName.ToString()).Commit();
                            var locationService = jobject.result.IsLocationServiceOn.GetValueOrDefault();
                            var pushNotificationServivce = jobject.result.IsPushNotificationOn.GetValueOrDefault();
                            SplashActivity.sharedPreferences.Edit().PutBoolean("locationServices", locationService).Commit();
                            SplashActivity.sharedPreferences.Edit().PutBoolean("pushNotificationService", pushNotificationServivce).Commit();
                            SplashActivity.sharedPreferences.Edit().PutBoolean("DriverIsPasswordChanged", jobject.result.ispasswordchanged).Commit();
                            // When the server sends no colour, these "r,g,b" default strings are
                            // stored; SetColorCode later splits them on commas into the red, green
                            // and blue statics.
                            var colorCodeHeaderCButton = !string.IsNullOrEmpty(jobject.result.TaskBarpicker) ? jobject.result.TaskBarpicker : "0,33,71";
                            var colorCodeHeaderCScroll = !string.IsNullOrEmpty(jobject.result.Headerbuttonpicker) ? jobject.result.Headerbuttonpicker : "0,44,92";
                            SplashActivity.sharedPreferences.Edit().PutString("taskBarPickerColor", colorCodeHeaderCButton).Commit();
                            SplashActivity.sharedPreferences.Edit().PutString("headerButtonPickerColor", colorCodeHeaderCScroll).Commit();
                            // The name "DefaultLogo" is stored when the server returns no logo
                            // name.
                            var logoName = !string.IsNullOrEmpty(jobject.result.AppLogo) ? jobject.result.AppLogo : "DefaultLogo";
                            SplashActivity.sharedPreferences.Edit().PutString("ClientLogo", logoName).Commit();
                            var isActive = jobject.result.isActive;
                            // An inactive account gets a toast and is sent to sign-in even though
                            // the session values above were already written.
                            if (isActive)
                            {
                                // The three tables are created on every successful active sign-in,
                                // whatever the role.
                                SQLHelper sQLHelper=new();
                                sQLHelper.CreateDatabase(DatabaseTypes.favouriteTable);
                                sQLHelper.CreateDatabase(DatabaseTypes.LocationHistoryTable);
                                sQLHelper.CreateDatabase(DatabaseTypes.TrackDriverStatusTable);
                                // The role checks below are separate ifs, not else-ifs; the last
                                // match assigns the intent, and no match leaves it null.
                                if (jobject.result.role == ConstantValues.Provider)
                                {
                                    intent = new Intent(activity, typeof(ProviderHomeActivity));
                                }

                                if ((jobject.result.role == ConstantValues.Driver) || (jobject.result.role == ConstantValues.SubContractorDriver))
                                {
                                    // A null vehicleList makes OrderBy throw, which lands in the
                                    // catch and sends the user to sign-in.
                                    vehicleLists = jobject.result.vehicleList;

                                    // The list is sorted by model name and then a "Select Vehicle"
                                    // placeholder with id 0 is put at index 0, so a vehicle picker
                                    // shows the prompt first.
                                    List<VehicleList> veList = vehicleLists.OrderBy(x => x.ModalName).ToList();
                                    VehicleList vehicleList = new()
                                    {
                                        ModalName = "Select Vehicle",
                                        VehicleId = 0
                                    };
                                    veList.Insert(0, vehicleList);

                                    SaveVehicleList(veList);
                                    // StartHub is async void and is not awaited, but it assigns
                                    // the static hub connection before its first await, so the hub
                                    // object already exists when the sends below run, although it
                                    // may still be connecting.
                                    StartHub();
                                    // Also not awaited; it resends the locally stored locations
                                    // through InsertGeocodesAsync, which starts the hub itself if
                                    // it is not connected yet.
                                    SendExistingRecordtoSignalR();
                                    // Awaited so that queued trip events are pushed before the
                                    // next screen opens.
                                    await InsertOfflineSyncToOnline();

                                    // Order of gates for drivers: terms not accepted goes to
                                    // TermsConditionsActivity first; with terms accepted, a
                                    // password not yet changed goes to ResetPasswordActivity;
                                    // otherwise DriverHomeActivity opens.
                                    if (jobject.result.IsTermAndCondition)
                                    {
                                        if (jobject.result.ispasswordchanged)
                                        {
                                            intent = new Intent(activity, typeof(DriverHomeActivity));
                                        }
                                        else//navigate to Password reset
                                        {
                                            intent = new Intent(activity, typeof(ResetPasswordActivity));
                                        }
                                    }
                                    else
                                    {
                                        intent = new Intent(activity, typeof(TermsConditionsActivity));
                                    }


                                }

                                // Members with IsFirstTimeLogin equal to 1 see
                                // TermsConditionsActivity; every other value opens
                                // MemberHomeActivity.
                                if (jobject.result.role == ConstantValues.Member)
                                {
                                    bool isNotification = Constants.isNotificationRecevied;

                                    //Redirect to TermsCondition
                                    if (jobject.result.IsFirstTimeLogin == 1)
                                    {
                                        intent = new Intent(activity, typeof(TermsConditionsActivity));

                                    }
                                    else
                                    {
                                        intent = new Intent(activity, typeof(MemberHomeActivity));

                                    }

                                }

                                // A null intent means the role matched none of the known values,
                                // which is reported as an unknown user.
                                if (intent != null)
                                {
                                    activity.StartActivity(intent);
                                    activity.Finish();
                                }

                                else
                                {
                                    Toast.MakeText(activity, Resource.String.user_not_exists, ToastLength.Long).Show();
                                    RedirectToSignIn(activity, intent);

                                }

                            }
                            else
                            {
                                Toast.MakeText(activity, Resource.String.user_not_active, ToastLength.Long).Show();
                                RedirectToSignIn(activity, intent);
                            }



                        }
                        else
                        {
                            Toast.MakeText(activity, Resource.String.user_not_active, ToastLength.Long).Show();
                            RedirectToSignIn(activity, intent);
                        }
                    }
                    else
                    {
                        if (overlay != null)
                            overlay.Dismiss();
                    }



                }
                else//user is not logged in
                {
                    if (overlay != null)
                        overlay.Dismiss();
                    Toast.MakeText(activity, Resource.String.user_not_active, ToastLength.Long).Show();
                    RedirectToSignIn(activity, intent);
                }

            }
            catch (System.Exception ex)
            {
                // The toast text is the raw response (possibly empty) followed by the exception
                // message, which is all the user sees of the failure.
                Toast.MakeText(activity, responseStr +","+ ex.Message, ToastLength.Long).Show();
                RedirectToSignIn(activity, intent);
            }
        }

        /// <summary>
        /// The intent argument is always replaced, so callers may pass null. Comparing the class
        /// name keeps this a no-op when the current activity already is SignInActivity; NewTask
        /// with ClearTop starts sign-in and the current activity is finished.
        /// </summary>
        private void RedirectToSignIn(Activity activity, Intent intent)
        {
            if (activity.Class.SimpleName != "SignInActivity")
            {
                intent = new Intent(activity, typeof(SignInActivity));
                intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop);
                activity.StartActivity(intent);
                activity.Finish();
            }
        }

        public async Task InsertGeocodesAsync(DriverLocationDetailsSignalR driverLocationDetailsSignalR)
        {
            try
            {
                //Edit intail values into table, when send any signalR Invokes
                driverLocationDetailsSignalR.DriverStatus = SplashActivity.sharedPreferences.GetString("DRIVERSTATUS", null);

                // hubconnection must already have been created by StartHub; otherwise reading
                // State throws and the catch only logs it.
                if (hubconnection.State != ConnectionState.Connected)
                {
                    await hubconnection.Start();
                }

                if (hubconnection.State == ConnectionState.Connected)
                {
                    // Local cleanup below runs only after the server call completes without
                    // throwing, so rows stay in the table when sending fails.
                    await chathubProxy.Invoke("PostLocation", driverLocationDetailsSignalR);
                    SQLHelper sQLHelper = new();
                    // After a successful send, UpdateTableLocationHistory(0) and then
                    // RemoveItemLocationHistory(0) run on the local location table in that order.
                    sQLHelper.UpdateTableLocationHistory(0);
                    sQLHelper.RemoveItemLocationHistory(0);
                    //Clear the list
                    driverLocationDetailsSignalR.driverLocationsDetails = new List<DriverLocationSignalR>();

                }

            }
            catch (System.Exception e)
            {

                // Every failure, including a hub that would not start or a failed invoke, ends
                // here and is only logged.
                Console.WriteLine("#### Exception in signalR " + e.StackTrace);
            }

        }
        /// <summary>
        /// Creates a new hub connection that identifies the user by the lowercased stored email in
        /// the query string, and keeps calling Start until the state is Connected. The email must
        /// be present: ToLower on a null value throws before the try. If Start throws, the loop
        /// ends in the catch and no further attempt is made here.
        /// </summary>
        public static async void StartHub()
        {
            string baseUrl = Constants.hubURL;
            Dictionary<string, string> qs = new();
            qs.Add("UserName", SplashActivity.sharedPreferences.GetString("email", null).ToLower());
            hubconnection = new HubConnection(baseUrl, qs);
            chathubProxy = hubconnection.CreateHubProxy("MainClass");

            try
            {
                // A Start that completes without reaching Connected is simply retried by the loop.
                while (hubconnection.State != ConnectionState.Connected)
                {
                    await hubconnection.Start();
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("Excetion : " + ex.Message);
            }
        }

        /// <summary>
        /// Changes the password on the server. On success it sets Constants.isUpdatePassword, marks
        /// the session as logged out, blanks the stored email and password, and opens
        /// SignInActivity. Offline shows a toast; a failed status or an exception leaves the user
        /// on the current screen, with only the overlay dismissed in the finally block.
        /// </summary>
        public async void ResetPasswordAPI(ResetPasswordRequestEntity resetPasswordRequestEntity)
        {
            try
            {
                using Utility util = new(context);
                bool isConnected = util.CheckInternetConnection();
                if (!isConnected)
                {
                    Toast.MakeText(context, context.Resources.GetString(Resource.String.connection_error), ToastLength.Long).Show();
                    return;
                }
                // The finally block dismisses this overlay on every path, including the offline
                // return, which runs before the overlay is shown.
                Show_Overlay(context);

                List<KeyValuePair<string, string>> headerList = new();
                headerList.Add(new KeyValuePair<string, string>(context.Resources.GetString(Resource.String.header_accept), SplashActivity.sharedPreferences.GetString(context.Resources.GetString(Resource.String.pref_token), null)));
                ServiceHelper service = new();
                string jobject = JsonConvert.SerializeObject(resetPasswordRequestEntity);
                string json = await service.GetRequest(jobject, "ChangePassword", true, headerList, "POST", 1);
                string responseStr = json;
                JObject jobject1 = JObject.Parse(responseStr);
                if ((int)jobject1[(context.Resources.GetString(Resource.String.status))] == (int)Constants.SUCCESS_RESULT && (int)jobject1[(context.Resources.GetString(Resource.String.response_hasError))] == 0)
                {
                    Constants.isUpdatePassword = true;
                    SplashActivity.sharedPreferences.Edit().PutString("isLoggedOut", "true").Commit();
                    // Blank credentials make HitSignInAPI skip silent sign-in, so the user has to
                    // enter the new password by hand.
                    SplashActivity.sharedPreferences.Edit().PutString("email", "").Commit();

                    SplashActivity.sharedPreferences.Edit().PutString("password", "").Commit();
                    Intent intent = new Intent(context, typeof(SignInActivity));
                    intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop);
                    context.StartActivity(intent);

                    this.context.Finish();
                }
                return;
            }
            catch (System.Exception e)
            {
                Console.WriteLine(context.Resources.GetString(Resource.String.exception_is).Replace("##", context.Resources.GetString(Resource.String.log_tag)) + e.StackTrace);
            }
            finally
            {
                if (overlay != null)
                {
                    overlay.Dismiss();
                }

            }
        }

        /// <summary>
        /// Asks the server whether a proposed password is acceptable. When the status is success it
        /// returns the server's hasError value, so 0 means the server reported no error; 5 is
        /// returned when offline, for any other status, and for any exception.
        /// </summary>
        public async Task<int> ValidatePasswordAPI(ResetPasswordRequestEntity resetPasswordRequestEntity)
        {
            try
            {
                using Utility util = new(context);
                bool isConnected = util.CheckInternetConnection();
                if (!isConnected)
                {
                    Toast.MakeText(context, context.Resources.GetString(Resource.String.connection_error), ToastLength.Long).Show();
                    return 5;
                }
                Show_Overlay(context);

                List<KeyValuePair<string, string>> headerList = new();
                headerList.Add(new KeyValuePair<string, string>(context.Resources.GetString(Resource.String.header_accept), SplashActivity.sharedPreferences.GetString(context.Resources.GetString(Resource.String.pref_token), null)));
                ServiceHelper service = new();
                string jobject = JsonConvert.SerializeObject(resetPasswordRequestEntity);
                string json = await service.GetRequest(jobject, "ValidateNewPassword", true, headerList, "POST", 1);
                string responseStr = json;
                JObject jobject1 = JObject.Parse(responseStr);
                // Only the status is tested here; hasError is handed back to the caller rather
                // than checked.
                if ((int)jobject1[(context.Resources.GetString(Resource.String.status))] == (int)Constants.SUCCESS_RESULT)
                {
                    return (int)jobject1[(context.Resources.GetString(Resource.String.response_hasError))];
                }
                else
                {
                    return 5;
                }
            }
            catch (System.Exception e)
            {
                Console.WriteLine(context.Resources.GetString(Resource.String.exception_is).Replace("##", context.Resources.GetString(Resource.String.log_tag)) + e.StackTrace);
                return 5;
            }
            finally
            {
                if (overlay != null)
                {
                    overlay.Dismiss();
                }

            }
        }

        /// <summary>
        /// Records a driver trip event such as a status change. The event type is written to
        /// "DRIVERSTATUS" before the connectivity check, so the local status changes even offline.
        /// When offline the event is queued in SQLite and true is returned at once, because the
        /// sync happens later; when online, true means the server accepted it.
        /// </summary>
        public async Task<bool> SubmitDriverEventDetail(string tripID, string driverID, string memberID, string eventType, bool isBackPressed = false)
        {
            bool isSuccess = false;
            try
            {
                using (Utility util = new(context))
                {
                    // Kept in the vehicleId field so that InsertOfflineDataSync, which reads the
                    // field, sees the same vehicle.
                    vehicleId = SplashActivity.sharedPreferences.GetString("VehicleId", null);
                    SplashActivity.sharedPreferences.Edit().PutString("DRIVERSTATUS", eventType).Commit();

                    bool isConnected = util.CheckInternetConnection();
                    if (!isConnected)
                    {
                        // The event goes to the local queue that InsertOfflineSyncToOnline empties
                        // later.
                        InsertOfflineDataSync(tripID, driverID, memberID, eventType, isBackPressed);
                        isSuccess = true;
                        return isSuccess;
                    }
                    Show_Overlay(context);

                    List<KeyValuePair<string, string>> headerList = new();
                    headerList.Add(new KeyValuePair<string, string>(context.Resources.GetString(Resource.String.header_accept), SplashActivity.sharedPreferences.GetString(context.Resources.GetString(Resource.String.pref_token), null)));
                    // The body below is form-urlencoded, so this content-type header is added on
                    // top of the token header.
                    headerList.Add(new KeyValuePair<string, string>(Constants.CONTENT_TYPE, Constants.APPLICATION_X_WWW_FORM_URLENCODED));
                    ServiceHelper service = new();
                    TimeSpan? tripEventTime = null;

                    // A back-press event is sent with no time: a null TimeSpan? concatenates as an
                    // empty string, giving "&EventOcuurTime=&". Otherwise the time of day is
                    // formatted as, for example, "14:05:33.1234567".
                    if (!isBackPressed)
                    {
                        tripEventTime = DateTime.Now.TimeOfDay;
                    }

                    // The coordinates come from the static DriverHomeActivity.currentGeoCodes, so
                    // that screen must have set a location first; a null value throws and ends in
                    // the catch, which returns false.
                    string content = "TripId=" + tripID + "&DriverId=" + driverID + "&MemberId=" + memberID + "&VehicleId=" + vehicleId + "&EventType=" + eventType + "&EventOcuurTime=" + tripEventTime + "&Longitude=" + DriverHomeActivity.currentGeoCodes.Longitude.ToString() + "&Latitude=" + DriverHomeActivity.currentGeoCodes.Latitude.ToString() + "";
                    string json = await service.GetRequest(content, "InsertDriverTripsStatus", true, headerList, "POST", 3);
                    string responseStr = json;
                    JObject jobject = JObject.Parse(responseStr);
                    if ((int)jobject[(context.Resources.GetString(Resource.String.status))] == (int)Constants.SUCCESS_RESULT && (int)jobject[(context.Resources.GetString(Resource.String.response_hasError))] == 0)
                    {
                        isSuccess = true;
                    }
                    else
                    {
                        // A rejected event is only reported to the user; it is not queued for a
                        // later retry.
                        Toast.MakeText(context, "Information has not been inserted for " + eventType + ", Please try again.", ToastLength.Long).Show();
                    }
                    overlay.Dismiss();
                    return isSuccess;

                }
            }
            catch (System.Exception e)
            {
                if (overlay != null)
                {
                    overlay.Dismiss();
                }

                Console.WriteLine(context.Resources.GetString(Resource.String.exception_is).Replace("##", context.Resources.GetString(Resource.String.service_driver_memberdetails)) + e.StackTrace);
                return isSuccess;
            }
            finally
            {

                if (overlay != null)
                {
                    overlay.Dismiss();
                }

            }
        }

        /// <summary>
        /// Resends locations stored locally while the hub could not be reached. Rows selected with
        /// 0 are removed first, then rows selected with 1 are packed into one payload whose
        /// identity fields (driver, trip leg, user names, token) come from the first row. The
        /// payload is sent only when the device is online; otherwise the rows stay stored.
        /// </summary>
        public async void SendExistingRecordtoSignalR()
        {
            SQLHelper sQLHelper = new();
            var locationHistory = sQLHelper.SelectTableLocationHistory(0);
            if (locationHistory != null && locationHistory.Count > 0)
            {
                // This removal runs before the rows selected with 1 are read, so those rows are
                // what gets sent.
                sQLHelper.RemoveItemLocationHistory(0);
            }
            var locationHistories = sQLHelper.SelectTableLocationHistory(1);
            DriverLocationDetailsSignalR driverLocationDetailsSignalR = new();

            if (locationHistories != null && locationHistories.Count > 0)
            {
                // The identity fields are taken from the first row alone, so one payload assumes
                // every stored row belongs to the same driver and trip leg.
                driverLocationDetailsSignalR.DriverId = locationHistories[0].DriverId;
                driverLocationDetailsSignalR.TriplegId = locationHistories[0].TriplegId;
                driverLocationDetailsSignalR.username = locationHistories[0].username;
                driverLocationDetailsSignalR.MemberUsername = locationHistories[0].MemberUsername;
                driverLocationDetailsSignalR.Token = locationHistories[0].Token;


                foreach (var sqlLocation in locationHistories)
                {
                    var newDriverLocationHistory = new DriverLocationSignalR();
                    // Formatting with "yyyy-MM-dd H:mm:ss" and parsing back drops fractions of a
                    // second, for example 10:15:30.750 becomes 10:15:30.
                    string target = sqlLocation.CurrentTime.ToString("yyyy-MM-dd H:mm:ss");
                    newDriverLocationHistory.Lat = sqlLocation.Lat;
                    newDriverLocationHistory.Long = sqlLocation.Long;
                    newDriverLocationHistory.CurrentTime = Convert.ToDateTime(target);
                    driverLocationDetailsSignalR.driverLocationsDetails.Add(newDriverLocationHistory);

                }

                // InsertGeocodesAsync needs the hub connection that StartHub creates.
                var isConnected = CheckInternetConnection();
                if (isConnected)
                    await InsertGeocodesAsync(driverLocationDetailsSignalR);
            }
        }

        /// <summary>
        /// Stores the list as JSON under "VehicleValue"; GetVehicleLists reads the same key back.
        /// Serialization errors are rethrown to the caller.
        /// </summary>
        public void SaveVehicleList(List<VehicleList> vehicles)
        {
            try
            {
                string jobject = JsonConvert.SerializeObject(vehicles);
                SplashActivity.sharedPreferences.Edit().PutString("VehicleValue", jobject).Commit();
            }
            catch (System.Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Returns null when the key is missing, when it holds an empty string, or when the stored
        /// JSON does not deserialize.
        /// </summary>
        public List<VehicleList> GetVehicleLists()
        {
            List<VehicleList> vehicleLists = null;
            try
            {
                string jobject = SplashActivity.sharedPreferences.GetString("VehicleValue", null);
                if (!string.IsNullOrEmpty(jobject))
                {
                    vehicleLists = JsonConvert.DeserializeObject<List<VehicleList>>(jobject);
                }
                return vehicleLists;
            }
            catch (System.Exception)
            {
                return vehicleLists;
            }
        }


        /// <summary>
        /// Queues one trip event in the local SQLite table for later upload. The ids are strings
        /// converted with Convert.ToInt32: a null converts to 0, while a non-numeric value throws
        /// FormatException to the caller, because this method has no try.
        /// </summary>
        public void InsertOfflineDataSync(string tripID, string driverID, string memberID, string eventType, bool isBackPressed)
        {
            SQLHelper sQLHelper = new SQLHelper();

            var select = sQLHelper.SelectTableOffLineDataSyncDB();
            TimeSpan? tripEventTime = null;
            OffLineDataSyncDB offlineDataSyncDB = new OffLineDataSyncDB();
            TrackDriverStatus trackDriverStatus = new TrackDriverStatus();


            var localDate = DateTime.Now.ToString("yyyy-MM-dd H:mm:ss");
            // TripLegId, set a few lines below, is the key InsertOfflineSyncToOnline uses to group
            // queued rows into one upload per trip.
            offlineDataSyncDB.DriverId = Convert.ToInt32(driverID);
            offlineDataSyncDB.MemberId = Convert.ToInt32(memberID);
            // Uses the field loaded by SubmitDriverEventDetail, not a fresh read of the
            // preference.
            offlineDataSyncDB.vehicleId = Convert.ToInt32(vehicleId);
            offlineDataSyncDB.TripLegId = Convert.ToInt32(tripID);
            // Flag 1 is the value InsertOfflineSyncToOnline passes when it selects the rows to
            // send.
            offlineDataSyncDB.Flag = 1;
            // The post-increment hands out the current counter value and then advances it, which
            // fixes the order of events inside a trip leg.
            offlineDataSyncDB.SequesnceId = sequesnceId++;
            offlineDataSyncDB.Latitude = DriverHomeActivity.currentGeoCodes.Latitude.ToString();
            offlineDataSyncDB.Longitude = DriverHomeActivity.currentGeoCodes.Longitude.ToString();
            offlineDataSyncDB.EventType = eventType;
            // Back-press events store no time; Nullable<TimeSpan>.ToString returns an empty string
            // when there is no value, which is what gets saved.
            if (!isBackPressed)
            {
                tripEventTime = DateTime.Now.TimeOfDay;
            }
            offlineDataSyncDB.EventTime = tripEventTime.ToString();
            sQLHelper.InsertIntoTable(offlineDataSyncDB);

            var Listselect = sQLHelper.SelectTableOffLineDataSyncDB();

        }

        /// <summary>
        /// Pushes queued trip events to the server, one request per trip leg. Rows selected with 1
        /// are grouped by TripLegId; each group is posted through InsertOfflineSyncAPI, and only a
        /// result of 0 clears that group's rows. Any exception is swallowed and stops the remaining
        /// groups, and their rows stay queued for the next call.
        /// </summary>
        public async Task InsertOfflineSyncToOnline()
        {

            try
            {
                SQLHelper sQLHelper = new SQLHelper();
                var select = sQLHelper.SelectTableOffLineDataSyncDB();
                var driverEvenetsAll = sQLHelper.SelectTableOffLineDataSyncDB(0);
                var driverEvenet = sQLHelper.SelectTableOffLineDataSyncDB(1);
                // Each group becomes one OffLineDataSync whose ids are taken from the group's
                // first row.
                foreach (var tripEvents in driverEvenet.GroupBy(x => x.TripLegId))
                {
                    OffLineDataSync offLineDataSync = new OffLineDataSync();
                    offLineDataSync.TripLegId = tripEvents.First().TripLegId;
                    offLineDataSync.DriverId = tripEvents.First().DriverId;
                    offLineDataSync.MemberId = tripEvents.First().MemberId;
                    offLineDataSync.vehicleId = tripEvents.First().vehicleId;
                    foreach (var ofs in tripEvents)
                    {
                        TrackDriverStatus trackDriverStatus = new TrackDriverStatus();
                        // A row with neither latitude nor longitude is treated as a note rather
                        // than an event: its DriverNote is copied (a later note row overwrites an
                        // earlier one) and it is left out of trackDriverList.
                        if (ofs.Latitude == null && ofs.Longitude == null)
                        {
                            offLineDataSync.DriverNote = ofs.DriverNote;
                            continue;
                        }
                        trackDriverStatus.SequesnceId = ofs.SequesnceId;
                        trackDriverStatus.EventType = ofs.EventType;
                        TimeSpan? tripEventTime = null;
                        // The time was stored as text; an empty string, from a back-press event,
                        // becomes a null EventTime.
                        if (!String.IsNullOrEmpty(ofs.EventTime.ToString()))
                        {
                            tripEventTime = TimeSpan.Parse(ofs.EventTime.ToString());
                        }
                        trackDriverStatus.EventTime = tripEventTime;
                        trackDriverStatus.Latitude = ofs.Latitude;
                        trackDriverStatus.Longitude = ofs.Longitude;
                        offLineDataSync.trackDriverList.Add(trackDriverStatus);



                    }
                    // Awaited one group at a time, so the trip legs are uploaded in order.
                    var driverEvenentTask = await InsertOfflineSyncAPI(offLineDataSync);
                    // InsertOfflineSyncAPI returns 0 only when the server reported success with no
                    // error; 1 and 5 leave the rows queued for a later attempt.
                    if (driverEvenentTask == 0)
                    {
                        // The group's rows are first updated with 0 by trip leg, and then the rows
                        // matching 0 are removed.
                        sQLHelper.UpdateTableOffLineDataSyncDB(0, tripEvents.Key);
                        sQLHelper.RemoveItemOffLineDataSyncDB(0);
                    }

                    var deee = sQLHelper.SelectTableOffLineDataSyncDB();


                }
            }
            catch (System.Exception)
            {
            }
        }


        /// <summary>
        /// Posts one trip's queued events as JSON. Return codes: 0 when the status is success and
        /// hasError is 0, 1 for any other server answer, and 5 when offline or when anything
        /// throws, including a response that is not JSON.
        /// </summary>
        public async Task<int> InsertOfflineSyncAPI(OffLineDataSync offLineDataSync)
        {
            try
            {

                bool isConnected = CheckInternetConnection();
                if (!isConnected)
                {
                    return 5;
                }

                List<KeyValuePair<string, string>> headerList = new List<KeyValuePair<string, string>>();
                headerList.Add(new KeyValuePair<string, string>(context.Resources.GetString(Resource.String.header_accept), SplashActivity.sharedPreferences.GetString(context.Resources.GetString(Resource.String.pref_token), null)));
                headerList.Add(new KeyValuePair<string, string>(Constants.CONTENT_TYPE, Constants.APPLICATION_X_WWW_FORM_URLENCODED));
                ServiceHelper service = new ServiceHelper();

                string jobject = JsonConvert.SerializeObject(offLineDataSync);

                string json = await service.GetRequest(jobject, "OffLine", true, headerList, "POST", 1);
                string responseStr = json;
                JObject responseJobject = JObject.Parse(responseStr);
                if ((int)responseJobject[context.Resources.GetString(Resource.String.status)] == Constants.SUCCESS_RESULT && (int)responseJobject[context.Resources.GetString(Resource.String.response_hasError)] == 0)
                {
                    return (int)responseJobject[context.Resources.GetString(Resource.String.response_hasError)];
                }
                else
                {
                    return 1;
                }

            }
            catch (Exception)
            {
                return 5;
            }
        }

        /// <summary>
        /// Saves the member's location and push-notification settings. The preferences are written
        /// before the request is sent, so the local values change even if the server later rejects
        /// them. Offline returns false without touching preferences; exceptions are rethrown to the
        /// caller.
        /// </summary>
        public async Task<bool> MemberSettingAPI(MemberConfigurationEntity memberConfigurationEntity)
        {
            try
            {

                bool isConnected = CheckInternetConnection();
                if (!isConnected)
                {
                    return false;
                }
                // These two keys are the same ones HitSignInAPI fills from the login response.
                SplashActivity.sharedPreferences.Edit().PutBoolean("locationServices", memberConfigurationEntity.IsLocNotification).Commit();
                SplashActivity.sharedPreferences.Edit().PutBoolean("pushNotificationService", memberConfigurationEntity.IsPushNotification).Commit();
                ServiceHelper service = new ServiceHelper();
                List<KeyValuePair<string, string>> headerList = new List<KeyValuePair<string, string>>();
                headerList.Add(new KeyValuePair<string, string>(context.Resources.GetString(Resource.String.header_accept), SplashActivity.sharedPreferences.GetString(context.Resources.GetString(Resource.String.pref_token), null)));
                string jobject = JsonConvert.SerializeObject(memberConfigurationEntity);
                string json = await service.GetRequest(jobject, "SaveLocationServiceAndPushNotification", true, headerList, "POST", 1);
                string responseStr = json;
                JObject responseJobject = JObject.Parse(responseStr);
                if ((int)responseJobject[context.Resources.GetString(Resource.String.status)] == (int)Constants.SUCCESS_RESULT)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception)
            {
                
                throw;
            }
           
        }

        /// <summary>
        /// Returns the server's TripStatus text for a trip leg sent in a header. Null is returned
        /// when offline or when the status is not success; parsing and network errors are rethrown.
        /// </summary>
        public async Task<string> GetTripStatus(int tripLegId)
        {
            string tripStatus = null;
            try
            {

                bool isConnected = CheckInternetConnection();
                if (!isConnected)
                {
                    return tripStatus;
                }
                ServiceHelper service = new ServiceHelper();
                List<KeyValuePair<string, string>> headerList = new List<KeyValuePair<string, string>>();
                headerList.Add(new KeyValuePair<string, string>(context.Resources.GetString(Resource.String.header_accept), SplashActivity.sharedPreferences.GetString(context.Resources.GetString(Resource.String.pref_token), null)));
                headerList.Add(new KeyValuePair<string, string>("TripLegId", Convert.ToString(tripLegId)));
                string content = "";
                string json = await service.GetRequest(content, "GetTripStatus", true, headerList, "GET", 1);
                string responseStr = json;
                JObject responseJobject = JObject.Parse(responseStr);
                // This endpoint's status is read under the literal key "status", not the one taken
                // from the string resource.
                if ((int)responseJobject["status"] == (int)Constants.SUCCESS_RESULT)
                {
                    tripStatus = (string)responseJobject["TripStatus"];
                    return tripStatus;
                }
                else
                {
                    return tripStatus;
                }

            }
            catch (Exception)
            {
                
                throw;
            }


        }


        /// <summary>
        /// Asks the server to activate a member's trip leg. True only when the status is success
        /// and "StatusActivated" is true; offline gives false, and errors, including a missing
        /// "StatusActivated", are rethrown.
        /// </summary>
        public async Task<bool> GetActiveMemberTrip(int tripLegId)
        {
            try
            {

                bool isConnected = CheckInternetConnection();
                if (!isConnected)
                {
                    return false;
                }
                ServiceHelper service = new ServiceHelper();
                List<KeyValuePair<string, string>> headerList = new List<KeyValuePair<string, string>>();
                headerList.Add(new KeyValuePair<string, string>(context.Resources.GetString(Resource.String.header_accept), SplashActivity.sharedPreferences.GetString(context.Resources.GetString(Resource.String.pref_token), null)));
                headerList.Add(new KeyValuePair<string, string>("TripLegId", Convert.ToString(tripLegId)));
                string content = "";
                string json = await service.GetRequest(content, "ActivateMemberTrips", true, headerList, "POST", 1);
                string responseStr = json;
                JObject responseJobject = JObject.Parse(responseStr);
                if ((int)responseJobject["status"] == (int)Constants.SUCCESS_RESULT && (bool)responseJobject["StatusActivated"] == true)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception)
            {

                throw;
            }


        }

        /// <summary>
        /// Fetches member details for a trip leg. Null is returned when offline (after a toast),
        /// when the response is empty, or on any exception. For a non-empty response the
        /// deserialized entity comes back whatever its StatusCode and HasError, so callers must
        /// check those themselves.
        /// </summary>
        public async Task<DriverMemberInfoEntity> GetMemberInfo(string triplegId)
        {
            DriverMemberInfoEntity driverMemberInfoEntity = null;
            try
            {
                using (Utility util = new(context))
                {
                    bool isConnected = util.CheckInternetConnection();
                    if (!isConnected)
                    {
                        Toast.MakeText(context, context.Resources.GetString(Resource.String.connection_error), ToastLength.Long).Show();
                        return driverMemberInfoEntity;
                    }

                    List<KeyValuePair<string, string>> headerList = new();
                    headerList.Add(new KeyValuePair<string, string>(context.Resources.GetString(Resource.String.header_accept), SplashActivity.sharedPreferences.GetString(context.Resources.GetString(Resource.String.pref_token), null)));
                    headerList.Add(new KeyValuePair<string, string>(context.Resources.GetString(Resource.String.header_tripLegId), triplegId));

                    ServiceHelper service = new ServiceHelper();
                    string content = "";
                    string json = await service.GetRequest(content, context.Resources.GetString(Resource.String.service_driver_memberdetails), true, headerList, context.Resources.GetString(Resource.String.REQUEST_METHOD_TYPE_GET), 1);
                    string responseStr = json;
                    // ServiceHelper may return an empty string, which leaves the result null.
                    if (responseStr != "")
                    {
                        driverMemberInfoEntity = JsonConvert.DeserializeObject<DriverMemberInfoEntity>(responseStr);
                        if (overlay != null)
                            overlay.Dismiss();
                        if (driverMemberInfoEntity.StatusCode == Constants.SUCCESS_RESULT && driverMemberInfoEntity.HasError == 0)
                        {
                            return driverMemberInfoEntity;
                        }
                    }
                    return driverMemberInfoEntity;
                }
            }
            catch (System.Exception)
            {
                return driverMemberInfoEntity;
            }
            finally
            {

                if (overlay != null)
                {
                    overlay.Dismiss();
                }
            }
        }



        /// <summary>
        /// Resends stored locations without awaiting them (that method is async void) and then
        /// awaits the upload of queued trip events; both work on the local SQLite tables.
        /// </summary>
        public async void OfflineDataSync()
        {
            SendExistingRecordtoSignalR();
            await InsertOfflineSyncToOnline();
        }



        /// <summary>
        /// Tells the server the stored user has completed a first login. True only when
        /// "StatusCode" is success and "HasError" is 0; offline gives false and exceptions are
        /// rethrown.
        /// </summary>
        public async Task<bool> GetMemberUserLogin()
        {
            bool memberUserLogin = false;
            try
            {
                bool isConnected = CheckInternetConnection();
                if (!isConnected)
                {
                    return memberUserLogin;
                }
                string userName = SplashActivity.sharedPreferences.GetString("username", null);
                ServiceHelper service = new ServiceHelper();

                List<KeyValuePair<string, string>> headerList = new List<KeyValuePair<string, string>>();
                headerList.Add(new KeyValuePair<string, string>(context.Resources.GetString(Resource.String.header_accept), SplashActivity.sharedPreferences.GetString(context.Resources.GetString(Resource.String.pref_token), null)));
                headerList.Add(new KeyValuePair<string, string>("userName", userName));
                string content = string.Empty;
                string json = await service.GetRequest(content, "UpateFirstTimeLogin", true, headerList, "POST", 1);
                string responseStr = json;
                JObject responseJobject = JObject.Parse(responseStr);
                // This endpoint's keys "StatusCode" and "HasError" are read literally, unlike the
                // resource-based keys used elsewhere.
                if ((int)responseJobject["StatusCode"] == (int)Constants.SUCCESS_RESULT && (int)responseJobject["HasError"] == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                
                throw;
            }
        }


        /// <summary>
        /// Records acceptance of the terms and conditions for the stored user. True only when
        /// "StatusCode" is success and "HasError" is 0; offline and any exception both give false.
        /// </summary>
        public async Task<bool> UpdateDriverTermsAndCondition()
        {
            bool userTermsAndCondition = false;
            try
            {
                bool isConnected = CheckInternetConnection();
                if (!isConnected)
                {
                    return userTermsAndCondition;
                }

                ServiceHelper service = new ServiceHelper();
                string userName = SplashActivity.sharedPreferences.GetString("username", null);
                List<KeyValuePair<string, string>> headerList = new List<KeyValuePair<string, string>>();
                headerList.Add(new KeyValuePair<string, string>(context.Resources.GetString(Resource.String.header_accept), SplashActivity.sharedPreferences.GetString(context.Resources.GetString(Resource.String.pref_token), null)));
                headerList.Add(new KeyValuePair<string, string>("userName", userName));
                string content = "";
                string json = await service.GetRequest(content, "TermAndConditionStatus", true, headerList, "POST", 1);
                string responseStr = json;
                JObject responseJobject = JObject.Parse(responseStr);
                if ((int)responseJobject["StatusCode"] == (int)Constants.SUCCESS_RESULT && (int)responseJobject["HasError"] == 0)
                {
                    userTermsAndCondition = true;
                }
                else
                {
                    userTermsAndCondition = false;
                }
                return userTermsAndCondition;

            }
            catch (System.Exception)
            {
                return userTermsAndCondition;
            }
        }

        /// <summary>
        /// Asks the backend for a route between the request's source and destination. The answer
        /// comes wrapped in a GeoPolyLineResponse, and the inner polyLineResponse is returned on
        /// success. Offline, failure statuses and exceptions return a newly created empty
        /// PolyLineResponse, so callers check its Result and routes rather than the reference.
        /// </summary>
        public async Task<Models.Common.PolyLineResponse> GetPolyLineAPI(Models.Common.PolyLineRequest polyLineRequest)
        {

            Models.Common.GeoPolyLineResponse polyLineResponse = new Models.Common.GeoPolyLineResponse();
            Models.Common.PolyLineResponse polyLineResponse2 = new Models.Common.PolyLineResponse();
            try
            {
                bool isConnected = CheckInternetConnection();
                if (!isConnected)
                {
                    return polyLineResponse2;
                }

                ServiceHelper service = new ServiceHelper();

                List<KeyValuePair<string, string>> headerList = new List<KeyValuePair<string, string>>();
                headerList.Add(new KeyValuePair<string, string>(context.Resources.GetString(Resource.String.header_accept), SplashActivity.sharedPreferences.GetString(context.Resources.GetString(Resource.String.pref_token), null)));
                var jobject = JsonConvert.SerializeObject(polyLineRequest);

                string json = await service.GetRequest(jobject, "GetPolyLineData", true, headerList, "POST", 1);
                string responseStr = json;
                JObject responseJobject = JObject.Parse(responseStr);
                // The JObject parsed just above is not used further; a body that is not JSON still
                // fails there and reaches the catch.
                polyLineResponse = JsonConvert.DeserializeObject<Models.Common.GeoPolyLineResponse>(responseStr);
                if (polyLineResponse.StatusCode == Constants.SUCCESS_RESULT && polyLineResponse.HasError == 0)
                {
                    polyLineResponse2 = polyLineResponse.polyLineResponse;
                    return polyLineResponse2;

                }
                else
                {
                    return polyLineResponse2;
                }
            }
            catch (System.Exception e)
            {
                Console.WriteLine(e.StackTrace);
                return polyLineResponse2;
            }
        }


        /// <summary>
        /// Asks the server to send a password-reset mail to the email stored under the pref_email
        /// key. True for any success status code; the response body is read into a local but not
        /// returned. Errors are logged and give false, and the finally block dismisses the overlay
        /// in every case.
        /// </summary>
        public async Task<bool> ForgotPasswordAPI(Activity activity)
        {
            bool forgotResult = false;
            string result = string.Empty;
            try
            {
                Show_Overlay(activity);

                ServiceHelper service = new ServiceHelper();
                string email = SplashActivity.sharedPreferences.GetString(context.Resources.GetString(Resource.String.pref_email), null);
                // The email is appended to the query string as it is, with no encoding.
                var baseUrl = Constants.ForgotPasswordUrl + "?Email=" + email;

                using var client = new System.Net.Http.HttpClient();
                var response = await client.GetAsync(baseUrl);
                if (response.IsSuccessStatusCode)
                {                    
                    string returnValue = await response.Content.ReadAsStringAsync();
                    result = returnValue;
                    forgotResult = true;
                }

                return forgotResult;

            }
            catch (System.Exception e)
            {
                Console.WriteLine(e.StackTrace);
                return forgotResult;
            }
            finally
            {
                if (overlay != null)
                {
                    overlay.Dismiss();
                }

            }
        }

        /// <summary>
        /// Asks whether a trip leg has already been rated and returns the server's "result"
        /// boolean. Success requires "StatusCode" equal to success and "hasError" (lowercase h)
        /// equal to 0; any other answer, and offline, give false, while exceptions are rethrown.
        /// </summary>
        public async Task<bool> GetIsRatingOrNot(string TripLegId)
        {
            bool IsRating = false;
            try
            {
                bool isConnected = CheckInternetConnection();
                if (!isConnected)
                {
                    return IsRating;
                }
                string userName = SplashActivity.sharedPreferences.GetString("username", null);
                ServiceHelper service = new ServiceHelper();

                List<KeyValuePair<string, string>> headerList = new List<KeyValuePair<string, string>>();
                headerList.Add(new KeyValuePair<string, string>(context.Resources.GetString(Resource.String.header_accept), SplashActivity.sharedPreferences.GetString(context.Resources.GetString(Resource.String.pref_token), null)));
                headerList.Add(new KeyValuePair<string, string>("TripLegId", TripLegId));
                string content = "";
                string json = await service.GetRequest(content, "CheckIsRatingOrNot", true, headerList, "GET", 1);
                string responseStr = json;
                JObject responseJobject = JObject.Parse(responseStr);
                if ((int)responseJobject["StatusCode"] == Constants.SUCCESS_RESULT && (int)responseJobject["hasError"] == 0)
                {
                    if ((bool)responseJobject["result"] == true)
                    {
                        IsRating = true;
                        return IsRating;
                    }
                    else
                    {
                        IsRating = false;
                        return IsRating;
                    }
                }
                else
                {
                    return IsRating;
                }

            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Decodes the bytes into a bitmap and shows it. Disposing the managed wrapper afterwards
        /// does not clear the image, because the ImageView keeps its own reference to the Java
        /// bitmap.
        /// </summary>
        private void SetUserImage(byte[] imgByteArr, ImageView imgProfile)
        {
            Android.Graphics.Bitmap img = Android.Graphics.BitmapFactory.DecodeByteArray(imgByteArr, 0, imgByteArr.Length);
            imgProfile.SetImageBitmap(img);
            imgProfile.Visibility = ViewStates.Visible;
            img.Dispose();
        }

        /// <summary>
        /// Copies one preset of text sizes into the ConstantValues default fields that screens
        /// read, chosen by the "FontSizeValue" preference. A missing preference counts as
        /// "Regular". Any other string matches no case and changes nothing.
        /// </summary>
        public void SetFontSize()
        {
            try
            {
                var fontSize = SplashActivity.sharedPreferences.GetString("FontSizeValue", "Regular");
                switch (fontSize)
                {
                    case "Large":
                        ConstantValues.defaultDay24 = ConstantValues.largeDay24;
                        ConstantValues.defaultTimeYear10 = ConstantValues.largeTimeYear10;
                        ConstantValues.defaultPUDOAddress12 = ConstantValues.largePUDOAddress12;
                        ConstantValues.defaultCityState8 = ConstantValues.largeCityState8;
                        ConstantValues.defaultLOSVendor6 = ConstantValues.largeLOSVendor6;
                        ConstantValues.defaultHeaderText15 = ConstantValues.largeHeaderText15;
                        ConstantValues.defaultQuesFeedback13 = ConstantValues.largetQuesFeedback13;
                        ConstantValues.defaultPasswordText12 = ConstantValues.largePasswordText12;
                        break;
                    case "Medium":
                        ConstantValues.defaultDay24 = ConstantValues.mediumDay24;
                        ConstantValues.defaultTimeYear10 = ConstantValues.mediumTimeYear10;
                        ConstantValues.defaultPUDOAddress12 = ConstantValues.mediumPUDOAddress12;
                        ConstantValues.defaultCityState8 = ConstantValues.mediumCityState8;
                        ConstantValues.defaultLOSVendor6 = ConstantValues.mediumLOSVendor6;
                        ConstantValues.defaultHeaderText15 = ConstantValues.mediumHeaderText15;
                        break;
                    // Regular restores literal sizes rather than a stored preset, so choosing it
                    // undoes an earlier Large or Medium.
                    case "Regular":
                        ConstantValues.defaultDay24 = 24;
                        ConstantValues.defaultTimeYear10 = 10;
                        ConstantValues.defaultPUDOAddress12 = 12;
                        ConstantValues.defaultCityState8 = 8;
                        ConstantValues.defaultLOSVendor6 = 6;
                        ConstantValues.defaultHeaderText15 = 15;
                        ConstantValues.defaultQuesFeedback13 = 13;
                        ConstantValues.defaultPasswordText12 = 12;
                        break;
                }
            }
            catch (System.Exception) { }
        }


        /// <summary>
        /// Splits two "r,g,b" preference strings into the static colour components that the styling
        /// methods below read. A missing key falls back to the same defaults HitSignInAPI stores,
        /// and an empty string takes the literal values in the else branches.
        /// </summary>
        public void SetColorCode()
        {
            try
            {
                string taskBarPickerColor = SplashActivity.sharedPreferences.GetString("taskBarPickerColor", "0,33,71");
                string headerButtonPickerColor = SplashActivity.sharedPreferences.GetString("headerButtonPickerColor", "0,44,92");
                if (!String.IsNullOrEmpty(taskBarPickerColor))
                {
                    // The components are assigned one at a time and errors are swallowed, so a
                    // malformed value such as "10,20" sets red 10 and green 20, then throws on
                    // index 2 and leaves blue unchanged.
                    ConstantValues.taskBarRed = Convert.ToInt32(taskBarPickerColor.Split(',')[0]);
                    ConstantValues.taskBarGreen = Convert.ToInt32(taskBarPickerColor.Split(',')[1]);
                    ConstantValues.taskBarBlue = Convert.ToInt32(taskBarPickerColor.Split(',')[2]);
                }
                else
                {
                    ConstantValues.taskBarRed = 0;
                    ConstantValues.taskBarGreen = 33;
                    ConstantValues.taskBarBlue = 71;
                }
                if (!String.IsNullOrEmpty(headerButtonPickerColor))
                {
                    ConstantValues.HeaderRed = Convert.ToInt32(headerButtonPickerColor.Split(',')[0]);
                    ConstantValues.HeaderGreen = Convert.ToInt32(headerButtonPickerColor.Split(',')[1]);
                    ConstantValues.HeaderBlue = Convert.ToInt32(headerButtonPickerColor.Split(',')[2]);
                }
                else
                {
                    ConstantValues.HeaderRed = 0;
                    ConstantValues.HeaderGreen = 44;
                    ConstantValues.HeaderBlue = 92;
                }
            }
            catch (System.Exception) { }
        }

        /// <summary>
        /// Gives every button a rounded background filled and outlined in the header colour. One
        /// GradientDrawable instance is set on all the buttons, so a later change to that shape
        /// shows on all of them. The 50 radius is in pixels, which is the unit SetCornerRadius
        /// takes. A null button in the array throws, since this method has no try.
        /// </summary>
        public void SetButtonRadiusAndColor(Button[] btnList)
        {
            int radius = 50;

            int strokeWidth = 1;
            SetColorCode();
            // SetColorCode runs first so the colour reflects the current preferences rather than
            // values left over from an earlier call.
            Android.Graphics.Color color = Android.Graphics.Color.Rgb(ConstantValues.HeaderRed, ConstantValues.HeaderGreen, ConstantValues.HeaderBlue);

            Android.Graphics.Drawables.GradientDrawable shape = new Android.Graphics.Drawables.GradientDrawable();
            shape.SetColor(color);
            shape.SetCornerRadius(radius);
            shape.SetStroke(strokeWidth, color);

            if (btnList != null)
            {
                foreach (Button btn in btnList)
                {
                    btn.SetBackgroundDrawable(shape);
                }
            }
           
                
           
        }

        /// <summary>
        /// Same as SetButtonRadiusAndColor but with a 40 pixel radius, and every exception, such as
        /// a null button, is swallowed.
        /// </summary>
        public void SetButtonColor(Button[] btnList)
        {
            try
            {
                int radius = 40;

                int strokeWidth = 1;
                SetColorCode();


                Android.Graphics.Color color = Android.Graphics.Color.Rgb(ConstantValues.HeaderRed, ConstantValues.HeaderGreen, ConstantValues.HeaderBlue);

                Android.Graphics.Drawables.GradientDrawable shape = new Android.Graphics.Drawables.GradientDrawable();
                shape.SetColor(color);
                shape.SetCornerRadius(radius);
                shape.SetStroke(strokeWidth, color);

                if (btnList != null)
                {
                    foreach (Button btn in btnList)
                    {
                        btn.SetBackgroundDrawable(shape);
                    }
                }

                


            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Fills the layout with the flat header colour and no rounding; a null layout throws to
        /// the caller.
        /// </summary>
        public void SetLinerLayoutColor(LinearLayout linearLayout)
        {
            SetColorCode();
            Android.Graphics.Color color = Android.Graphics.Color.Rgb(ConstantValues.HeaderRed, ConstantValues.HeaderGreen, ConstantValues.HeaderBlue);

            linearLayout.SetBackgroundColor(color);
        }

        /// <summary>
        /// Plain rectangular background in the header colour; unlike the shape-based methods, each
        /// button gets its own colour background.
        /// </summary>
        public void SetBtnLineColor(Button[] btnList)
        {
            try
            {
                SetColorCode();


                Android.Graphics.Color color = Android.Graphics.Color.Rgb(ConstantValues.HeaderRed, ConstantValues.HeaderGreen, ConstantValues.HeaderBlue);


                if (btnList != null)
                {
                    foreach (Button btn in btnList)
                    {
                        btn.SetBackgroundColor(color);
                    }
                }



            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same rounded-shape approach as SetButtonRadiusAndColor, applied to layouts with a 15
        /// pixel radius; one shape instance is shared by all of them.
        /// </summary>
        public void SetLinerLayoutColorWithRadius(LinearLayout[] linearLayout)
        {
            int radius = 15;

            int strokeWidth = 1;
            SetColorCode();
            Android.Graphics.Color color = Android.Graphics.Color.Rgb(ConstantValues.HeaderRed, ConstantValues.HeaderGreen, ConstantValues.HeaderBlue);

            Android.Graphics.Drawables.GradientDrawable shape = new Android.Graphics.Drawables.GradientDrawable();

            shape.SetColor(color);
            shape.SetCornerRadius(radius);
            shape.SetStroke(strokeWidth, color);

            if (linearLayout != null)
            {
                foreach (LinearLayout btn in linearLayout)
                {
                    btn.SetBackgroundDrawable(shape);
                }
            }
        }

        /// <summary>
        /// Fetches the member's tag names. The deserialized response is returned whatever its
        /// StatusCode; when offline or on any exception an empty new response is returned instead,
        /// so callers tell the cases apart by StatusCode. ClientLOSforMemberAPI,
        /// TreatmentTypeForMemberAPI, PreviousLosDetailsAPI, MemberDefaultAddressAPI, LosDelayAPI
        /// and SubmitRequestTripsAPI follow the same pattern.
        /// </summary>
        public async Task<MemberLOSListResponse> TagNameForMemberAPI()
        {
            MemberLOSListResponse memberLOSListResponse = new MemberLOSListResponse();
            try
            {
                bool isConnected = CheckInternetConnection();
                if (!isConnected)
                {
                    return memberLOSListResponse;
                }

                ServiceHelper service = new ServiceHelper();

                List<KeyValuePair<string, string>> headerList = new List<KeyValuePair<string, string>>();
                headerList.Add(new KeyValuePair<string, string>(context.Resources.GetString(Resource.String.header_accept), SplashActivity.sharedPreferences.GetString(context.Resources.GetString(Resource.String.pref_token), null)));


                string content = string.Empty;
                string json = await service.GetRequest(content, "TagNameForMember", true, headerList, "GET", 1);
                string responseStr = json;
                JObject responseJobject = JObject.Parse(responseStr);
                memberLOSListResponse = JsonConvert.DeserializeObject<MemberLOSListResponse>(responseStr);
                // Both branches return the same object; the HasError value read inside is not
                // acted on.
                if (memberLOSListResponse.StatusCode == Constants.SUCCESS_RESULT)
                {
                    var hasError = memberLOSListResponse.HasError;
                    return memberLOSListResponse;
                }
                else
                {
                    return memberLOSListResponse;
                }
            }
            catch (System.Exception e)
            {
                Console.WriteLine(e.StackTrace);
                return memberLOSListResponse;
            }
        }

        /// <summary>
        /// Fetches the level-of-service list for the member, with the same offline, failure and
        /// exception behaviour as TagNameForMemberAPI.
        /// </summary>
        public async Task<ClientMemberLOSResponse> ClientLOSforMemberAPI()
        {
            ClientMemberLOSResponse ClientMemberLOSResponse = new ClientMemberLOSResponse();
            try
            {
                bool isConnected = CheckInternetConnection();
                if (!isConnected)
                {
                    return ClientMemberLOSResponse;
                }

                ServiceHelper service = new ServiceHelper();

                List<KeyValuePair<string, string>> headerList = new List<KeyValuePair<string, string>>();
                headerList.Add(new KeyValuePair<string, string>(context.Resources.GetString(Resource.String.header_accept), SplashActivity.sharedPreferences.GetString(context.Resources.GetString(Resource.String.pref_token), null)));


                string content = string.Empty;
                string json = await service.GetRequest(content, "LOSForMember", true, headerList, "GET", 1);
                string responseStr = json;
                JObject responseJobject = JObject.Parse(responseStr);
                ClientMemberLOSResponse = JsonConvert.DeserializeObject<ClientMemberLOSResponse>(responseStr);
                if (ClientMemberLOSResponse.StatusCode == Constants.SUCCESS_RESULT)
                {
                    var hasError = ClientMemberLOSResponse.HasError;
                    return ClientMemberLOSResponse;
                }
                else
                {
                    return ClientMemberLOSResponse;
                }
            }
            catch (System.Exception e)
            {
                Console.WriteLine(e.StackTrace);
                return ClientMemberLOSResponse;
            }


        }

        /// <summary>
        /// Fetches the member's treatment types, with the same offline, failure and exception
        /// behaviour as TagNameForMemberAPI.
        /// </summary>
        public async Task<MemberTreatmentTypeResponse> TreatmentTypeForMemberAPI()
        {
            MemberTreatmentTypeResponse memberTreatmentTypeResponse = new MemberTreatmentTypeResponse();
            try
            {
                bool isConnected = CheckInternetConnection();
                if (!isConnected)
                {
                    return memberTreatmentTypeResponse;
                }

                ServiceHelper service = new ServiceHelper();

                List<KeyValuePair<string, string>> headerList = new List<KeyValuePair<string, string>>();
                headerList.Add(new KeyValuePair<string, string>(context.Resources.GetString(Resource.String.header_accept), SplashActivity.sharedPreferences.GetString(context.Resources.GetString(Resource.String.pref_token), null)));


                string content = string.Empty;
                string json = await service.GetRequest(content, "TreatmentTypeForMember", true, headerList, "GET", 1);
                string responseStr = json;
                JObject responseJobject = JObject.Parse(responseStr);
                memberTreatmentTypeResponse = JsonConvert.DeserializeObject<MemberTreatmentTypeResponse>(responseStr);
                if (memberTreatmentTypeResponse.StatusCode == Constants.SUCCESS_RESULT)
                {
                    var hasError = memberTreatmentTypeResponse.HasError;
                    return memberTreatmentTypeResponse;
                }
                else
                {
                    return memberTreatmentTypeResponse;
                }
            }
            catch (System.Exception e)
            {
                Console.WriteLine(e.StackTrace);
                return memberTreatmentTypeResponse;
            }
        }

        /// <summary>
        /// Returns the call-centre number text from the server whatever the status. Null is
        /// returned when offline; parsing and network errors are rethrown.
        /// </summary>
        public async Task<string> CallNumberAPI()
        {
            CallCenterNumberResponce callCenterNumber = new();
            string callCenter = null;
            try
            {
                bool isConnected = CheckInternetConnection();
                if (!isConnected)
                {
                    return callCenter;
                }

                ServiceHelper service = new ServiceHelper();

                List<KeyValuePair<string, string>> headerList = new List<KeyValuePair<string, string>>();
                headerList.Add(new KeyValuePair<string, string>(context.Resources.GetString(Resource.String.header_accept), SplashActivity.sharedPreferences.GetString(context.Resources.GetString(Resource.String.pref_token), null)));


                string content = string.Empty;
                string json = await service.GetRequest(content, "CallCenterNumberDetails", true, headerList, "GET", 1);
                string responseStr = json;
                JObject responseJobject = JObject.Parse(responseStr);
                callCenterNumber = JsonConvert.DeserializeObject<CallCenterNumberResponce>(responseStr);
                if (callCenterNumber.StatusCode == Constants.SUCCESS_RESULT)
                {
                    var hasError = callCenterNumber.HasError;
                    return callCenterNumber.CallCenterNumberDetails;
                }
                else
                {
                    return callCenterNumber.CallCenterNumberDetails;
                }
            }
            catch (Exception)
            {
                
                throw;
            }
            

        }
        /// <summary>
        /// Returns the member's primary contact number. When offline it returns the property of a
        /// newly created response, which is whatever value that type holds by default; exceptions
        /// are rethrown.
        /// </summary>
        public async Task<string> MemberDefaultPhoneNumberAPI()
        {
            MemberphoneumberResponse memberphoneumberResponse = new MemberphoneumberResponse();
            try
            {
                bool isConnected = CheckInternetConnection();
                if (!isConnected)
                {
                    return memberphoneumberResponse.MemberDefaultPhoneNumber;
                }

                ServiceHelper service = new ServiceHelper();

                List<KeyValuePair<string, string>> headerList = new List<KeyValuePair<string, string>>();
                headerList.Add(new KeyValuePair<string, string>(context.Resources.GetString(Resource.String.header_accept), SplashActivity.sharedPreferences.GetString(context.Resources.GetString(Resource.String.pref_token), null)));


                string content = string.Empty;
                string json = await service.GetRequest(content, "MemberPrimaryContact", true, headerList, "GET", 1);
                string responseStr = json;
                JObject responseJobject = JObject.Parse(responseStr);
                memberphoneumberResponse = JsonConvert.DeserializeObject<MemberphoneumberResponse>(responseStr);
                if (memberphoneumberResponse.StatusCode == Constants.SUCCESS_RESULT)
                {
                    var hasError = memberphoneumberResponse.HasError;
                    return memberphoneumberResponse.MemberDefaultPhoneNumber;
                }
                else
                {
                    return memberphoneumberResponse.MemberDefaultPhoneNumber;
                }
            }
            catch (Exception)
            {
                throw;
            }
            
        }
        /// <summary>
        /// Recolours the inner layer (id shape_id) of the gradient_border layer-list drawable and
        /// then sets that drawable resource as each button's background. The new colour reaches the
        /// buttons only through the state Android shares between drawables loaded from the same
        /// resource, since mutate() is not called. Errors, such as a missing layer, are swallowed.
        /// </summary>
        public void SetButtonColorWithShadow(Button[] btnList)
        {
            try
            {

                SetColorCode();


                Android.Graphics.Color color = Android.Graphics.Color.Rgb(ConstantValues.HeaderRed, ConstantValues.HeaderGreen, ConstantValues.HeaderBlue);

                // The cast assumes the gradient_border resource is a layer-list; any other
                // drawable type throws here and ends in the empty catch.
                LayerDrawable layerDrawable = (LayerDrawable)context.GetDrawable(Resource.Drawable.gradient_border);
                Android.Graphics.Drawables.GradientDrawable innerShape = (Android.Graphics.Drawables.GradientDrawable)layerDrawable.FindDrawableByLayerId(Resource.Id.shape_id);
                innerShape.SetColor(color);




                if (btnList != null)
                {
                    foreach (Button btn in btnList)
                    {
                        btn.SetBackgroundResource(Resource.Drawable.gradient_border);
                    }
                }





            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same recolouring approach as SetButtonColorWithShadow, using the
        /// gradient_borderLinearlayout drawable for layouts.
        /// </summary>
        public void SetLinearLayoutColorWithShadow(LinearLayout[] linearLayout)
        {
            try
            {
                SetColorCode();
                Android.Graphics.Color color = Android.Graphics.Color.Rgb(ConstantValues.HeaderRed, ConstantValues.HeaderGreen, ConstantValues.HeaderBlue);
                LayerDrawable layerDrawable = (LayerDrawable)context.GetDrawable(Resource.Drawable.gradient_borderLinearlayout);
                Android.Graphics.Drawables.GradientDrawable innerShape = (Android.Graphics.Drawables.GradientDrawable)layerDrawable.FindDrawableByLayerId(Resource.Id.shape_id);
                innerShape.SetColor(color);
                //Set Color at runtime
                if (linearLayout != null)
                {
                    foreach (LinearLayout btn in linearLayout)
                    {
                        btn.SetBackgroundResource(Resource.Drawable.gradient_borderLinearlayout);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sends a new primary contact number in a header and returns the MemberDefaultPhoneNumber
        /// flag from the response whatever the status; offline returns that flag's default value on
        /// a new response, and exceptions are rethrown.
        /// </summary>
        public async Task<bool> UpdateMemberDefaultPhoneNumberAPI(string MobileNumber)
        {
            UpdateMemberPhoneNumberResponse memberphoneumberResponse = new UpdateMemberPhoneNumberResponse();
            try
            {
                bool isConnected = CheckInternetConnection();
                if (!isConnected)
                {
                    return memberphoneumberResponse.MemberDefaultPhoneNumber;
                }

                ServiceHelper service = new ServiceHelper();
                List<KeyValuePair<string, string>> headerList = new List<KeyValuePair<string, string>>();
                headerList.Add(new KeyValuePair<string, string>(context.Resources.GetString(Resource.String.header_accept), SplashActivity.sharedPreferences.GetString(context.Resources.GetString(Resource.String.pref_token), null)));
                headerList.Add(new KeyValuePair<string, string>("PrimaryContact", MobileNumber));
                string content = string.Empty;
                string json = await service.GetRequest(content, "UpdatePrimaryContact", true, headerList, "GET", 1);
                string responseStr = json;
                JObject responseJobject = JObject.Parse(responseStr);
                memberphoneumberResponse = JsonConvert.DeserializeObject<UpdateMemberPhoneNumberResponse>(responseStr);
                if (memberphoneumberResponse.StatusCode == Constants.SUCCESS_RESULT)
                {
                    var hasError = memberphoneumberResponse.HasError;
                    return memberphoneumberResponse.MemberDefaultPhoneNumber;
                }
                else
                {
                    return memberphoneumberResponse.MemberDefaultPhoneNumber;
                }
            }
            catch (Exception)
            {
                throw;
            }
           
        }

        /// <summary>
        /// Fetches the member's previous level-of-service details, with the same offline, failure
        /// and exception behaviour as TagNameForMemberAPI.
        /// </summary>
        public async Task<PreviousLosDetailsResponse> PreviousLosDetailsAPI()
        {
            PreviousLosDetailsResponse previousLosDetailsResponse = new PreviousLosDetailsResponse();
            try
            {
                bool isConnected = CheckInternetConnection();
                if (!isConnected)
                {
                    return previousLosDetailsResponse;
                }

                ServiceHelper service = new ServiceHelper();

                List<KeyValuePair<string, string>> headerList = new List<KeyValuePair<string, string>>();
                headerList.Add(new KeyValuePair<string, string>(context.Resources.GetString(Resource.String.header_accept), SplashActivity.sharedPreferences.GetString(context.Resources.GetString(Resource.String.pref_token), null)));


                string content = string.Empty;
                string json = await service.GetRequest(content, "PreviousLosDetails", true, headerList, "GET", 1);
                string responseStr = json;
                JObject responseJobject = JObject.Parse(responseStr);
                previousLosDetailsResponse = JsonConvert.DeserializeObject<PreviousLosDetailsResponse>(responseStr);
                if (previousLosDetailsResponse.StatusCode == Constants.SUCCESS_RESULT)
                {
                    var hasError = previousLosDetailsResponse.HasError;
                    return previousLosDetailsResponse;
                }
                else
                {
                    return previousLosDetailsResponse;
                }
            }
            catch (System.Exception e)
            {
                Console.WriteLine(e.StackTrace);
                return previousLosDetailsResponse;
            }


        }
        /// <summary>
        /// Picks the singular word for 0 or 1 and the plural for anything else, so "0" gives "trip"
        /// and "2" gives "trips". A null string converts to 0, and non-numeric text throws
        /// FormatException.
        /// </summary>
        public string CheckTripTextOnCount(string tripCount)
        {
            int strTripCount = Convert.ToInt32(tripCount);
            if (strTripCount == 0 || strTripCount == 1) return "trip";
            else return "trips";

        }

        /// <summary>
        /// Only the exact values 1, 2 and 3 get "st", "nd" and "rd"; every other value, for example
        /// 4 or 11, gets "th".
        /// </summary>
        public string TripNoSuffix(int tripCount)
        {
            string result = string.Empty;
            switch (tripCount)
            {
                case 1:
                    result = "st";
                    break;
                case 2:
                    result = "nd";
                    break;
                case 3:
                    result = "rd";
                    break;
                default:
                    result = "th";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Returns the raw JSON of the reservation's order details, or an empty string when
        /// offline. Exceptions are rethrown after the finally block hides and dismisses the
        /// overlay, even though this method never shows it.
        /// </summary>
        public async Task<string> GetReservationTrips(int TripId)
        {
            try
            {
                string tripsList = string.Empty;
                using (Utility util = new(context))
                {
                    bool isConnected = util.CheckInternetConnection();
                    if (isConnected)
                    {
                        List<KeyValuePair<string, string>> headerList = new();
                        headerList.Add(new KeyValuePair<string, string>(context.Resources.GetString(Resource.String.header_accept), SplashActivity.sharedPreferences.GetString(context.Resources.GetString(Resource.String.pref_token), null)));
                        headerList.Add(new KeyValuePair<string, string>("TripId", System.Convert.ToString(TripId)));
                        ServiceHelper service = new ServiceHelper();
                        string content = string.Empty;
                        string json = await service.GetRequest(content, "ReservationOrderDetails", true, headerList, "GET", 1);
                        tripsList = json;
                    }
                }
                return tripsList;
            }
            catch
            {
                throw;
            }
            finally
            {
                if (overlay != null)
                {
                    overlay.Hide();
                    overlay.Dismiss();
                }
            }
        }
        /// <summary>
        /// Fetches the member's default address, with the same offline, failure and exception
        /// behaviour as TagNameForMemberAPI.
        /// </summary>
        public async Task<MemberDefaultAddressResponse> MemberDefaultAddressAPI()
        {
            MemberDefaultAddressResponse memberDefaultAddressResponse = new MemberDefaultAddressResponse();
            try
            {
                bool isConnected = CheckInternetConnection();
                if (!isConnected)
                {
                    return memberDefaultAddressResponse;
                }

                ServiceHelper service = new ServiceHelper();

                List<KeyValuePair<string, string>> headerList = new List<KeyValuePair<string, string>>();
                headerList.Add(new KeyValuePair<string, string>(context.Resources.GetString(Resource.String.header_accept), SplashActivity.sharedPreferences.GetString(context.Resources.GetString(Resource.String.pref_token), null)));


                string content = string.Empty;
                string json = await service.GetRequest(content, "DefaultAddress", true, headerList, "GET", 1);
                string responseStr = json;
                JObject responseJobject = JObject.Parse(responseStr);
                memberDefaultAddressResponse = JsonConvert.DeserializeObject<MemberDefaultAddressResponse>(responseStr);
                if (memberDefaultAddressResponse.StatusCode == Constants.SUCCESS_RESULT)
                {
                    var hasError = memberDefaultAddressResponse.HasError;
                    return memberDefaultAddressResponse;
                }
                else
                {
                    return memberDefaultAddressResponse;
                }
            }
            catch (System.Exception e)
            {
                Console.WriteLine(e.StackTrace);
                return memberDefaultAddressResponse;
            }


        }

        /// <summary>
        /// Asks for the delay that applies to a level of service for the given user; both values
        /// travel in headers, and the response is handled like TagNameForMemberAPI.
        /// </summary>
        public async Task<LosDelayResponse> LosDelayAPI(string userName, string LOSName)
        {
            LosDelayResponse losDelayResponse = new LosDelayResponse();
            try
            {
                bool isConnected = CheckInternetConnection();
                if (!isConnected)
                {
                    return losDelayResponse;
                }

                ServiceHelper service = new ServiceHelper();

                List<KeyValuePair<string, string>> headerList = new List<KeyValuePair<string, string>>();
                headerList.Add(new KeyValuePair<string, string>(context.Resources.GetString(Resource.String.header_accept), SplashActivity.sharedPreferences.GetString(context.Resources.GetString(Resource.String.pref_token), null)));
                headerList.Add(new KeyValuePair<string, string>("losname", LOSName));
                headerList.Add(new KeyValuePair<string, string>("username", userName));


                string content = string.Empty;
                string json = await service.GetRequest(content, "LosDelay", true, headerList, "GET", 1);
                string responseStr = json;
                JObject responseJobject = JObject.Parse(responseStr);
                losDelayResponse = JsonConvert.DeserializeObject<LosDelayResponse>(responseStr);
                if (losDelayResponse.StatusCode == Constants.SUCCESS_RESULT)
                {
                    var hasError = losDelayResponse.HasError;
                    return losDelayResponse;
                }
                else
                {
                    return losDelayResponse;
                }

            }
            catch (System.Exception e)
            {
                Console.WriteLine(e.StackTrace);
                return losDelayResponse;
            }
        }

        /// <summary>
        /// Posts the member's trip request as JSON to the endpoint named by
        /// APIEndPoints.InsertTripDetails; the deserialized response is returned whatever its
        /// status, and an empty one when offline or on error.
        /// </summary>
        public async Task<RequestTripsResponse> SubmitRequestTripsAPI(MemberTripModel memberTripModel)
        {
            RequestTripsResponse requestTripsResponse = new RequestTripsResponse();
            try
            {
                bool isConnected = CheckInternetConnection();
                if (!isConnected)
                {
                    return requestTripsResponse;
                }

                ServiceHelper service = new ServiceHelper();

                List<KeyValuePair<string, string>> headerList = new List<KeyValuePair<string, string>>();
                headerList.Add(new KeyValuePair<string, string>(context.Resources.GetString(Resource.String.header_accept), SplashActivity.sharedPreferences.GetString(context.Resources.GetString(Resource.String.pref_token), null)));


                string jobject = JsonConvert.SerializeObject(memberTripModel);

                string json = await service.GetRequest(jobject, APIEndPoints.InsertTripDetails, true, headerList, "POST", 1);
                string responseStr = json;
                JObject responseJobject = JObject.Parse(responseStr);
                requestTripsResponse = JsonConvert.DeserializeObject<RequestTripsResponse>(responseStr);
                if (requestTripsResponse.StatusCode == Constants.SUCCESS_RESULT)
                {
                    var hasError = requestTripsResponse.HasError;
                    return requestTripsResponse;
                }
                else
                {
                    return requestTripsResponse;
                }

            }
            catch (System.Exception e)
            {
                Console.WriteLine(e.StackTrace);
                return requestTripsResponse;
            }
        }



        /// <summary>
        /// Same download as FnHttpRequest, returning the literal "Exception" on any failure, but it
        /// uses a local WebClient instead of the shared field.
        /// </summary>
        public async Task<string> fnForMapDownloadString(string strUri)
        {
            WebClient webclient = new WebClient();
            string output;
            try
            {
                var result = await webclient.DownloadStringTaskAsync(new Uri(strUri));
                output = result;
                Console.WriteLine(output);
                return output;
            }
            catch
            {
                output = "Exception";
                return output;
            }
            finally
            {
                // The finally block disposes the client after both the success return and the
                // failure return.
                webclient.Dispose();
                webclient = null;
            }
        }

    }

}
