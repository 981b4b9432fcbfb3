/*
 * Lists the legs of one trip request for review, one recycled row per TripLegModel. The service
 * date comes from the shared TripModel, so every row shows the same date. Leg number, times,
 * addresses, business name and treatment come from each leg. Every row field is cleared before
 * binding so a recycled row cannot show a value from another leg. Times are shown in the current
 * culture's short time format.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.Content;
using Android.Views;
using Android.Widget;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Helper;
using MeltaVo.Models.RequestTrip;

namespace MeltaVo.Droid.Adapter
{
    public class ReviewTripDetailsAdapter : BaseAdapter<TripLegModel>
    {
        Utility utility;
        List<TripLegModel> lstTripLegModel;
        readonly TripModel tripModel;
        readonly MemberHomeActivity context;
        int rowIndex;
        LinearLayout llTripCount;
        public override int Count => lstTripLegModel.Count;

        public override TripLegModel this[int position] => lstTripLegModel[position];
        /// <summary>
        /// Public, but each GetView call overwrites them, so they refer only to the row bound most
        /// recently.
        /// </summary>
        public TextView txtTripLegCount, txtTripLegCountSuffix,
            txtTripLegText, txtMonth, txtDay, txtYear, txtPUTime, txtDOTime,
            txtPUAddress, txtPUCityState, txtDOAddress, txtDOCityState, txtBusinessName, txtTreatment;

        public ReviewTripDetailsAdapter(MemberHomeActivity context, MemberTripModel memberTripModel)
        {
            this.context = context;
            // Keeps the model's leg list and trip model as given, so Count and the indexer read
            // them directly.
            lstTripLegModel = memberTripModel.TripLegModel;
            tripModel = memberTripModel.TripModel;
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
                var item = lstTripLegModel[position];
                if (row == null)
                {
                    row = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.UpcomingTripDetail, parent, false);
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
                // Clearing everything first means that any field not reached later, because of an
                // exception or a branch that sets nothing, shows blank instead of text from the
                // leg this view showed before.
                txtTripLegCount.Text = txtTripLegCountSuffix.Text = txtMonth.Text = txtDay.Text = txtYear.Text = txtPUTime.Text = txtDOTime.Text = string.Empty;
                txtPUAddress.Text = txtPUCityState.Text = txtDOAddress.Text = txtDOCityState.Text = txtBusinessName.Text = txtTreatment.Text = string.Empty;
                llTripCount = row.FindViewById<LinearLayout>(Resource.Id.llTripCount);

                LinearLayout[] LinearLayouts = new LinearLayout[] { llTripCount };
                if (utility == null)
                {
                    utility = new Utility(context);
                }
                // The leg-count box gets its color and radius again on every bind.
                utility.SetLinerLayoutColorWithRadius(LinearLayouts);

                // ParseExact tries these patterns in the order listed, using InvariantCulture, so
                // the MMM and MMMM forms only accept English month names.
                string[] formats = {"dd-MMM-yyyy", "yyyy-MM-dd",
                                "dd-MM-yyyy","M/d/yyyy","dd MMM yyyy","dd MMMM yyyy","dd/MM/yyyy","MM/dd/yyyy"};


                // A date matching none of the formats throws FormatException. The catch below then
                // returns the row with the fields after the throw left blank.
                DateTime dt = DateTime.ParseExact(tripModel.DateOfService, formats, CultureInfo.InvariantCulture, DateTimeStyles.None);
                txtMonth.Text = dt.ToString("MMM");
                txtDay.Text = dt.Day.ToString();
                txtYear.Text = dt.Year.ToString();
                txtTripLegCount.Text = item.TripSeqNo.ToString();

                if (utility == null)
                    utility = new Utility(context);

                // Puts the text from TripNoSuffix next to the leg number shown in txtTripLegCount.
                txtTripLegCountSuffix.Text = utility.TripNoSuffix(item.TripSeqNo);

                // Nullable times are turned into strings here and parsed back with
                // Convert.ToDateTime before display, so a null time becomes a null string and
                // takes the empty-string branches.
                string pickupTime = item.PickupTime == null ? null : item.PickupTime.ToString();
                string apptTime = item.AppTime == null ? null : item.AppTime.ToString();

                // For a will-call leg with no pickup, pickup shows "WCall" and drop-off shows the
                // appointment time, or "WCall" when that is also missing. A will-call leg with a
                // pickup time shows that time and leaves drop-off blank, even if an appointment
                // time exists.
                if (item.WillCall)
                {
                    if (string.IsNullOrEmpty(pickupTime))
                    {
                        txtPUTime.Text = "WCall";
                        if (!string.IsNullOrEmpty(apptTime))
                            txtDOTime.Text = System.Convert.ToDateTime(apptTime).ToShortTimeString();
                        else
                            txtDOTime.Text = "WCall";
                    }
                    else
                    {
                        txtPUTime.Text = System.Convert.ToDateTime(pickupTime).ToShortTimeString();
                        txtDOTime.Text = string.Empty;
                    }
                }
                else
                {
                    // When pickupTime is empty, txtPUTime is cleared so a recycled row does not
                    // keep a time from another leg.
                    if (!string.IsNullOrEmpty(pickupTime))
                        txtPUTime.Text = System.Convert.ToDateTime(pickupTime).ToShortTimeString();
                    else
                        txtPUTime.Text = string.Empty;

                    if (!string.IsNullOrEmpty(apptTime))
                        txtDOTime.Text = System.Convert.ToDateTime(apptTime).ToShortTimeString();
                    else
                    {
                        txtDOTime.Text = string.Empty;
                    }
                }
                txtPUAddress.Text = item.PickUpAddressLine1;
                // Parts are joined with single spaces and no comma, so city "X", state "Y" and zip
                // "Z" show as "X Y Z".
                txtPUCityState.Text = item.PickUpCity + " " + item.PickUpState + " " + item.PickUpzipcode;
                txtDOAddress.Text = item.DropAddressLine1;
                txtDOCityState.Text = item.DropCity + " " + item.DropState + " " + item.DropZipcode;
                txtBusinessName.Text = item.BusinessName;
                txtTreatment.Text = item.Treatment;
                return row;
            }
            catch (Exception ex)
            {
                // The row is returned whether or not binding finished.
                Console.WriteLine(ex.Message);
                return row;
            }
        }

    }
}
