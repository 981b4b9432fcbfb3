/*
 * Shows one reservation order in two parts. The first is a summary of status, rider, level of
 * service, tag and leg count. The second is one inflated row per trip leg, with its date, pickup
 * and drop-off addresses, times and destination. OnCreateView reads the order as JSON from shared
 * preferences under ReservationOrderDetails and deserializes it into reservationdetailsReposone.
 * SetReservationData fills the summary and calls BindListWithLinearLayout, which adds the rows to
 * lnrReservationOrderList while the ListView stays hidden.
 * GetReservationOrderDetailsFromNotification can refresh that same preference entry from
 * Utility.GetReservationTrips.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Adapter;
using MeltaVo.Droid.Helper;
using MeltaVo.Models.RequestTrip;
using Java.Util;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using Android.Locations;
using AndroidX.SwipeRefreshLayout.Widget;

namespace MeltaVo.Droid.Fragments
{
    [ExcludeFromCodeCoverage]
    public class ReservationOrderDetailFragment : AndroidX.Fragment.App.Fragment
    {
        /// <summary>
        /// Static and shared across instances; OnCreateView replaces it with the attached activity
        /// when that is a MemberHomeActivity. It is also the activity whose txtHeading gets
        /// relabelled.
        /// </summary>
        public static MemberHomeActivity context;
        TextView txtLosText;
        TextView txtLosDescription;
        TextView txttripCount;
        TextView txttrip;

        TextView txtLevelofSerivceDes;

        TextView txtHeading;
        TextView txtStatus;
        TextView txttxtStatusValue;
        TextView txtSpecificationValue;
        TextView txtLOSValue;
        TextView txtNameValue;

        TextView txtBusinessNameid;
        TextView txtTreatmentid;

        Button btnNEXT;

        Utility utility;

        LinearLayout llTripCount;
        LinearLayout llTripCountlist;
        LinearLayout lnrReservationOrderList;

        ListView lstview;

        TextView txtNoHistory;
        public TextView txtHeading2;
        RelativeLayout rlNoHistory;

        SwipeRefreshLayout swipeRefreshLayout;

        ReservationOrderDetail reservationdetail;

        List<ReservationOrderDetail> reservationOrderDetail = new List<ReservationOrderDetail>();
        /// <summary>
        /// Holds the order currently shown, replaced by the JSON read in OnCreateView or fetched in
        /// GetReservationOrderDetailsFromNotification. Row views carry their index into its list as
        /// their tag.
        /// </summary>
        ReservationOrderDetailResponse reservationdetailsReposone = new ReservationOrderDetailResponse();

        int TripId;
        public ImageView warnimgImage;

        public ImageView imageViewPUIcon;

        /// <summary>
        /// These row fields are reassigned for every inflated row, so after binding they refer only
        /// to the views of the last row.
        /// </summary>
        TextView txtTripLegCount;
        TextView txtMonth;
        TextView txtDay;
        TextView txtYear;
        TextView txtTripLegCountSuffix;
        TextView txtTripLegText;
        TextView txtPUTag;
        TextView txtPUTimeWithAddress;
        TextView txtDOTag;
        TextView txtDOTimeWithAddress;
        TextView txtDOTime;
        TextView txtPUTime;
        TextView txtPUAddress;
        TextView txtPUCityState;
        TextView txtDOAddress;
        TextView txtDOCityState;

        TextView txtBusinessName;
        TextView txtTreatment;

        ImageView imageViewTripStatus;
        public LinearLayout llMainMenuRow1;
        public LinearLayout linearLayoutAddress;
        public LinearLayout llListTripCountDetail;
        public LinearLayout llTripCount1;

        OverlayActivity overlay;
        public string tripType = string.Empty;

        public override async void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public ReservationOrderDetailFragment(MemberHomeActivity context)
        {
            ReservationOrderDetailFragment.context = context;
        }

        public ReservationOrderDetailFragment()
        {

        }

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.ReservationOrderDetail, container, false);

            try
            {
                if (Activity is MemberHomeActivity homeActivity)
                {
                    context = homeActivity;
                }
                txttripCount = view.FindViewById<TextView>(Resource.Id.txttripCount);
                llTripCount = (LinearLayout)view.FindViewById(Resource.Id.llTripCount);
                txttrip = view.FindViewById<TextView>(Resource.Id.txttrip);
                txtLevelofSerivceDes = (TextView)view.FindViewById(Resource.Id.txtLosDescription);

                llTripCount = (LinearLayout)view.FindViewById(Resource.Id.llTripCount);
                lnrReservationOrderList = (LinearLayout)view.FindViewById(Resource.Id.lnrReservationOrderList);
                lstview = (ListView)view.FindViewById(Resource.Id.lstReservation);

                rlNoHistory = (RelativeLayout)view.FindViewById(Resource.Id.rlNoHistory);
                txtNoHistory = (TextView)view.FindViewById(Resource.Id.txtNoHistory);

                // The heading lives in the activity's layout, not in this fragment's view, so it
                // is looked up through context.
                txtHeading = ((Activity)context).FindViewById<TextView>(Resource.Id.txtHeading);

                txttxtStatusValue = (TextView)view.FindViewById(Resource.Id.txtStatusValue);
                txtSpecificationValue = (TextView)view.FindViewById(Resource.Id.txtSepificationValue);
                txtLOSValue = (TextView)view.FindViewById(Resource.Id.txtLOSValue);
                txtNameValue = (TextView)view.FindViewById(Resource.Id.txtNameValue);


                txtHeading.Text = "RESERVATION ORDER DETAIL";


                MemberHomeActivity.MemberAppPageName = "MemberReservationOrderDetails";

                string memberTripSelected = SplashActivity.sharedPreferences.GetString("memberTripSelected", null);
                string reservationResponse = SplashActivity.sharedPreferences.GetString("ReservationOrderDetails", null);

                // A null string from GetString makes the deserializer throw. The catch below then
                // returns the inflated view unstyled and with nothing filled in.
                reservationdetailsReposone = JsonConvert.DeserializeObject<ReservationOrderDetailResponse>(reservationResponse);

                // container is passed on only as the parent used when inflating each row.
                SetReservationData(container);

                LinearLayout[] linearlayouts = { llTripCount };

                if (utility == null)
                {
                    utility = new Utility(context);
                }
                utility.SetLinerLayoutColorWithRadius(linearlayouts);

            }
            catch (Exception)
            {

            }
            return view;
        }

        /// <summary>
        /// Fills the summary from the first entry and the entry count, then builds the rows. The
        /// first entry is read before the count is checked, so an empty list ends at the first
        /// index access and the catch below leaves everything blank. Exceptions from
        /// BindListWithLinearLayout also end here.
        /// </summary>
        public void SetReservationData(ViewGroup container)
        {
            try
            {
                int pendingStatus = reservationdetailsReposone.ReservationOrderDetails[0].PendingStatus;
                string status = string.Empty;
                // PendingStatus 1 shows TripstatusPickup. A status of 2 shows the
                // ReservationStatsuWait text, a space, the call-center number and a full stop. Any
                // other value builds the same pattern from ReservationStatsus. For example, status
                // 2 with number N gives the wait text followed by " N.".
                if (pendingStatus == 1)
                {
                    status = Resources.GetString(Resource.String.TripstatusPickup);
                }
                else if(pendingStatus == 2)
                {
                    status = Resources.GetString(Resource.String.ReservationStatsuWait) + " " + reservationdetailsReposone.ReservationOrderDetails[0].CallCenterNumber + ".";
                }
                else
                {
                    status = Resources.GetString(Resource.String.ReservationStatsus) + " " + reservationdetailsReposone.ReservationOrderDetails[0].CallCenterNumber + ".";
                }
            
                int countTrip = 0;
                if (reservationdetailsReposone.ReservationOrderDetails.Count > 0)
                {
                    countTrip = reservationdetailsReposone.ReservationOrderDetails.Count;
                }
                else
                {
                    countTrip = 0;
                }

                txttxtStatusValue.Text = status;
                txtNameValue.Text = reservationdetailsReposone.ReservationOrderDetails[0].Rider;
                txtLOSValue.Text = reservationdetailsReposone.ReservationOrderDetails[0].LOS;

                string createTagValue = SplashActivity.sharedPreferences.GetString("CreateTagValue", null);
                // A reservation without a tag leaves the specification empty.
                string tagValue = reservationdetailsReposone.ReservationOrderDetails[0].Tag?.Trim();
                txtSpecificationValue.Text = tagValue;
                txttripCount.Text = countTrip.ToString();
                if (utility == null)
                {
                    utility = new Utility(context);
                }
                // The count is passed as a string, and CheckTripTextOnCount supplies txttrip's
                // label for it.
                txttrip.Text = utility.CheckTripTextOnCount(countTrip.ToString());

                // Rows are added by hand to lnrReservationOrderList instead, so the adapter-based
                // ListView stays hidden.
                lstview.Visibility = ViewStates.Gone;

                BindListWithLinearLayout(container);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Inflates RowReservationTripList once per entry, fills it and appends it to
        /// lnrReservationOrderList. It has no try of its own, so an exception in any row stops the
        /// loop; SetReservationData catches it, leaving the rows already added. puAddress, the
        /// first entry's pickup address, is the reference for spotting legs that end where the trip
        /// started.
        /// </summary>
        public void BindListWithLinearLayout(ViewGroup container)
        {
            int index = -1;
            string puAddress = reservationdetailsReposone.ReservationOrderDetails[0].PickupAddress;
            foreach (ReservationOrderDetail ReservationOrderDetail in reservationdetailsReposone.ReservationOrderDetails)
            {
                index += 1;
                var reservationView = LayoutInflater.Inflate(Resource.Layout.RowReservationTripList, container, false);
                // index starts at -1 and is incremented first, so rows are tagged 0, 1, 2 and so
                // on, matching their positions in ReservationOrderDetails.
                reservationView.Tag = index;
                reservationView.Click += View_Click;

                imageViewTripStatus = reservationView.FindViewById<ImageView>(Resource.Id.imageViewTripStatus);

                imageViewTripStatus = reservationView.FindViewById<ImageView>(Resource.Id.imageViewTripStatus);
                txtTripLegCount = reservationView.FindViewById<TextView>(Resource.Id.txtTripLegCount);
                linearLayoutAddress = reservationView.FindViewById<LinearLayout>(Resource.Id.linearLayoutAddress);
                llListTripCountDetail = reservationView.FindViewById<LinearLayout>(Resource.Id.llListTripCountDetail);
                txtTripLegCountSuffix = reservationView.FindViewById<TextView>(Resource.Id.txtTripLegCountSuffix);
                txtTripLegText = reservationView.FindViewById<TextView>(Resource.Id.txtTripLegText);

                txtPUTag = reservationView.FindViewById<TextView>(Resource.Id.txtPUTag);
                txtPUTimeWithAddress = reservationView.FindViewById<TextView>(Resource.Id.txtPUTimeWithAddress);
                txtDOTag = reservationView.FindViewById<TextView>(Resource.Id.txtDOTag);
                txtDOTimeWithAddress = reservationView.FindViewById<TextView>(Resource.Id.txtDOTimeWithAddress);



                txtPUAddress = reservationView.FindViewById<TextView>(Resource.Id.txtPUAddress);
                txtPUCityState = reservationView.FindViewById<TextView>(Resource.Id.txtPUCityState);
                txtDOAddress = reservationView.FindViewById<TextView>(Resource.Id.txtDOAddress);
                txtDOCityState = reservationView.FindViewById<TextView>(Resource.Id.txtDOCityState);

                txtBusinessName = reservationView.FindViewById<TextView>(Resource.Id.txtBussinessname);
                txtBusinessNameid = reservationView.FindViewById<TextView>(Resource.Id.txtBussinessnameid);
                txtTreatment = reservationView.FindViewById<TextView>(Resource.Id.txtTreatment);
                txtTreatmentid = reservationView.FindViewById<TextView>(Resource.Id.txtTreatmentid);





                txtPUTime = reservationView.FindViewById<TextView>(Resource.Id.txtPUTime);
                txtDOTime = reservationView.FindViewById<TextView>(Resource.Id.txtDOTime);

                txtMonth = reservationView.FindViewById<TextView>(Resource.Id.txtMonth);
                txtDay = reservationView.FindViewById<TextView>(Resource.Id.txtDay);
                txtYear = reservationView.FindViewById<TextView>(Resource.Id.txtYear);
                warnimgImage = reservationView.FindViewById<ImageView>(Resource.Id.imgListWarnIcon);
                imageViewPUIcon = reservationView.FindViewById<ImageView>(Resource.Id.imageViewPUicon);
                imageViewPUIcon.SetScaleType(ImageView.ScaleType.FitXy);
                warnimgImage.Visibility = ViewStates.Gone;
                // Each row has its own llTripCount, separate from the summary's llTripCount field,
                // and gets the same radius and colour styling below.
                llTripCount1 = reservationView.FindViewById<LinearLayout>(Resource.Id.llTripCount);

                // The MMM format gives the abbreviated month name, for example Mar for March,
                // while the day and year are shown as plain numbers.
                txtMonth.Text = Convert.ToDateTime(ReservationOrderDetail.DateOfService).ToString("MMM");
                txtDay.Text = Convert.ToDateTime(ReservationOrderDetail.DateOfService).Day.ToString();
                txtYear.Text = Convert.ToDateTime(ReservationOrderDetail.DateOfService).Year.ToString();

                if (utility == null)
                {
                    utility = new Utility(context);
                }

                // TripNoSuffix supplies the text shown after legSeqNumber in
                // txtTripLegCountSuffix.
                string tripLegSuffix = utility.TripNoSuffix(ReservationOrderDetail.legSeqNumber);
                txtTripLegCount.Text = ReservationOrderDetail.legSeqNumber.ToString();
                txtTripLegCountSuffix.Text = tripLegSuffix;
                txtTripLegText.Text = "trip";

                LinearLayout[] linearlayouts = { llTripCount1 };

                if (utility == null)
                {
                    utility = new Utility(context);
                }
                utility.SetLinerLayoutColorWithRadius(linearlayouts);


                string pickUpAdd = ReservationOrderDetail.PickupAddress;
                // Only the text before the first comma becomes the street line, so "Street, City"
                // becomes "Street"; an address with no comma is shown whole. The city line is
                // built from separate fields as city + ", " + state + " " + ZIP.
                string pickUpAddres = pickUpAdd.Contains(',') ? pickUpAdd.Split(',')[0] : pickUpAdd;

                string dropOfAdd = ReservationOrderDetail.DropoffAddress;
                string dropOfff = dropOfAdd.Contains(',') ? dropOfAdd.Split(',')[0] : dropOfAdd;

                txtPUAddress.Text = pickUpAddres;
                txtPUCityState.Text = ReservationOrderDetail.PickUpCity + ", " + ReservationOrderDetail.PickupSate + " " + ReservationOrderDetail.PickUpZipcode;

                txtDOAddress.Text = dropOfff;
                txtDOCityState.Text = ReservationOrderDetail.DropOffCity + ", " + ReservationOrderDetail.DropOffState + " " + ReservationOrderDetail.DroppOffZipcode;


                txtTreatment.Text = ReservationOrderDetail.TreatmentType;
                txtBusinessName.Text = ReservationOrderDetail.DropName;

                // A leg whose drop-off equals the first leg's pickup is shown as going home. The
                // destination shows the HomeAddress string, and the treatment label and value are
                // hidden. The match is exact string equality.
                if (puAddress == ReservationOrderDetail.DropoffAddress)
                {

                    txtBusinessName.Text = Resources.GetString(Resource.String.HomeAddress);
                    txtBusinessNameid.Visibility = ViewStates.Gone;
                    txtTreatmentid.Visibility = ViewStates.Gone;
                    txtTreatment.Visibility = ViewStates.Gone;
                }


                // Will-call legs with no pickup time show Constants.WillCallValue for both times;
                // otherwise they show the pickup time and leave drop-off blank. Other legs show
                // whichever times are set and blank drop-off when it is null. A null pickup time
                // leaves txtPUTime with whatever the layout holds.
                if (ReservationOrderDetail.Willcall)
                {
                    if (ReservationOrderDetail.PickupTime == null)
                    {
                        txtPUTime.Text = Constants.WillCallValue;
                        txtDOTime.Text = Constants.WillCallValue;
                    }
                    else
                    {
                        txtPUTime.Text = ReservationOrderDetail.PickupTime.ToString();
                        txtDOTime.Text = string.Empty;
                    }
                }
                else
                {
                    if (ReservationOrderDetail.PickupTime != null)
                    {
                        txtPUTime.Text = ReservationOrderDetail.PickupTime.ToString();
                    }
                    if (ReservationOrderDetail.DropOffTime != null)
                    {
                        txtDOTime.Text = ReservationOrderDetail.DropOffTime.ToString();
                    }
                    else
                    {
                        txtDOTime.Text = string.Empty;
                    }
                }

                reservationView.Visibility = ViewStates.Visible;
                lnrReservationOrderList.AddView(reservationView);

            }

        }

        private void View_Click(object sender, EventArgs e)
        {
            try
            {
                LinearLayout send = sender as LinearLayout;
                int position = Convert.ToInt32(send.Tag);
                ReservationOrderDetail reservedTrips = reservationdetailsReposone.ReservationOrderDetails[position];
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Alternative binding that puts a ReservationTripAdapter on the ListView, done only when
        /// the order has at least one entry. The cast needs the host to be a MemberHomeActivity.
        /// </summary>
        public void BindReservationTripDetailsList()
        {
            try
            {
                if (reservationdetailsReposone.ReservationOrderDetails.Count > 0)
                {
                    lstview.Adapter = new ReservationTripAdapter((MemberHomeActivity)Activity, reservationdetailsReposone.ReservationOrderDetails);
                    lstview.VerticalScrollBarEnabled = false;
                }

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Shows a non-cancelable OverlayActivity over the host and keeps it in this fragment's
        /// overlay field; errors go to the console. GetReservationOrderDetailsFromNotification
        /// hides Utility.overlay, not this field.
        /// </summary>
        public void Show_Overlay()
        {
            try
            {
                overlay = new OverlayActivity(Activity);
                overlay.Show();
                overlay.SetCanceledOnTouchOutside(false);
                overlay.SetCancelable(false);
            }
            catch (Exception EX)
            {
                System.Console.WriteLine(EX.Message);
            }
        }

        /// <summary>
        /// Fetches the order for tripId through utility, which must already exist; OnCreateView or
        /// SetReservationData create it. On success the parsed result replaces
        /// reservationdetailsReposone, the raw JSON is committed under ReservationOrderDetails and
        /// true is returned. Any failure returns false. The finally block hides and dismisses the
        /// shared Utility.overlay whenever one is set. Existing rows are not rebuilt here.
        /// </summary>
        public async Task<bool> GetReservationOrderDetailsFromNotification(int tripId)
        {
            try
            {
                String strReservationTrips = await utility.GetReservationTrips(tripId);
                reservationdetailsReposone = JsonConvert.DeserializeObject<ReservationOrderDetailResponse>(strReservationTrips);
                SplashActivity.sharedPreferences.Edit().PutString("ReservationOrderDetails", strReservationTrips).Commit();
                return true;
            }
            catch (Exception)
            {
                return false;

            }
            finally
            {
                if (Utility.overlay != null)
                {
                    Utility.overlay.Hide();
                    Utility.overlay.Dismiss();
                }
            }
          
        }

        public static bool isFirstTime = true;

    }
}
