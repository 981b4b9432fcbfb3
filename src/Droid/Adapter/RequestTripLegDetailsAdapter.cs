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
using System.Globalization;

namespace MeltaVo.Droid.Adapter
{
    /// <summary>
    /// Binds the legs of one member trip. Every row shares the trip's single service date, and each
    /// row shows its own leg number, times, addresses, business and treatment. The constructor
    /// takes the leg list and the trip model from one MemberTripModel. GetView blanks every text
    /// field first, so a recycled row never shows an earlier leg's data. It then parses the shared
    /// date and fills the fields, choosing the time text by the will-call flag.
    /// </summary>
    public class RequestTripLegDetailsAdapter : BaseAdapter<TripLegModel>
    {
        #region Class Members
        Utility utility;
        List<TripLegModel> lstTripLegModel;
        TripModel tripModel;
        MemberHomeActivity context;
        private int rowIndex;
        LinearLayout llTripCount;
        public TextView txtTripLegCount;
        public TextView txtTripLegCountSuffix;
        public TextView txtTripLegText;
        public TextView txtMonth;
        public TextView txtDay;
        public TextView txtYear;
        public TextView txtPUTime;
        public TextView txtDOTime;
        public TextView txtPUAddress;
        public TextView txtPUCityState;
        public TextView txtDOAddress;
        public TextView txtDOCityState;
        public TextView txtBusinessName;
        public TextView txtTreatment;
        public override int Count
        {
            get { return lstTripLegModel.Count; }
        }
        public override TripLegModel this[int position]
        {
            get { return lstTripLegModel[position]; }
        }
        #endregion
        public RequestTripLegDetailsAdapter(MemberHomeActivity context, MemberTripModel memberTripModel)
        {
            this.context = context;
            // Keeps references to the model's lists, not copies. A null TripLegModel would make
            // Count throw.
            this.lstTripLegModel = memberTripModel.TripLegModel;
            this.tripModel = memberTripModel.TripModel;
        }
        public override long GetItemId(int position)
        {
            return position;
        }

        public override int GetItemViewType(int position)
        {
            return base.GetItemViewType(position);
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView;
            try
            {
                var item = lstTripLegModel[position];
                if (row == null)
                {
                    row = LayoutInflater.From(parent.Context)
                    .Inflate(Resource.Layout.RequestTripLeg, parent, false);
                }
                txtTripLegCount = row.FindViewById<TextView>(Resource.Id.txtTripLegCount);
                txtTripLegCountSuffix = row.FindViewById<TextView>(Resource.Id.txtTripLegCountSuffix);
                txtTripLegText = row.FindViewById<TextView>(Resource.Id.txtTripLegText);
                txtMonth = row.FindViewById<TextView>(Resource.Id.txtMonth);
                txtDay = row.FindViewById<TextView>(Resource.Id.txtDay);
                txtYear = row.FindViewById<TextView>(Resource.Id.txtYear);
                txtPUTime = row.FindViewById<TextView>(Resource.Id.txtPUTime);
                txtDOTime = row.FindViewById<TextView>(Resource.Id.txtDOTime);
                txtPUAddress = row.FindViewById<TextView>(Resource.Id.txtPUAddress);
                txtPUCityState = row.FindViewById<TextView>(Resource.Id.txtPUCityState);
                txtDOAddress = row.FindViewById<TextView>(Resource.Id.txtDOAddress);
                txtDOCityState = row.FindViewById<TextView>(Resource.Id.txtDOCityState);
                txtBusinessName = row.FindViewById<TextView>(Resource.Id.txtBusinessName);
                txtTreatment = row.FindViewById<TextView>(Resource.Id.txtTreatment);
                // Blanks every text field before binding. A parse failure below then leaves empty
                // fields instead of an earlier leg's values.
                txtTripLegCount.Text = txtTripLegCountSuffix.Text = txtMonth.Text = txtDay.Text = txtYear.Text = txtPUTime.Text = txtDOTime.Text = string.Empty;
                txtPUAddress.Text = txtPUCityState.Text = txtDOAddress.Text = txtDOCityState.Text = txtBusinessName.Text = txtTreatment.Text = string.Empty;
                llTripCount = row.FindViewById<LinearLayout>(Resource.Id.llWillCallTime);
                // Styles the will-call time box on every bind, including recycled rows.
                LinearLayout[] layout = new LinearLayout[] { llTripCount };
                if (utility == null)
                    utility = new Utility(context);
                utility.SetLinerLayoutColorWithRadius(layout);

                // The service date is accepted only in these exact patterns. Example: "2024-03-05"
                // matches "yyyy-MM-dd". Anything else throws and the row's remaining fields stay blank.
                string[] formats = {
                            "dd-MMM-yyyy",
                            "yyyy-MM-dd",
                            "dd-MM-yyyy",
                            "M/d/yyyy",
                            "dd MMM yyyy",
                            "dd MMMM yyyy",
                            "dd/MM/yyyy" ,
                            "MM/dd/yyyy",
                            };
                // The date is parsed again for every row, even though all rows share one
                // trip-level value.
                DateTime DateOfService = DateTime.ParseExact(tripModel.DateOfService, formats, CultureInfo.InvariantCulture, DateTimeStyles.None);

                txtMonth.Text = DateOfService.ToString("MMM");
                txtDay.Text = (DateOfService.Day).ToString();
                txtYear.Text = (DateOfService.Year).ToString();
                txtTripLegCount.Text = item.TripSeqNo.ToString();
                if (utility == null)
                    utility = new Utility(context);
                // Suffix text comes from Utility.TripNoSuffix, which is given the sequence number.
                txtTripLegCountSuffix.Text = utility.TripNoSuffix(item.TripSeqNo);

                // Both times are turned into strings here so one empty check covers null and
                // empty. They are parsed again below with the current culture.
                var PU = item.PickupTime == null ? null : item.PickupTime.ToString();
                var DO = item.AppTime == null ? null : item.AppTime.ToString();

                // Will-call example: no pickup time and AppTime 10:30 gives "WCall" for pickup and
                // the short time for drop-off. If both are missing, both show "WCall". If a pickup
                // time is set, only it is shown.
                if (item.WillCall)
                {
                    if (string.IsNullOrEmpty(PU))
                    {
                        txtPUTime.Text = "WCall";
                        if (!string.IsNullOrEmpty(DO))
                        {
                            txtDOTime.Text = Convert.ToDateTime(DO).ToShortTimeString();
                        }
                        else
                        {
                            txtDOTime.Text = "WCall";
                        }
                    }
                    else
                    {
                        txtPUTime.Text = Convert.ToDateTime(PU).ToShortTimeString();
                        txtDOTime.Text = string.Empty;
                    }
                }
                else
                {
                    // When PU is empty, txtPUTime keeps the blank set above.
                    if (!string.IsNullOrEmpty(PU))
                    {
                        txtPUTime.Text = Convert.ToDateTime(PU).ToShortTimeString();
                    }
                    if (!string.IsNullOrEmpty(DO))
                    {
                        txtDOTime.Text = Convert.ToDateTime(DO).ToShortTimeString();
                    }
                    else
                        txtDOTime.Text = string.Empty;
                }

                // Pickup and drop-off city, state and zip are joined with single spaces, so a
                // missing part leaves extra spaces.
                txtPUAddress.Text = item.PickUpAddressLine1; 
                txtPUCityState.Text = item.PickUpCity + " " + item.PickUpState + " " + item.PickUpzipcode;
                txtDOAddress.Text = item.DropAddressLine1; 
                txtDOCityState.Text = item.DropCity + " " + item.DropState + " " + item.DropZipcode;
                txtBusinessName.Text = item.BusinessName;
                txtTreatment.Text = item.Treatment;
                return row;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // Returns a blank View when no row exists, so the list never gets null from this
                // adapter.
                return row ?? new View(parent.Context);
            }
        }
    }
}
