/*
 * Shows the member settings screen, with switches for location permission, push notifications and
 * fingerprint, a font size picker and a save action. OnCreateView loads the device permission
 * state, the notification state and the stored preferences into the views before it attaches the
 * change handlers. OnResume syncs the two permission switches again when the user returns from
 * system settings. Turning the location or push switch opens this app's system settings page, and
 * two static counters tell a user toggle apart from the handler's own follow-up change. Saving
 * packs both switch states and the stored driver id into a MemberConfigurationEntity and sends it
 * through Utility.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Runtime;
using AndroidX.Core.App;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Helper;
using MeltaVo.Enums;
using MeltaVo.Models.MemberModel;
using System;
using System.Collections.Generic;
using System.Text;
using Application = Android.App.Application;
using Fragment = AndroidX.Fragment.App.Fragment;
using Uri = Android.Net.Uri;

namespace MeltaVo.Droid.Fragments
{
    /// <summary>  
    /// This class can be used by Member to Configure the App settings.  
    /// </summary>    
    public class MemberSetttingFragment : Fragment, View.IOnClickListener
    {
        #region Declaration

        /// <summary>
        /// Heading variables
        /// </summary>
        private TextView txtConfigureSettings, txtHeading, txtPushNotifications, txtLocations, txtFontSize, txtFonSizeValue, txtFingerprint;
        /// <summary>
        /// Button declaration
        /// </summary>
        private Button btnSaveSettings, btnBack;

        /// <summary>
        /// SwitchCommpat declaration
        /// </summary>
        private SwitchCompat switchPush, switchLocations, switchFingerPrint;

        /// <summary>
        /// more variable
        /// </summary>
        private Android.App.Activity context;

        /// <summary>
        /// Count variable for checking the location service presence
        /// </summary>
        public static int locationServiceCount = 1;


        /// <summary>
        /// Count variable for checking the Push notification presence
        /// </summary>
        public static int PushNotificationServiceCount = 1;



        /// <summary>
        /// more variabls
        /// </summary>
        public bool locationCheck, iSlocation, isPushNotification, locationSettingCheck, checkFingerprint;

        /// <summary>
        /// more declaration
        /// </summary>
        private MemberHomeActivity memberHomeActivity;

        /// <summary>
        /// more declaration
        /// </summary>
        private MemberConfigurationEntity memberConfigurationEntity;

        /// <summary>
        /// more declaration
        /// </summary>
        private Utility utility1;

        /// <summary>
        /// more declaration
        /// </summary>
        private ArrayAdapter<string> adapter;

        /// <summary>
        /// more declaration
        /// </summary>
        private Spinner spinner1;
        /// <summary>
        /// Last position chosen in the font size spinner; spinner_ItemSelected sets it before
        /// reading the item text.
        /// </summary>
        private int spinerPosition;
        /// <summary>
        /// Font size name shown in the label and stored under the "FontSizeValue" preference.
        /// OnCreateView loads it with "Regular" as the default, and every spinner selection
        /// overwrites it, so Submit in the popup saves whatever was picked last.
        /// </summary>
        private string fontSizeSelected;
        #region Location Services String Declaration

        /// <summary>
        /// Declaration of LOCATION services string
        /// </summary>
        private readonly string[] PermissionsLocation =
     {
       Android.Manifest.Permission.AccessCoarseLocation,
       Android.Manifest.Permission.AccessFineLocation,
        };
        #endregion

        #endregion

        #region Permssion for Device Notificaiton

        /// <summary>
        /// Defining Permission for Notification
        /// </summary>
        private readonly string[] PermissionsNotification =
        {
        Android.Manifest.Permission.AccessNotificationPolicy,
        };

        #endregion

        #region Constructor
        /// <summary>
        /// Keeps the hosting activity for toasts, permission checks and launching settings; with the
        /// parameterless constructor it is taken from the hosting activity in OnCreate.
        /// </summary>
        public MemberSetttingFragment(Android.App.Activity context)
        {
            this.context = context;
        }

        /// <summary>
        /// Used when the system recreates the fragment; context is then set in OnCreate.
        /// </summary>
        public MemberSetttingFragment() { }
        #endregion
        /// <summary>
        /// Overday Oncreate method
        /// </summary>
        /// <param name="savedInstanceState"></param>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // OnCreate runs before OnCreateView, so every later use of context (permission checks,
            // toasts, Utility, StartActivity) gets the hosting activity even when the fragment was
            // recreated.
            if (context == null)
            {
                context = Activity;
            }

        }

        /// <summary>
        /// Overrdidable method
        /// </summary>
        /// <param name="inflater"></param>
        /// <param name="container"></param>
        /// <param name="savedInstanceState"></param>
        /// <returns></returns>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflated outside the try, so the view is still returned if wiring a control below
            // throws; controls after the failing line are then left without values or handlers.
            View view = inflater.Inflate(Resource.Layout.MemberFragmentLayout, container, false);
            try
            {
                //initializing elements
                txtHeading = (TextView)view.FindViewById(Resource.Id.txtHeading);
                txtConfigureSettings = (TextView)view.FindViewById(Resource.Id.txtConfigureSettings);
                txtPushNotifications = (TextView)view.FindViewById(Resource.Id.txtPushNotifications);
                txtLocations = (TextView)view.FindViewById(Resource.Id.txtLocations);
                txtFingerprint = (TextView)view.FindViewById(Resource.Id.txtFingerprint);
                btnSaveSettings = (Button)view.FindViewById(Resource.Id.btnSaveSettings);
                btnBack = (Button)view.FindViewById(Resource.Id.btnBack);
                switchPush = (SwitchCompat)view.FindViewById(Resource.Id.switchPush);
                switchLocations = (SwitchCompat)view.FindViewById(Resource.Id.switchLocations);
                switchFingerPrint = (SwitchCompat)view.FindViewById(Resource.Id.switchFingerPrint);
                txtFontSize = (TextView)view.FindViewById(Resource.Id.txtFontSize);
                txtFonSizeValue = (TextView)view.FindViewById(Resource.Id.txtFontSizeValue);
                // Records in MemberHomeActivity's static page name that the settings page is the
                // one showing.
                MemberHomeActivity.MemberAppPageName = "SETTINGS";

                //Setting switch status from device permissions
                bool locationStatus = SetLocationStatus();
                // These values are set before the CheckedChange handlers are attached at the end
                // of this method, so they neither advance the static counters nor open settings.
                switchLocations.Checked = locationStatus;
                switchPush.Checked = checkNotificationEnable();

                // When Constants.isFingerprintOnDevice is true, the stored fingerprint request
                // flag is forced to false, and the fingerprint label and switch are hidden but
                // keep their layout space (Invisible, not Gone).
                if (Constants.isFingerprintOnDevice == true)
                {
                    SplashActivity.sharedPreferences.Edit().PutBoolean
                            (Resources.GetString(Resource.String.RequestFingerOnKey), false).Commit();
                    txtFingerprint.Visibility = ViewStates.Invisible;
                    switchFingerPrint.Visibility = ViewStates.Invisible;
                }
                else
                {
                    // Otherwise the switch shows the stored flag, which is false when the key was
                    // never written.
                    checkFingerprint = SplashActivity.sharedPreferences.GetBoolean
                                 (Resources.GetString(Resource.String.RequestFingerOnKey), false);
                    if (checkFingerprint == true)
                    {
                        switchFingerPrint.Checked = checkFingerprint;
                    }
                    else
                    {
                        switchFingerPrint.Checked = checkFingerprint;
                    }
                }
                // SetFontSize's caller in the popup writes this same key, so the label shows the
                // last saved size.
                fontSizeSelected = SplashActivity.sharedPreferences.GetString("FontSizeValue", "Regular");
                txtFonSizeValue.Text = fontSizeSelected;



                //shows and hides the button
                btnSaveSettings.Visibility = ViewStates.Invisible;
                Button[] button = { btnSaveSettings };
                TextView[] textview = { txtConfigureSettings, txtHeading, txtPushNotifications, txtLocations, txtFontSize, txtFonSizeValue };
                Utility.SettingFonts(null, textview, button);
                // utility1 is created lazily with the hosting activity, and the same null guard is
                // repeated wherever utility1 is used.
                if (utility1 == null)
                {
                    utility1 = new Utility(context);
                }
                utility1.SetButtonRadiusAndColor(button);
                //events
                btnSaveSettings.SetOnClickListener(this);
                btnBack.SetOnClickListener(this);
                txtFonSizeValue.SetOnClickListener(this);
                // OnResume detaches and reattaches the location and push handlers around its own
                // updates; the fingerprint handler stays attached the whole time.
                switchPush.CheckedChange += SwitchPush_CheckedChange;
                switchLocations.CheckedChange += SwitchLocations_CheckedChange;
                switchFingerPrint.CheckedChange += SwitchFingerPrint_CheckedChange;
            }
            catch (Exception e)
            {
                Toast.MakeText(context, e.StackTrace, ToastLength.Long).Show();
            }
            return view;
        }

        /// <summary>
        /// on click event method
        /// </summary>
        /// <param name="v"></param>
        public void OnClick(View v)
        {
            // Dispatches on the clicked view's resource id; any other id does nothing.
            switch (v.Id)
            {
                case Resource.Id.btnSaveSettings:
                    SaveLocationNotificationServices();
                    break;

                //Calling pop up for selecting font size.
                case Resource.Id.txtFontSizeValue:
                    OpenFontSizePopup();
                    break;

                //on pressing back button
                case Resource.Id.btnBack:
                    break;
            }
        }

        /// <summary>
        /// Opens the pop up for selecting the font size
        /// </summary>
        public void OpenFontSizePopup()
        {
            try
            {

                // These strings are both the text shown and the value stored and passed to
                // SetFontSize, so a stored value outside this list is not found by GetPosition.
                List<string> fontSizeList = new List<string>();
                fontSizeList.Add("Regular");
                fontSizeList.Add("Large");
                Dialog dialog = new Dialog(Context);
                dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
                dialog.SetContentView(Resource.Layout.RateDialog);
                dialog.Show();
                RelativeLayout headerRelativeLayout = (RelativeLayout)dialog.FindViewById(Resource.Id.headerRelativeLayout);
                TextView txtHeader = dialog.FindViewById<TextView>(Resource.Id.txtHeader);
                Spinner spn = dialog.FindViewById<Spinner>(Resource.Id.spinner);
                // The adapter uses the same layout for the closed spinner and for its dropdown
                // rows.
                adapter = new ArrayAdapter<string>(context, Resource.Layout.support_simple_spinner_dropdown_item, fontSizeList);
                adapter.SetDropDownViewResource(Resource.Layout.support_simple_spinner_dropdown_item);
                spn.Adapter = adapter;
                // The handler updates fontSizeSelected whenever an item is selected in this
                // spinner.
                spn.ItemSelected += spinner_ItemSelected;
               
                // Preselects the current size by matching its string, so "Large" gives position 1.
                spn.SetSelection(adapter.GetPosition(fontSizeSelected));
                Button btnSubmit = dialog.FindViewById<Button>(Resource.Id.btnSubmit);
                Button btnCancel = dialog.FindViewById<Button>(Resource.Id.btnCancel);
                Button[] buttons = { btnSubmit, btnCancel };
                if (utility1 == null)
                {
                    utility1 = new Utility(context);
                }
                utility1.SetColorCode();

                headerRelativeLayout.SetBackgroundColor(Android.Graphics.Color.Rgb(ConstantValues.HeaderRed, ConstantValues.HeaderGreen, ConstantValues.HeaderBlue));
                utility1.SetButtonRadiusAndColor(buttons);

                // Submit saves the last spinner choice: it updates the label, stores the value
                // under "FontSizeValue" and then applies it through SetFontSize. Hide keeps the
                // dialog object instead of dismissing it.
                btnSubmit.Click += (object e, EventArgs a) =>
                {
                    dialog.Hide();
                    txtFonSizeValue.Text = fontSizeSelected;
                    SplashActivity.sharedPreferences.Edit().PutString("FontSizeValue", fontSizeSelected).Commit();
                    utility1.SetFontSize();
                };

                btnCancel.Click += (object e, EventArgs a) =>
                {
                    dialog.Hide();
                };
                // Not cancelable, so the back key and touches outside cannot close it; only Submit
                // or Cancel hides it.
                dialog.SetCancelable(false);


            }
            catch (Exception e)
            {

                // Any failure while building the popup shows a generic error toast instead of the
                // popup.
                Toast.MakeText(context, Resource.String.something_went_wrong, ToastLength.Long).Show();
            }
        }
        /// <summary>
        /// Reads the item from the spinner that raised the event, so the value is the displayed
        /// string.
        /// </summary>
        private void spinner_ItemSelected(object sender, Android.Widget.AdapterView.ItemSelectedEventArgs e)
        {
            spinerPosition = e.Position;
            Spinner spinner = (Spinner)sender;
            fontSizeSelected = (string)spinner.GetItemAtPosition(spinerPosition);
        }
        /// <summary>
        /// To check toggle state of location and Notification
        /// </summary>
        public void SaveLocationNotificationServices()
        {
            try
            {

                // The member id comes from the "driverId" preference string. Convert.ToInt32 turns
                // a missing (null) value into 0 and throws FormatException on non-numeric text,
                // and the catch below turns that exception into a toast.
                int driverID = Convert.ToInt32(SplashActivity.sharedPreferences.GetString("driverId", null));
                // The entity is created once and then reused, so each save overwrites the same
                // object's three fields.
                if (memberConfigurationEntity == null)
                {
                    memberConfigurationEntity = new MemberConfigurationEntity();
                }
                memberConfigurationEntity.IsLocNotification = switchLocations.Checked;
                memberConfigurationEntity.IsPushNotification = switchPush.Checked;
                memberConfigurationEntity.MemberId = driverID;

                SaveLocationServiceAndPushNotification(memberConfigurationEntity);
            }
            catch (Exception e)
            {
                Toast.MakeText(context, Resources.GetString(Resource.String.something_went_wrong), ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// to save memberConfiguration
        /// </summary>
        /// <param name="memberConfigurationEntity"></param>
        public async void SaveLocationServiceAndPushNotification(MemberConfigurationEntity memberConfigurationEntity)
        {
            try
            {
                if (utility1 == null)
                {
                    utility1 = new Utility(context);
                }
                // Without a connection it shows a toast and returns before any API call, so
                // nothing is sent.
                if (!utility1.CheckInternetConnection())
                {
                    Toast.MakeText(context, Resource.String.no_internet_connection_error, ToastLength.Long).Show();
                    return;
                }

                //Method called for saving location service
                bool result = await utility1.MemberSettingAPI(memberConfigurationEntity);
                if (result)
                {
                    Toast.MakeText(context, Resources.GetString(Resource.String.setting_success), ToastLength.Long).Show();
                }
                else
                {
                    Toast.MakeText(context, Resources.GetString(Resource.String.setting_failure), ToastLength.Long).Show();
                }

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// For checking fingerprint
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SwitchFingerPrint_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            try
            {
                // The new state goes to Constants.checkFingerPrint for in-process readers and to
                // the preference key that OnCreateView reads. Every change shows the success toast
                // without any server call.
                checkFingerprint = switchFingerPrint.Checked ? true : false;
                Constants.checkFingerPrint = checkFingerprint;
                SplashActivity.sharedPreferences.Edit().PutBoolean
                 (Resources.GetString(Resource.String.RequestFingerOnKey), checkFingerprint).Commit();
                Toast.MakeText(context, Resource.String.setting_success, ToastLength.Long).Show();

            }
            catch (Exception)
            {

                throw;
            }

        }

        /// <summary>
        /// method for permission
        /// </summary>
        /// <returns></returns>
        public bool checkNotificationEnable()
        {
            try
            {

                // AreNotificationsEnabled reports whether the user allows notifications for this
                // app at all; any exception is treated as disabled.
                NotificationManagerCompat notificationManagerCompat = NotificationManagerCompat.From(context);
                bool check = notificationManagerCompat.AreNotificationsEnabled();
                return check;
            }
            catch (Exception e)
            {
                return false;

            }
        }

        /// <summary>
        /// Check Fine and Coarse location permission is given on device or not.
        /// </summary>
        /// <returns></returns>
        public bool SetLocationStatus()
        {
            try
            {
                // Returns true only when both fine and coarse location are granted; for example,
                // coarse granted with fine denied gives false.
                if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(context, Android.Manifest.Permission.AccessFineLocation) == Android.Content.PM.Permission.Granted && AndroidX.Core.Content.ContextCompat.CheckSelfPermission(context, Android.Manifest.Permission.AccessCoarseLocation) == Android.Content.PM.Permission.Granted)
                {
                    locationCheck = true;

                }
                else
                {
                    locationCheck = false;

                }
            }
            catch (Exception e)
            {
                // On an exception locationCheck is not updated, so the previous result is returned
                // (false before any check).
                System.Console.WriteLine(e.ToString());
            }
            return locationCheck;
        }
        /// <summary>
        /// Method to switch location toggle widget
        /// </summary>
        private void SwitchLocations_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            try
            {
                // The static counter tells a user toggle apart from the follow-up change this
                // handler causes. At 1 the change counts as the user's: the counter moves to 2,
                // and CheckLocationService opens settings and sets Checked from the permission
                // state. For example, with permission granted, turning the switch off makes
                // CheckLocationService set it back to true. That re-enters this handler with the
                // counter at 2, and the else branch resets the counter to 1 and sets the same
                // value again, so no third event fires.
                if (locationServiceCount == 1)
                {
                    locationServiceCount++;
                    CheckLocationService();
                }
                else
                {
                    // The counter is static, so its value is shared by every instance of this
                    // fragment; setting it back to 1 readies the next user toggle.
                    locationServiceCount = 1;
                    bool locationStatus = SetLocationStatus();
                    switchLocations.Checked = locationStatus;
                }

            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }

        }


        /// <summary>
        /// Method to switch push notification toggle widget
        /// </summary>
        private void SwitchPush_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            try
            {
                // Same two-step counter scheme as the location switch, with its own static counter
                // and the notification state as the source of truth.
                if (PushNotificationServiceCount == 1)
                {
                    PushNotificationServiceCount++;
                    CheckPushNotificationStatus();
                }
                else
                {
                    PushNotificationServiceCount = 1;
                    switchPush.Checked = checkNotificationEnable();
                }

            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// To check Notification enable or not.
        /// </summary>
        public void CheckPushNotificationStatus()
        {
            // Each branch below runs the same steps: it opens this app's system details page and
            // then sets the switch from the current notification state.
            isPushNotification = switchPush.Checked ? true : false;
            var check = checkNotificationEnable();
            if (isPushNotification == true)
            {

                // The "package:" URI with ActionApplicationDetailsSettings targets this app's own
                // page in system settings. StartActivity returns before the user changes anything
                // there, so the state read right after is normally the old one; OnResume syncs the
                // switch again when the user comes back.
                context.StartActivity(new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings,
                           Uri.Parse("package:" + Application.Context.PackageName)));

                check = checkNotificationEnable();
                switchPush.Checked = check;

            }
            else
            {
                check = checkNotificationEnable();
                if (check == true)
                {
                    context.StartActivity(new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings,
                             Uri.Parse("package:" + Application.Context.PackageName)));
                    check = checkNotificationEnable();
                    switchPush.Checked = check;

                }
                else
                {
                    context.StartActivity(new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings,
                    Uri.Parse("package:" + Application.Context.PackageName)));
                    check = checkNotificationEnable();
                    switchPush.Checked = check;
                }
            }
        }

        /// <summary>
        /// Called when the location toggle changes, opens the app settings and refreshes the location widget status
        /// </summary>
        public void CheckLocationService()
        {
            try
            {
                //condition to if location is true inside service
                iSlocation = switchLocations.Checked ? true : false;
                bool locationStatus = SetLocationStatus();
                // As with notifications, each branch opens this app's details page and then sets
                // the switch from the permission state. That assignment can re-enter
                // SwitchLocations_CheckedChange with the counter at 2.
                if (iSlocation == true)
                {
                    context.StartActivity(new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings,
                           Uri.Parse("package:" + Application.Context.PackageName)));
                    // Read right after StartActivity returns, before the user has acted in
                    // settings, so the value usually matches the state before the launch.
                    locationStatus = SetLocationStatus();
                    switchLocations.Checked = locationStatus;
                }

                // if location is off
                else
                {
                    locationStatus = SetLocationStatus();
                    if (locationStatus == true)
                    {
                        context.StartActivity(new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings,
                           Uri.Parse("package:" + Application.Context.PackageName)));
                        locationStatus = SetLocationStatus();
                        switchLocations.Checked = locationStatus;
                    }
                    else
                    {
                        context.StartActivity(new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings,
                                      Uri.Parse("package:" + Application.Context.PackageName)));
                        locationStatus = SetLocationStatus();
                        switchLocations.Checked = locationStatus;
                    }
                }
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// Runs after OnCreateView on first display and again on each return from the settings page
        /// opened by the switches, so the switches pick up permission changes made there.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            //used for checking location status either on or off in setting fragment of member
            try
            {
                bool tempLocationStatus = SetLocationStatus();

                switchLocations.CheckedChange -= SwitchLocations_CheckedChange;
                switchPush.CheckedChange -= SwitchPush_CheckedChange;
                if (tempLocationStatus == true)
                {
                    // The handlers are detached meanwhile, so setting Checked here does not
                    // advance the shared counter.
                    switchLocations.Checked = true;
                }
                else
                {
                    switchLocations.Checked = false;
                }
                // The push switch is updated inside the same detached window, so a changed
                // notification state is shown without opening settings again.
                switchPush.Checked = checkNotificationEnable();
                switchLocations.CheckedChange += SwitchLocations_CheckedChange;
                switchPush.CheckedChange += SwitchPush_CheckedChange;
            }
            catch
            {
                throw;
            }
        }


    }
}
