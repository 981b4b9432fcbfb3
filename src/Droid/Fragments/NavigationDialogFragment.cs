/*
 * Shows a dialog with a trip address and offers to copy it or to open navigation to the trip's
 * coordinates. Trip data arrives through the full constructor and is written to the saved state,
 * so OnCreate can restore it when the system recreates the dialog through the parameterless
 * constructor. Choosing Yes maps the ride type to an event name and submits that driver event
 * through Utility. Only on success does it launch a view intent to the stored coordinates and
 * dismiss the dialog.
 */
using Android.App;
using Android.Content;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Helper;
using MeltaVo.Enums;
using System;
using System.Globalization;

namespace MeltaVo.Droid.Fragments
{
    /// <summary>  
    /// This class can be used by Driver to open navigation for given trip. 
    /// </summary>    
    public class NavigationDialogFragment : DialogFragment, View.IOnClickListener
    {
        #region Declaration  
        private Button btnCopy, btnYes, btnNo;
        private TextView txtAddress, txtDoyou;
        private Activity context;
        /// <summary>
        /// Plain strings passed on to SubmitDriverEventDetail; rideType also selects which event is
        /// sent.
        /// </summary>
        private string rideType, tripAddress, tripID, driverID, memberID;
        /// <summary>
        /// Destination for the view intent. It is restored from the saved state as a parcelable and
        /// is null after a restore if it was never set.
        /// </summary>
        private LatLng latLng;
        #endregion 

        #region Constructor  
        /// <summary>
        /// Used by the system when it recreates the dialog; trip data then comes from the saved state.
        /// </summary>
        public NavigationDialogFragment()
        {
        }

        /// <summary>
        /// Trip data is passed through this constructor and kept in the saved state if the system
        /// recreates the dialog.
        /// </summary>
        public NavigationDialogFragment(DriverHomeActivity context, string rideType, string tripAddress, string tripID, string driverID, string memberID, LatLng latlng)
        {
            this.context = context;
            this.rideType = rideType;
            this.tripAddress = tripAddress;
            this.tripID = tripID;
            this.driverID = driverID;
            this.memberID = memberID;
            latLng = latlng;
        }
        #endregion
        /// <summary>
        /// oncllick event
        /// </summary>
        /// <param name="v"></param>
        public void OnClick(View v)
        {
            // Dispatches on the clicked view's resource id.
            int ID = v.Id;
            switch (ID)
            {
                case Resource.Id.btnCopy:
                    // Copies the text currently shown, which OnCreateView set from tripAddress, as
                    // a plain-text clip labelled "Address".
                    ClipboardManager clipboard = (ClipboardManager)context.GetSystemService(Context.ClipboardService);
                    ClipData clip = ClipData.NewPlainText("Address", txtAddress.Text);
                    clipboard.PrimaryClip = clip;
                    Toast.MakeText(context, Resource.String.Text_Copy_Clipboard, ToastLength.Long).Show();
                    break;

                case Resource.Id.btnYes:
                    // Only "PU" and "DO" start navigation, with entries 1 and 3 of
                    // Constants.lstEvents; any other ride type leaves the dialog open and does
                    // nothing.
                    if (rideType == "PU")
                    {
                        OpenNavigation(Constants.lstEvents[1]);
                    }
                    if (rideType == "DO")
                    {
                        OpenNavigation(Constants.lstEvents[3]);
                    }
                    break;

                case Resource.Id.btnNo:
                    Dismiss();
                    break;
            }
        }
        
        /// <summary>
        /// To open navigation 
        /// </summary>
        /// <param name="eventType"></param>
        protected async void OpenNavigation(string eventType)
        {
            // The Utility is disposed when the method finishes, after the awaited submission
            // completes.
            using (Utility utility = new Utility(context))
            {
                bool internetCheck = utility.CheckInternetConnection();
                if (internetCheck == false)
                {
                    Toast.MakeText(context, Resources.GetString(Resource.String.no_internet_connection_error), ToastLength.Long).Show();
                    return;
                }

                // The map intent is launched only when the submission returns true; on false the
                // dialog stays open without a message.
                bool result = await utility.SubmitDriverEventDetail(tripID, driverID, memberID, eventType, false);
                if (result)
                {

                    // Marks the "fromMap" preference as "1" and commits it before the map intent
                    // is started.
                    SplashActivity.sharedPreferences.Edit().PutString("fromMap", "1").Commit();
                    // Coordinates use the invariant culture, so the decimal separator is always a
                    // dot. Latitude 12.5 and longitude 77.25 append "12.5,77.25" to the resource
                    // string, even on a locale that writes 12,5.
                    var googleMap = new Intent(Intent.ActionView, Android.Net.Uri.Parse(Resources.GetString(Resource.String.google_guidance_api) + latLng.Latitude.ToString(CultureInfo.InvariantCulture) + "," + latLng.Longitude.ToString(CultureInfo.InvariantCulture))); //Start with Google Map URL

                    // Request code 11 marks the lstEvents[3] event (the "DO" case) and 10 marks
                    // every other event, so the two results can be told apart.
                    if (eventType == Constants.lstEvents[3])
                    {
                        StartActivityForResult(googleMap, 11);
                    }
                    else
                    {
                        StartActivityForResult(googleMap, 10);

                    }
                    Dismiss();
                }
            }
        }


        /// <summary>
        /// oncreate View
        /// </summary>
        /// <param name="inflater"></param>
        /// <param name="container"></param>
        /// <param name="savedInstanceState"></param>
        /// <returns></returns>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.NavigationDialog, container, false);
            //Initializing all elements
            txtAddress = (TextView)view.FindViewById(Resource.Id.txtAddress);
            txtDoyou = (TextView)view.FindViewById(Resource.Id.txtDoYou);
            btnCopy = (Button)view.FindViewById(Resource.Id.btnCopy);
            btnYes = (Button)view.FindViewById(Resource.Id.btnYes);
            btnNo = (Button)view.FindViewById(Resource.Id.btnNo);

            // OnCreate runs before this method, so tripAddress is already filled either by the
            // constructor or by the restore.
            txtAddress.Text = tripAddress;

            ////on click listener 
            btnYes.SetOnClickListener(this);
            btnNo.SetOnClickListener(this);
            btnCopy.SetOnClickListener(this);
            Button[] button = { btnCopy, btnNo, btnYes };
            TextView[] textview = { txtAddress, txtDoyou};
            Utility.SettingFonts(null, textview, button);
            return view;

        }

        /// <summary>
        /// Overrdiden method
        /// </summary>
        /// <param name="savedInstanceState"></param>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // A non-null bundle means the system recreated the dialog through the parameterless
            // constructor. Every field is rebuilt here from the keys that OnSaveInstanceState
            // writes, and context is taken from the hosting activity.
            if (savedInstanceState != null)
            {
                context = Activity;
                rideType = savedInstanceState.GetString("rideType");
                tripAddress = savedInstanceState.GetString("tripAddress");
                tripID = savedInstanceState.GetString("tripID");
                driverID = savedInstanceState.GetString("driverID");
                memberID = savedInstanceState.GetString("memberID");
                var savedLatLng = savedInstanceState.GetParcelable("latLng");
                // GetParcelable returns a Java object, so JavaCast turns it back into a LatLng;
                // null stays null.
                latLng = savedLatLng == null ? null : savedLatLng.JavaCast<LatLng>();
            }
        }

        /// <summary>
        /// Keeps trip data for recreation of the dialog
        /// </summary>
        /// <param name="outState"></param>
        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // These key names must match the ones OnCreate reads back.
            outState.PutString("rideType", rideType);
            outState.PutString("tripAddress", tripAddress);
            outState.PutString("tripID", tripID);
            outState.PutString("driverID", driverID);
            outState.PutString("memberID", memberID);
            outState.PutParcelable("latLng", latLng);
        }
    }
}
