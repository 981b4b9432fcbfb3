/*
 * Asks the member a yes/no question and turns the answer into a level-of-service category. Yes
 * gives "Ambulatory Door to Door" and No gives "Ambulatory Curb to Curb". Either answer opens a
 * confirmation dialog that describes the service with the category in bold. Only confirming stores
 * the category, in shared preferences and in the trip model, and then swaps in the tag-creation
 * fragment. The host activity sits in a static field, and the Utility helper is created lazily and
 * shared by the view setup and the dialog.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Helper;
using MeltaVo.Enums;
using static Android.Graphics.Color;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace MeltaVo.Droid.Fragments
{
    class RequestTripForAssistantWalkFragment : Fragment
    {
        #region Instance Vars

        /// <summary>
        /// Static, so every instance shares it. The constructor sets it and OnCreate may overwrite
        /// it. Utility, the error toast and the fragment transaction in SetLOSValue all read it.
        /// </summary>
        public static MemberHomeActivity context;
        TextView txtLosText, txtLosDescription, txttripCount, txttrip;
        Button btnNO, btnYES, btnPoint1;
        LinearLayout llTripCount;
        Utility utility;

        #endregion
        #region Constructor

        public RequestTripForAssistantWalkFragment(MemberHomeActivity context)
        {
            RequestTripForAssistantWalkFragment.context = context;
        }
        /// <summary>
        /// Used when Android recreates the fragment itself; context then keeps its earlier static
        /// value until OnCreate runs.
        /// </summary>
        public RequestTripForAssistantWalkFragment() { }

        #endregion

        #region Create Method

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // If Activity is null or not a MemberHomeActivity, the null-coalescing operator keeps
            // the value already stored by the constructor.
            context = Activity as MemberHomeActivity ?? context;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragmentTripCountLOS, container, false);

            #region CastControls

            txtLosText = view.FindViewById<TextView>(Resource.Id.txtLosText);
            txtLosDescription = view.FindViewById<TextView>(Resource.Id.txtLosDescription);
            txttripCount = view.FindViewById<TextView>(Resource.Id.txttripCount);
            txttrip = view.FindViewById<TextView>(Resource.Id.txttrip);
            llTripCount = view.FindViewById<LinearLayout>(Resource.Id.llTripCount);

            btnNO = view.FindViewById<Button>(Resource.Id.btnNO);
            btnYES = view.FindViewById<Button>(Resource.Id.btnYES);
            btnPoint1 = view.FindViewById<Button>(Resource.Id.btnPoint1);


            #endregion

            MemberHomeActivity.MemberAppPageName = "RequestTripForAssitantWalk";
            #region ClickEvent

            btnNO.Click += BtnNO_Click;
            btnYES.Click += BtnYES_Click;

            #endregion

            TextView[] updatedtextViewArraryWithFonts = { txtLosText, txtLosDescription, txttripCount, txttrip };
            Button[] updatedbuttonViewGroup = { btnNO, btnYES };
            // btnPoint1 gets colour only, through SetButtonColor, not the radius styling the
            // Yes/No buttons get.
            Button[] updatedbuttonViewGroupWithPointInput = { btnPoint1 };
            LinearLayout[] updatedLinerLayoutViewGroup = { llTripCount };
            // Fonts are applied to the four text views and the Yes/No buttons; btnPoint1 and the
            // layout are not passed here.
            Utility.SettingFonts(null, updatedtextViewArraryWithFonts, updatedbuttonViewGroup);

            #region DynamicColorCode
            // The same null check appears in CustomCancellationPopup, so whichever runs first
            // creates the helper with the host activity.
            if (utility == null)
            {
                utility = new Utility(context);
            }
            utility.SetButtonRadiusAndColor(updatedbuttonViewGroup);

            utility.SetButtonColor(updatedbuttonViewGroupWithPointInput);

            utility.SetLinerLayoutColorWithRadius(updatedLinerLayoutViewGroup);
            #endregion

            return view;
        }

        #endregion

        #region AlertPopUp
        /// <summary>
        /// Yes maps to the door-to-door category; the text is built as plain prefix, bold category,
        /// plain suffix.
        /// </summary>
        private void BtnYES_Click(object sender, EventArgs e)
        {
            var popUpHeaderMsg = Resources.GetString(Resource.String.txtLOS);
            string bodyMsg = "It appears you will need ";
            string losCategory = "Ambulatory Door to Door";
            string bodyMsg1 = " service. With this service, the driver will meet you at the door of your residence, assist you to the vehicle, and at your destination, assist you to your appointment. Does this sound correct?";

            SpannableString spannableString = new SpannableString(losCategory);
            // The bold span runs from 0 to the category's own length (23 characters here), so once
            // appended only the category is bold.
            spannableString.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, spannableString.Length(), 0);

            SpannableStringBuilder spanstringbuilder = new SpannableStringBuilder();
            spanstringbuilder.Append(bodyMsg);
            spanstringbuilder.Append(spannableString);
            spanstringbuilder.Append(bodyMsg1);
            CustomCancellationPopup(popUpHeaderMsg, spanstringbuilder, losCategory);

        }

        /// <summary>
        /// No maps to the curb-to-curb category, built the same way as in BtnYES_Click.
        /// </summary>
        private void BtnNO_Click(object sender, EventArgs e)
        {
            var popUpHeaderMsg = Resources.GetString(Resource.String.txtLOS);
            string bodyMsg = "It appears you will need ";
            string losCategory = "Ambulatory Curb to Curb";
            string bodyMsg1 = " service. With this service, the driver will meet you at the curb of your pickup location and take you to the curb of your drop-off location. The driver will not be expected to assist you to or from the vehicle. Does this sound correct?";

            SpannableString spannableString = new SpannableString(losCategory);
            spannableString.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, spannableString.Length(), 0);

            SpannableStringBuilder spanstringbuilder = new SpannableStringBuilder();
            spanstringbuilder.Append(bodyMsg);
            spanstringbuilder.Append(spannableString);
            spanstringbuilder.Append(bodyMsg1);
            CustomCancellationPopup(popUpHeaderMsg, spanstringbuilder, losCategory);
        }


        /// <summary>
        /// Builds and shows a confirmation dialog for the chosen category. Its YES button commits
        /// the category through SetLOSValue; its NO button only closes the dialog, so the member
        /// can answer the question again.
        /// </summary>
        public void CustomCancellationPopup(string popUpHeader, SpannableStringBuilder spanStringBuilderPopUpBody, string losValue)
        {
            try
            {
                Dialog dialog = new Dialog(Context);
                dialog.RequestWindowFeature(1);
                dialog.SetContentView(Resource.Layout.AlertPopUp);
                dialog.Show();

                var txtalert_title = dialog.FindViewById<RelativeLayout>(Resource.Id.headerpopup);

                var txtpopUpHeader = dialog.FindViewById<TextView>(Resource.Id.txtpopUpHeader);
                var txtpopUpBody = dialog.FindViewById<TextView>(Resource.Id.txtpopUpBody);
                // The view with id btnYes is labelled "NO" and only closes the dialog; the view
                // with id btnNo is labelled "YES" and commits the value.
                var btncancelore = dialog.FindViewById<Button>(Resource.Id.btnYes);
                var btnyesore = dialog.FindViewById<Button>(Resource.Id.btnNo);

                txtpopUpHeader.Text = popUpHeader;
                txtpopUpBody.TextFormatted = spanStringBuilderPopUpBody;
                btnyesore.Text = "YES";
                btncancelore.Text = "NO";

                Button[] updatedbuttonViewGroup = { btncancelore, btnyesore };
                if (utility == null)
                {
                    utility = new Utility(context);
                }
                // Runs before the header background is set from ConstantValues' red, green and
                // blue components.
                utility.SetColorCode();
                txtalert_title.SetBackgroundColor(Rgb(ConstantValues.HeaderRed, ConstantValues.HeaderGreen, ConstantValues.HeaderBlue));
                utility.SetButtonRadiusAndColor(updatedbuttonViewGroup);

                //No
                btncancelore.Click += (object sender, EventArgs e) =>
                {
                    // Closes the dialog without storing anything.
                    dialog.Hide();
                    dialog.Dismiss();
                };

                //Yes
                btnyesore.Click += (object sender, EventArgs e) =>
                {
                    // The value is stored and navigation starts before the dialog closes.
                    SetLOSValue(losValue);
                    dialog.Hide();
                    dialog.Dismiss();
                };

                // The back key and outside taps can't close the dialog, so only its two buttons
                // can.
                dialog.SetCancelable(false);
            }
            catch (Exception ex)
            {
                // Any exception while building or wiring the dialog shows a generic message
                // instead; the dialog may already be on screen by then.
                Toast.MakeText(context, Resources.GetString(Resource.String.appCrashMessage), ToastLength.Long).Show();
            }

        }
        #endregion

        #region Method
        /// <summary>
        /// Commit writes the preference synchronously under "RequestTriplosValue". The same value
        /// is copied onto the shared trip model for later screens.
        /// </summary>
        public void SetLOSValue(string losValue)
        {
            SplashActivity.sharedPreferences.Edit().PutString("RequestTriplosValue", losValue).Commit();
            MeltaVo.Models.RequestTrip.TripListDetails.memberTripModel.TripModel.LevelOfServiceName = losValue;

            Fragment nextFragment = null;

            nextFragment = new RequestTripForCreateTagFragment(context);

            // Replaces the content frame with the next fragment under the
            // Constants.TabDriverFragment tag. Adding it to the back stack means Back returns
            // here.
            context.SupportFragmentManager.BeginTransaction()
                 .Replace(Resource.Id.content_frame, nextFragment, Constants.TabDriverFragment)
                 .AddToBackStack(null) //Back button is pressed
                 .Commit();
        }
        #endregion
    }
}
