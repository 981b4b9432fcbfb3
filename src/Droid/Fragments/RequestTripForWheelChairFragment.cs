/*
 * Asks the member a wheelchair question and answers with a confirmation popup whose text shows the
 * service type in bold. YES proposes Wheelchair service; confirming stores that level of service
 * in shared preferences and on TripListDetails.memberTripModel, then moves to
 * RequestTripForCreateTagFragment. NO explains that Gurney or Ambulance service has to be booked
 * by phone and offers to open the dialer with the call-center number. CallTheCallCenter fetches
 * that number asynchronously when the view is created and keeps it in callCenterNumber. The NO
 * message and the dial action read it only when pressed.
 */
using Android.App;
using Android.Content;
using Android.Locations;
using Android.Runtime;
using Android.Telephony;
using Android.Text;
using Android.Text.Style;
using Android.Widget;
using AndroidX.Fragment.App;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Adapter;
using MeltaVo.Droid.Helper;
using MeltaVo.Enums;
using MeltaVo.Models.RequestTrip;
using Newtonsoft.Json;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace MeltaVo.Droid.Fragments
{
    [ExcludeFromCodeCoverage]
    class RequestTripForWheelChairFragment : AndroidX.Fragment.App.Fragment
    {
        /// <summary>
        /// Shared by all instances; set by the constructor and replaced in OnCreate when the host
        /// activity is a MemberHomeActivity.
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

        public string requestTripcallCenter = string.Empty;
        /// <summary>
        /// Empty until CallNumberAPI's result arrives; BtnNO_Click and the CALL button read
        /// whatever it holds at the moment they are pressed.
        /// </summary>
        string callCenterNumber = string.Empty;

        public RequestTripForWheelChairFragment(MemberHomeActivity context)
        {
            RequestTripForWheelChairFragment.context = context;
        }

        /// <summary>
        /// Leaves the shared static context untouched; OnCreate fills it from the attached
        /// activity.
        /// </summary>
        public RequestTripForWheelChairFragment()
        {

        }

        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            context = Activity as MemberHomeActivity ?? context;
        }

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.RRequestTripForWheelChair, container, false);

            txtLosText = (TextView)view.FindViewById(Resource.Id.txtLosText);
            txtLosDescription = (TextView)view.FindViewById(Resource.Id.txtLosDescription);

            txttripCount = (TextView)view.FindViewById<TextView>(Resource.Id.txttripCount);
            txttrip = (TextView)view.FindViewById<TextView>(Resource.Id.txttrip);

            llTripCount = (LinearLayout)view.FindViewById(Resource.Id.llTripCount);

            btnNO = (Button)view.FindViewById(Resource.Id.btnNO);
            btnYES = (Button)view.FindViewById(Resource.Id.btnYES);
            btnPoint1 = (Button)view.FindViewById(Resource.Id.btnPoint1);

            MemberHomeActivity.MemberAppPageName = "RequestTripForWheelChair";

            btnNO.Click += BtnNO_Click;
            btnYES.Click += BtnYES_Click;

            // Read from the shared preferences opened by SplashActivity under the key
            // RequestTripcallCenter; null when the key is absent.
            requestTripcallCenter = SplashActivity.sharedPreferences.GetString("RequestTripcallCenter", null);


            // Not awaited: OnCreateView returns while the number request is still running, and the
            // result lands in callCenterNumber later.
            CallTheCallCenter();


            TextView[] txtxview = { txtLosText, txtLosDescription, txttripCount, txttrip };
            Button[] buttons = { btnNO, btnYES };
            Button[] buttons1 = { btnPoint1 };
            LinearLayout[] linearlayouts = { llTripCount };


            Utility.SettingFonts(null, txtxview, buttons);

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
            string header = Resources.GetString(Resource.String.ScoringResultHeader);

            string bodyTextWithOutBold = "It appears you will need ";
            string bodyTextWithBold = "Wheelchair";
            string bodyLasttextWithOutBold =
                " service. With this service, the driver will meet you at the door of your residence, assist you to the vehicle, and at your destination, assist you to your appointment. During the entire transport, you may remain seated in your wheelchair. Does this sound correct?";

            // The span covers the whole word, from 0 to its length, and appending the
            // SpannableString keeps it. The popup therefore reads "It appears you will need
            // Wheelchair service..." with only Wheelchair in bold.
            SpannableString spanWithBold = new SpannableString(bodyTextWithBold);
            spanWithBold.SetSpan(new StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, spanWithBold.Length(), 0);

            SpannableStringBuilder mutableBoldString = new SpannableStringBuilder();
            mutableBoldString.Append(bodyTextWithOutBold);
            mutableBoldString.Append(spanWithBold);
            mutableBoldString.Append(bodyLasttextWithOutBold);


            // "Wheelchair" is passed as losValue, which is what SetLOSValue saves if the member
            // confirms.
            CustomCancellationPopup(header, mutableBoldString, bodyTextWithBold);

        }

        private void BtnNO_Click(object sender, EventArgs e)
        {
            string header = Resources.GetString(Resource.String.ScoringResultHeader);

            string bodyTextWithOutBold = "It appears you will need ";
            string bodyTextWithBold = "Gurney";
            string bodyTextWithOutBold1 =
                " or ";
            string bodyTextWithBold1 = "Ambulance";

            string bodyLasttextWithBold = " service, which cannot be scheduled in the app. To schedule your transportation, please call in at ";

            string bodyLasttextWithOutBold = callCenterNumber;

            // There are three bold segments: Gurney, Ambulance and the call-center number at the
            // end. The joining text between them stays plain.
            SpannableString spanWithBold = new SpannableString(bodyTextWithBold);
            spanWithBold.SetSpan(new StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, spanWithBold.Length(), 0);

            SpannableString spanWithBold1 = new SpannableString(bodyTextWithBold1);
            spanWithBold1.SetSpan(new StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, spanWithBold1.Length(), 0);

            SpannableString spanWithBold2 = new SpannableString(bodyLasttextWithOutBold);
            spanWithBold2.SetSpan(new StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, spanWithBold2.Length(), 0);

            SpannableStringBuilder mutableBoldString = new SpannableStringBuilder();
            mutableBoldString.Append(bodyTextWithOutBold);
            mutableBoldString.Append(spanWithBold);
            mutableBoldString.Append(bodyTextWithOutBold1);
            mutableBoldString.Append(spanWithBold1);
            mutableBoldString.Append(bodyLasttextWithBold);
            mutableBoldString.Append(spanWithBold2);

            // losValue is null and wheelChailNoOption is true, so the acting button dials the call
            // center instead of calling SetLOSValue.
            CustomCancellationPopup(header, mutableBoldString, null, true);
        }

        /// <summary>
        /// Builds and shows a modal dialog from the CustomPopup layout with the given header and
        /// formatted body. The button found as btnnoPopUp is the one that acts: with
        /// wheelChailNoOption it reads CALL and opens the dialer, otherwise it reads YES and saves
        /// losValue. The button found as btnyesPopUp reads BACK or NO and only closes the dialog.
        /// Any exception while building shows a SomethingWentWrong toast.
        /// </summary>
        public void CustomCancellationPopup(string popUpHeader, SpannableStringBuilder spanStringBuilderPopUpBody, string losValue, bool wheelChailNoOption = false)
        {
            try
            {
                Dialog dialog = new Dialog(Context);
                dialog.RequestWindowFeature(1);
                dialog.SetContentView(Resource.Layout.CustomPopup);
                dialog.Show();

                RelativeLayout relLayout = (RelativeLayout)dialog.FindViewById(Resource.Id.popUp);
                TextView txtBody = (TextView)dialog.FindViewById(Resource.Id.popupbody);
                TextView txtHeader = (TextView)dialog.FindViewById(Resource.Id.popupheader);

                Button btnYES = (Button)dialog.FindViewById(Resource.Id.btnyesPopUp);
                Button btnNo = (Button)dialog.FindViewById(Resource.Id.btnnoPopUp);

                txtHeader.Text = popUpHeader;
                txtBody.TextFormatted = spanStringBuilderPopUpBody;

                if (wheelChailNoOption)
                {
                    btnNo.Text = "CALL";
                    btnYES.Text = "BACK";
                }
                else
                {
                    btnNo.Text = "YES";
                    btnYES.Text = "NO";
                }

                Button[] buttons = { btnYES, btnNo };
                if (utility == null)
                {
                    utility = new Utility(context);
                }
                // SetColorCode runs before the ConstantValues header red, green and blue
                // components are read for the popup background.
                utility.SetColorCode();
                relLayout.SetBackgroundColor(Android.Graphics.Color.Rgb(ConstantValues.HeaderRed, ConstantValues.HeaderGreen,
                    ConstantValues.HeaderBlue));
                utility.SetButtonRadiusAndColor(buttons);

                btnYES.Click += (a, e) =>
                {
                    dialog.Hide();
                    dialog.Dismiss();

                };

                btnNo.Click += (a, e) =>
                {

                    if (wheelChailNoOption)
                    {
                        // ActionDial only opens the dialer with the number filled in; the member
                        // still places the call. The URI is the PhoneNumber string resource
                        // followed by callCenterNumber, so an empty number leaves just the
                        // resource text.
                        Android.Net.Uri uri = Android.Net.Uri.Parse(Resources.GetString(Resource.String.PhoneNumber) + callCenterNumber);
                        Intent intent = new Intent(Intent.ActionDial, uri);
                        StartActivity(intent);
                    }
                    else
                    {
                        SetLOSValue(losValue);
                    }
                    // Runs after the dial intent or the SetLOSValue transaction has been issued,
                    // so the dialog closes on both paths.
                    dialog.Hide();
                    dialog.Dismiss();

                };

                // With cancelable off, Back and taps outside do not close the popup; only its two
                // buttons do.
                dialog.SetCancelable(false);

            }

            catch (Exception)
            {
                Toast.MakeText(context, Resources.GetString(Resource.String.SomethingWentWrong), ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Saves the level of service under RequestTriplosValue with Commit, which writes
        /// synchronously, and copies it onto TripListDetails.memberTripModel.TripModel. It then
        /// replaces content_frame with the create-tag step, keeping this screen on the back stack.
        /// </summary>
        public void SetLOSValue(string losValue)
        {
            SplashActivity.sharedPreferences.Edit().PutString("RequestTriplosValue", losValue).Commit();
            TripListDetails.memberTripModel.TripModel.LevelOfServiceName = losValue;

            //Calling Create tag fragment
            AndroidX.Fragment.App.Fragment DashboardFragment = null;
            DashboardFragment = new RequestTripForCreateTagFragment(context);
            context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, DashboardFragment, Constants.TabDriverFragment).AddToBackStack(null).Commit();

        }

        /// <summary>
        /// async void, so callers cannot await it or observe its errors. A failure shows the
        /// NetworkConnectionMessage toast and leaves callCenterNumber empty.
        /// </summary>
        public async void CallTheCallCenter()
        {
            try
            {
                if (utility == null)
                {
                    utility = new Utility(context);
                }

                callCenterNumber = await utility.CallNumberAPI();
            }
            catch (Exception)
            {
                Toast.MakeText(context, Resource.String.NetworkConnectionMessage, ToastLength.Long).Show();
            }
        }
    }
}
