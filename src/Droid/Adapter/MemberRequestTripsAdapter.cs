/*
 * Shows a member's pending trips as list rows and opens a trip's reservation details when a row is
 * tapped. GetView fills each recycled row with the service date, leg number, a status icon and one
 * pair of text lines for each leg in the trip. The row's position is stored in the row layout's
 * Tag, and the click handler uses it to find the trip again. After a connectivity check, the
 * handler loads the trip's reservation data and saves it, with the trip itself, to shared
 * preferences. It then swaps in the detail fragment. The view fields are shared by all rows and
 * hold only the views of the row bound last.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Helper;
using MeltaVo.Models.RequestTrip;
using MeltaVo.Droid;
using System.Collections.Generic;
using System.Linq;
using MeltaVo.Models.MemberModel;
using MeltaVo.Droid.Fragments;
using Newtonsoft.Json;
using AndroidX.Fragment.App;
using Java.Security;
using Android.Provider;

namespace MeltaVo.Droid.Adapter
{
    /// <summary>
    /// Every view field is reassigned at the start of each GetView call, so it must not be read
    /// outside the bind it was set in.
    /// </summary>
    public class MemberRequestTripsAdapter : BaseAdapter<PendingTrip>
    {
        #region Class Members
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
        MemberHomeActivity context;
        List<PendingTrip> lstPendingTrips;
        List<PendingTrip2> lstPendingTripsTrip;
        public LinearLayout llMainMenuRow1;
        public LinearLayout linearLayoutAddress;
        public LinearLayout llListTripCountDetail;
        private int rowIndex;
        private ImageView imageViewTripStatus;
        private string type;
        Utility utility;

        public override int Count
        {
            get { return lstPendingTrips.Count; }
        }

        public override PendingTrip this[int position]
        {
            get { return lstPendingTrips[position]; }
        }
        #endregion
        /// <summary>
        /// Keeps the caller's list itself, not a copy, so later changes to that list show up in
        /// Count and in the rows.
        /// </summary>
        public MemberRequestTripsAdapter(MemberHomeActivity context, List<PendingTrip> pendingTrips)
        {
            this.context = context;
            this.lstPendingTrips = pendingTrips;
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        /// <summary>
        /// A recycled convertView is reused, so every value set here must overwrite whatever an
        /// earlier trip left in the row.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView;
            try
            {
                var item = lstPendingTrips[position];
                if (row == null)
                {
                    row = LayoutInflater.From(parent.Context)
                    .Inflate(Resource.Layout.member_home_pending_trips, parent, false);
                }
                llMainMenuRow1 = row.FindViewById<LinearLayout>(Resource.Id.llMainMenuRow1);
                // The click handler reads the position back from this Tag, so the Tag must be set
                // on every bind, including recycled rows.
                llMainMenuRow1.Tag = position;
                llListTripCountDetail = row.FindViewById<LinearLayout>(Resource.Id.llListTripCountDetail);
                imageViewTripStatus = row.FindViewById<ImageView>(Resource.Id.imageViewTripStatus);
                txtTripLegCount = row.FindViewById<TextView>(Resource.Id.txtTripLegCount);
                linearLayoutAddress = row.FindViewById<LinearLayout>(Resource.Id.linearLayout_PUAddress);
                txtTripLegCountSuffix = row.FindViewById<TextView>(Resource.Id.txtTripLegCountSuffix);
                txtTripLegText = row.FindViewById<TextView>(Resource.Id.txtTripLegText);
                txtPUTag = row.FindViewById<TextView>(Resource.Id.txtPUTag);
                txtPUTimeWithAddress = row.FindViewById<TextView>(Resource.Id.txtPUTimeWithAddress);
                txtDOTag = row.FindViewById<TextView>(Resource.Id.txtDOTag);
                txtDOTimeWithAddress = row.FindViewById<TextView>(Resource.Id.txtDOTimeWithAddress);
                txtMonth = row.FindViewById<TextView>(Resource.Id.txtMonth);
                txtDay = row.FindViewById<TextView>(Resource.Id.txtDay);
                txtYear = row.FindViewById<TextView>(Resource.Id.txtYear);
                // Convert.ToDateTime parses DateOfService with the current culture, once for each
                // of the three date fields.
                txtMonth.Text = Convert.ToDateTime(item.DateOfService).ToString("MMM");
                txtDay.Text = (Convert.ToDateTime(item.DateOfService).Day).ToString();
                txtYear.Text = (Convert.ToDateTime(item.DateOfService).Year).ToString();
                txtTripLegCount.Text = item.legSeqNumber.ToString();
                // Created lazily on the first bind and then reused for later rows and for the
                // navigation request.
                if (utility == null)
                    utility = new Utility(context);
                txtTripLegText.Text = utility.CheckTripTextOnCount(item.legSeqNumber.ToString());
                // A status other than these three leaves the icon that a recycled row already had.
                switch (item.PendingTripsStatus)
                {
                    case (int)TripDetails.PendingTripsStatus.Confirmed:
                        imageViewTripStatus.SetImageResource(Resource.Drawable.trip_Card_Confirm_Icon);
                        break;
                    case (int)TripDetails.PendingTripsStatus.Pending:
                        imageViewTripStatus.SetImageResource(Resource.Drawable.trip_Card_Pending_Icon);
                        break;
                    case (int)TripDetails.PendingTripsStatus.UnPublish:
                        imageViewTripStatus.SetImageResource(Resource.Drawable.transport_Now);
                        break;
                }
                // Clears the leg lines added in an earlier bind, or a recycled row would pile up
                // lines from several trips.
                linearLayoutAddress.RemoveAllViews();
                var tripdetails = new List<PendingTrip2>();
                tripdetails = item.PendingTrips;
                // The first leg's pickup name marks the starting point, and a later leg that drops
                // off there is shown as the return trip. An empty PendingTrips list throws here,
                // and the catch returns the partly bound row.
                string pickup =tripdetails[0].PickupName;
                // These two values are only reassigned inside the condition below, so a leg that
                // skips it would show the previous leg's text.
                string locationName = string.Empty ;
                string time = string.Empty;
                foreach (var trip in tripdetails)
                {
                    TextView locationTextView = new TextView(context);
                    TextView timeTextView = new TextView(context);
                    if (trip.PickupName == "Member Residence" || trip.PickupName != "Member Residence")
                    {
                        // Example: with legs Residence→Clinic and Clinic→Residence, the second
                        // leg's drop equals the first pickup, so it shows "Return Home" and "10:00
                        // AM from Clinic", or "Will Call from Clinic" when it has no pickup time.
                        if (trip.DropName == pickup)
                        {
                            string pkuptime = string.IsNullOrEmpty(trip.PickupTime) ? "Will Call" : trip.PickupTime;
                            time = pkuptime + " from " + trip.PickupName;
                            locationName = "Return Home";
                        }
                        else
                        {
                            // With no drop-off time, the pickup time is shown instead. The joining
                            // word depends on Willcall: "at" for a will-call leg, "to" otherwise.
                            if (string.IsNullOrEmpty(trip.DropOffTime))
                            {
                                string willCalltime1 = string.IsNullOrEmpty(trip.PickupTime) ? "Will Call" : trip.PickupTime;
                                if (trip.Willcall == true)
                                {
                                    time = willCalltime1 + " at " + trip.DropName;
                                }
                                else
                                {
                                    time = willCalltime1 + " to " + trip.DropName;
                                }
                            }
                            else
                            {
                                // This branch runs only when DropOffTime is set, so the drop-off
                                // time is what gets shown.
                                string willCalltime = string.IsNullOrEmpty(trip.DropOffTime) ? "Will Call" : trip.DropOffTime;
                                time = willCalltime + " at " + trip.DropName;
                            }
                           
                            // For an outbound leg the big line shows the treatment type, not a
                            // place name.
                            locationName = trip.TreatmentType;
                        }
                    }
                    locationTextView.Text = locationName;
                    locationTextView.SetTextColor(Color.Black);
                    locationTextView.SetTextSize(Android.Util.ComplexUnitType.Sp, 26);
                    timeTextView.Text = time;
                    timeTextView.SetTextColor(Color.Black);
                    timeTextView.SetTextSize(Android.Util.ComplexUnitType.Sp, 13);
                    linearLayoutAddress.AddView(locationTextView);
                    linearLayoutAddress.AddView(timeTextView);
                }
               
                // Styles the leg-count box on every bind, because a recycled row may come from a
                // different list position.
                LinearLayout[] layout = new LinearLayout[] { llListTripCountDetail };
                if (utility == null)
                    utility = new Utility(context);
                utility.SetLinerLayoutColorWithRadius(layout);

                // Removing the handler before adding it keeps exactly one subscription on a
                // recycled row, so one tap navigates once.
                llMainMenuRow1.Click -= LlMainMenuRow1_Click;
                llMainMenuRow1.Click += LlMainMenuRow1_Click;
                return row;
            }
            catch (Exception ex)
            {
                // On any failure the row is returned as far as it was bound, and the error is
                // written only to the console.
                Console.WriteLine(ex.Message);
                return row;
            }
        }

        /// <summary>
        /// Turns the tapped row's Tag back into a list index. With no internet connection it shows
        /// a toast and does not navigate.
        /// </summary>
        private void LlMainMenuRow1_Click(object sender, EventArgs e)
        {
            LinearLayout linearLayout = sender as LinearLayout;
            int position = Convert.ToInt32(linearLayout.Tag);
            Utility utility = new Utility(context);
            if (!utility.CheckInternetConnection())
            {
                Toast.MakeText(context, Resource.String.InternetConnectionErrorMessage, ToastLength.Long).Show();
                return;
            }
            NavigateToMemberTripViewFragment(lstPendingTrips[position]);
        }

        /// <summary>
        /// Does the same Tag lookup and connectivity check as the row handler, but navigates
        /// nowhere.
        /// </summary>
        private void MainMenull_Click(object sender, EventArgs e)
        {
            LinearLayout linearLayout = sender as LinearLayout;
            int position = Convert.ToInt32(linearLayout.Tag);
            Utility utility = new Utility(context);
            if (!utility.CheckInternetConnection())
            {
                Toast.MakeText(context, Resource.String.InternetConnectionErrorMessage, ToastLength.Long).Show();
                return;
            }
        }

        /// <summary>
        /// async void, so callers cannot await it or see its errors. Any exception, including one
        /// from the reservation request, ends it quietly without navigating.
        /// </summary>
        protected async void NavigateToMemberTripViewFragment(PendingTrip item)
        {
            try
            {
                var tripId = item.TripId;
                // Uses the utility field that GetView creates.
                var tripdetails = await utility.GetReservationTrips(tripId);

                var rideString = tripdetails;
                // The selected trip is saved as JSON under "memberTripSelected", and the
                // reservation response goes under "ReservationOrderDetails". Each Commit writes
                // synchronously before the fragment transaction starts.
                var ridedeats = JsonConvert.SerializeObject(item);
                SplashActivity.sharedPreferences.Edit().PutString("memberTripSelected", ridedeats).Commit();
                SplashActivity.sharedPreferences.Edit().PutString("ReservationOrderDetails", rideString).Commit();
                Fragment fragment = null;
                fragment = new ReservationOrderDetailFragment(context);
                // Replaces the main content frame and adds the change to the back stack, so Back
                // returns to this list.
                context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, fragment).AddToBackStack(null).Commit();
            }
            catch (Exception except)
            {
            }
        }

    }
}
