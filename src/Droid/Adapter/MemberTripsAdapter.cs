/*
 * Shows a member's trips in a ListView, one recycled row per ProviderMemberTripsEntity. Each row
 * shows the service date split into month, day and year, the pickup time, the pickup and drop-off
 * street lines with city, state and zip, and a caret icon chosen by the trip's status. GetView
 * stores the row's position in the main layout's Tag, and one shared click handler reads it back.
 * When the device is online, the click serializes the selected trip to JSON in shared preferences
 * under "memberTripSelected". It then replaces the content frame with MemberTripViewFragment on
 * the back stack, committing the preference before the fragment transaction starts.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Fragments;
using MeltaVo.Droid.Helper;
using MeltaVo.Models;
using Newtonsoft.Json;

namespace MeltaVo.Droid.Adapter
{
    /// <summary>
    /// Keeps a reference to the caller's list rather than a copy, so Count and the indexer read
    /// that list directly each time they are used.
    /// </summary>
    public class MemberTripsAdapter : BaseAdapter<ProviderMemberTripsEntity>
    {
        /// <summary>
        /// These fields are overwritten on every GetView call, so they only ever refer to the views
        /// of the row bound most recently, not to any particular row.
        /// </summary>
        TextView txtReservationID, txtMonth, txtDay, txtYear,
            txtPUAddress, txtPUCityState, txtDOAddress, txtDOCityState, txtDOS, txtPUTime, txtDOTime;
        readonly MemberHomeActivity context;
        /// <summary>
        /// Like the text fields, this points at the main layout of whichever row was bound last.
        /// </summary>
        public LinearLayout MainMenull;
        int rowIndex;
        ImageView imgCaret;
        string type;
        List<ProviderMemberTripsEntity> lstProviderMemberTripsEntity;
        public override int Count => lstProviderMemberTripsEntity.Count;
        public override ProviderMemberTripsEntity this[int position] => lstProviderMemberTripsEntity[position];

        public MemberTripsAdapter(MemberHomeActivity context, List<ProviderMemberTripsEntity> lstProviderMemberTripsEntity)
        {
            this.context = context;
            this.lstProviderMemberTripsEntity = lstProviderMemberTripsEntity;
        }

        public override long GetItemId(int position)
        {
            // The id is just the position, so it does not follow an item if the list is reordered.
            return position;
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView;
            try
            {
                // An out-of-range position throws here, and the catch below then returns
                // convertView unchanged, which may be null.
                var item = lstProviderMemberTripsEntity[position];
                if (row == null)
                {
                    // The parent is passed only for layout parameters; attachToRoot is false
                    // because the ListView adds the row itself.
                    row = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.MemberScheduledTripsData, parent, false);
                }
                MainMenull = row.FindViewById<LinearLayout>(Resource.Id.MainLinearLayout);

                // The position is rewritten on every bind, so a recycled row's click handler opens
                // the trip now shown in it, not the one it showed before.
                MainMenull.Tag = position;
                txtPUAddress = row.FindViewById<TextView>(Resource.Id.txtPUAddress);
                txtPUCityState = row.FindViewById<TextView>(Resource.Id.txtPUCityState);
                txtDOAddress = row.FindViewById<TextView>(Resource.Id.txtDOAddress);
                txtDOCityState = row.FindViewById<TextView>(Resource.Id.txtDOCityState);
                txtPUTime = row.FindViewById<TextView>(Resource.Id.txtPUTime);
                txtMonth = row.FindViewById<TextView>(Resource.Id.txtMonth);
                txtDay = row.FindViewById<TextView>(Resource.Id.txtDay);
                txtYear = row.FindViewById<TextView>(Resource.Id.txtYear);
                imgCaret = row.FindViewById<ImageView>(Resource.Id.imgCaret);

                // Convert.ToDateTime parses the string in the current culture. If the text cannot
                // be parsed, a FormatException sends control to the catch, which blanks the text
                // fields.
                txtMonth.Text = System.Convert.ToDateTime(item.DateOfService).ToString("MMM");
                txtDay.Text = System.Convert.ToDateTime(item.DateOfService).Day.ToString();
                txtYear.Text = System.Convert.ToDateTime(item.DateOfService).Year.ToString();
                // Both branches show PickupTime when it is present and Constants.WillCallValue
                // when it is null.
                if (item.Willcall)
                {
                    if (item.PickupTime != null)
                    {
                        txtPUTime.Text = item.PickupTime;
                    }
                    else
                    {
                        txtPUTime.Text = Constants.WillCallValue;
                    }
                }
                else
                {
                    if (item.PickupTime != null)
                    {
                        txtPUTime.Text = item.PickupTime;
                    }
                    else
                    {
                        txtPUTime.Text = Constants.WillCallValue;
                    }
                }

                var pickupAddress = item.PickupAddress;
                // Keeps only the text before the first comma, so "A, B, C" shows as "A". A null
                // address throws here and ends up in the catch.
                var PickupAddress = pickupAddress.Contains(',') ? pickupAddress.Split(',')[0] : pickupAddress;
                var dropOffAddress = item.DropoffAddress;
                var DropOffAddress = dropOffAddress.Contains(',') ? dropOffAddress.Split(',')[0] : dropOffAddress;
                txtPUAddress.Text = PickupAddress;
                // For example, city "X", state "Y" and zip "Z" display as "X, Y Z".
                txtPUCityState.Text = item.PickUpCity + ", " + item.PickupSate + " " + item.PickUpZipcode;
                txtDOAddress.Text = DropOffAddress;
                txtDOCityState.Text = item.DropOffCity + ", " + item.DropOffState + " " + item.DroppOffZipcode;

                // A status equal to entry 7, 8 or 9 of Constants.lstEvents gets the down chevron,
                // and every other status gets the right chevron.
                if (item.Status == Constants.lstEvents[7] || item.Status == Constants.lstEvents[8] || item.Status == Constants.lstEvents[9])
                {
                    imgCaret.SetImageResource(Resource.Drawable.ChevronDown);
                }
                else
                {
                    imgCaret.SetImageResource(Resource.Drawable.ChevronRight);
                }
                TextView[] TextViews = new TextView[] { txtPUTime, txtMonth, txtDay, txtYear, txtPUAddress, txtPUCityState, txtDOAddress, txtDOCityState };
                Utility.SettingFonts(null, TextViews);

                // Removing the handler before adding it keeps exactly one subscription on a
                // recycled row. Without the removal, each rebind would add another handler, and
                // one tap would navigate several times.
                MainMenull.Click -= MainMenull_Click;
                MainMenull.Click += MainMenull_Click;

                return row;
            }
            catch (Exception ex)
            {
                // The catch clears the eight text fields so a partly bound recycled row does not
                // show another trip's text. The caret, Tag and click handler keep whatever values
                // they had when the exception occurred.
                Console.WriteLine(ex.Message);
                if (row != null)
                {
                    foreach (var id in new[] { Resource.Id.txtPUTime, Resource.Id.txtMonth, Resource.Id.txtDay, Resource.Id.txtYear,
                        Resource.Id.txtPUAddress, Resource.Id.txtPUCityState, Resource.Id.txtDOAddress, Resource.Id.txtDOCityState })
                    {
                        var textView = row.FindViewById<TextView>(id);
                        if (textView != null)
                        {
                            textView.Text = string.Empty;
                        }
                    }
                }
                return row;
            }
        }
        private void MainMenull_Click(object sender, System.EventArgs e)
        {
            var v = sender as LinearLayout;
            // Reads back the position that GetView stored in Tag, then uses it to index the same
            // list.
            var position = Convert.ToInt32(v.Tag);
            Utility utility = new Utility(context);
            bool isConnected = utility.CheckInternetConnection();
            // When offline, only a toast is shown and no navigation happens.
            if (!isConnected)
            {
                Toast.MakeText(context, Resource.String.ChkConnection, ToastLength.Long).Show();
                return;
            }
            else
            {
                NavigateToMemberTripViewFragment(lstProviderMemberTripsEntity[position]);
            }
        }

        protected void NavigateToMemberTripViewFragment(ProviderMemberTripsEntity item)
        {
            var json = JsonConvert.SerializeObject(item);
            // Commit writes the preference synchronously, so the JSON is stored before the
            // fragment transaction below begins.
            SplashActivity.sharedPreferences.Edit().PutString("memberTripSelected", json).Commit();

            Fragment cFragment = null;
            cFragment = new MemberTripViewFragment(context);
            // Adding the transaction to the back stack lets Back return to the trip list.
            context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, cFragment, null).AddToBackStack(null).Commit();
        }
    }
}
