/*
 * Binds reservation order details into list rows that show the service date, leg number with
 * suffix, will-call or scheduled times, shortened street addresses, city, state and zip, treatment
 * type and level of service. Each bind also records "MemberReservationOrderDetails" as the member
 * app's current page name. A row that fails to bind is hidden rather than removed. Every later
 * bind of a recycled view makes it visible again.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Helper;
using MeltaVo.Models.RequestTrip;
using MeltaVo.Droid;
namespace MeltaVo.Droid.Adapter
{
    public class ReservationTripAdapter : BaseAdapter<ReservationOrderDetail>
    {
        #region Class Member
        MemberHomeActivity context;
        List<ReservationOrderDetail> reservationlist;
        /// <summary>
        /// Declared but not assigned anywhere in this class.
        /// </summary>
        List<ReservationOrderDetailResponse> ReservationOrderDetails;
        Utility utility;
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
        public LinearLayout llMainMenuRow1;
        public LinearLayout linearLayoutAddress;
        public LinearLayout llListTripCountDetail;
        public LinearLayout llTripCount;
        TextView txttxtStatusValue;
        TextView txtSpecificationValue;
        TextView txtLOSValue;
        TextView txtNameValue;
        private int rowIndex;
        private ImageView imageViewTripStatus;
        private ImageView imageViewPUIcon;
        private string type;
        /// <summary>
        /// Keeps the caller's list itself, so Count and the rows follow any later changes to that
        /// list.
        /// </summary>
        public ReservationTripAdapter(MemberHomeActivity context, List<ReservationOrderDetail> reservationlist) : base()
        {
            this.context = context;
            this.reservationlist = reservationlist;

        }
        #endregion
        public override ReservationOrderDetail this[int position]
        {
            get { return reservationlist[position]; }
        }

        /// <summary>
        /// Returns the position boxed as a Java object. The typed indexer above is the one that
        /// returns the reservation.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView;
            try
            {
                var item = reservationlist[position];
                if (row == null)
                {
                    row = LayoutInflater.From(parent.Context)
                    .Inflate(Resource.Layout.OrderDetailListLayout, parent, false);
                }
                // A recycled view may have been hidden by the catch below, so each bind makes it
                // visible again first.
                row.Visibility = ViewStates.Visible;
                imageViewTripStatus = row.FindViewById<ImageView>(Resource.Id.imageViewTripStatus);
                txtTripLegCount = row.FindViewById<TextView>(Resource.Id.txtTripLegCount);
                linearLayoutAddress = row.FindViewById<LinearLayout>(Resource.Id.linearLayout_PUAddress);
                
                llListTripCountDetail = row.FindViewById<LinearLayout>(Resource.Id.llListTripCountDetail);
                txtTripLegCountSuffix = row.FindViewById<TextView>(Resource.Id.txtTripLegCountSuffix);
                txtTripLegText = row.FindViewById<TextView>(Resource.Id.txtTripLegText);
                txtPUTag = row.FindViewById<TextView>(Resource.Id.txtPUTag);
                txtPUTimeWithAddress = row.FindViewById<TextView>(Resource.Id.txtPUTimeWithAddress);
                txtDOTag = row.FindViewById<TextView>(Resource.Id.txtDOTag);
                txtDOTimeWithAddress = row.FindViewById<TextView>(Resource.Id.txtDOTimeWithAddress);
                txtPUAddress = row.FindViewById<TextView>(Resource.Id.txtPUAddress);
                txtPUCityState = row.FindViewById<TextView>(Resource.Id.txtPUCityState);
                txtDOAddress = row.FindViewById<TextView>(Resource.Id.txtDOAddress);
                txtDOCityState = row.FindViewById<TextView>(Resource.Id.txtDOCityState);
                txtBusinessName = row.FindViewById<TextView>(Resource.Id.txtBusinessName);
                txtTreatment = row.FindViewById<TextView>(Resource.Id.txtTreatment);
                txtPUTime = row.FindViewById<TextView>(Resource.Id.txtPUTime);
                txtDOTime = row.FindViewById<TextView>(Resource.Id.txtDOTime);
                txtMonth = row.FindViewById<TextView>(Resource.Id.txtMonth);
                txtDay = row.FindViewById<TextView>(Resource.Id.txtDay);
                txtYear = row.FindViewById<TextView>(Resource.Id.txtYear);
                llTripCount = row.FindViewById<LinearLayout>(Resource.Id.llWillCallTime);

                // Convert.ToDateTime parses the service date with the current culture, once for
                // each date field.
                txtMonth.Text = Convert.ToDateTime(item.DateOfService).ToString("MMM");
                txtDay.Text = (Convert.ToDateTime(item.DateOfService).Day).ToString();
                txtYear.Text = (Convert.ToDateTime(item.DateOfService).Year).ToString();
                // Sets a static value on MemberHomeActivity as a side effect every time a row is
                // bound.
                MemberHomeActivity.MemberAppPageName = "MemberReservationOrderDetails";
                if (utility == null)
                    utility = new Utility(context);
                string tripNoSuffix = utility.TripNoSuffix(item.legSeqNumber);
                txtTripLegCount.Text = item.legSeqNumber.ToString();
                txtTripLegCountSuffix.Text = tripNoSuffix;
                // The label is always the fixed word "trip", unlike the count-based text in the
                // pending-trips adapter.
                txtTripLegText.Text = "trip";

                LinearLayout[] layout = new LinearLayout[] { llTripCount };
                if (utility == null)
                    utility = new Utility(context);
                utility.SetLinerLayoutColorWithRadius(layout);
                string PUAddress = item.PickupAddress;
                // Keeps only the text before the first comma. For example, "12 Main St, Suite 4,
                // Springfield" shows as "12 Main St". A null address throws, and the catch hides
                // the row.
                string PUAddress1 = PUAddress.Contains(',') ? PUAddress.Split(new char[] { ',' })[0] : PUAddress;
                string DOAddress = item.DropoffAddress;
                string DOAddress1 = DOAddress.Contains(',') ? DOAddress.Split(new char[] { ',' })[0] : DOAddress;
                txtPUAddress.Text = PUAddress1;
                // City, state and zip come from separate fields joined with ", ", and are not
                // taken from the rest of the full address.
                txtPUCityState.Text = item.PickUpCity + ", " + item.PickupSate + ", " + item.PickUpZipcode;
                txtDOAddress.Text = DOAddress1;
                txtDOCityState.Text = item.DropOffCity + ", " + item.DropOffState + ", " + item.DroppOffZipcode;
                txtTreatment.Text = item.TreatmentType;
                // The business-name view shows the LOS value in this layout.
                txtBusinessName.Text = item.LOS;
                // Will-call with no pickup time shows the will-call constant in both time fields.
                // With a pickup time set, only the pickup time is shown.
                if (item.Willcall)
                {
                    if (item.PickupTime == null)
                    {
                        txtPUTime.Text = Constants.WillCallValue;
                        txtDOTime.Text = Constants.WillCallValue;
                    }
                    else
                    {
                        txtPUTime.Text = item.PickupTime.ToString();
                        txtDOTime.Text = string.Empty;
                    }
                }
                else
                {
                    // A null pickup time clears txtPUTime so a recycled row does not keep an old
                    // value.
                    if (item.PickupTime != null)
                    {
                        txtPUTime.Text = item.PickupTime.ToString();
                    }
                    else
                        txtPUTime.Text = string.Empty;
                    if (item.DropOffTime != null)
                    {
                        txtDOTime.Text = item.DropOffTime.ToString();
                    }
                    else
                        txtDOTime.Text = string.Empty;
                }
                return row;
            }
            catch (Exception ex)
            {
                // A failed row is logged and hidden but keeps its space in the list. If there was
                // no convertView and inflation threw, null is returned.
                Console.WriteLine(ex.Message);
                if (row != null)
                    row.Visibility = ViewStates.Invisible;
                return row;
            }
        }

        public override int Count
        {
            get { return reservationlist.Count; }
        }
    }
    class ReservationTripAdapterViewHolder : Java.Lang.Object
    {
    }
}
