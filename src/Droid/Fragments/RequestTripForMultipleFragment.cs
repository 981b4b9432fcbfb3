/*
 * Asks a member whether their previously determined level of service still applies when they
 * request a trip. OnCreateView inflates the layout, finds the views, starts the asynchronous fetch
 * in BindSingleString, wires the two answer buttons and styles them through Utility.
 * BindSingleString stores the fetched service on the static trip model and in shared preferences,
 * then shows it in a sentence with the service name and description in bold. Yes moves the flow to
 * RequestTripForCreateTagFragment and No moves it to RequestTripFirstFragment, each replacing the
 * content frame. Both Utility and the fragment transactions go through the static context field.
 */
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Helper;
using MeltaVo.Models.RequestTrip;
using MeltaVo.Models.RequestTrip;
using System;

namespace MeltaVo.Droid.Fragments
{
    class RequestTripForMultipleFragment : Fragment
    {
        /// <summary>
        /// Static, so the most recently constructed instance sets the activity for every instance.
        /// Each instance stores its own host activity here again when it is created.
        /// </summary>
        public static MemberHomeActivity context;
        TextView txtLosText, txtLosDescription, txttripCount, txttrip;
        Button btnNO, btnYES, btnPoint1;
        LinearLayout llTripCount;

        /// <summary>
        /// Created lazily by whichever of OnCreateView or BindSingleString reaches its null check
        /// first. BindSingleString is called before OnCreateView's check, so it normally creates
        /// the instance.
        /// </summary>
        Utility utility;
        public RequestTripForMultipleFragment(MemberHomeActivity context)
        {
            RequestTripForMultipleFragment.context = context;
        }

        /// <summary>
        /// Android uses this constructor when it recreates the fragment, so context is not set
        /// here; OnCreate sets it again.
        /// </summary>
        public RequestTripForMultipleFragment()
        {
            // Required empty public constructor
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // If the host is not a MemberHomeActivity, context keeps whatever value it held
            // before.
            if (Activity is MemberHomeActivity hostActivity)
            {
                context = hostActivity;
            }
        }
        [Obsolete]
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.LOSTrip, container, false);


            txtLosText = view.FindViewById<TextView>(Resource.Id.txtLosText);
            txtLosDescription = view.FindViewById<TextView>(Resource.Id.txtLosDescription);
            btnNO = view.FindViewById<Button>(Resource.Id.btnNO);
            btnYES = view.FindViewById<Button>(Resource.Id.btnYES);
            btnPoint1 = view.FindViewById<Button>(Resource.Id.button1);
            txttripCount = view.FindViewById<TextView>(Resource.Id.trip_count);
            txttrip = view.FindViewById<TextView>(Resource.Id.trip);
            llTripCount = view.FindViewById<LinearLayout>(Resource.Id.linearTripCount);

            MemberHomeActivity.MemberAppPageName = "RequestTripMultiple";


            // Async void, so this returns at its first await and the rest of OnCreateView runs
            // before the text is bound. It must follow the FindViewById calls because it writes to
            // txtLosDescription and, on failure, btnYES.
            BindSingleString();

            btnNO.Click += BtnNO_Click;
            btnYES.Click += BtnYES_Click;

            TextView[] textViewArray = { txtLosText, txtLosDescription, txttripCount, txttrip };
            Button[] buttonArray = { btnNO, btnYES };
            Button[] buttonPointArray = { btnPoint1 };
            LinearLayout[] linearLayoutArray = { llTripCount };

            Utility.SettingFonts(null, textViewArray, buttonArray);
             
            if (utility == null)
            {
                utility = new Utility(context);
            }
            utility.SetButtonRadiusAndColor(buttonArray);
            utility.SetButtonColor(buttonPointArray);
            utility.SetLinerLayoutColorWithRadius(linearLayoutArray);

            return view;
        }

        public async void BindSingleString()
        {
            try
            {
                if (utility == null)
                {
                    utility = new Utility(context);

                }
                PreviousLosDetailsResponse apiResult = new PreviousLosDetailsResponse();
                // The instance created on the line above is discarded and replaced by the awaited
                // result. If the call throws or PreviousLosDetails is null, the catch disables
                // Yes, leaving No as the only way forward.
                apiResult = await utility.PreviousLosDetailsAPI();

                // The service is written into the shared trip model whichever answer the member
                // later gives.
                TripListDetails.memberTripModel.TripModel.LevelOfServiceId = apiResult.PreviousLosDetails.LevelOfServiceId;
                TripListDetails.memberTripModel.TripModel.LevelOfServiceName = apiResult.PreviousLosDetails.LevelOfServiceName;

                string text1 = "We previously determined that you would need ";

                string losName = apiResult.PreviousLosDetails.LevelOfServiceName;
                string text3 = " service" + ". With this service, ";
                string losDescription = apiResult.PreviousLosDetails.LevelOfServiceDescription;
                string text5 =  ". Does this still sound correct?";

                // Commit writes the preference synchronously before the text is built.
                SplashActivity.sharedPreferences.Edit().PutString("RequestTriplosValue", losName).Commit();

                // Convert losname to bold
                SpannableString str3 = new SpannableString(losName);
                str3.SetSpan(new StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, str3.Length(), 0);

                // With name "X" and description "Y", the result reads "We previously determined
                // that you would need X service. With this service, Y. Does this still sound
                // correct?", with X and Y in bold.
                SpannableStringBuilder cs = new SpannableStringBuilder();
                cs.Append(text1);
                cs.Append(str3);
                cs.Append(text3);

                // When there is no description, the sentence becomes "...service. With this
                // service, . Does this still sound correct?".
                if (losDescription != null)
                {
                    SpannableString str5 = new SpannableString(losDescription);
                    str5.SetSpan(new StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, str5.Length(), 0);
                    cs.Append(str5);
                }
                cs.Append(text5);
                txtLosDescription.TextFormatted = cs;

            }
            catch (Exception ex)
            {
                btnYES.Enabled = false;
            }
        }

        private void BtnYES_Click(object sender, EventArgs e)
        {
            try
            {

                Fragment mFragment = null;
                mFragment = new RequestTripForCreateTagFragment(context);
                // Replace swaps the content frame for the next step, and AddToBackStack(null) lets
                // Back return here. Any exception is swallowed, so the tap then does nothing.
                context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, mFragment, Constants.TabDriverFragment).AddToBackStack(null).Commit();

            }
            catch (Exception ex)
            {
            }
        }

        private void BtnNO_Click(object sender, EventArgs e)
        {
            try
            {
                Fragment mFragment = null;
                mFragment = new RequestTripFirstFragment(context);
                // Uses the same transaction and tag as Yes, but starts the trip request over at
                // its first step.
                context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, mFragment, Constants.TabDriverFragment).AddToBackStack(null).Commit();
            }
            catch (Exception ex)
            {
            }
        }


    }
}
