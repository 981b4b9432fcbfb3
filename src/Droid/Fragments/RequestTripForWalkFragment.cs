/*
 * Asks the member whether they can walk and sends them to the next step of the trip request. YES
 * opens RequestTripForAssistantWalkFragment and NO opens RequestTripForWheelChairFragment. Each
 * one replaces content_frame and is pushed on the back stack. The host MemberHomeActivity is kept
 * in a static field that the constructor sets and OnCreate refreshes. That host is used both to
 * build the Utility styler and to reach SupportFragmentManager. OnCreateView inflates the layout,
 * records the page name, wires both buttons and applies fonts and colours.
 */
using Android.Content;
using Android.Locations;
using Android.Widget;
using AndroidX.Fragment.App;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Adapter;
using MeltaVo.Droid.Helper;
using MeltaVo.Models.RequestTrip;
using Newtonsoft.Json;
using System;
using System.Diagnostics.CodeAnalysis;

namespace MeltaVo.Droid.Fragments
{
    [ExcludeFromCodeCoverage]
    class RequestTripForWalkFragment : AndroidX.Fragment.App.Fragment
    {
        /// <summary>
        /// Static, so every instance shares the last host given to a constructor or found in
        /// OnCreate; both click handlers navigate through it.
        /// </summary>
        public static MemberHomeActivity context;

        TextView txtLosText;
        TextView txtLosDescription;
        TextView txttripCount;
        TextView txttrip;

        Button btnNO;
        Button btnYES;
        Button btnPoint1;

        LinearLayout llTripCount;

        Utility utility;

        public RequestTripForWalkFragment(MemberHomeActivity context)
        {
            RequestTripForWalkFragment.context = context;
        }

        /// <summary>
        /// Android needs a parameterless constructor to recreate a fragment. This one leaves the
        /// static context as it already is; OnCreate sets it to the host activity.
        /// </summary>
        public RequestTripForWalkFragment()
        {

        }

        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Prefers the attached activity when it is a MemberHomeActivity and otherwise keeps
            // the stored value, so a fragment rebuilt through the parameterless constructor still
            // has a host.
            context = Activity as MemberHomeActivity ?? context;
        }

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.RequestTripForWalk, container, false);

            txtLosText = (TextView)view.FindViewById(Resource.Id.txtLosText);
            txtLosDescription = (TextView)view.FindViewById(Resource.Id.txtLosDescription);

            txttripCount = (TextView)view.FindViewById<TextView>(Resource.Id.txttripCount);
            txttrip = (TextView)view.FindViewById<TextView>(Resource.Id.txttrip);

            llTripCount = (LinearLayout)view.FindViewById(Resource.Id.llTripCount);

            btnNO = (Button)view.FindViewById(Resource.Id.btnNO);
            btnYES = (Button)view.FindViewById(Resource.Id.btnYES);

            MemberHomeActivity.MemberAppPageName = "RequestTripForWalk";


            btnPoint1 = (Button)view.FindViewById(Resource.Id.btnPoint1);

            txtLosDescription.Text = Resources.GetString(Resource.String.AreyouAbletoWalk);

            btnNO.Click += BtnNO_Click;
            btnYES.Click += BtnYES_Click;

            TextView[] txtxview = { txtLosText, txtLosDescription, txttripCount, txttrip };
            Button[] buttons = { btnNO, btnYES };
            Button[] buttons1 = { btnPoint1 };
            LinearLayout[] linearlayouts = { llTripCount };


            // Fonts go to the four text views and the YES/NO pair only; btnPoint1 gets just
            // SetButtonColor below, without the radius styling the YES/NO buttons receive.
            Utility.SettingFonts(null, txtxview, buttons);



            // Created lazily from the static context, so context has to be set before the view is
            // built.
            if (utility == null)
            {
                utility = new Utility(context);
            }

            utility.SetButtonRadiusAndColor(buttons);
            utility.SetButtonColor(buttons1);
            utility.SetLinerLayoutColorWithRadius(linearlayouts);

            return view;
        }

        private void BtnYES_Click(object sender, EventArgs e)
        {
            try
            {

                AndroidX.Fragment.App.Fragment DashboardFragment = null;

                DashboardFragment = new RequestTripForAssistantWalkFragment(context);
                // Replace swaps whatever fills content_frame for the assisted-walk step, and
                // AddToBackStack(null) lets Back return to this question. Any exception is caught
                // and dropped, so a failed transaction leaves this screen as it was.
                context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, DashboardFragment, Constants.TabDriverFragment).AddToBackStack(null).Commit();

            }
            catch (Exception)
            {

            }
        }

        private void BtnNO_Click(object sender, EventArgs e)
        {
            try
            {
                AndroidX.Fragment.App.Fragment DashboardFragment = null;

                // Answering no to walking leads to the wheelchair question, pushed on the back
                // stack the same way as the YES path.
                DashboardFragment = new RequestTripForWheelChairFragment(context);
                context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, DashboardFragment, Constants.TabDriverFragment).AddToBackStack(null).Commit();
            }
            catch (Exception)
            {
            }
        }
    }
}
