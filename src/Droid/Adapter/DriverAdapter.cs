/*
 * Shows a driver's trips in a RecyclerView and starts the trip-detail flow when one is activated.
 * DriverAdapter holds the trip list and creates a MyView holder for each row; MyView.Bind copies
 * the trip at its position into the row's views and keeps that position for clicks. Pressing the
 * activate button first syncs offline data, then seeds the static driverTripDetailEntity from the
 * trip and calls GetMemberInfo, which fills the rest from the server and opens either the
 * pickup/drop-off screen or the simplified view. The star icon toggles a favourite stored in a
 * local SQLite table keyed by trip leg and user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Fragments;
using MeltaVo.Droid.Helper;
using MeltaVo.Models;
using MeltaVo.Services;
using Java.Net;
using Newtonsoft.Json;

namespace MeltaVo.Droid.Adapter
{
    /// <summary>
    /// Row holder for one trip. It looks up its views once and handles clicks on its activate
    /// button and star icon, acting on whatever trip was last bound to it.
    /// </summary>
    public class MyView : RecyclerView.ViewHolder,View.IOnClickListener
    {
        public Android.Views.View mMainView { get; set; }
        public TextView mtxtRider { get; set; }
        public TextView mtxtReservationID { get; set; }
        public TextView mtxtDOTime { get; set; }
        public TextView mtxtPUTime { get; set; }
        public TextView mtxtDOCityState { get; set; }
        public TextView mtxtDOAddress { get; set; }
        public TextView mtxtPUCityState { get; set; }
        public TextView mtxtPUAddress { get; set; }
        public Button mbtnActive { get; set; }
        public TextView mtxtLOSValue { get; set; }
        public TextView mtxtLOS { get; set; }
        public ImageView mimgStar { get; set; }

        /// <summary>
        /// Back-reference to the owning adapter, through which the holder reads the shared trip
        /// list and calls the network and navigation methods.
        /// </summary>
        public DriverAdapter driverAdapter;
        /// <summary>
        /// Set by Bind on every rebind, so a click acts on the trip currently shown and not on the
        /// one the recycled holder first displayed.
        /// </summary>
        public int position;
        public Context context;
        public MyView(Android.Views.View view, DriverAdapter driverAdapter) : base(view)
        {
            this.driverAdapter = driverAdapter;
            mtxtRider = view.FindViewById<TextView>(Resource.Id.txtRider);
            mtxtReservationID = view.FindViewById<TextView>(Resource.Id.txtReservationID);
            mtxtPUAddress = view.FindViewById<TextView>(Resource.Id.txtPUAddress);
            mtxtPUCityState = view.FindViewById<TextView>(Resource.Id.txtPUCityState);
            mtxtDOAddress = view.FindViewById<TextView>(Resource.Id.txtDOAddress);
            mtxtDOCityState = view.FindViewById<TextView>(Resource.Id.txtDOCityState);
            mbtnActive = view.FindViewById<Button>(Resource.Id.btnActive);
            mtxtPUTime = view.FindViewById<TextView>(Resource.Id.txtPUTime);
            mtxtDOTime = view.FindViewById<TextView>(Resource.Id.txtDOTime);
            mtxtLOS = view.FindViewById<TextView>(Resource.Id.txtLOS);
            mtxtLOSValue = view.FindViewById<TextView>(Resource.Id.txtLOSValue);
            mimgStar = view.FindViewById<ImageView>(Resource.Id.imgStar);
            mbtnActive.SetOnClickListener(this);
            mimgStar.SetOnClickListener(this);
            // The adapter's activity serves as the context for the error toast in OnClick.
            context = driverAdapter.driverHomeActivity;
            Button[] btnArray = new Button[] { mbtnActive };
            TextView[] txtViewArray = new TextView[] { mtxtLOSValue, mtxtPUAddress, mtxtPUCityState, mtxtLOS, mtxtDOAddress, mtxtDOCityState, mtxtPUTime, mtxtDOTime, mtxtReservationID, mtxtRider };
            // Fonts are applied once per holder here rather than in Bind, since the same views are
            // reused for every trip the holder later shows.
            Utility.SettingFonts(arrBackupPost: btnArray, arrBackupTextView: txtViewArray);
        }



        /// <summary>
        /// Called by the adapter each time the holder is used or reused. It overwrites the star,
        /// ID, rider, level of service and the first pickup and drop-off stop from the trip at
        /// position.
        /// </summary>
        public void Bind(int position)
        {
            this.position = position;
            
            // Both branches set an image explicitly because a recycled holder may still show the
            // previous trip's star state.
            if (driverAdapter.lstCustomClass[position].IsStarred)
            {
                mimgStar.SetImageResource(Resource.Drawable.stargold);
            }
            else
            {
                mimgStar.SetImageResource(Resource.Drawable.starborder);
            }
            // A null reservation ID is shown as empty text.
            mtxtReservationID.Text = driverAdapter.lstCustomClass[position].ReservationId == null ? "" : driverAdapter.lstCustomClass[position].ReservationId;
            mtxtRider.Text = driverAdapter.lstCustomClass[position].Rider.ToUpper();
            mtxtLOSValue.Text = driverAdapter.lstCustomClass[position].LOS;
            // Only the first stop is displayed, and a null or empty PickUP list leaves these
            // fields as they were.
            if (driverAdapter.lstCustomClass[position].PickUP != null && driverAdapter.lstCustomClass[position].PickUP.Count > 0)
            {
                mtxtPUAddress.Text = driverAdapter.lstCustomClass[position].PickUP[0].Address.ToUpper();
                // Joins city, state and ZIP with commas in upper case; for example "Austin", "tx",
                // "78701" gives "AUSTIN, TX, 78701".
                mtxtPUCityState.Text = driverAdapter.lstCustomClass[position].PickUP[0].City.ToUpper() + ", " + driverAdapter.lstCustomClass[position].PickUP[0].State.ToUpper() + ", " + driverAdapter.lstCustomClass[position].PickUP[0].ZipCode.ToUpper();
                // Will-call trips show a fixed label instead of a scheduled time. Otherwise a null
                // time leaves just the "PU: " prefix, and a set time is formatted by
                // Utility.ConvertTime.
                if (driverAdapter.lstCustomClass[position].WillCall)
                {
                    mtxtPUTime.Text = "PU: WCall";
                }
                else
                {
                    mtxtPUTime.Text = driverAdapter.lstCustomClass[position].PickUP[0].Time == null ? "PU: " : "PU: " + Utility.ConvertTime(driverAdapter.lstCustomClass[position].PickUP[0].Time);
                }
            }

            if (driverAdapter.lstCustomClass[position].DropOff != null && driverAdapter.lstCustomClass[position].DropOff.Count > 0)
            {
                mtxtDOAddress.Text = driverAdapter.lstCustomClass[position].DropOff[0].Address.ToUpper();
                mtxtDOCityState.Text = driverAdapter.lstCustomClass[position].DropOff[0].City.ToUpper() + ", " + driverAdapter.lstCustomClass[position].DropOff[0].State.ToUpper() + ", " + driverAdapter.lstCustomClass[position].DropOff[0].ZipCode.ToUpper();
                // Same will-call rule as the pickup time, applied to the drop-off label.
                if (driverAdapter.lstCustomClass[position].WillCall)
                {
                    mtxtDOTime.Text = "DO: WCall";
                }
                else
                {
                    mtxtDOTime.Text = driverAdapter.lstCustomClass[position].DropOff[0].Time == null ? "DO: " : "DO: " + Utility.ConvertTime(driverAdapter.lstCustomClass[position].DropOff[0].Time);
                }
            }
        }

        /// <summary>
        /// Dispatches on the clicked view's ID. Any exception in either branch is caught and
        /// reported as a long toast instead of propagating.
        /// </summary>
        public void OnClick(View v)
        {
            try
            {
                switch (v.Id)
                {
                    case Resource.Id.btnActive:
                        // Offline data is synced before the member info request is made.
                        driverAdapter.offlineDBToOnline();
                        // Stored in a static field so that GetMemberInfo and the screen it opens
                        // read the same object. GetMemberInfo adds the driver and member fields to
                        // it, so it must be assigned before that call.
                        DriverAdapter.driverTripDetailEntity = new DriverTripDetailEntity()
                        {
                            PickUP = driverAdapter.lstCustomClass[position].PickUP,
                            DropOff = driverAdapter.lstCustomClass[position].DropOff,
                            TripLegId = driverAdapter.lstCustomClass[position].TripLegId,
                            ReservationId = driverAdapter.lstCustomClass[position].ReservationId,
                            RiderNumber = driverAdapter.lstCustomClass[position].RiderNumber,
                            DispatchNumber = driverAdapter.lstCustomClass[position].DispatchNumber,
                            DestNumber = driverAdapter.lstCustomClass[position].DropOff != null && driverAdapter.lstCustomClass[position].DropOff.Count > 0 ? driverAdapter.lstCustomClass[position].DropOff[0].DropOffPhoneNumber : "",
                            Rider = driverAdapter.lstCustomClass[position].Rider,
                            WillCall = driverAdapter.lstCustomClass[position].WillCall,
                            LOS = driverAdapter.lstCustomClass[position].LOS,
                            Vehicle = driverAdapter.lstCustomClass[position].Vehicle,
                            latitudePickUp = driverAdapter.lstCustomClass[position].PickUP[0].latitude,
                            longitudePickUp = driverAdapter.lstCustomClass[position].PickUP[0].longitude,
                            latitudeDropOff = driverAdapter.lstCustomClass[position].DropOff[0].latitude,
                            longitudeDropOff = driverAdapter.lstCustomClass[position].DropOff[0].longitude
                        };
                        // Fetches member details for this trip leg. The method is async void, so
                        // OnClick returns before the response arrives.
                        driverAdapter.GetMemberInfo(driverAdapter.lstCustomClass[position].TripLegId.ToString());

                        break;

                    case Resource.Id.imgStar:
                        {
                            // The signed-in user's email is saved on the favourite row and,
                            // together with the trip leg ID, is used to remove that row.
                            string username = SplashActivity.sharedPreferences.GetString("email", null);

                            // Reads the current star state from the icon itself. Drawables loaded
                            // from the same resource share a constant state, so a match with
                            // starborder means the trip is not yet a favourite.
                            if (mimgStar.Drawable.GetConstantState() == driverAdapter.driverHomeActivity.Resources.GetDrawable(Resource.Drawable.starborder).GetConstantState())
                            {
                                mimgStar.SetImageResource(Resource.Drawable.stargold);
                                // The in-memory flag is set along with the icon so that a later
                                // Bind of this row keeps the gold star.
                                driverAdapter.lstCustomClass[position].IsStarred = true;
                                driverAdapter.lstCustomClass[position].Username = username;
                                SQLHelper sqlite = new SQLHelper();
                                // Saves the whole trip, with its username, as a favourite row in
                                // the local database; the returned value is not used.
                                var obj = sqlite.InsertIntoTable(driverAdapter.lstCustomClass[position]);

                            }
                            else
                            {
                                mimgStar.SetImageResource(Resource.Drawable.starborder);
                                SQLHelper sqlite = new SQLHelper();

                                // Removes the local favourite row and clears IsStarred on the
                                // in-memory trip.
                                sqlite.RemoveItem(driverAdapter.lstCustomClass[position].TripLegId, username);
                                driverAdapter.lstCustomClass[position].IsStarred = false;
                                // On the favourites page the list is rebuilt from the stored
                                // favourite IDs, so the trip just unstarred drops out of view.
                                if (DriverHomeActivity.pageName == "favourites")
                                {
                                    driverAdapter.fragment.GetFavTripIDs();
                                    driverAdapter.fragment.BindFavTrips();
                                }
                            }
                            break;
                        }

                }
            }
            catch (Exception ex)
            {
                Android.Widget.Toast.MakeText(context, "Toast in Activate :- " + ex.StackTrace, Android.Widget.ToastLength.Long).Show();
            }



        }
    }
    /// <summary>
    /// Adapter over a list of DriverTrip. It also holds the activity and search fragment that the
    /// rows use for navigation, syncing and refreshing favourites.
    /// </summary>
    public class DriverAdapter : RecyclerView.Adapter
    {
        public DriverHomeActivity driverHomeActivity;
        public DriverTripSearchFragment fragment;
        /// <summary>
        /// The same list instance passed to the constructor; the rows read it and update its items'
        /// IsStarred and Username directly.
        /// </summary>
        public List<DriverTrip> lstCustomClass;
        /// <summary>
        /// Static, so it outlives the adapter and is shared by every instance. One trip's details
        /// are assembled here in two steps, first in MyView.OnClick and then in GetMemberInfo.
        /// </summary>
        public static DriverTripDetailEntity driverTripDetailEntity;
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The cast holds because OnCreateViewHolder only ever creates MyView.
            MyView vh = holder as MyView;
            vh.Bind(position);
        }
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false because the RecyclerView adds the row itself; the parent is
            // passed only so the layout's parameters are resolved.
            View v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.UpcomingTripsLayout, parent, false);
            MyView vh = new MyView(v, this);
            return vh;
        }


        public DriverAdapter(DriverHomeActivity driverHomeActivity, List<DriverTrip> driverTrips,DriverTripSearchFragment fragment)
        {
            this.driverHomeActivity = driverHomeActivity;
            this.fragment = fragment;
            // Marks as starred every trip whose TripLegId appears in the fragment's static list of
            // favourite IDs. With a null or empty list, no trip is changed here.
            if (DriverTripSearchFragment.tripLegIds != null && DriverTripSearchFragment.tripLegIds.Count() > 0)
                driverTrips.Where(x => DriverTripSearchFragment.tripLegIds.Contains(x.TripLegId)).ToList().ForEach(s => s.IsStarred = true);
            // The list is kept by reference, not copied, so the flags set above also show in the
            // caller's list.
            lstCustomClass = driverTrips;
        }




        /// <summary>
        /// Follows the list's current count, so changes to the list must be reported to the adapter
        /// through its notify methods.
        /// </summary>
        public override int ItemCount => lstCustomClass.Count;


        /// <summary>
        /// Posts the member ID from preferences and the trip leg ID to the GetMemberInfo service,
        /// copies the driver and member details into driverTripDetailEntity, then navigates onward.
        /// Without a connection it only shows a toast, and exceptions are written to the console.
        /// </summary>
        public async void GetMemberInfo(string triplegId)
        {

            try
            {
                using (Utility utility = new Utility(driverHomeActivity))
                {
                    // The connection check runs before the overlay is shown; the finally block
                    // still runs after the early return.
                    bool networkstatus = utility.CheckInternetConnection();
                    if (!networkstatus)
                    {

                        Toast.MakeText(driverHomeActivity, driverHomeActivity.Resources.GetString(Resource.String.INTERNET_NOTAVAILABLE), ToastLength.Long).Show();
                        return;

                    }
                    Utility.Show_Overlay(driverHomeActivity);
                    List<KeyValuePair<string, string>> postData = new List<KeyValuePair<string, string>>();
                    postData.Add(new KeyValuePair<string, string>(driverHomeActivity.Resources.GetString(Resource.String.MemberId), SplashActivity.sharedPreferences.GetString(driverHomeActivity.Resources.GetString(Resource.String.memberId), null)));
                    postData.Add(new KeyValuePair<string, string>(driverHomeActivity.Resources.GetString(Resource.String.tripLegId), triplegId));
                    ServiceHelper service = new ServiceHelper();
                    // An empty response string is treated as no result, and nothing further
                    // happens.
                    string response = await service.GetRequest("", driverHomeActivity.Resources.GetString(Resource.String.GetMemberInfo), true, postData, driverHomeActivity.Resources.GetString(Resource.String.AUTHENTICATION), 1);



                    if (response != "")
                    {
                        DriverMemberInfoEntity memberDriverInfoEntity = JsonConvert.DeserializeObject<DriverMemberInfoEntity>(response);
                        // Both a status code of 200 and a HasError of 0 are required before any
                        // field is copied or any screen is opened.
                        if (memberDriverInfoEntity.StatusCode == 200 && memberDriverInfoEntity.HasError == 0)
                        {
                            // The driver ID comes from local preferences, not from the response.
                            driverTripDetailEntity.DriverId = Convert.ToString(SplashActivity.sharedPreferences.GetString("driverId", null));
                            driverTripDetailEntity.DriverName = Convert.ToString(memberDriverInfoEntity.MemberDriverDetail.DriverDetail.DriverName.Trim());
                            driverTripDetailEntity.NumberPlate = Convert.ToString(memberDriverInfoEntity.MemberDriverDetail.DriverDetail.NumberPlate);
                            driverTripDetailEntity.MemberId = memberDriverInfoEntity.MemberDriverDetail.MemberDetail.MemberId;
                            driverTripDetailEntity.FavMusicStation = memberDriverInfoEntity.MemberDriverDetail.MemberDetail.FavMusicStation;
                            driverTripDetailEntity.MemberContact = memberDriverInfoEntity.MemberDriverDetail.MemberDetail.MemberContact;
                            driverTripDetailEntity.Photo = memberDriverInfoEntity.MemberDriverDetail.MemberDetail.Photo;
                            driverTripDetailEntity.PUNotes = memberDriverInfoEntity.MemberDriverDetail.MemberDetail.PUNotes;
                            driverTripDetailEntity.DONotes = memberDriverInfoEntity.MemberDriverDetail.MemberDetail.DONotes;
                            driverTripDetailEntity.Tags = memberDriverInfoEntity.MemberDriverDetail.MemberDetail.Tags;
                            driverTripDetailEntity.MemberUserName = memberDriverInfoEntity.MemberDriverDetail.MemberDetail.userName;
                            // By default the detailed pickup/drop-off screen replaces the content
                            // frame and is added to the back stack, so Back returns to the list.
                            if (!SplashActivity.sharedPreferences.GetBoolean("simplifiedEnabled", false))
                            {
                                DriverHomeActivity.pageName = "PickupDropInfo";
                                // This local variable hides the fragment field only inside this
                                // block; the else branch below calls the search fragment field.
                                AndroidX.Fragment.App.Fragment fragment = null;
                                fragment = new PickupDropInfoFragment(driverHomeActivity);
                                driverHomeActivity.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.flContent, fragment).AddToBackStack("PickupDropInfoFragment").Commit();
                            }
                            else
                            {
                                fragment.SimplifiedVersion();
                            }
                            // Clears the activity's search box once navigation has been started.
                            driverHomeActivity.FindViewById<EditText>(Resource.Id.editSearch).Text = "";

                        }
                    }


                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(driverHomeActivity.Resources.GetString(Resource.String.ERROR).Replace("##", driverHomeActivity.Resources.GetString(Resource.String.GetMemberInfo)) + ex.StackTrace);
            }
            finally
            {
                // The overlay is a shared static, so it is dismissed whenever one exists,
                // including after the no-connection return.
                if (Utility.overlay != null)
                    Utility.overlay.Dismiss();
            }
        }

        /// <summary>
        /// Runs Utility.OfflineDataSync through a new Utility bound to the host activity.
        /// </summary>
        public void offlineDBToOnline()
        {
            Utility utility = new Utility(driverHomeActivity);
            utility.OfflineDataSync();
        }


    }
}
