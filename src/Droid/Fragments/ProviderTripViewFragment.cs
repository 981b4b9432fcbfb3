/*
 * Shows the provider trip selected earlier, with its pickup and drop-off points marked on a map.
 * OnCreateView deserializes the trip from the "providerTripSelected" preference, fills the labels,
 * styles them, and starts the MapView. OnMapReady then adds one marker for pickup and one for
 * drop-off through Utility. The lifecycle overrides pass each event on to the MapView. The buttons
 * open the dialer for the call center or replace this screen with ProviderTrackDriverFragment,
 * handing it the host activity.
 */
using Android.App;
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Helper;
using MeltaVo.Models;
using Newtonsoft.Json;
using System;
using System.Text;
using Uri = Android.Net.Uri;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace MeltaVo.Droid.Fragments
{
    public class ProviderTripViewFragment : Fragment, View.IOnClickListener, IOnMapReadyCallback
    {
        /// <summary>
        /// Set by the constructor, or from the host in OnCreate. It is used for the heading lookup,
        /// for Utility, and for the next fragment.
        /// </summary>
        private ProviderHomeActivity context;
        private TextView txtHeading;
        private TextView txtPu;
        private TextView txtPuValue;
        private TextView txtDo;
        private TextView txtDoValue;
        private TextView txtStatusValue;
        private TextView txtStatus;
        private TextView txtTripDate;
        private TextView txtTripDateValue;
        private Button btnTrackDriver;
        private Button btnCallCenter;
        private GoogleMap map;
        protected MapView mMapView;
        private ProviderMemberTripsEntity providerMemberTripsEntity;

        public ProviderTripViewFragment()
        {
        }

        public  ProviderTripViewFragment(ProviderHomeActivity providerHomeActivity)
        {
            this.context = providerHomeActivity;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (context == null)
            {
                // This direct cast throws if the host is not a ProviderHomeActivity, unlike the
                // `as` cast in the tracking fragment.
                context = (ProviderHomeActivity)Activity;
            }
        }
       
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.ProviderTripView, container, false);

            // The trip has to be stored under this key before this fragment opens; a missing value
            // leaves data null, and deserializing null throws.
            var data = SplashActivity.sharedPreferences.GetString("providerTripSelected", null);
            providerMemberTripsEntity = JsonConvert.DeserializeObject<ProviderMemberTripsEntity>(data);



            txtHeading = ((Activity)context).FindViewById<TextView>(Resource.Id.txtHeading);
            // The heading is set as a literal here, while the tracking screen reads its heading
            // from a string resource.
            txtHeading.Text = "PROVIDER-TRIP VIEW";
            txtPu = view.FindViewById <TextView>(Resource.Id.txtProviderPu);
            txtPuValue = view.FindViewById <TextView>(Resource.Id.txtPuValue);
            

            txtDo = view.FindViewById<TextView>(Resource.Id.txtDo);
            txtDoValue = view.FindViewById<TextView>(Resource.Id.txtDoValue);
            txtStatus = view.FindViewById<TextView>(Resource.Id.txtstatus);
            txtStatusValue = view.FindViewById<TextView>(Resource.Id.txtStatusValue);
            txtTripDate = view.FindViewById <TextView>(Resource.Id.txtTripDate);
            txtTripDateValue = view.FindViewById<TextView>(Resource.Id.txtTripDateValue);

            btnTrackDriver = view.FindViewById<Button>(Resource.Id.btnTrackAssigendDriver);
            btnCallCenter = view.FindViewById<Button>(Resource.Id.btnCallCenter);

            txtPuValue.Text = providerMemberTripsEntity.PickupTime + ", " + providerMemberTripsEntity.PickupAddress + ", " + providerMemberTripsEntity.PickUpCity + ", " + providerMemberTripsEntity.PickupSate + ", " + providerMemberTripsEntity.PickUpZipcode;
            txtDoValue.Text = providerMemberTripsEntity.DropOffTime + ", " + providerMemberTripsEntity.DropoffAddress + ", " + providerMemberTripsEntity.DropOffCity + ", " + providerMemberTripsEntity.DropOffState + ", " + providerMemberTripsEntity.DroppOffZipcode;
            // A trip with no DateOfService throws here, because .Value is read unconditionally.
            txtTripDateValue.Text = providerMemberTripsEntity.DateOfService.Value.ToShortDateString();
            txtStatusValue.Text = providerMemberTripsEntity.Status;

            btnTrackDriver.SetOnClickListener(this);
            btnCallCenter.SetOnClickListener(this);

            TextView[] textViews = { txtHeading, txtPu, txtPuValue, txtDo, txtDoValue, txtStatusValue, txtStatus, txtTripDate, txtTripDateValue };
            Button[] button = { btnTrackDriver, btnCallCenter };

            Helper.Utility.SettingFonts(null, textViews, button);

            mMapView = (MapView)view.FindViewById(Resource.Id.mapView);
            // OnCreate has to reach the MapView before GetMapAsync and before any forwarded
            // lifecycle call.
            mMapView.OnCreate(savedInstanceState);


            if (mMapView != null)
            {
                mMapView.GetMapAsync(this);
            }

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            if (mMapView != null)
            {
                mMapView.OnResume();
            }
        }

        public override void OnPause()
        {
            if (mMapView != null)
            {
                mMapView.OnPause();
            }
            base.OnPause();
        }

        /// <summary>
        /// Only the MapView is torn down here, because this screen opens no hub connection.
        /// </summary>
        public override void OnDestroy()
        {
            if (mMapView != null)
            {
                try
                {
                    mMapView.OnDestroy();
                }
                catch (NullReferenceException e)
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

        public void OnClick(View v)
        {
            switch(v.Id)
            {
                case Resource.Id.btnCallCenter:
                    // ActionDial opens the dialer with the number filled in; the URI is the
                    // phoneNumber string resource followed by the trip's call-center number.
                    var uri = Uri.Parse(Resources.GetString(Resource.String.phoneNumber) + providerMemberTripsEntity.CallCenterNumber);
                    var intent = new Intent(Intent.ActionDial, uri);
                    StartActivity(intent);
                    break;
                case Resource.Id.btnTrackAssigendDriver:
                    Fragment fragment = null;
                    // The tracking fragment reads its trip from the providerProfileData resource
                    // key, not "providerTripSelected". It shows this trip only if that key holds
                    // the same data.
                    fragment = new ProviderTrackDriverFragment(context);
                    ((FragmentActivity)context).SupportFragmentManager.BeginTransaction().
                        Replace(Resource.Id.contentFrame, fragment, "TabDriverFragment").AddToBackStack(null).Commit();
                    break;
            }
        }

        /// <summary>
        /// Markers are added only here, because the map exists only after this callback.
        /// </summary>
        public void OnMapReady(GoogleMap googleMap)
        {
            map = googleMap;
            map.MapType = GoogleMap.MapTypeNormal;
            Helper.Utility utility = new Utility(context);
            // Pickup and drop-off markers use the same call, except that drop-off passes an extra
            // argument of 1.
            utility.ShowMarkerOnMap(providerMemberTripsEntity.PickupAddress, new LatLng(Convert.ToDouble(providerMemberTripsEntity.PickUpLatitude), Convert.ToDouble(providerMemberTripsEntity.PickUpLongitude)), map);
            utility.ShowMarkerOnMap(providerMemberTripsEntity.DropoffAddress, new LatLng(Convert.ToDouble(providerMemberTripsEntity.DropOffLatitude), Convert.ToDouble(providerMemberTripsEntity.DropOffLongitude)), map, 1);
        }
    }
}
