/*
 * Collects the business name and phone number for the drop-off of one trip leg, and shows a map of
 * that leg's pickup and drop-off points. The leg is held in the shared static
 * TripListDetails.memberTripModel.TripLegModel list. Constants.isRowEditable picks which leg:
 * Constants.editRowIndex when editing a row, otherwise the last leg in the list. OnCreateView
 * fills the fields from that leg and starts the map load, and OnMapReady later frames the camera
 * on Constants.latlngPU and Constants.latlngDO. The Next button validates both fields, writes them
 * back into the same leg and replaces the content frame with the pickup-time step.
 */
using Android.Content.PM;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Telephony;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Helper;
using MeltaVo.Models;
using MeltaVo.Models.RequestTrip;
using MeltaVo.Models.RequestTrip;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace MeltaVo.Droid.Fragments
{
    public class RequestTripForAppointmentDropoffRouteFragment : AndroidX.Fragment.App.Fragment, IOnMapReadyCallback
    {
        #region "Controles"
        /// <summary>
        /// Static, so it is shared by every instance; the parameterised constructor sets it, and
        /// OnCreateView overwrites it with the hosting activity whenever one is attached.
        /// </summary>
        public static MemberHomeActivity context;
        TextView txtLosText, txttripCount, txttrip, txtLevelofSerivce, txtLevelofSerivceDes, txtDropOffAddress,txtBusinessphone;
        Button btnNext, btnPoint1, btnPoint2;
        Button btnPoint3, btnLine1, btnLine2;
        public EditText edittxtDropOffAddress, edittxtBusinessphonevalue;
        LinearLayout llTripCount;
        List<RequestTripAddressLatLong> requestTripAddressLatLongList = new List<RequestTripAddressLatLong>();
        RequestTripAddressLatLong requestTripAddressLat;
        private Utility utility;
        public View root;
        GoogleMap map;
        MapView mMapView;
        GoogleMap map12;
        /// <summary>
        /// Number of legs shown in the header. It is the full leg count when editing a row,
        /// otherwise one less, because the last leg is the one still being entered. Example: three
        /// legs and not editing gives 2.
        /// </summary>
        public int tripCountValue;

        #endregion
        /// <summary>
        /// Index of the leg this screen reads from and writes to; it is recomputed in OnCreateView
        /// with the same rule BtnNext_Click uses.
        /// </summary>
        public int requestTripIndex;
        /// <summary>
        /// Working buffer for the phone-number TextChanged handler: the trimmed text with its
        /// formatting characters stripped.
        /// </summary>
        public string mobileNumberFormat;
        /// <summary>
        /// Pickup and drop-off labels for the current leg. They stay empty when the leg list is
        /// empty, and OnMapReady passes them to Utility.FnProcessOnMap.
        /// </summary>
        private string pickupaddress = string.Empty;
        private String dropaddress = string.Empty;

        public RequestTripForAppointmentDropoffRouteFragment(MemberHomeActivity context)
        {
            RequestTripForAppointmentDropoffRouteFragment.context = context;
        }

        public RequestTripForAppointmentDropoffRouteFragment()
        {
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Prefers the activity the fragment is attached to, and falls back to the static
            // reference set by the constructor.
            context = Activity as MemberHomeActivity ?? context;
            root = inflater.Inflate(Resource.Layout.request_trip_for_appointment_dropoff_route, container, false);
            btnNext = root.FindViewById<Button>(Resource.Id.btnNext);
            edittxtDropOffAddress = root.FindViewById<EditText>(Resource.Id.edittxtDropOffAddress);
            txttripCount = root.FindViewById<TextView>(Resource.Id.txttripCount);
            txttrip = root.FindViewById<TextView>(Resource.Id.txttrip);
            txtLevelofSerivce = root.FindViewById<TextView>(Resource.Id.txtLevelofSerivce);
            txtLevelofSerivceDes = root.FindViewById<TextView>(Resource.Id.txtLevelofSerivceDes);
            llTripCount = root.FindViewById<LinearLayout>(Resource.Id.llTripCount);
            txtBusinessphone = root.FindViewById<TextView>(Resource.Id.txtBusinessphone);
            edittxtBusinessphonevalue = root.FindViewById<EditText>(Resource.Id.edittxtBusinessphonevalue);
            MemberHomeActivity.MemberAppPageName = "RequestTripAppointmentDropoffRoute";
            btnPoint1 = root.FindViewById<Button>(Resource.Id.btnPoint1);
            btnPoint2 = root.FindViewById<Button>(Resource.Id.btnPoint2);
            btnPoint3 = root.FindViewById<Button>(Resource.Id.btnPoint3);
            btnLine1 = root.FindViewById<Button>(Resource.Id.btnLine1);
            btnLine2 = root.FindViewById<Button>(Resource.Id.btnLine2);

            btnNext.Click += BtnNext_Click;
            mMapView = (MapView)root.FindViewById(Resource.Id.mapView);
            // The MapView must receive OnCreate with the saved state before GetMapAsync. The other
            // lifecycle overrides below forward the rest of the calls in the same way.
            mMapView.OnCreate(savedInstanceState);
            if (mMapView != null)
            {
                // OnMapReady is called back later with the map, so map12 stays null until then.
                mMapView.GetMapAsync(this);
            }

            // A null leg list is treated like an empty one for the header count only; the index
            // logic below reads Count directly.
            if (TripListDetails.memberTripModel.TripLegModel != null)
            {
                if (TripListDetails.memberTripModel.TripLegModel.Count == 0)
                {
                    tripCountValue = 0;
                }
                else
                {
                    if (Constants.isRowEditable == true)
                    {
                        tripCountValue = TripListDetails.memberTripModel.TripLegModel.Count;
                    }
                    else
                    {
                        tripCountValue = TripListDetails.memberTripModel.TripLegModel.Count - 1;
                    }

                }
            }
            else
            {
                tripCountValue = 0;
            }
            txttripCount.Text = tripCountValue.ToString();
            if (utility == null)
            {
                utility = new Utility(context);
            }
            // The label beside the count comes from Utility.CheckTripTextOnCount, based on the
            // same count string.
            txttrip.Text = utility.CheckTripTextOnCount(tripCountValue.ToString());

            if (Constants.isRowEditable == true)
            {
                requestTripIndex = Constants.editRowIndex;
            }
            else
            {
                // When not editing, the leg being entered is the last one. The addresses below
                // are read only when the list has a leg.
                requestTripIndex = (TripListDetails.memberTripModel.TripLegModel.Count) - 1;
            }
            // The guard prevents indexing with -1 when no leg exists yet (Count 0 gives
            // requestTripIndex -1).
            if (TripListDetails.memberTripModel.TripLegModel.Count > 0)
            {
                pickupaddress = TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupAddress;
                dropaddress = TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropOffAddress;
            }

            TextView[] txtStepView = { txttripCount, txttrip, txtLevelofSerivce, txtLevelofSerivceDes, txtDropOffAddress};
            Button[] btnStepButton = { btnNext};
          
            Button[] btnButton = { btnPoint1, btnPoint2, btnPoint3 };
            Button[] btnLine = { btnLine1, btnLine2 };
            LinearLayout[] btnLinearLayout = { llTripCount };
            Utility.SettingFonts(null, txtStepView, btnStepButton); edittxtBusinessphonevalue.TextChanged += EdittxtBusinessphonevalue_TextChanged;
            if (utility == null)
            {
                utility = new Utility(context);
            }
            utility.SetButtonColorWithShadow(btnStepButton);
            utility.SetButtonColor(btnButton);
            utility.SetBtnLineColor(btnLine);
            utility.SetLinearLayoutColorWithShadow(btnLinearLayout);

            // Recomputes the same leg index as above, then pre-fills the business name and phone
            // from that leg so editing shows the saved values.
            if (TripListDetails.memberTripModel.TripLegModel.Count > 0)
            {
                if (Constants.isRowEditable == true)
                {
                    requestTripIndex = Constants.editRowIndex;
                }
                else
                {
                    requestTripIndex = (TripListDetails.memberTripModel.TripLegModel.Count) - 1;
                }
                edittxtDropOffAddress.Text = TripListDetails.memberTripModel.TripLegModel[requestTripIndex].BusinessName;
                edittxtBusinessphonevalue.Text = TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropPhone;
            }


            return root;
        }

        /// <summary>
        /// Reformats the phone field as the user types. The handler detaches itself first, because
        /// assigning Text inside would raise TextChanged again and recurse. It re-attaches at the
        /// end.
        /// </summary>
        private void EdittxtBusinessphonevalue_TextChanged(object sender, TextChangedEventArgs e)
        {
            mobileNumberFormat = edittxtBusinessphonevalue.Text.Trim();
            edittxtBusinessphonevalue.TextChanged -= EdittxtBusinessphonevalue_TextChanged;
            // Text that already holds "(" is stripped of "(", ") " and "-" first. Example: "(555)
            // 123-4567" becomes "555) 123-4567", then "555123-4567", then "5551234567", and is
            // then re-formatted.
            if (mobileNumberFormat.Contains('('))
            {
                mobileNumberFormat = edittxtBusinessphonevalue.Text.Trim().Replace("(", String.Empty, StringComparison.OrdinalIgnoreCase);
                mobileNumberFormat = mobileNumberFormat.Trim().Replace(") ", String.Empty, StringComparison.OrdinalIgnoreCase);
                mobileNumberFormat = mobileNumberFormat.Trim().Replace("-", String.Empty, StringComparison.OrdinalIgnoreCase);
                // Only exactly 10 remaining characters are formatted; anything shorter or longer
                // is left as typed. Example: 5551234567 parses to a double and the custom format
                // prints "(555) 123-4567", after which the keyboard is hidden.
                if (mobileNumberFormat.Length == 10)
                {
                    CultureInfo provider = new CultureInfo("en-US");
                    if (double.TryParse(mobileNumberFormat, NumberStyles.Float | NumberStyles.AllowThousands, provider, out double phoneValue))
                    {
                        edittxtBusinessphonevalue.Text = string.Format(provider, "{0:(###) ###-####}", phoneValue);
                        HideKeyboard();
                    }
                }
            }
            else
            {
                // Without "(" nothing is stripped. "555-123-4567" is 12 characters and stays as
                // typed, while "5551234567" is formatted.
                if (mobileNumberFormat.Length == 10)
                {
                    CultureInfo provider = new CultureInfo("en-US");
                    if (double.TryParse(mobileNumberFormat, NumberStyles.Float | NumberStyles.AllowThousands, provider, out double phoneValue))
                    {
                        edittxtBusinessphonevalue.Text = string.Format(provider, "{0:(###) ###-####}", phoneValue);
                        HideKeyboard();
                    }
                }
            }
            edittxtBusinessphonevalue.TextChanged += EdittxtBusinessphonevalue_TextChanged;
            // Replacing Text moves the cursor, so it is put back at the end to let typing
            // continue.
            edittxtBusinessphonevalue.SetSelection(edittxtBusinessphonevalue.Text.Length);
        }
        private void EdittxtBusinessphonevalue_Click(object sender, EventArgs e)
        {
            USPhoneNumberFormat();
        }


        /// <summary>
        /// Formats the phone number in US format
        /// </summary>
        public void USPhoneNumberFormat()
        {
            // Get the user number and store it in a string variable
            string userNumber = edittxtBusinessphonevalue.Text;
            // Strips dashes, spaces, parentheses, '*' and '!' so only the remaining characters are
            // counted toward the 10-digit rule.
            string str = Regex.Replace(userNumber, @"[- ()\*\!]", "");
            try
            {
                //If the number is 10 digits in length
                if (str.Length == 10)
                {
                    //Format the number to phone number format
                    string formatNumber = PhoneNumberUtils.FormatNumber(userNumber, "US");
                    //Display the formatted number in the edit text field
                    edittxtBusinessphonevalue.Text = formatNumber;
                }
                else if (str.Length > 10)
                {

                    // Keeps the first 10 characters: Remove(Length - (Length - 10)) is Remove(10).
                    // Example: "555123456789" becomes "5551234567" before it is formatted for the
                    // US.
                    userNumber = str.Remove(str.Length - (str.Length - 10));
                    string formatNumber = PhoneNumberUtils.FormatNumber(userNumber, "US");
                    edittxtBusinessphonevalue.Text = formatNumber;
                }
                else if (str != "")
                {
                    // A non-empty number with fewer than 10 characters raises an alert and clears
                    // the field; an empty field is left alone.
                    var popupAlert = new PopupAlert(context);
                    popupAlert.ShowAlertDialogWithOK(Resources.GetString(Resource.String.Alert), Resources.GetString(Resource.String.Phonenumbererrormessage));
                    edittxtBusinessphonevalue.Text = "";
                }
                //Position the cursor at the end of the edit text field
                edittxtBusinessphonevalue.SetSelection(edittxtBusinessphonevalue.Text.Length);
            }
            catch (Exception)
            {

            }
        }


        /// <summary>
        /// Hides the soft keyboard using the window token of this fragment's root view. It does
        /// nothing before the view is inflated, and any exception is swallowed.
        /// </summary>
        public void HideKeyboard()
        {
            try
            {
                if (root != null)
                {
                    var inputMethodManager = (Android.Views.InputMethods.InputMethodManager)
                        context.GetSystemService(Android.Content.Context.InputMethodService);
                    inputMethodManager.HideSoftInputFromWindow(root.WindowToken,
                    Android.Views.InputMethods.HideSoftInputFlags.None);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Validates in a fixed order: the phone first, then the business name. Only after both
        /// pass does it write to the leg and navigate.
        /// </summary>
        private void BtnNext_Click(object sender, EventArgs e)
        {

            string userNumber = edittxtBusinessphonevalue.Text;
            string phoneNumber = Regex.Replace(userNumber, @"[- ()\*\!]", "");
            string dropAddress = edittxtDropOffAddress.Text;
            try
            {
                // Stripped of formatting, the phone must have at least 10 characters; longer
                // values pass. On failure the field is cleared and the screen stays open.
                if (edittxtBusinessphonevalue.Text == "" || phoneNumber.Length < 10)
                {
                    PopupAlert popupAlert = new PopupAlert(context);
                    popupAlert.ShowAlertDialogWithOK(Resources.GetString(Resource.String.Alert), Resources.GetString(Resource.String.Phonenumbererrormessage));
                    edittxtBusinessphonevalue.Text = "";
                    return;
                }
                else
                {
                    int tripindex;
                    if (!string.IsNullOrEmpty(edittxtDropOffAddress.Text.Trim()))
                    {
                        // The name must be non-empty after trimming, but the length check uses the
                        // untrimmed text, so surrounding spaces count toward the 3 characters.
                        if (dropAddress.Length < 3)
                        {
                            Toast.MakeText(context, "Facility name must be at least 3 characters in length.", ToastLength.Long).Show();
                            return;
                        }
                        else
                        {
                            // With an empty leg list nothing is written, but navigation to the
                            // next step still happens.
                            if (TripListDetails.memberTripModel.TripLegModel.Count > 0)
                            {
                                if (Constants.isRowEditable == true)
                                {
                                    tripindex = Constants.editRowIndex;
                                }
                                else
                                {
                                    tripindex = (TripListDetails.memberTripModel.TripLegModel.Count) - 1;
                                    // WillCall is cleared only when filling the newest leg; an
                                    // edited row keeps its existing WillCall value.
                                    TripListDetails.memberTripModel.TripLegModel[tripindex].WillCall = false;
                                }

                                TripListDetails.memberTripModel.TripLegModel[tripindex].BusinessName = edittxtDropOffAddress.Text;
                                TripListDetails.memberTripModel.TripLegModel[tripindex].DropPhone = edittxtBusinessphonevalue.Text;
                            }
                            Fragment fragment = null;
                            fragment = new RequestTripForPickUpTimeFragment(context);
                            // Replaces the shared content frame and adds the transaction to the
                            // back stack, so Back returns to this screen with the leg already
                            // updated.
                            context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, fragment, Constants.TabDriverFragment).AddToBackStack(null).Commit();
                        }
                    }
                    else
                    {
                        Toast.MakeText(context, "Please enter the business name.", ToastLength.Long).Show();
                    }

                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }

        public override async void OnResume()
        {
            base.OnResume();
            if (mMapView != null)
            {
                mMapView.OnResume();
            }
        }

        /// <summary>
        /// The MapView is paused before the fragment's own OnPause.
        /// </summary>
        public override void OnPause()
        {

            if (mMapView != null)
            {
                mMapView.OnPause();
            }
            base.OnPause();
        }

       
        public override void OnDestroy()
        {

            if (mMapView != null)
            {
                try
                {
                    mMapView.OnDestroy();
                }
                catch (System.NullReferenceException e){
                    System.Console.WriteLine(e.Message);
                }
            }
            base.OnDestroy();

        }

        public override void OnLowMemory()
        {
            base.OnLowMemory();
            if (mMapView != null)
            {
                mMapView.OnLowMemory();
            }
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            if (mMapView != null)
            {
                mMapView.OnSaveInstanceState(outState);
            }
        }

        /// <summary>
        /// Callback from GetMapAsync. With no connection it shows a toast and returns before map12
        /// is assigned, so no camera move or markers happen.
        /// </summary>
        public void OnMapReady(GoogleMap googleMap)
        {
            try
            {
                Utility connectionUtility = new Utility(context);
                if (!connectionUtility.CheckInternetConnection())
                {
                    Toast.MakeText(context, Resource.String.checkinternet, ToastLength.Long).Show();
                    return;
                }
                else
                {
                    // map12 must be set before SetCameraPostion, because that method works on the
                    // field rather than on its parameter.
                    map12 = googleMap;
                    map12.MapType = GoogleMap.MapTypeNormal;

                    this.SetCameraPostion(map12);
                    Utility utilit = new Utility(context);
                    // Hands both stored coordinates and the leg's address labels to
                    // Utility.FnProcessOnMap to draw on the same map instance.
                    utilit.FnProcessOnMap(Constants.latlngPU, pickupaddress, Constants.latlngDO, dropaddress, map12);
                }
            }
            catch (Exception )
            {
                // Any failure while setting up the map is reported to the user as an invalid
                // address.
                Toast.MakeText(context, Resource.String.invalidaddress, ToastLength.Long).Show();
                return;
            }
        }

        /// <summary>
        /// Requests directions between two location strings and draws the first route as a red
        /// geodesic polyline. It depends on map12 having been set by OnMapReady.
        /// </summary>
        public async void FindDirection(string src_locn, string dest_lcn)
        {
            if (utility == null)
            {
                utility = new Utility(context);
            }
            // The request URL is built from Constants.strGoogleDirectionUrlPolyLine with the
            // source, the destination and the key constant in placeholders 0, 1 and 2.
            string url = string.Format(Constants.strGoogleDirectionUrlPolyLine, src_locn, dest_lcn, Constants.strGooglePlaceAPILey);
            string data = await utility.FnHttpRequest(url);
            string result = data;
            GoogleDirectionClass jsonData = JsonConvert.DeserializeObject<GoogleDirectionClass>(result);
            // Only the first route's overview polyline is used; a response with no routes draws
            // nothing.
            if (jsonData.routes.Count > 0)
            {
                string encoded = jsonData.routes[0].overview_polyline.points;

                // The encoded polyline string is decoded by Utility into latitude/longitude pairs,
                // which are copied one by one into the LatLng array.
                List<MeltaVo.Models.Location> ltLocations = utility.FnDecodePolylinePoints(encoded);
                LatLng[] points = new LatLng[ltLocations.Count];
                int i = 0;
                foreach (MeltaVo.Models.Location loc in ltLocations)
                {
                    points[i++] = new LatLng(loc.lat, loc.lng);
                }
                PolylineOptions polylineoption = new PolylineOptions();
                polylineoption.Geodesic(true);
                polylineoption.InvokeColor((int)Android.Graphics.Color.Red);
                polylineoption.Add(points);

                ((Android.App.Activity)context).RunOnUiThread(() =>
                {
                    // AddPolyline runs through RunOnUiThread because map objects must be changed
                    // on the UI thread.
                    map12.AddPolyline(polylineoption);
                });
            }

        }

        /// <summary>
        /// Frames the camera on the pickup and drop-off points and places one marker on each. It
        /// checks connectivity again, so an offline device only gets the toast.
        /// </summary>
        private void SetCameraPostion(GoogleMap map)
        {
            try
            {
                Utility connectionUtility = new Utility(context);
                if (!connectionUtility.CheckInternetConnection())
                {
                    Toast.MakeText(context, Resource.String.checkinternet, ToastLength.Long).Show();
                    return;
                }
                else
                {
                    // The bounds builder grows to include both points, so the camera fits the
                    // rectangle spanning pickup and drop-off.
                    LatLngBounds.Builder builderlatlng = new LatLngBounds.Builder();
                    List<LatLng> destination = new List<LatLng>();
                    destination.Add(Constants.latlngPU);
                    destination.Add(Constants.latlngDO);
                    foreach (LatLng p in destination)
                    {
                        builderlatlng.Include(p);
                    }

                    DisplayMetrics displayMetrics = Resources.DisplayMetrics;
                    int width = displayMetrics.WidthPixels;
                    // Example: a 1080-pixel-wide screen gives 108 pixels of padding around the
                    // bounds.
                    int padding = (int)(width * 0.10); // offset from edges of the map 10% of screen

                    LatLngBounds bounds = builderlatlng.Build();
                    map12.AnimateCamera(CameraUpdateFactory.NewLatLngBounds(bounds, padding));
                    LatLng pickuplatlonformap = Constants.latlngPU;
                    LatLng droplatlonformap = Constants.latlngDO;
                    // Markers use the utility field created in OnCreateView, with fixed titles for
                    // pickup and drop-off.
                    utility.ShowMarkerOnMap("Pick Up Address", pickuplatlonformap, map12, 0);
                    utility.ShowMarkerOnMap("Drop Off Address", droplatlonformap, map12, 1);
                }
            }
            catch (Exception ex)
            {
                // Errors from the camera update or markers are only logged to the console.
                System.Console.WriteLine("Error for Map ready :- " + ex.ToString());
            }


        }
    }
}
