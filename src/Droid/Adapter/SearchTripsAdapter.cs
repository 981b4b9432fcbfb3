/*
 * A RecyclerView adapter listing trips for a provider, each with an Add/Remove button. A tap puts
 * the trip leg's id into, or takes it out of, the static lstSelectedTrips. Binding sets the button
 * text from that list, and the click handler decides by the button text, so the two stay in step.
 * The adapter is its own click listener, and the row position travels in the button's Tag. Because
 * the list is static, selections are shared by every instance and are not cleared anywhere in this
 * class.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Views;
using Android.Widget;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Helper;
using MeltaVo.Models;
using Java.Lang;

namespace MeltaVo.Droid.Adapter
{
    class SearchTripsAdapter : AndroidX.RecyclerView.Widget.RecyclerView.Adapter, View.IOnClickListener
    {
        /// <summary>
        /// Stores TripLegId values as strings, so Contains and Remove compare by string value.
        /// </summary>
        public static List<string> lstSelectedTrips = new List<string>();
        private TextView txtDoValue, txtPuValue, txtTripDateValue;
        private Button btnAdd;
        ProviderHomeActivity context;
        List<ProviderMemberTripsEntity> lstProviderMemberTripsEntity;
        /// <summary>
        /// Overwritten on every bind, so it refers only to the holder bound most recently.
        /// </summary>
        MyView myHolder;
        public SearchTripsAdapter(ProviderHomeActivity context, List<ProviderMemberTripsEntity> lstProviderMemberTripsEntity)
        {
            this.context = context;
            this.lstProviderMemberTripsEntity = lstProviderMemberTripsEntity;
        }
        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            myHolder = holder as MyView;

            myHolder.mbtnAdd.TransitionName = position.ToString();
            // Any null among PickupTime, PickupAddress, DropOffTime, DropoffAddress or Rider
            // throws a NullReferenceException, and there is no catch in this method.
            myHolder.mtxtPuValue.Text = lstProviderMemberTripsEntity[position].PickupTime.ToUpper()
                + ", " + lstProviderMemberTripsEntity[position].PickupAddress.ToUpper();
            myHolder.mtxtDoValue.Text = lstProviderMemberTripsEntity[position].DropOffTime.ToUpper()
                + ", " + lstProviderMemberTripsEntity[position].DropoffAddress.ToUpper();
            myHolder.mtxtTripDateValue.Text = lstProviderMemberTripsEntity[position].DateOfService.ToString()
                + " - " + lstProviderMemberTripsEntity[position].Rider.ToUpper();
            // The button text follows the selection, also on a recycled holder.
            myHolder.mbtnAdd.Text = lstSelectedTrips.Contains(lstProviderMemberTripsEntity[position].TripLegId.ToString()) ? "Remove" : "Add";
            // The position stored in Tag is what OnClick uses to find the trip leg, and the
            // adapter itself handles the click for every row.
            myHolder.mbtnAdd.Tag = position;
            myHolder.mbtnAdd.SetOnClickListener(this);
        }

        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.SearchTripsLayout, parent, false);
            // These fields only carry the views into the new holder. They are overwritten each
            // time a holder is created.
            txtTripDateValue = itemView.FindViewById<TextView>(Resource.Id.txtTripDateValue);
            txtPuValue = itemView.FindViewById<TextView>(Resource.Id.txtPuValue);
            txtDoValue = itemView.FindViewById<TextView>(Resource.Id.txtDoValue);
            btnAdd = itemView.FindViewById<Button>(Resource.Id.btnAdd);
            MyView vh = new MyView(itemView) { mbtnAdd = btnAdd, mtxtDoValue = txtDoValue, mtxtPuValue = txtPuValue, mtxtTripDateValue = txtTripDateValue };
            return vh;
        }
        public void OnClick(View v)
        {
            var btn = (Button)v;
            int position = (int)v.Tag;
            // The action depends on the button's current text. Because binding derives that text
            // from lstSelectedTrips, Add only runs for a leg that is not already listed.
            if (btn.Text == "Add")
            {
                lstSelectedTrips.Add(lstProviderMemberTripsEntity[position].TripLegId.ToString());
                btn.Text = "Remove";
            }
            else
            {
                lstSelectedTrips.Remove(lstProviderMemberTripsEntity[position].TripLegId.ToString());
                btn.Text = "Add";
            }
            // Rebinds every row.
            NotifyDataSetChanged();
        }

        public override int ItemCount => lstProviderMemberTripsEntity.Count;
        public class MyView : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder
        {
            public TextView mtxtTripDateValue { get; set; }
            public TextView mtxtPuValue { get; set; }
            public TextView mtxtDoValue { get; set; }
            public TextView mbtnAdd { get; set; }

            public MyView(View view) : base(view)
            {
                mMainView = view;
            }
            public View mMainView
            {
                get;
                set;
            }
        }
    }
}
