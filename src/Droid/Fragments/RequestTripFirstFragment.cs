/*
 * Opens a member's trip request: it explains that a few questions will set the level of service,
 * with that phrase in bold. It then styles the views through Utility. Next replaces the content
 * frame with RequestTripForWalkFragment on the back stack. It also records "RequestTripFirst" as
 * the activity's current page name.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.Core.App;
using AndroidX.Fragment.App;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Helper;
using Java.Lang;
using System;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace MeltaVo.Droid.Fragments
{
    class RequestTripFirstFragment: Fragment
    {
        /// <summary>
        /// This field is static, so every instance shares it; the last constructor call or OnCreate
        /// overwrites it.
        /// </summary>
        public static MemberHomeActivity context;
        private TextView txtLosText;
        private TextView txtLosDescription;
        private TextView txttripCount;
        private TextView txttrip;
        private Button btnNext;
        private Button btnPoint1;
        private LinearLayout llTripCount;
        private Utility utility;

        public RequestTripFirstFragment(MemberHomeActivity context)
        {
            RequestTripFirstFragment.context = context;
        }

        public RequestTripFirstFragment(){}

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The live host activity is preferred, and the static value is kept only when the host
            // is not a MemberHomeActivity.
            context = Activity as MemberHomeActivity ?? context;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.RequestTripFirst, container, false);

            txtLosText = view.FindViewById<TextView>(Resource.Id.txtLosText);
            txtLosDescription = view.FindViewById<TextView>(Resource.Id.txtLosDescription);
            txttripCount = view.FindViewById<TextView>(Resource.Id.txttripCount);
            txttrip = view.FindViewById<TextView>(Resource.Id.txttrip);
            btnNext = view.FindViewById<Button>(Resource.Id.btnNext);
            llTripCount = view.FindViewById<LinearLayout>(Resource.Id.llTripCount);
            MemberHomeActivity.MemberAppPageName = "RequestTripFirst";
            btnPoint1 = view.FindViewById<Button>(Resource.Id.btnPoint1);

            string text = "In order to provide you with the best service, we will need to ask you a few questions to determine your ";
            string text1 = "level of service.";

            var spannable = new SpannableString(text1);
            // The bold span runs from 0 to the full length of text1, so only "level of service."
            // is bold once it is appended after text.
            spannable.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, spannable.Length(), 0);

            var builder = new SpannableStringBuilder();
            builder.Append(text);
            builder.Append(spannable);
            txtLosDescription.TextFormatted = builder;

            btnNext.Click += BtnNext_Click;

            TextView[] textViews = { txtLosText, txtLosDescription, txttripCount, txttrip  };
            Button[] button = { btnNext};
            Button[] point = {btnPoint1};
            LinearLayout[] linearLayouts= { llTripCount};
            Utility.SettingFonts(null,textViews,button);
            // One Utility is created per instance and reused if the view is inflated again.
            if(utility==null)
                utility = new Utility(context);
            utility.SetButtonRadiusAndColor(button);
            utility.SetButtonColor(point);
            utility.SetLinerLayoutColorWithRadius(linearLayouts);
            return view;
        }

        private void BtnNext_Click(object sender, EventArgs e)
        {
            Fragment fragment = null;
            // The host is cast to MemberHomeActivity for the next fragment; this throws if the
            // host is some other activity. The member screens use the content_frame container, not
            // the provider screens' contentFrame.
            fragment = new RequestTripForWalkFragment((MemberHomeActivity)Activity);
            Activity.SupportFragmentManager.BeginTransaction().
                Replace(Resource.Id.content_frame, fragment, Constants.TabDriverFragment).AddToBackStack(null).Commit();
        }
    }
}
