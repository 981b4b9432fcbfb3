/*
 * Lets a member pick and confirm the pickup and drop-off addresses for one leg of an appointment
 * trip, shows them on a map, and then moves on to the next booking step. OnCreateView picks the
 * leg to work on from the shared TripListDetails.memberTripModel: the row being edited, or else
 * the last leg. For a return-to-home leg it copies the previous leg's drop-off into the pickup and
 * the first leg's pickup into the drop-off. Typing asks the autocomplete service for suggestions,
 * and choosing one geocodes the address, fills the leg's address fields and redraws the map. The
 * static Constants.latlngPU and Constants.latlngDO carry the chosen coordinates between the text
 * handlers, the map callbacks and the Next button, which checks both addresses before replacing
 * this fragment.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json;
using MeltaVo.Models;
using MeltaVo.Droid.Helper;
using Android.Widget;
using Android.OS;
using System.Threading.Tasks;
using System.Text;
using Android.Gms.Maps;
using Google.Places;
using Android.Gms.Maps.Model;
using MeltaVo.Droid.Activities;
using Android.Graphics;
using Android.App;
using Color = Android.Graphics.Color;
using Android.Views.InputMethods;
using Android.Content;
using AndroidX.Fragment.App;
using System.Linq;
using System.Globalization;
using AndroidX.AppCompat.Widget;
using Android.Text;
using Newtonsoft.Json.Linq;
using AndroidX.Core.Content;
using MeltaVo.Models.RequestTrip;
using Android.Views;
using Android.Text.Style;
using MeltaVo.Models.Common;
using MeltaVo.Models.RequestTrip;
using RouteLocation = MeltaVo.Models.Location;

namespace MeltaVo.Droid.Fragments
{
    public class RequestTripForAppointementRouteFragment : AndroidX.Fragment.App.Fragment, View.IOnTouchListener, IOnMapReadyCallback
    {
        /// <summary>
        /// Static, so every instance of this fragment shares one activity reference. The
        /// parameterized constructor sets it, and OnCreateView replaces it with the hosting
        /// activity when that activity is a MemberHomeActivity.
        /// </summary>
        public static MemberHomeActivity context;
        TextView txtLevelofSerivce, txtLosDescription, txttripCount, txttrip, txPickUpAddress, txtDropOffAddress;
        Button btnNext, btnPoint1, btnPoint2, btnPoint3, btnPoint4, btnPoint5, btnPoint6, btnPoint7, btnLine1, btnLine2, btnLine3, btnLine4, btnLine5, btnLine6;
        LinearLayout llTripCount;
        ImageView imagepickupmarker, imageViewPUIcon;
        readonly List<RequestTripAddressLatLong> requestTripAddressLatLongList = new List<RequestTripAddressLatLong>();
        Utility utility;
        MapView mMapView;
        GoogleMap map12;
        /// <summary>
        /// Records which field the last selection came from. The pickup item click and a pickup
        /// touch set it to true; the drop-off item click and a drop-off touch set it to false.
        /// </summary>
        bool txtPUAddress = false;
        RequestTripAddressLatLong requestTripAddressLatLong;
        /// <summary>
        /// Built again from Constants.strGoogleMapsHost on each access. The URL ends with "input=",
        /// so callers append the escaped search text and then "&amp;key=" directly.
        /// </summary>
        private static string strAutoCompleteGoogleApi => Constants.strGoogleMapsHost + "/maps/api/place/autocomplete/json?input=";
        private static string strGeoCodingUrl => Constants.strGoogleMapsHost + "/maps/api/geocode/json";
        AutoCompleteTextView txtAutoPickupAddress, txtAutoDropOffAddress;
        ArrayAdapter adapter, adapter2;
        GoogleMapPlaceClass objMapClass;
        MemberDefaultAddress defaultAddress = new MemberDefaultAddress();
        bool isReturnToHome = false;
        /// <summary>
        /// Set by the autocomplete handlers when a search returns ZERO_RESULTS, and cleared when a
        /// search returns OK. BtnNext_Click will not move on while either flag is true.
        /// </summary>
        public bool isInvalidDropOffAddress = false, isInvalidPickUpAddress = false;
        /// <summary>
        /// mainTextPU holds the main text of the first pickup prediction, or the formatted address
        /// after a reverse geocode. AddressComponent writes it into the leg's PickupAddress.
        /// businessName is what SetDataWithAddress stores as the drop-off business name.
        /// </summary>
        public string mainTextPU, mainTextDO, businessName;
        GeoCodeJSONClass objGeoCodeJSONClass;
        /// <summary>
        /// The autocomplete result text, the suggestion array and the loop index are shared by both
        /// TextChanged handlers, so whichever handler runs last overwrites them.
        /// </summary>
        string autoCompleteOptions, autoCompleteOptionsForDroppOff;
        string[] strPredictiveText, strPredictiveTextDropOff;
        int index, dropOffindex;
        /// <summary>
        /// The trip count shown on screen. OnCreateView sets it first, and CalculateArrivleTime
        /// sets it again to the number of legs minus one.
        /// </summary>
        public int tripCountValue;
        GoogleMapArriveTime objGoogleMapArriveTime;
        public View root;
        /// <summary>
        /// Index of the leg this screen edits. Many methods recompute it with the same rule:
        /// Constants.editRowIndex while a row is being edited, or else the last index of
        /// TripLegModel.
        /// </summary>
        public int requestTripIndex;
        /// <summary>
        /// Holds the drop-off text captured when an existing row is opened for editing.
        /// BtnNext_Click compares the current text with it to decide whether to set
        /// IsAddressEdited.
        /// </summary>
        public string PUAddressLine1Value, DOAddressLine1Value, previousAddressDetails = string.Empty;
        PlaceDetailGoogleJSON placeDetailGoogleJSON;
        GoogleMap googleMap;
        /// <summary>
        /// Stores the activity in the static field, so that code running before the fragment is
        /// attached still has a context.
        /// </summary>
        public RequestTripForAppointementRouteFragment(MemberHomeActivity context)
        {
            RequestTripForAppointementRouteFragment.context = context;
        }

        /// <summary>
        /// Parameterless constructor used when the framework recreates the fragment. In that case
        /// the context comes from the static field or from Activity in OnCreateView.
        /// </summary>
        public RequestTripForAppointementRouteFragment()
        {

        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Prefers the attached activity and falls back to the stored static value when
            // Activity is null or is not a MemberHomeActivity.
            context = Activity as MemberHomeActivity ?? context;
            root = inflater.Inflate(Resource.Layout.fragment_requesttrip_appointmetroute, container, false);
            txtLevelofSerivce = root.FindViewById<TextView>(Resource.Id.txtambulatory);
            txttripCount = root.FindViewById<TextView>(Resource.Id.txttripcount);
            txttrip = root.FindViewById<TextView>(Resource.Id.txttrip);
            txPickUpAddress = root.FindViewById<EditText>(Resource.Id.txtPickup);
            txtDropOffAddress = root.FindViewById<EditText>(Resource.Id.txtDropoff);
            llTripCount = root.FindViewById<LinearLayout>(Resource.Id.llTripCount);
            btnNext = root.FindViewById<Button>(Resource.Id.btnNext);
            txtAutoPickupAddress = root.FindViewById<AutoCompleteTextView>(Resource.Id.pickupAddressSearchBox);
            txtAutoDropOffAddress = root.FindViewById<AutoCompleteTextView>(Resource.Id.dropOffAddressSearchBox);
            imagepickupmarker = root.FindViewById<ImageView>(Resource.Id.imagepickupmarker);
            imageViewPUIcon = root.FindViewById<ImageView>(Resource.Id.imageView_PUIcon);
            MemberHomeActivity.MemberAppPageName = "RequestTripAppointmentRoute";

            btnPoint1 = root.FindViewById<Button>(Resource.Id.btnPoint1);
            btnPoint2 = root.FindViewById<Button>(Resource.Id.btnPoint2);
            btnPoint3 = root.FindViewById<Button>(Resource.Id.btnPoint3);
            btnPoint4 = root.FindViewById<Button>(Resource.Id.btnPoint4);
            btnPoint5 = root.FindViewById<Button>(Resource.Id.btnPoint5);
            btnPoint6 = root.FindViewById<Button>(Resource.Id.btnPoint6);
            btnPoint7 = root.FindViewById<Button>(Resource.Id.btnPoint7);

            btnLine1 = root.FindViewById<Button>(Resource.Id.btnLine1);
            btnLine2 = root.FindViewById<Button>(Resource.Id.btnLine2);
            btnLine3 = root.FindViewById<Button>(Resource.Id.btnLine3);
            btnLine4 = root.FindViewById<Button>(Resource.Id.btnLine4);
            btnLine5 = root.FindViewById<Button>(Resource.Id.btnLine5);
            btnLine6 = root.FindViewById<Button>(Resource.Id.btnLine6);

            btnNext.Click += BtnNext_Click;
            txtAutoPickupAddress.ItemClick += txtAutoPickupAddress_ItemClick;
            txtAutoPickupAddress.Hint = "Enter your pickup address";
            txtAutoDropOffAddress.ItemClick += TxtAutoDropOffAddress_ItemClick;
            txtAutoDropOffAddress.Hint = "Enter your dropoff address";

            // All of the leg-specific setup below needs at least one leg. With an empty list the
            // fields keep their layout defaults, and only the drop-off TextChanged handler is
            // attached.
            if (TripListDetails.memberTripModel.TripLegModel.Count > 0)
            {
                if (Constants.isRowEditable)
                {
                    requestTripIndex = Constants.editRowIndex;
                }
                else
                {
                    requestTripIndex = TripListDetails.memberTripModel.TripLegModel.Count - 1;
                }

                // The pickup field can be edited only while there is a single leg. A later leg
                // takes its pickup from the previous leg's drop-off.
                if (TripListDetails.memberTripModel.TripLegModel.Count > 1)
                {
                    txtAutoPickupAddress.Enabled = false;
                }
                else
                {
                    txtAutoPickupAddress.Enabled = true;
                }

                // The chosen leg's IsReturnToHome flag selects the screen layout here. It also
                // selects which fragment SetDataWithAddress opens later.
                isReturnToHome = TripListDetails.memberTripModel.TripLegModel[requestTripIndex].IsReturnToHome;

                // A return leg reads the leg at requestTripIndex - 1, so it needs an index of at
                // least 1. For example, with legs [home→clinic, return] and index 1, the pickup
                // becomes leg 0's drop-off (the clinic) and the drop-off becomes leg 0's pickup
                // (home).
                if (isReturnToHome)
                {
                    // While a row is edited, the leg and trip are saved to preferences only when no
                    // copy exists yet. An earlier saved copy is kept and is not overwritten.
                    if (Constants.isRowEditable)
                    {
                        string tripCountFirstLeg = SplashActivity.sharedPreferences.GetString("TripLegModel", null);
                        string trip = SplashActivity.sharedPreferences.GetString("TripModel", null);
                        if (tripCountFirstLeg == null)
                        {
                            // The leg is serialized to JSON before the copying below changes it,
                            // so the stored copy keeps the leg's earlier values.
                            tripCountFirstLeg = JsonConvert.SerializeObject(TripListDetails.memberTripModel.TripLegModel[Constants.editRowIndex]);
                            SplashActivity.sharedPreferences.Edit().PutString("TripLegModel", tripCountFirstLeg).Commit();
                        }

                        if (trip == null)
                        {
                            trip = JsonConvert.SerializeObject(TripListDetails.memberTripModel.TripModel);
                            SplashActivity.sharedPreferences.Edit().PutString("TripModel", trip).Commit();
                        }
                    }

                    // The text boxes are filled before CalculateArrivleTime runs, because that
                    // method sends the text of the two boxes as the origin and destination.
                    txtLevelofSerivce.Text = "Your return trip";
                    txtAutoDropOffAddress.Text = TripListDetails.memberTripModel.TripLegModel[0].PickupAddress;
                    txtAutoPickupAddress.Text = TripListDetails.memberTripModel.TripLegModel[requestTripIndex - 1].DropOffAddress;
                    txtAutoDropOffAddress.Enabled = false;
                    txtAutoPickupAddress.Enabled = false;

                    // The return leg takes its treatment from the leg just before it.
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].TreatmentTypeId = TripListDetails.memberTripModel.TripLegModel[requestTripIndex - 1].TreatmentTypeId;
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].Treatment = TripListDetails.memberTripModel.TripLegModel[requestTripIndex - 1].Treatment;

                    //pickup
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupAddress = TripListDetails.memberTripModel.TripLegModel[requestTripIndex - 1].DropOffAddress;
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpAddressLine1 = TripListDetails.memberTripModel.TripLegModel[requestTripIndex - 1].DropAddressLine1;
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpCity = TripListDetails.memberTripModel.TripLegModel[requestTripIndex - 1].DropCity;
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpState = TripListDetails.memberTripModel.TripLegModel[requestTripIndex - 1].DropState;
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpzipcode = TripListDetails.memberTripModel.TripLegModel[requestTripIndex - 1].DropZipcode;
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpName = TripListDetails.memberTripModel.TripLegModel[requestTripIndex - 1].BusinessName;
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupPhone = TripListDetails.memberTripModel.TripLegModel[requestTripIndex - 1].DropPhone;
                    // A pickup copied from the previous leg gets PickUpType 1. A pickup chosen
                    // from search gets 2 in AddressComponent.
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpType = 1;
                    Constants.latlngPU = new LatLng(Convert.ToDouble(TripListDetails.memberTripModel.TripLegModel[requestTripIndex - 1].DropOffLatitude), Convert.ToDouble(TripListDetails.memberTripModel.TripLegModel[requestTripIndex - 1].DropOffLongitude));

                    //drop
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropOffAddress = TripListDetails.memberTripModel.TripLegModel[0].PickupAddress;
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropAddressLine1 = TripListDetails.memberTripModel.TripLegModel[0].PickUpAddressLine1;
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropCity = TripListDetails.memberTripModel.TripLegModel[0].PickUpCity;
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropState = TripListDetails.memberTripModel.TripLegModel[0].PickUpState;
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropZipcode = TripListDetails.memberTripModel.TripLegModel[0].PickUpzipcode;
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].BusinessName = TripListDetails.memberTripModel.TripLegModel[0].PickUpName;
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropPhone = TripListDetails.memberTripModel.TripLegModel[0].PickupPhone;
                    // A drop-off copied this way gets DropType 2. A drop-off chosen from search
                    // gets 1 in AddressComponent.
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropType = 2;
                    Constants.latlngDO = new LatLng(Convert.ToDouble(TripListDetails.memberTripModel.TripLegModel[0].PickUpLatitude), Convert.ToDouble(TripListDetails.memberTripModel.TripLegModel[0].PickUpLongitude));
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].IsReturn = 1;

                    string pickup = txtAutoPickupAddress.Text;
                    string drop = txtAutoDropOffAddress.Text;

                    // Hides the centre pickup pin, because both addresses are fixed for this leg.
                    imagepickupmarker.Visibility = ViewStates.Gone;

                    // Not awaited, so OnCreateView carries on while the distance request runs. The
                    // leg's PickupTime and EstMiles are filled in when the request completes.
                    CalculateArrivleTime();
                }
                else
                {
                    txtLevelofSerivce.Text = "Confirm appointment route";

                    // Fills the pickup and drop off addresses of the tapped leg.
                    if (Constants.isRowEditable)
                    {

                        // Editing an existing leg that is not a return leg loads its stored
                        // addresses into the boxes.
                        txtAutoDropOffAddress.Text = TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropOffAddress;
                        txtAutoPickupAddress.Text = TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupAddress;
                        previousAddressDetails = txtAutoDropOffAddress.Text;
                        // Only the first row keeps an editable pickup. Later rows lock the pickup,
                        // because it follows the previous leg's drop-off.
                        if (Constants.editRowIndex > 0)
                        {
                            txtAutoDropOffAddress.Enabled = true;
                            txtAutoPickupAddress.Enabled = false;
                        }
                        else
                        {
                            txtAutoDropOffAddress.Enabled = true;
                            txtAutoPickupAddress.Enabled = true;
                        }

                        // Preloads the stored business name, so that Next writes the same value
                        // back when no new drop-off is picked.
                        businessName = TripListDetails.memberTripModel.TripLegModel[requestTripIndex].BusinessName;
                        var mapMethod = new Utility(context);
                        // Both static coordinates come from the stored leg. This lets OnMapReady
                        // draw the two markers and the route without a geocode.
                        Constants.latlngPU = new LatLng(Convert.ToDouble(TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpLatitude), Convert.ToDouble(TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpLongitude));
                        Constants.latlngDO = new LatLng(Convert.ToDouble(TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropOffLatitude), Convert.ToDouble(TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropOffLongitude));
                        string pickup = txtAutoPickupAddress.Text;
                        string drop = txtAutoDropOffAddress.Text;

                        imagepickupmarker.Visibility = ViewStates.Gone;
                        // Recalculates the pickup time and the miles from the stored addresses,
                        // without awaiting the result.
                        CalculateArrivleTime();
                    }
                    else
                    {
                        //APPOINTMENT FLOW
                        txtAutoPickupAddress.TextChanged += async delegate
                         {
                             try
                             {
                                 // While a row is being edited, the handler only resets the index
                                 // and sends no request.
                                 if (Constants.isRowEditable)
                                 {
                                     requestTripIndex = Constants.editRowIndex;
                                     return;
                                 }
                                 else
                                 {
                                     requestTripIndex = TripListDetails.memberTripModel.TripLegModel.Count - 1;
                                 }

                                 // fnDownloadString returns the literal "Exception" on any
                                 // failure, and that sentinel stops the handler quietly.
                                 autoCompleteOptions = await fnDownloadString(strAutoCompleteGoogleApi + Uri.EscapeDataString(txtAutoPickupAddress.Text) + "&key=" + Constants.strGooglePlaceAPILey);
                                 if (autoCompleteOptions == "Exception")
                                     return;
                                 // Only the statuses OK and ZERO_RESULTS are handled. Any other
                                 // status leaves the adapter and the invalid flag unchanged.
                                 objMapClass = JsonConvert.DeserializeObject<GoogleMapPlaceClass>(autoCompleteOptions);
                                 if (objMapClass.status == "OK")
                                 {
                                     isInvalidPickUpAddress = false;
                                     // Keeps the main text of the first prediction.
                                     // AddressComponent later stores it as the leg's
                                     // PickupAddress.
                                     mainTextPU = objMapClass.predictions[0].structured_formatting.main_text;
                                     // Copies the prediction descriptions in order. For example,
                                     // three predictions fill slots 0, 1 and 2 of a three-string
                                     // array.
                                     strPredictiveText = new string[objMapClass.predictions.Count];
                                     index = 0;
                                     foreach (var add in objMapClass.predictions)
                                     {
                                         strPredictiveText[index] = add.description;
                                         index++;
                                     }

                                     // A new adapter is built for each response, which replaces
                                     // the list of suggestions in the dropdown.
                                     adapter = new ArrayAdapter<string>(context, Android.Resource.Layout.SimpleDropDownItem1Line, strPredictiveText);
                                     txtAutoPickupAddress.Adapter = adapter;
                                 }
                                 else if (objMapClass.status == "ZERO_RESULTS")
                                 {
                                     isInvalidPickUpAddress = true;
                                     Toast.MakeText(context, "Your search has returned no results.", ToastLength.Long).Show();
                                 }
                             }
                             catch (Exception)
                             {
                             }
                         };
                    }
                }
            }
            // Attached in every case, and after the code above has assigned the drop-off Text, so
            // those earlier assignments do not start a search. Later typing, even in a disabled
            // box, does.
            txtAutoDropOffAddress.TextChanged += async delegate
            {
                try
                {
                    autoCompleteOptions = await fnDownloadString(strAutoCompleteGoogleApi + Uri.EscapeDataString(txtAutoDropOffAddress.Text) + "&key=" + Constants.strGooglePlaceAPILey);
                    if (autoCompleteOptions == "Exception")
                        return;
                    objMapClass = JsonConvert.DeserializeObject<GoogleMapPlaceClass>(autoCompleteOptions);
                    if (objMapClass.status == "OK")
                    {
                        isInvalidDropOffAddress = false;
                        mainTextDO = objMapClass.predictions[0].structured_formatting.main_text;
                        strPredictiveText = new string[objMapClass.predictions.Count];
                        index = 0;
                        foreach (var add in objMapClass.predictions)
                        {
                            strPredictiveText[index] = add.description;
                            index++;
                        }

                        // Shares the adapter and the suggestion array with the pickup handler.
                        // Each handler assigns the new adapter to its own box straight away.
                        adapter = new ArrayAdapter<string>(context, Android.Resource.Layout.SimpleDropDownItem1Line, strPredictiveText);
                        txtAutoDropOffAddress.Adapter = adapter;
                    }
                    else if (objMapClass.status == "ZERO_RESULTS")
                    {
                        isInvalidDropOffAddress = true;
                        Toast.MakeText(context, "Your search has returned no results.", ToastLength.Short).Show();
                    }
                }
                catch (Exception)
                {
                }
            };

            try
            {
                // MapView needs OnCreate with the saved state before GetMapAsync. OnMapReady runs
                // later as the callback, and the lifecycle overrides at the end of the class pass
                // on the remaining calls.
                mMapView = (MapView)root.FindViewById(Resource.Id.mapView);
                mMapView.OnCreate(savedInstanceState);
                if (mMapView != null)
                {
                    mMapView.GetMapAsync(this);
                }
                // The Places SDK is initialized once per process, using the same key as the web
                // requests.
                if (!PlacesApi.IsInitialized)
                {
                    PlacesApi.Initialize(context, Constants.strGooglePlaceAPILey);
                }

                // Example: with 3 legs, a new leg shows 2 and an edited row shows 3. A null or
                // empty leg list shows 0.
                if (TripListDetails.memberTripModel.TripLegModel != null)
                {
                    if (TripListDetails.memberTripModel.TripLegModel.Count == 0)
                    {
                        tripCountValue = 0;
                    }
                    else if (Constants.isRowEditable)
                    {
                        tripCountValue = TripListDetails.memberTripModel.TripLegModel.Count;
                    }
                    else
                    {
                        tripCountValue = TripListDetails.memberTripModel.TripLegModel.Count - 1;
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

                txttrip.Text = utility.CheckTripTextOnCount(tripCountValue.ToString());

                TextView[] txtAllView = { txtLevelofSerivce, txttripCount, txttrip, txtDropOffAddress };
                Button[] btnAllViews = { btnNext };
                LinearLayout[] llAllViews = { llTripCount };
                // Fonts are applied to the text views and the Next button. The linear layout is
                // styled separately below.
                Utility.SettingFonts(null, txtAllView, btnAllViews);
                if (utility == null)
                {
                    utility = new Utility(context);

                }
                utility.SetButtonColorWithShadow(btnAllViews);
                // The step indicator shows six points and five lines for a return trip, and three
                // points and two lines otherwise. btnPoint7 and btnLine6 are not coloured in this
                // method.
                if (isReturnToHome)
                {
                    Button[] btAllViews = { btnPoint1, btnPoint2, btnPoint3, btnPoint4, btnPoint5, btnPoint6 };
                    Button[] btnAllViews1 = { btnLine1, btnLine2, btnLine3, btnLine4, btnLine5 };
                    utility.SetButtonColor(btAllViews);
                    utility.SetBtnLineColor(btnAllViews1);
                }
                else
                {
                    Button[] btAllViews = { btnPoint1, btnPoint2, btnPoint3 };
                    Button[] btnAllViews1 = { btnLine1, btnLine2 };
                    utility.SetButtonColor(btAllViews);
                    utility.SetBtnLineColor(btnAllViews1);
                }

                utility.SetLinearLayoutColorWithShadow(llAllViews);

                return root;
            }
            catch (Exception)
            {
                // Any exception during the map and indicator setup makes OnCreateView return null
                // instead of the inflated layout.
                return null;
            }
        }

        /// <summary>
        /// Hides the soft keyboard using the window token of the root view. It does nothing before
        /// the view exists, and any exception is ignored.
        /// </summary>
        public void HideKeyboard()
        {
            try
            {
                if (root != null)
                {
                    InputMethodManager inputInMethodManager = (InputMethodManager)context.GetSystemService(Context.InputMethodService);

                    inputInMethodManager.HideSoftInputFromWindow(root.WindowToken, 0);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Draws a pickup marker at index 0 and a drop-off marker at index 1 from the static
        /// coordinates, fits the camera to both, and has the utility process the route between
        /// them. It uses map12, so it is called from OnMapReady.
        /// </summary>
        void SetMapForReturnTrip()
        {
            if (utility == null)
            {
                utility = new Utility(context);
            }
            bool internetStatus = utility.CheckInternetConnection();
            if (internetStatus)
            {
                var requestType = 0;
                var puLocation = Constants.latlngPU;
                var doLocation = Constants.latlngDO;
                utility.ShowMarkerOnMap("Pick Up Address", puLocation, map12, 0);
                utility.ShowMarkerOnMap("Drop Off Address", doLocation, map12, 1);
                SetCameraPostion(map12, true);
                var mapMethod = new Utility(context);
                mapMethod.FnProcessOnMap(puLocation, "PU", doLocation, "DO", map12);
            }
            else
            {
                Toast.MakeText(context, context.Resources.GetString(Resource.String.nointernetconnection), ToastLength.Long).Show();
            }
        }

        private async void TxtAutoDropOffAddress_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // Clears the old markers and route before the new drop-off is drawn.
                map12.Clear();

                // getting Geolocation of DropOff Address
                if (txtAutoDropOffAddress.Text != string.Empty)
                {
                    txtPUAddress = false;

                    StringBuilder requestUrl = new StringBuilder();
                    requestUrl.Append(strGeoCodingUrl);
                    requestUrl.Append("?address=").Append(Uri.EscapeDataString(txtAutoDropOffAddress.Text));
                    requestUrl.Append("&key=").Append(Constants.strGooglePlaceAPILey);
                    // On a failed download a toast is shown. Parsing the sentinel text that
                    // follows then throws into the catch below, which leaves the leg unchanged.
                    string downloadString = await fnDownloadString(requestUrl.ToString());

                    if (downloadString == "Exception")
                    {
                        Toast.MakeText(context, "Unable to connect to server!!!", ToastLength.Short).Show();
                    }

                    objGeoCodeJSONClass = JsonConvert.DeserializeObject<GeoCodeJSONClass>(downloadString);
                    // Uses the first geocode result. When there are no results, the index throws
                    // and the catch ends the handler.
                    LatLng Position = new LatLng(objGeoCodeJSONClass.results[0].geometry.location.lat, objGeoCodeJSONClass.results[0].geometry.location.lng);
                    var placeId = objGeoCodeJSONClass.results[0].place_id;

                    //To get Business name and phone number from place id
                    GetBusinessNameAndPhoneNumber(placeId, "DO");
                    AddressComponent addressComponents = new AddressComponent();
                    for (int i = 0; i < objGeoCodeJSONClass.results[0].address_components.Count; i++)
                    {
                        AddressComponent(objGeoCodeJSONClass.results[0].address_components[i], "DO", mainTextDO);
                    }

                    Constants.isArrivalTimeFormDropOff = true;
                    // Awaited so that the pickup time and the miles are updated before the map is
                    // redrawn. The method reads the text boxes, not the coordinates.
                    var dropOffArrivleTime = await CalculateArrivleTime();
                    var puLocation = Constants.latlngPU;
                    // latlngDO is updated after the arrival-time call. SetCameraPostion, when
                    // given multipleMarker, reads both static coordinates.
                    Constants.latlngDO = Position;
                    var mapMethod = new Utility(context);
                    HideKeyboard();
                    // Detaches the drag-pin handlers that SetPinOnMarkerMoved attaches, so that
                    // the camera fit below does not clear the map or reverse-geocode a new pickup.
                    // Removing a handler that was never attached has no effect.
                    map12.CameraChange -= Map12_CameraChange;
                    map12.CameraIdle -= Map12_CameraIdle;
                    map12.CameraMoveStarted -= Map12_CameraMoveStarted;

                    imagepickupmarker.Visibility = ViewStates.Gone;

                    utility.ShowMarkerOnMap("PickUp Address", puLocation, map12, 0);
                    utility.ShowMarkerOnMap("Drop Off Address", Position, map12, 1);
                    SetCameraPostion(map12, multipleMarker: true);
                    string pickup = txtAutoPickupAddress.Text;
                    string drop = txtAutoDropOffAddress.Text;

                    mapMethod.FnProcessOnMap(puLocation, "PU", Position, "DO", map12);

                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Looks up the place's name and phone. For "DO" it writes the drop-off phone and
        /// businessName, which Next reads, so it must be set before SetDataWithAddress runs. Any
        /// other type writes only the pickup name. A closed or non-operational place leaves the
        /// name empty. For pickup, an empty name becomes "Member Residence".
        /// </summary>
        public async void GetBusinessNameAndPhoneNumber(string placeId, string addressType)
        {
            try
            {
                StringBuilder requestUrl = new StringBuilder();
                requestUrl.Append(Constants.strPlaceCodeUrl);
                requestUrl.Append("?place_id=").Append(placeId);
                // Asks only for the name, the rating, the formatted phone number and the business
                // status of the place.
                requestUrl.Append("&fields=name,rating,formatted_phone_number,business_status");
                requestUrl.Append("&key=").Append(Constants.strGooglePlaceAPILey);

                // Uses the utility downloader instead of fnDownloadString. utility must already be
                // set, which OnCreateView does.
                string downloadString = await utility.fnForMapDownloadString(requestUrl.ToString());

                placeDetailGoogleJSON = JsonConvert.DeserializeObject<PlaceDetailGoogleJSON>(downloadString);
                string placeName;
                if (placeDetailGoogleJSON.result.business_status == "OPERATIONAL")
                {
                    placeName = placeDetailGoogleJSON.result.name;
                }
                else
                {
                    placeName = string.Empty;
                }

                string phoneNumber = placeDetailGoogleJSON.result.formatted_phone_number;

                // The leg index is chosen when the response arrives, not when the call was made,
                // using the same rule as elsewhere.
                if (TripListDetails.memberTripModel.TripLegModel.Count > 0)
                {
                    var requesttripindex = 0;
                    if (Constants.isRowEditable)
                    {
                        requesttripindex = Constants.editRowIndex;
                    }
                    else
                    {
                        requesttripindex = TripListDetails.memberTripModel.TripLegModel.Count - 1;
                    }

                    if (addressType == "DO")
                    {
                        businessName = placeName;
                        TripListDetails.memberTripModel.TripLegModel[requesttripindex].DropPhone = phoneNumber;
                        return;
                    }

                    if (string.IsNullOrEmpty(placeName))
                    {
                        placeName = "Member Residence";
                    }
                    TripListDetails.memberTripModel.TripLegModel[requesttripindex].PickUpName = placeName;
                }
            }
            catch (Exception)
            {
            }
        }

        public void AddressComponent(AddressComponent addressComponent, string AddressFor, string mainAddressText)
        {
            // Only the first type of a component decides where it goes. A component with no types
            // throws, and the calling handlers catch that.
            var component = addressComponent.types[0];
            if (TripListDetails.memberTripModel.TripLegModel.Count > 0)
            {
                if (Constants.isRowEditable)
                {
                    requestTripIndex = Constants.editRowIndex;
                }
                else
                {
                    requestTripIndex = TripListDetails.memberTripModel.TripLegModel.Count - 1;
                }

                if (AddressFor == "DO")
                {
                    switch (component)
                    {
                        case "street_number":
                            DOAddressLine1Value = addressComponent.long_name;
                            break;

                        case "route":
                            DOAddressLine1Value = DOAddressLine1Value + " " + addressComponent.long_name;
                            break;

                        case "postal_code":
                            TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropZipcode = addressComponent.long_name;
                            break;

                        case "locality":
                            TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropCity = addressComponent.short_name;
                            break;

                        case "administrative_area_level_1":
                            TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropState = addressComponent.short_name;
                            break;

                        case "country":
                            break;
                    }
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropAddressLine1 = DOAddressLine1Value;
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropType = 1;
                }
                else
                {
                    switch (component)
                    {
                        case "street_number":
                            PUAddressLine1Value = addressComponent.long_name;
                            break;

                        case "route":
                            PUAddressLine1Value = PUAddressLine1Value + " " + addressComponent.long_name;
                            break;

                        case "postal_code":
                            TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpzipcode = addressComponent.long_name;
                            break;

                        case "locality":
                            TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpCity = addressComponent.short_name;
                            break;

                        case "administrative_area_level_1":
                            TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpState = addressComponent.short_name;
                            break;

                        case "country":
                            break;
                    }
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpAddressLine1 = PUAddressLine1Value;
                    // The pickup address is overwritten with mainTextPU. This replaces the full
                    // text that txtAutoPickupAddress_ItemClick stored just before.
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupAddress = mainTextPU;
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpType = 2;
                }
            }
        }
        //Create a generic HTTP GET Request

        private async Task<string> fnDownloadString(string strUri)
        {
            WebClient webclient = new WebClient();
            try
            {
                if (txtPUAddress)
                {
                    var downloadString = await webclient.DownloadStringTaskAsync(new Uri(strUri));
                    System.Console.WriteLine(downloadString);
                    return downloadString;
                }
                else
                {
                    var downloadString = await webclient.DownloadStringTaskAsync(new Uri(strUri));
                    System.Console.WriteLine(downloadString);
                    return downloadString;
                }
            }
            catch
            {
                return "Exception";
            }
            finally
            {
                webclient.Dispose();
                webclient = null;
            }
        }

        /// <summary>
        /// Geocodes the chosen pickup, fills the leg's pickup fields, sets latlngPU and centres on
        /// a single marker. Unlike the drop-off handler, it neither draws a route nor recalculates
        /// the time.
        /// </summary>
        private async void txtAutoPickupAddress_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                map12.Clear();
                if (txtAutoPickupAddress.Text != string.Empty)
                {
                    // Uses the requestTripIndex already stored in the field. AddressComponent
                    // recomputes that index during the loop below.
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupAddress = txtAutoPickupAddress.Text;
                    txtPUAddress = true;
                    // Google map coordinates.   
                    StringBuilder requestUrl = new StringBuilder();
                    requestUrl.Append(strGeoCodingUrl);
                    requestUrl.Append("?address=").Append(Uri.EscapeDataString(txtAutoPickupAddress.Text));
                    requestUrl.Append("&key=").Append(Constants.strGooglePlaceAPILey);
                    string downloadString = await fnDownloadString(requestUrl.ToString());

                    if (downloadString == "Exception")
                    {
                        Toast.MakeText(context, "Unable to connect to server!!!", ToastLength.Short).Show();
                    }

                    objGeoCodeJSONClass = JsonConvert.DeserializeObject<GeoCodeJSONClass>(downloadString);
                    LatLng Position = new LatLng(objGeoCodeJSONClass.results[0].geometry.location.lat, objGeoCodeJSONClass.results[0].geometry.location.lng);
                    string placeId = objGeoCodeJSONClass.results[0].place_id;

                    //To get Business name and phone number from place id
                    GetBusinessNameAndPhoneNumber(placeId, "PU");
                    AddressComponent addressComponents = new AddressComponent();
                    for (int i = 0; i < objGeoCodeJSONClass.results[0].address_components.Count; i++)
                    {
                        AddressComponent(objGeoCodeJSONClass.results[0].address_components[i], "PU", mainTextPU);
                    }

                    // Set after the loop, so AddressComponent does not read the new coordinates.
                    // SetCameraPostion and Next read them from this static.
                    Constants.latlngPU = Position;

                    imagepickupmarker.Visibility = ViewStates.Gone;

                    // The marker has an empty title and index 0. The camera fits only the pickup
                    // point.
                    utility.ShowMarkerOnMap("", Constants.latlngPU, map12, 0);
                    SetCameraPostion(map12);
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Adds a plain titled marker, and posts the work to the UI thread so that it can be called
        /// from an async continuation.
        /// </summary>
        private void MarkOnMap(string title, LatLng pos)
        {
            Activity activity = context;
            activity.RunOnUiThread(() =>
            {
                MarkerOptions markerOptions = new MarkerOptions();
                markerOptions.SetTitle(title);
                markerOptions.SetPosition(pos);

                map12.AddMarker(markerOptions);
            });
        }

        /// <summary>
        /// Animates to the given point at zoom 14, with a bearing of 45 degrees and a tilt of 90.
        /// </summary>
        void updateCameraPosition(LatLng pos)
        {
            CameraPosition.Builder builder = CameraPosition.InvokeBuilder();
            builder.Target(pos);
            builder.Zoom(14);
            builder.Bearing(45);
            builder.Tilt(90);
            CameraPosition cameraPosition = builder.Build();

            CameraUpdate camera = CameraUpdateFactory.NewCameraPosition(cameraPosition);
            map12.AnimateCamera(camera);
        }

        /// <summary>
        /// Turns on picking the pickup by moving the map. The camera handlers track the centre, and
        /// the closing animation to the pickup at zoom 12 starts them. Each call adds the handlers
        /// again.
        /// </summary>
        public void SetPinOnMarkerMoved()
        {
            map12.CameraChange += Map12_CameraChange;
            map12.CameraIdle += Map12_CameraIdle;
            map12.CameraMoveStarted += Map12_CameraMoveStarted;
            map12.CircleClick += Map12_CircleClick;
            map12.AnimateCamera(CameraUpdateFactory.NewLatLngZoom(Constants.latlngPU, 12f));
        }

        public void DrawCircle()
        {
        }

        private void Map12_CameraMove(object sender, EventArgs e)
        {
        }

        private void Map12_CircleClick(object sender, GoogleMap.CircleClickEventArgs e)
        {
        }

        /// <summary>
        /// Clears all markers and lines as soon as the user starts moving the map.
        /// </summary>
        private void Map12_CameraMoveStarted(object sender, GoogleMap.CameraMoveStartedEventArgs e)
        {
            map12.Clear();
        }

        /// <summary>
        /// When the camera stops, reverse-geocodes the last target that Map12_CameraChange stored.
        /// </summary>
        private void Map12_CameraIdle(object sender, EventArgs e)
        {
            var zoom = 8f;
            getLocationByGeoLocation(Constants.latlngPU);
        }


        /// <summary>
        /// Shows the centre pin, turns the map centre into an address, fills the pickup box and the
        /// leg's pickup fields, and moves latlngPU to the coordinates of the geocode result.
        /// </summary>
        async void getLocationByGeoLocation(LatLng latLng)
        {
            imagepickupmarker.Visibility = ViewStates.Visible;
            var lat = latLng.Latitude.ToString();
            var lng = latLng.Longitude.ToString();
            string address = string.Empty;
            try
            {
                var url = $"{strGeoCodingUrl}?latlng={lat},{lng}&sensor=false&key={Constants.strGooglePlaceAPILey}";

                string downloadString = await utility.fnForMapDownloadString(url);
                objGeoCodeJSONClass = JsonConvert.DeserializeObject<GeoCodeJSONClass>(downloadString);
                System.Console.WriteLine(downloadString);
                var formattedAddress = objGeoCodeJSONClass.results[0].formatted_address;
                // Setting Text here fires the pickup TextChanged handler, which sends an
                // autocomplete request for the new address.
                txtAutoPickupAddress.Text = objGeoCodeJSONClass.results[0].formatted_address;
                var list = formattedAddress.Split(',');
                // The full formatted address becomes mainTextPU, so AddressComponent stores it as
                // the leg's PickupAddress.
                mainTextPU = objGeoCodeJSONClass.results[0].formatted_address;
                LatLng Position = new LatLng(objGeoCodeJSONClass.results[0].geometry.location.lat, objGeoCodeJSONClass.results[0].geometry.location.lng);
                //To get Business name and phone number from place id

                var placeId = objGeoCodeJSONClass.results[0].place_id;
                GetBusinessNameAndPhoneNumber(placeId, "PU");

                AddressComponent addressComponents = new AddressComponent();
                for (int i = 0; i < objGeoCodeJSONClass.results[0].address_components.Count; i++)
                {
                    AddressComponent(objGeoCodeJSONClass.results[0].address_components[i], "PU", mainTextPU);
                }
                Constants.latlngPU = Position;

            }
            catch (Exception)
            {
            }

        }

        public void MarkerOnMap(string title, LatLng pos)
        {
            MarkerOptions mark = new MarkerOptions()
                .SetPosition(pos)
                .SetTitle(title)
                .SetIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.location))
                .Draggable(true);
            map12.AddMarker(mark);
        }

        /// <summary>
        /// Records the camera target on every change. After a drag, latlngPU is the map centre even
        /// before the idle geocode finishes.
        /// </summary>
        private void Map12_CameraChange(object sender, GoogleMap.CameraChangeEventArgs e)
        {
            LatLng latLng = new LatLng(e.Position.Target.Latitude, e.Position.Target.Longitude);
            Constants.latlngPU = latLng;
        }

        /// <summary>
        /// Fills the pickup for a new leg. A leg after the first copies the previous leg's
        /// drop-off. The first leg loads the member's default address from the API. In both cases
        /// the camera then moves to latlngPU at zoom 14.
        /// </summary>
        public async void SetDefaultMemberPickUpAddress()
        {
            try
            {
                if (utility == null)
                {
                    utility = new Utility(context);
                }

                if (Constants.isRowEditable)
                {
                    requestTripIndex = Constants.editRowIndex;
                }
                else
                {
                    requestTripIndex = TripListDetails.memberTripModel.TripLegModel.Count - 1;
                }

                // With more than one leg, the index is at least 1 here, because this method runs
                // only when no row is being edited.
                if (TripListDetails.memberTripModel.TripLegModel.Count > 1)
                {
                    // set previous trip leg's drop off address
                    txtAutoPickupAddress.Text = TripListDetails.memberTripModel.TripLegModel[requestTripIndex - 1].DropOffAddress;
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupAddress = TripListDetails.memberTripModel.TripLegModel[requestTripIndex - 1].DropOffAddress;
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpAddressLine1 = TripListDetails.memberTripModel.TripLegModel[requestTripIndex - 1].DropAddressLine1;
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpCity = TripListDetails.memberTripModel.TripLegModel[requestTripIndex - 1].DropCity;
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpState = TripListDetails.memberTripModel.TripLegModel[requestTripIndex - 1].DropState;
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpzipcode = TripListDetails.memberTripModel.TripLegModel[requestTripIndex - 1].DropZipcode;
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpName = TripListDetails.memberTripModel.TripLegModel[requestTripIndex - 1].BusinessName;
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupPhone = TripListDetails.memberTripModel.TripLegModel[requestTripIndex - 1].DropPhone;
                    Constants.latlngPU = new LatLng(Convert.ToDouble(TripListDetails.memberTripModel.TripLegModel[requestTripIndex - 1].DropOffLatitude), Convert.ToDouble(TripListDetails.memberTripModel.TripLegModel[requestTripIndex - 1].DropOffLongitude));
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpType = 1;
                }
                else
                {
                    var memberDefaultAddressResponse = new MemberDefaultAddressResponse();
                    memberDefaultAddressResponse = await utility.MemberDefaultAddressAPI();
                    if (memberDefaultAddressResponse.MemberDefaultAddress != null)
                    {
                        // The default address is used only when both of its coordinates are
                        // present. Otherwise the pickup is set to 0,0 and the box is cleared. A
                        // null default address leaves latlngPU as it was.
                        if (!string.IsNullOrEmpty(memberDefaultAddressResponse.MemberDefaultAddress.latitude) && !string.IsNullOrEmpty(memberDefaultAddressResponse.MemberDefaultAddress.longitude))
                        {
                            Constants.latlngPU = new LatLng(Convert.ToDouble(memberDefaultAddressResponse.MemberDefaultAddress.latitude), Convert.ToDouble(memberDefaultAddressResponse.MemberDefaultAddress.longitude));
                            defaultAddress = memberDefaultAddressResponse.MemberDefaultAddress;
                            string addrs = defaultAddress.PickupAddress;
                            string[] strArr = addrs.Split(',');
                            TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupAddress = addrs;
                            TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpAddressLine1 = memberDefaultAddressResponse.MemberDefaultAddress.AddressLine1;
                            TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpApartment = memberDefaultAddressResponse.MemberDefaultAddress.Apartment;
                            TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpCity = memberDefaultAddressResponse.MemberDefaultAddress.City;
                            TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpState = memberDefaultAddressResponse.MemberDefaultAddress.State;
                            TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpzipcode = memberDefaultAddressResponse.MemberDefaultAddress.ZipCode;
                            TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpLatitude = memberDefaultAddressResponse.MemberDefaultAddress.latitude;
                            TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpLongitude = memberDefaultAddressResponse.MemberDefaultAddress.longitude;
                            // A pickup taken from the default address is named "Member Residence"
                            // and gets PickUpType 2.
                            TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpName = "Member Residence";
                            txtAutoPickupAddress.Text = addrs;
                            TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpType = 2;
                            // The drag-to-pick handlers are attached only for the first leg's
                            // default address.
                            SetPinOnMarkerMoved();
                        }
                        else
                        {
                            Constants.latlngPU = new LatLng(Convert.ToDouble(0), Convert.ToDouble(0));
                            txtAutoPickupAddress.Text = string.Empty;
                        }

                    }
                }

                // Runs after SetPinOnMarkerMoved's zoom-12 animation, so the final camera is at
                // zoom 14 on the pickup.
                map12.AnimateCamera(CameraUpdateFactory.NewLatLngZoom(Constants.latlngPU, 14f));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Requests directions for the two locations, decodes the first route's overview polyline
        /// through the utility, and adds it to the map as a red geodesic line on the UI thread. No
        /// routes means no line.
        /// </summary>
        public async void FindDirection(string src_locn, string dest_lcn)
        {
            if (utility == null)
            {
                utility = new Utility(context);
            }

            // The format string takes the source, the destination and the API key, in that order.
            string url = string.Format(Constants.strGoogleDirectionUrlPolyLine, src_locn, dest_lcn, Constants.strGooglePlaceAPILey);

            string downloadString = await utility.FnHttpRequest(url);

            GoogleDirectionClass objGoogleDirectionClass = JsonConvert.DeserializeObject<GoogleDirectionClass>(downloadString);
            if (objGoogleDirectionClass.routes.Count > 0)
            {
                string encodedPolyline = objGoogleDirectionClass.routes[0].overview_polyline.points;
                List<RouteLocation> traficDecodepoint = utility.FnDecodePolylinePoints(encodedPolyline);

                /* Loop through all LatLng points and convert them to a readable object */
                LatLng[] traficLatLan = new LatLng[traficDecodepoint.Count];
                int index = 0;
                foreach (var loc in traficDecodepoint)
                {
                    traficLatLan[index++] = new LatLng(loc.lat, loc.lng);
                }

                /* Get the route and add a polyline */
                PolylineOptions polylineoption = new PolylineOptions();
                polylineoption.Geodesic(true);
                polylineoption.InvokeColor((int)(Color.Red));
                polylineoption.Add(traficLatLan);
                context.RunOnUiThread(() =>
                {
                    map12.AddPolyline(polylineoption);
                });
            }
        }

        /// <summary>
        /// Next writes the static coordinates into the leg, validates both addresses, checks the
        /// invalid-search flags, marks an edited address, and hands off to SetDataWithAddress.
        /// </summary>
        private async void BtnNext_Click(object sender, EventArgs e)
        {
            try
            {
                int reqIndex = 0;
                if (utility == null)
                {
                    utility = new Utility(context);
                }

                if (Constants.isRowEditable)
                {
                    requestTripIndex = Constants.editRowIndex;
                }
                else
                {
                    requestTripIndex = TripListDetails.memberTripModel.TripLegModel.Count - 1;
                }
                bool status = utility.CheckInternetConnection();
                if (status)
                {
                    // latlngPU is read directly. latlngDO uses a null-conditional, so a missing
                    // drop-off stores null strings.
                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpLatitude = Constants.latlngPU.Latitude.ToString();

                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpLongitude = Constants.latlngPU.Longitude.ToString();

                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropOffLatitude = Constants.latlngDO?.Latitude.ToString();

                    TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropOffLongitude = Constants.latlngDO?.Longitude.ToString();

                    // IsRequiredAddress compares the geocoded text with the latitudes written just
                    // above.
                    bool reslt = await IsRequiredAddress(requestTripIndex);

                    if (reslt)
                    {
                        if (!isInvalidDropOffAddress && !isInvalidPickUpAddress)
                        {
                            if (TripListDetails.memberTripModel.TripLegModel.Count > 0)
                            {
                                if (Constants.isRowEditable)
                                {
                                    requestTripIndex = Constants.editRowIndex;

                                    // For example, if an edit opened with "12 Main St" and the box
                                    // now holds "40 Oak Ave", the leg is marked as address-edited.
                                    if (!previousAddressDetails.Equals(txtAutoDropOffAddress.Text))
                                    {
                                        TripListDetails.memberTripModel.TripLegModel[requestTripIndex].IsAddressEdited = true;
                                    }
                                }
                                else
                                {
                                    requestTripIndex = TripListDetails.memberTripModel.TripLegModel.Count - 1;
                                }

                                // Both branches go on to SetDataWithAddress. In the first,
                                // PickupTime must parse as a date, or the catch ends the click.
                                if (TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupTime != null)
                                {
                                    var datetime = TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupTime;
                                    var puTime = Convert.ToDateTime((datetime));

                                    SetDataWithAddress(requestTripIndex);
                                }
                                else
                                {
                                    SetDataWithAddress(requestTripIndex);
                                }
                            }
                        }
                        else
                        {
                            Toast.MakeText(context, "Your Pickup or drop off search address has returned no results.", ToastLength.Long).Show();
                        }
                    }
                }
                else
                {
                    Toast.MakeText(context, context.Resources.GetString(Resource.String.nointernetconnection), ToastLength.Long).Show();
                    return;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Copies the final text into the leg and sets its sequence number, then replaces the
        /// content frame and adds the change to the back stack. A return leg goes to the pickup
        /// time step, and other legs to the drop-off route step.
        /// </summary>
        public void SetDataWithAddress(int requestTripIndex)
        {
            // The pickup text is copied only when the leg already has a non-empty PickupAddress.
            if (!string.IsNullOrEmpty(TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupAddress))
            {
                TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupAddress = txtAutoPickupAddress.Text;
            }

            TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropOffAddress = txtAutoDropOffAddress.Text;
            // Sequence numbers start at 1. For example, index 2 gives TripSeqNo 3.
            TripListDetails.memberTripModel.TripLegModel[requestTripIndex].TripSeqNo = requestTripIndex + 1;

            if (isReturnToHome)
            {
                AndroidX.Fragment.App.Fragment fragment = null;
                // To go on Pickup Time Fragment
                fragment = new RequestTripForPickUpTimeFragment(context);
                context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, fragment, Constants.TabDriverFragment).AddToBackStack(null).Commit();
            }
            else
            {
                TripListDetails.memberTripModel.TripLegModel[requestTripIndex].BusinessName = businessName;

                AndroidX.Fragment.App.Fragment fragment = null;
                fragment = new RequestTripForAppointmentDropoffRouteFragment(context);
                context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, fragment, Constants.TabDriverFragment).AddToBackStack(null).Commit();
            }
        }


        /// <summary>
        /// Checks in order: the empty boxes, then the pickup geocode, then the drop-off geocode.
        /// The first failure shows a toast, clears that side's fields and returns false.
        /// </summary>
        protected async Task<bool> IsRequiredAddress(int requestTripIndex)
        {
            // The latitudes are read before any request, so the values checked are the ones
            // BtnNext_Click just wrote.
            string puLat = TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpLatitude;
            string doLat = TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropOffLatitude;

            if (txtAutoPickupAddress.Text.Trim().Length == 0 && txtAutoDropOffAddress.Text.Trim().Length == 0)
            {
                Toast.MakeText(context, "Pickup and drop-off address are required.", ToastLength.Long).Show();
                return false;
            }
            else if (txtAutoPickupAddress.Text.Trim().Length == 0)
            {
                Toast.MakeText(context, "Please enter a valid pickup address.", ToastLength.Long).Show();
                return false;
            }
            else if (txtAutoDropOffAddress.Text.Trim().Length == 0)
            {
                Toast.MakeText(context, "Please enter a valid drop-off address.", ToastLength.Long).Show();
                return false;
            }

            // check lat long of selected address, if not same then assign empty.
            if (!await CheckValidAddress(requestTripIndex, txtAutoPickupAddress.Text.Trim(), puLat))
            {
                TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpAddressLine1 = string.Empty;
                TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupAddress = string.Empty;
                TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpCity = string.Empty;
                TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpState = string.Empty;
                TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpzipcode = string.Empty;
                TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpLatitude = string.Empty;
                TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickUpLongitude = string.Empty;
                Toast.MakeText(context, "Please enter a valid pickup address.", ToastLength.Long).Show();
                return false;
            }

            // check lat long of selected address, if not same then assign empty.
            if (!await CheckValidAddress(requestTripIndex, txtAutoDropOffAddress.Text.Trim(), doLat))
            {
                TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropAddressLine1 = string.Empty;
                TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropOffAddress = string.Empty;
                TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropCity = string.Empty;
                TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropState = string.Empty;
                TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropZipcode = string.Empty;
                TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropOffLatitude = string.Empty;
                TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropOffLongitude = string.Empty;
                Toast.MakeText(context, "Please enter a valid drop-off address.", ToastLength.Long).Show();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Geocodes the address text and compares the first result's latitude with the stored
        /// latitude, after rounding both up to 4 decimal places. Longitude is not compared. A
        /// stored null gives 0, and a result latitude of 0 gives false. An empty result list throws
        /// to the caller.
        /// </summary>
        public async Task<bool> CheckValidAddress(int tripIndex, string address, string puduLat)
        {
            // validate addresses by making api call
            StringBuilder requestUrl = new StringBuilder();
            requestUrl.Append(strGeoCodingUrl);
            requestUrl.Append("?address=").Append(Uri.EscapeDataString(address));
            requestUrl.Append("&key=").Append(Constants.strGooglePlaceAPILey);

            string downloadString = await utility.fnForMapDownloadString(requestUrl.ToString());

            objGeoCodeJSONClass = JsonConvert.DeserializeObject<GeoCodeJSONClass>(downloadString);

            // validate lat of current selected address.
            bool isLatLongTrue = false;
            if (objGeoCodeJSONClass != null && objGeoCodeJSONClass.results[0].geometry.location.lat != 0)
            {
                // both latitudes are rounded to the same number of decimal places
                double pulat = RoundUp(Convert.ToDouble(puduLat), 4);
                if (RoundUp(Convert.ToDouble(objGeoCodeJSONClass.results[0].geometry.location.lat), 4).ToString() == pulat.ToString())
                {
                    isLatLongTrue = true;
                }
                else
                {
                    isLatLongTrue = false;
                }
            }
            return isLatLongTrue;
        }

        /// <summary>
        /// Rounds toward positive infinity. For example, 1.23451 becomes 1.2346 with 4 places, and
        /// -1.23456 becomes -1.2345.
        /// </summary>
        public static double RoundUp(double input, int places)
        {
            double multiplier = Math.Pow(10, Convert.ToDouble(places));
            return Math.Ceiling(input * multiplier) / multiplier;
        }

        /// <summary>
        /// Sends the text of the two boxes to the distance matrix for a driving route that avoids
        /// highways and tolls. It stores the miles, and when the leg has an appointment time it
        /// also stores a pickup time. It returns false on any exception, and true otherwise,
        /// including when there are no legs.
        /// </summary>
        public async Task<bool> CalculateArrivleTime()
        {
            try
            {
                DateTime appTime = DateTime.Now;
                string origin = txtAutoPickupAddress.Text;
                string destination = txtAutoDropOffAddress.Text;
                if (TripListDetails.memberTripModel.TripLegModel.Count > 0)
                {
                    tripCountValue = TripListDetails.memberTripModel.TripLegModel == null ?
                          0 :
                          TripListDetails.memberTripModel.TripLegModel.Count - 1;
                    // Arrival time is calculated from the leg's appointment time when it is set.
                    if (TripListDetails.memberTripModel.TripLegModel[requestTripIndex].AppTime != null)
                    {
                        appTime = Convert.ToDateTime(TripListDetails.memberTripModel.TripLegModel[requestTripIndex].AppTime);
                        StringBuilder requestUrl = new StringBuilder();
                        requestUrl.Append(Constants.strGoogleDirectionMatrix);
                        requestUrl.Append("?origins=").Append(Uri.EscapeDataString(txtAutoPickupAddress.Text));
                        requestUrl.Append("&destinations=").Append(Uri.EscapeDataString(txtAutoDropOffAddress.Text));
                        requestUrl.Append("&mode=driving");
                        requestUrl.Append("&key=").Append(Constants.strGooglePlaceAPILey);
                        requestUrl.Append("&avoid=highways&avoid=tolls");
                        if (utility == null)
                        {
                            utility = new Utility(context);
                        }

                        string downloadString = await utility.fnForMapDownloadString(requestUrl.ToString());

                        objGoogleMapArriveTime = JsonConvert.DeserializeObject<GoogleMapArriveTime>(downloadString);
                        int totalMinits = await CalculateHourToMintues(objGoogleMapArriveTime.rows[0].elements[0].duration.value);

                        // Example: for a 10:00 AM appointment, 1800 seconds of driving and a
                        // 15-minute delay give 45 minutes, so the pickup time is 09:15 AM.
                        DateTime puTime = appTime.AddMinutes(-totalMinits);

                        TripListDetails.memberTripModel.TripLegModel[requestTripIndex].PickupTime = puTime.ToString("hh:mm tt", CultureInfo.InvariantCulture);
                        TripListDetails.memberTripModel.TripLegModel[requestTripIndex].EstMiles = (convertKMToMIles(objGoogleMapArriveTime.rows[0].elements[0].distance.value)).ToString();

                        string tripPickTime = puTime.ToString("hh:mm tt", CultureInfo.InvariantCulture);
                        // The same "hh:mm tt" pickup time is also saved in preferences under
                        // "trippicktime".
                        SplashActivity.sharedPreferences.Edit().PutString("trippicktime", tripPickTime).Commit();
                    }
                    else
                    {
                        // Without an appointment time only the distance is used.
                        StringBuilder requestUrl = new StringBuilder();
                        requestUrl.Append(Constants.strGoogleDirectionMatrix);
                        requestUrl.Append("?origins=").Append(Uri.EscapeDataString(txtAutoPickupAddress.Text));
                        requestUrl.Append("&destinations=").Append(Uri.EscapeDataString(txtAutoDropOffAddress.Text));
                        requestUrl.Append("&mode=driving");
                        requestUrl.Append("&key=").Append(Constants.strGooglePlaceAPILey);
                        requestUrl.Append("&avoid=highways&avoid=tolls");
                        if (utility == null)
                        {
                            utility = new Utility(context);
                        }

                        string downloadString = await utility.fnForMapDownloadString(requestUrl.ToString());

                        objGoogleMapArriveTime = JsonConvert.DeserializeObject<GoogleMapArriveTime>(downloadString);

                        // Without an appointment time, only the estimated miles are refreshed, and
                        // PickupTime is left as it was.
                        TripListDetails.memberTripModel.TripLegModel[requestTripIndex].EstMiles = (convertKMToMIles(objGoogleMapArriveTime.rows[0].elements[0].distance.value)).ToString();
                    }

                    return true;
                }
                else return true;
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// Returns the ServiceArrangementTime of the first delay entry for the member and level of
        /// service. Any failure, including an empty list, returns 0.
        /// </summary>
        public async Task<int> GetLOSDeayTime()
        {
            var serviceArrangementTime = 0;
            try
            {
                string membername = TripListDetails.memberTripModel.TripModel.MemberUserName;
                string losName = TripListDetails.memberTripModel.TripModel.LevelOfServiceName;
                var losDelayResponse = new LosDelayResponse();
                losDelayResponse = await utility.LosDelayAPI(membername, losName);
                serviceArrangementTime = losDelayResponse.LosDelay[0].ServiceArrangementTime;
                return serviceArrangementTime;
            }
            catch (Exception)
            {
                return serviceArrangementTime;
            }
        }
        /// <summary>
        /// Turns a duration in seconds into minutes and adds the level-of-service delay. For
        /// example, 3900 seconds give 65 minutes; with a delay of 15 the result is 80.
        /// </summary>
        public async Task<int> CalculateHourToMintues(int durationSeconds)
        {
            int totalMinits = 0;
            // The delay is fetched and stored in preferences on every call.
            int LosDelayTime = await GetLOSDeayTime();
            SplashActivity.sharedPreferences.Edit().PutInt("LOSDelayValue", LosDelayTime).Commit();

            // Math.Round uses banker's rounding by default. For example, 90 seconds (1.5 minutes)
            // becomes 2, and 150 seconds (2.5 minutes) also becomes 2.
            totalMinits = (int)Math.Round(durationSeconds / 60.0);

            totalMinits = totalMinits + LosDelayTime;

            return totalMinits;
        }
        /// <summary>
        /// Turns a distance in metres into miles. For example, 12500 metres give 7.767.
        /// </summary>
        public double convertKMToMIles(int metres)
        {
            double miles = metres * 0.000621371;
            return miles;

        }

        /// <summary>
        /// The MapView is given its resume call after the fragment's own resume.
        /// </summary>
        public override async void OnResume()
        {
            base.OnResume();

            if (mMapView != null)
            {
                mMapView.OnResume();
            }
        }

        /// <summary>
        /// The map is paused before the fragment's own pause.
        /// </summary>
        public override void OnPause()
        {
            if (mMapView != null)
            {
                mMapView.OnPause();
            }
            base.OnPause();
        }
        /// <summary>
        /// A NullReferenceException from the map's destroy is logged and does not stop
        /// base.OnDestroy.
        /// </summary>
        public override void OnDestroy()
        {
            if (mMapView != null)
            {
                try
                {
                    mMapView.OnDestroy();
                }
                catch (System.NullReferenceException e)
                {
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
        /// Without internet only a toast is shown and map12 stays null. The later handlers that use
        /// it then fail inside their own catches.
        /// </summary>
        public void OnMapReady(GoogleMap googleMap)
        {
            try
            {
                Utility Utility = new Utility(context);
                bool status = Utility.CheckInternetConnection();
                if (!status)
                {
                    Toast.MakeText(context, Resource.String.nointernetconnection, ToastLength.Long).Show();
                    return;
                }
                else
                {
                    this.map12 = googleMap;
                    map12.MapType = GoogleMap.MapTypeNormal;

                    if (Constants.isRowEditable)
                    {
                        requestTripIndex = Constants.editRowIndex;
                    }
                    else
                    {
                        requestTripIndex = TripListDetails.memberTripModel.TripLegModel.Count - 1;
                    }
                    // A return leg, an edited row, and a new leg whose drop-off longitude and text
                    // are already set all draw both markers. A new leg without a drop-off loads
                    // the default pickup instead.
                    if (isReturnToHome)
                    {
                        SetMapForReturnTrip();
                    }
                    else
                    {
                        if (!Constants.isRowEditable)
                        {
                            string puLong = TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropOffLongitude;
                            string puLat = TripListDetails.memberTripModel.TripLegModel[requestTripIndex].DropOffLatitude;

                            if (!string.IsNullOrEmpty(puLong) && !string.IsNullOrEmpty(txtAutoDropOffAddress.Text))
                            {
                                imagepickupmarker.Visibility = ViewStates.Gone;
                                SetMapForReturnTrip();
                            }
                            else
                            {
                                SetDefaultMemberPickUpAddress();
                            }
                        }
                        else
                        {
                            SetMapForReturnTrip();
                        }
                    }
                }
            }
            catch (Exception)
            {
                Toast.MakeText(context, Resource.String.error_map, ToastLength.Long).Show();
            }

        }

        /// <summary>
        /// Fits the camera to the pickup, or to the pickup and drop-off when multipleMarker is
        /// true. The padding is 10% of the screen width, for example 108 px on a 1080 px wide
        /// screen.
        /// </summary>
        void SetCameraPostion(GoogleMap map, bool multipleMarker = false)
        {
            try
            {
                Utility Utility = new Utility(context);
                bool status = Utility.CheckInternetConnection();
                if (!status)
                {
                    Toast.MakeText(context, Resource.String.nointernetconnection, ToastLength.Long).Show();
                    return;
                }
                else
                {
                    CameraPosition.Builder builder = CameraPosition.InvokeBuilder();
                    LatLngBounds.Builder latLngBuilder = new LatLngBounds.Builder();
                    List<LatLng> listMarkers = new List<LatLng>();

                    if (multipleMarker)
                    {
                        listMarkers.Add(Constants.latlngPU);
                        listMarkers.Add(Constants.latlngDO);
                    }
                    else
                    {
                        listMarkers.Add(Constants.latlngPU);
                    }

                    foreach (LatLng temp in listMarkers)
                    {
                        latLngBuilder.Include(temp);
                    }

                    Android.Util.DisplayMetrics dm = Resources.DisplayMetrics;
                    var height = dm.HeightPixels;
                    var width = dm.WidthPixels;
                    var pading = (int)(width * 0.10);
                    LatLngBounds latLngBounds = latLngBuilder.Build();
                    CameraUpdate camera = CameraUpdateFactory.NewLatLngBounds(latLngBounds, pading);
                    map12.AnimateCamera(camera);
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Error for Map ready :- " + e.ToString());
            }
        }

        /// <summary>
        /// On touch down in either address field, sets the field flag and opens the Places
        /// autocomplete overlay, asking for the id, name, coordinates and address with request code
        /// 0. Returning true consumes the touch, and other actions fall through to false.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            switch (v.Id)
            {
                case Resource.Id.txtPickup:
                    if (e.Action == MotionEventActions.Down)
                    {
                        // Flag that the selected address is the pickup address.
                        txtPUAddress = true;
                        List<Google.Places.Place.Field> fields = new List<Google.Places.Place.Field>();
                        fields.Add(Google.Places.Place.Field.Id);
                        fields.Add(Google.Places.Place.Field.Name);
                        fields.Add(Google.Places.Place.Field.LatLng);
                        fields.Add(Google.Places.Place.Field.Address);
                        Intent intent = new Google.Places.Autocomplete.IntentBuilder(Google.Places.AutocompleteActivityMode.Overlay, fields)
                                      .Build(context);
                        StartActivityForResult(intent, 0);
                        return true;
                    }
                    break;

                case Resource.Id.txtDropoff:
                    if (e.Action == MotionEventActions.Down)
                    {
                        // Flag that the selected address is the drop off address.
                        txtPUAddress = false;
                        List<Google.Places.Place.Field> fields = new List<Google.Places.Place.Field>();
                        fields.Add(Google.Places.Place.Field.Id);
                        fields.Add(Google.Places.Place.Field.Name);
                        fields.Add(Google.Places.Place.Field.LatLng);
                        fields.Add(Google.Places.Place.Field.Address);
                        Intent intent = new Google.Places.Autocomplete.IntentBuilder(Google.Places.AutocompleteActivityMode.Overlay, fields)
                                      .Build(context);
                        StartActivityForResult(intent, 0);

                        return true;
                    }
                    break;

            }
            return false;

        }

        /// <summary>
        /// Passes the result to the base class only. No place data from the autocomplete overlay is
        /// read here.
        /// </summary>
        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
        }
    }
}
