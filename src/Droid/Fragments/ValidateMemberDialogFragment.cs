/*
 * Dialog in which a member enters a device validation code. Validate posts the stored username and
 * the typed code to the VerifyMemberDevice service while an overlay is shown. An IsValid of 1
 * opens SignInActivity, and any other answer shows an invalid-code toast. Cancel only dismisses
 * the dialog.
 */
using System.Collections.Generic;
using System;
using Android.Appwidget;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Helper;
using MeltaVo.Models;
using MeltaVo.Services;
using Newtonsoft.Json;

namespace MeltaVo.Droid.Fragments
{
    public class ValidateMemberDialogFragment : Android.App.DialogFragment, View.IOnClickListener
    {

        private Android.App.Activity context;
        private Button btnCancel,btnValidate;

        private EditText editValidationCode;

        private TextView txtEmailValidation;

        /// <summary>
        /// Parameterless constructor used when Android recreates the fragment itself; context is
        /// then null, and OnCreateView takes it from Activity.
        /// </summary>
        public ValidateMemberDialogFragment()
        {
        }

        public ValidateMemberDialogFragment(Android.App.Activity a)
        {
            context = a;
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Falls back to the hosting activity, so the toast and overlay calls still have a
            // context after the fragment is recreated.
            if (context == null)
            {
                context = Activity;
            }
            View view = inflater.Inflate(Resource.Layout.ValidateMemberDialogFragment, container, false);
            txtEmailValidation = view.FindViewById<TextView>(Resource.Id.txtEmailValidation);
            editValidationCode = view.FindViewById<EditText>(Resource.Id.editValidationCode);
            btnCancel = view.FindViewById<Button>(Resource.Id.btnCancel);
            btnValidate = view.FindViewById<Button>(Resource.Id.btnValidate);

            btnCancel.SetOnClickListener(this);
            btnValidate.SetOnClickListener(this);

            Button[] btnArray = new Button[] { btnValidate,btnCancel};
            EditText[] editArray = new EditText[] { editValidationCode};
            TextView[] txtViewArray = new TextView[] {txtEmailValidation  };
            Utility.SettingFonts(arrBackupEditText:editArray,arrBackupPost:btnArray);

            return view;
        }

        public override void OnActivityCreated(Android.OS.Bundle savedInstanceState)
        {
            // The no-title feature is requested before the base call, which sets the dialog's
            // content; requesting a window feature after content has been added throws.
            Dialog.Window.RequestFeature(Android.Views.WindowFeatures.NoTitle);
            base.OnActivityCreated(savedInstanceState);
        }

        public void OnClick(View v)
        {
            switch (v.Id)

            {
                case Resource.Id.btnCancel:
                    {
                        Dismiss();
                        break;
                    }
               
                case Resource.Id.btnValidate:
                    
                    // VerifyAuthCode is async void, so OnClick returns before the response
                    // arrives.
                    VerifyAuthCode();
                    break;
                    
            }
        }

        /// <summary>
        /// Without a connection it only shows a toast and returns. Any exception is swallowed, and
        /// the finally block dismisses the overlay in every case.
        /// </summary>
        async void VerifyAuthCode()
        {
            try
            {


                using (Utility utility = new Utility(context))
                {

                    bool networkStatus = utility.CheckInternetConnection();
                    if (!networkStatus)
                    {
                        Toast.MakeText(context, Resources.GetString(Resource.String.INTERNET_NOTAVAILABLE), ToastLength.Long).Show();
                        return;
                    }
                    Utility.Show_Overlay(context);
                    List<KeyValuePair<string, string>> postData = new List<KeyValuePair<string, string>>();
                    // The email field is filled from the preference stored under the username key,
                    // or with "" when none is saved.
                    postData.Add(new KeyValuePair<string, string>(Resources.GetString(Resource.String.email), SplashActivity.sharedPreferences.GetString(Resources.GetString(Resource.String.username), "")));
                    // The code is sent exactly as typed, with no trimming.
                    postData.Add(new KeyValuePair<string, string>(Resources.GetString(Resource.String.authCode), editValidationCode.Text));
                    ServiceHelper service = new ServiceHelper();

                    string response = await service.GetRequest("", Resources.GetString(Resource.String.VerifyMemberDevice), true, postData, Resources.GetString(Resource.String.AUTHENTICATION), 1);


                    // A null or empty response is ignored, and the dialog stays as it was.
                    if (!string.IsNullOrEmpty(response))
                    {

                        AuthCodeResponseEntity objDriverResponseEntity = JsonConvert.DeserializeObject<AuthCodeResponseEntity>(response);
                        {
                            if (objDriverResponseEntity.IsValid == 1)
                            {
                                Intent intent = new Intent(context, typeof(SignInActivity));

                                // With ClearTop, if SignInActivity is already in the task, the
                                // activities above it are finished rather than a new copy being
                                // stacked on top.
                                intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop);
                                this.StartActivity(intent);

                            }
                            else
                            {
                                // Any IsValid value other than 1 is treated as a rejected code.
                                Toast.MakeText(context, Resources.GetString(Resource.String.INVALID_AUTH_CODE), ToastLength.Long).Show();
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                if (Utility.overlay != null)
                    Utility.overlay.Dismiss();
            }
        }



    }
}
