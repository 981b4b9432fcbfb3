/*
 * Binds a list of provider trips into list rows and turns each row's button into navigation. A row
 * shows pickup, drop-off and a date-and-rider line in upper case. Tapping its button stores the
 * chosen trip as JSON under providerTripSelected in the shared preferences, then replaces the host
 * activity's contentFrame with a trip view fragment. That fragment is added to the back stack, so
 * Back returns to the list.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Fragments;
using MeltaVo.Droid.Helper;
using MeltaVo.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace MeltaVo.Droid.Adapter
{
    class ProviderTripsAdapter : BaseAdapter<ProviderMemberTripsEntity>
    {
        /// <summary>
        /// These fields are reassigned on every GetView call, so between calls they point only at
        /// the views of the row bound last.
        /// </summary>
        TextView txtPu, txtDoValue, txtDo, txtPuValue, txtTripDate, txtTripDateValue;
        Button btnActive;
        private ProviderHomeActivity context;
        private List<ProviderMemberTripsEntity> lstProviderMemberTripsEntity;
        List<string> lstSelectedTrips = new List<string>();
        public override int Count => lstProviderMemberTripsEntity.Count;

        public override ProviderMemberTripsEntity this[int position] => lstProviderMemberTripsEntity[position];

        public ProviderTripsAdapter(ProviderHomeActivity context, List<ProviderMemberTripsEntity> lstProviderTrips)
        {
            this.context = context;
            this.lstProviderMemberTripsEntity = lstProviderTrips;
        }
        /// <summary>
        /// Ids are plain positions, so an id names a different trip once the list changes.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ProviderMemberTripsEntity item;
            View view = convertView;
            try
            {
                item = lstProviderMemberTripsEntity[position];
                // A recycled row keeps its inflated layout; only a null convertView inflates a new
                // one, left unattached for the list to add.
                if (view == null)
                    view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ProviderTripViewItems, parent, false);
                txtTripDateValue = view.FindViewById<TextView>(Resource.Id.txtTripDateValue);
                txtTripDate = view.FindViewById<TextView>(Resource.Id.txtTripDate);
                txtPu = view.FindViewById<TextView>(Resource.Id.txtPu);
                txtPuValue = view.FindViewById<TextView>(Resource.Id.txtPuValue);
                txtDo = view.FindViewById<TextView>(Resource.Id.txtDrop);
                txtDoValue = view.FindViewById<TextView>(Resource.Id.txtDropOffValue);
                btnActive = view.FindViewById<Button>(Resource.Id.btnActive);

                Button[] btn = new Button[] { btnActive };
                TextView[] lbl = new TextView[] { txtPu, txtDoValue, txtDo, txtPuValue, txtTripDate, txtTripDateValue };
                Utility.SettingFonts(null, lbl, btn);

                // A null time, address or rider throws here, and the catch then returns the row
                // with only part of its text set.
                txtPuValue.Text = item.PickupTime.ToUpper() + ", " + item.PickupAddress.ToUpper();
                txtDoValue.Text = item.DropOffTime.ToUpper() + ", " + item.DropoffAddress.ToUpper();
                txtTripDateValue.Text = item.DateOfService.ToString() + " - " + item.Rider.ToUpper();
                // The handler is added once, to a new row, and reads the row's trip from the Tag
                // that every bind sets.
                btnActive.Tag = position;
                if (convertView == null)
                btnActive.Click += (a, e) =>
                {
                    // The index is read from the sender's Tag at click time, so a recycled button
                    // opens the trip it currently shows, not the one it was first bound to.
                    var j = JsonConvert.SerializeObject(lstProviderMemberTripsEntity[(int)((View)a).Tag]);
                    SplashActivity.sharedPreferences.Edit().PutString("providerTripSelected", j).Commit();
                    AndroidX.Fragment.App.Fragment fragment = null;
                    fragment = new ProviderTripViewFragment(context);
                    // AddToBackStack(null) keeps the replaced list screen reachable with Back.
                    this.context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.contentFrame, fragment).AddToBackStack(null).Commit();
                };

                return view;
            }
            catch (Exception)
            {
                return view;
            }
        }
    }
}
