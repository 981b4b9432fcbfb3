/*
 * Adapts a list of State objects into drop-down rows of their Text values. The row whose index
 * equals the static StateDialogActivity.position is highlighted in light gray, and every other row
 * is painted white.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Android.OS;
using Java.Nio;
using MeltaVo.Models;
using MeltaVo.Droid.Activities;
using Java.Security.Cert;
using Android.App;

namespace MeltaVo.Droid.Adapter
{
    class StateViewAdapter : BaseAdapter<string>
    {
        public List<string> lvStateText;
        private Android.App.Activity context;

        public StateViewAdapter(Android.App.Activity context, List<State> lstStates)
        {
            this.context = context;
            // Only the texts are kept, copied into a new list at construction, so later changes to
            // lstStates do not show here.
            this.lvStateText = lstStates.Select(x => x.Text).ToList(); 
        }
        public override string this[int position]
        {
            get { return lvStateText[position]; }
        }
        public override int Count => lvStateText.Count;

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            TextView txtAmount;
            View view = convertView;
            try
            {
                string item = lvStateText[position];
                if (view == null)
                    view = context.LayoutInflater.Inflate(Resource.Layout.CustomDropDownItem, null);
                // Both branches set a color because a recycled row may still carry the highlight
                // from another position.
                if (position == StateDialogActivity.position)
                {
                    view.SetBackgroundColor(Color.LightGray);
                }
                else
                {
                    view.SetBackgroundColor(Color.White);
                }
                txtAmount = view.FindViewById<TextView>(Resource.Id.txtAmount);
                txtAmount.Text = lvStateText[position];
                // The font asset is loaded again on every bind.
                Typeface API_Thin = Typeface.CreateFromAsset(Application.Context.Assets, "DroidSans.ttf");
                txtAmount.SetTypeface(API_Thin, TypefaceStyle.Normal);
            }
            catch (System.Exception ex)
            {
                // Errors are only logged, and the row is returned as far as it was bound, which is
                // null if inflation itself failed.
                System.Console.WriteLine(ex.Message);
            }
            return view;
        }
    }
}
