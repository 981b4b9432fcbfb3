/*
 * Runs the member side of the app: a drawer menu plus one content frame, into which each page is
 * swapped as a support fragment. Drawer taps, notification flags read in OnResume, and camera or
 * gallery results all lead either to fragment transactions or to a profile-photo upload. The
 * static MemberAppPageName names the page in view. Most navigation paths set it, and OnBackPressed
 * reads it to pick the page before it, undo unfinished trip-request edits and pop the back stack.
 * Trip request data lives in the shared TripListDetails.memberTripModel, with JSON snapshots in
 * shared preferences for restoring an edited leg. Photo changes go from OnActivityResult through
 * ProfileImageUpload to UpdateMember, and an oversized pick or an unsuccessful response reloads
 * the stored photo through GetMemberDetail.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using AndroidX.DrawerLayout.Widget;
using AndroidX.Fragment.App;
using MeltaVo.Droid.Adapter;
using MeltaVo.Droid.AndroidModels;
using MeltaVo.Droid.Fragments;
using MeltaVo.Droid.Helper;
using MeltaVo.Enums;
using MeltaVo.Models.MemberModel;
using MeltaVo.Models.RequestTrip;
using MeltaVo.Services;
using MeltaVo.Models.RequestTrip;
using Newtonsoft.Json;

namespace MeltaVo.Droid.Activities
{
    /// <summary>
    /// SingleTask keeps at most one instance of this activity in its task, so launching it again,
    /// for example from a notification, reuses the existing instance and runs OnResume again, where
    /// pending notification pages are opened. AdjustPan pans the window to keep a focused field
    /// visible instead of resizing the layout.
    /// </summary>
    [Activity(WindowSoftInputMode = SoftInput.AdjustPan, LaunchMode = Android.Content.PM.LaunchMode.SingleTask)]
    public class MemberHomeActivity : BaseActivity, View.IOnClickListener
    {
        MyActionBarDrawerToggle drawerToggle;
        ImageView imgHamburger;
        DrawerLayout drawerLayout;
        ListView drawerListView;
        TextView txtHeading;
        /// <summary>
        /// Holds the image string from the last successful member fetch; GetMemberDetail expects it
        /// as a comma-separated string whose second part is Base64.
        /// </summary>
        private string img64 = string.Empty;
        /// <summary>
        /// Overrides BaseActivity's LayoutResource with the home layout, whose header, drawer list
        /// and content_frame the rest of the class looks up by id.
        /// </summary>
        protected override int LayoutResource => Resource.Layout.activity_home;
        /// <summary>
        /// Static name of the page in view. OnBackPressed switches on it to pick the page that
        /// becomes visible after a pop, so a navigation that pushes a page sets it to the matching
        /// case label. A name with no matching case falls to the default branch and stays
        /// unchanged.
        /// </summary>
        public static string MemberAppPageName;
        /// <summary>
        /// Drawer adapter. Besides the menu rows, it exposes the header's profileImage view and the
        /// uploadValue flag that OnActivityResult reads to tell a camera result from a gallery
        /// pick.
        /// </summary>
        MenuAdapter adptrMenuList;

        /// <summary>
        /// Set only by a gallery pick and cleared by a camera result. When non-null,
        /// ProfileImageUpload sends the picked file by path instead of encoding the bitmap.
        /// </summary>
        private Android.Net.Uri imgUri;
        /// <summary>
        /// Last chosen photo, shared between OnActivityResult and UpdateMember, which compresses it
        /// when no file path is available.
        /// </summary>
        public Android.Graphics.Bitmap bitmap;
        /// <summary>
        /// Base64 text of the compressed bitmap, kept from the most recent upload that had no file
        /// path.
        /// </summary>
        private string strBase64String;
        /// <summary>
        /// Upload gate shared by all instances: 1 lets ProfileImageUpload send the photo, and
        /// OnActivityResult sets 0 for a gallery file over the size limit. ProfileImageUpload flips
        /// the value after reading it, and OnResume turns 1 into 0.
        /// </summary>
        public static int UpdatedImage;
        RelativeLayout rllHeader;
        public object WINDOW_SERVICE { get; internal set; }
        /// <summary>
        /// Raised at the start of every back press, even one that the connection check then blocks.
        /// </summary>
        public static bool IsBackButtonPressed;
        /// <summary>
        /// Pages opened from notifications in OnResume. A non-null field means that page was pushed
        /// and has not been left; OnResume uses these fields to avoid pushing a page twice and to
        /// pop the one in view before pushing another, and OnBackPressed clears them when their
        /// pages are left.
        /// </summary>
        AndroidX.Fragment.App.Fragment fragmentupcoming;
        AndroidX.Fragment.App.Fragment fragmentRate;
        AndroidX.Fragment.App.Fragment fragmentReservationOrderDetails;
        /// <summary>
        /// Created on first use in OnCreate, CheckMultipleRequestTrips or the back-button popup;
        /// GetReservationOrderDetailsFromNotification relies on it already being set. Several
        /// methods build their own local Utility instead.
        /// </summary>
        Utility utility;
        private int requestTripIndex;
        /// <summary>
        /// Implementing the built-in method.
        /// </summary>
        /// <param name="savedInstanceState"></param>

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                if(utility == null)
                {
                    utility = new Utility(this);
                }
                // FindControlByID must run before SetMenuBar and the colour calls, which use the
                // view fields it fills.
                FindControlByID();
                Console.WriteLine("FindControlByID");
                RequestedOrientation = ScreenOrientation.Portrait;
                // SetMenuBar already commits a starting page into content_frame. The transaction
                // committed below replaces it, so the page shown after creation is Settings or My
                // Reservations, chosen by the terms flag.
                SetMenuBar(savedInstanceState);
                this.utility.SetColorCode();
                Window.SetStatusBarColor(Color.Rgb(ConstantValues.taskBarRed, ConstantValues.taskBarGreen, ConstantValues.taskBarBlue));
                rllHeader.SetBackgroundColor(Color.Rgb(Enums.ConstantValues.HeaderRed, Enums.ConstantValues.HeaderGreen, Enums.ConstantValues.HeaderBlue));
                drawerListView.SetBackgroundColor(Color.Rgb(Enums.ConstantValues.HeaderRed, Enums.ConstantValues.HeaderGreen, Enums.ConstantValues.HeaderBlue));
                Console.WriteLine("SetColorCode");
                // The terms flag is used up here: it is cleared at once, so only this creation
                // opens Settings and later creations open My Reservations.
                if (Constants.isTermsAndConditionAccepted)
                {
                    Constants.isTermsAndConditionAccepted = false;
                    AndroidX.Fragment.App.Fragment fragment = null;
                    fragment = new MemberSetttingFragment(this);
                    txtHeading.Text = this.Resources.GetString(Resource.String.txtSettings);
                    MemberAppPageName = this.Resources.GetString(Resource.String.txtSettings);
                    SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, fragment)
                    .AddToBackStack(txtHeading.Text).Commit();
                }
                else
                {
                    MemberHomeFragment.selectedTab = Constants.current;
                    AndroidX.Fragment.App.Fragment fragment = null;
                    fragment = new MemberHomeFragment(this);
                    txtHeading.Text = this.Resources.GetString(Resource.String.txtMyTrip);
                    // The page name is the literal that OnBackPressed matches, while the heading
                    // comes from a resource string.
                    MemberAppPageName = "My Reservations";
                    SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, fragment)
                    .AddToBackStack(txtHeading.Text).Commit();
                }
            }
            catch (Exception)
            {
                // Any failure during setup closes the activity rather than leaving a partly built
                // screen.
                Finish();
            }
        }

        /// <summary>
        /// Looks up the header, drawer and heading views into fields and makes this activity the
        /// hamburger's click listener; any exception here is swallowed.
        /// </summary>
        private void FindControlByID()
        {
            try
            {
                rllHeader = FindViewById<RelativeLayout>(Resource.Id.rllHeader);
                drawerLayout = FindViewById<AndroidX.DrawerLayout.Widget.DrawerLayout>(Resource.Id.drawerLayout);
                drawerListView = FindViewById<ListView>(Resource.Id.left_drawer);
                txtHeading = FindViewById<TextView>(Resource.Id.txtHeading);
                imgHamburger = FindViewById<ImageView>(Resource.Id.imgHamburger);
                imgHamburger.SetOnClickListener(this);

                TextView[] arrTextView = { txtHeading };
                Utility.SettingFonts(null, arrTextView);
            }
            catch (Exception ex)
            {
                
            }
        }

        /// <summary>
        /// Implementing the method, which gets called when the item in side menu is selected.
        /// We need to check the selection and place the selected fragment.
        /// </summary>
        /// <param name="position"></param>
        /// <param name="item"></param>
        public void ListItemClicked(int position, string item)
        {
            try
            {
                Utility utility = new Utility(this);
                // With no connection, a toast is shown and the method returns before the drawer is
                // closed, so the drawer stays open and the page is unchanged.
                if (!utility.CheckInternetConnection())
                {
                    Toast.MakeText(this, Resource.String.txtCheckInternetConnection, ToastLength.Long).Show();
                    return;
                }
                AndroidX.Fragment.App.Fragment fragment = null;
                // Each case picks the page and, in most cases, the heading and MemberAppPageName.
                // The Settings row is named from a resource string, so the SETTINGS case is
                // reached only when that string reads exactly SETTINGS.
                switch (item)
                {

                    case "SETTINGS":
                        fragment = new MemberSetttingFragment(this);
                        txtHeading.Text = this.Resources.GetString(Resource.String.txtSettings);
                        MemberAppPageName = this.Resources.GetString(Resource.String.txtSettings);
                        break;
                    // The header row (greeting and photo) opens the member's profile.
                    case "FIRST":
                        fragment = new MemberEditProfileFragment(this);
                        // This case leaves MemberAppPageName as it was, so Back from the profile
                        // is handled as the page shown before it.
                        txtHeading.Text = this.Resources.GetString(Resource.String.EDITPROFILE);
                        break;
                    case "Password":
                        fragment = new ChangePasswordFragment(this);
                        txtHeading.Text = this.Resources.GetString(Resource.String.txtPassword);
                        MemberAppPageName = "Password";
                        break;
                    case "My Reservations":
                        MemberHomeFragment.selectedTab = Constants.current;
                        fragment = new MemberHomeFragment(this);
                        txtHeading.Text = this.Resources.GetString(Resource.String.txtMyTrip);
                        MemberAppPageName = "My Reservations";
                        break;
                    case "Logout":
                        // Logout leaves fragment null, so no transaction is made and no row is
                        // checked; only the drawer is closed after LogoutAPI is called.
                        Utility util = new Utility(this);
                        util.LogoutAPI();
                        break;
                    case "REQUEST TRIP":
                        // CheckMultipleRequestTrips is async void and commits its own transaction
                        // once its request finishes. Here fragment stays null, and the drawer
                        // closes before the new page appears.
                        CheckMultipleRequestTrips(null);
                        break;
                }
                if (fragment != null)
                {
                    // The entry is added under the menu item's name, and the tapped drawer row
                    // is marked as checked.
                    SupportFragmentManager.BeginTransaction().AddToBackStack(item).Replace(Resource.Id.content_frame, fragment).Commit();
                    drawerListView.SetItemChecked(position, true);
                }
                // Reached for every item once the connection check passes, including items that
                // made no transaction.
                drawerLayout.CloseDrawers();
            }
            catch
            {

            }
        }



        /// <summary>
        /// Creating the initial list to pass on to the adapter. We need the view,
        /// define the side menu items here. And implement the even on selection.
        /// </summary>
        /// <param name="savedInstanceState"></param>
        void SetMenuBar(Bundle savedInstanceState)
        {
            try
            {
                // The order in which items are added sets their positions. The click handler looks
                // names up by position, and the "FIRST" entry at position 0 is the header row,
                // which opens the profile in ListItemClicked.
                System.Collections.Generic.List<MenuEntity> lstMenuItems = new System.Collections.Generic.List<MenuEntity>();
                MenuEntity menuEntity=  new MenuEntity { ItemName = "FIRST" };
                MenuEntity menuEntityTwo = new MenuEntity { ItemName = "My Reservations" };
                MenuEntity menuEntityThree = new MenuEntity { ItemName = this.Resources.GetString(Resource.String.txtSettings) };
                MenuEntity menuEntityFour = new MenuEntity { ItemName = "Password" };
                MenuEntity menuEntityFive = new MenuEntity { ItemName = "Logout" };
                MenuEntity menuEntitySix = new MenuEntity { ItemName = "REQUEST TRIP" };
                // With these Add calls the positions are 0 FIRST, 1 My Reservations, 2 REQUEST
                // TRIP, 3 Settings, 4 Password and 5 Logout. Tapping the third row passes position
                // 2 and the name REQUEST TRIP.
                lstMenuItems.Add(menuEntity);
                lstMenuItems.Add(menuEntityTwo);
                lstMenuItems.Add(menuEntitySix);
                lstMenuItems.Add(menuEntityThree);
                lstMenuItems.Add(menuEntityFour);
                lstMenuItems.Add(menuEntityFive);

                adptrMenuList = new MenuAdapter(this, lstMenuItems, string.Empty);
                // left_drawer is the same id as drawerListView, so the adapter set here and the
                // click handler below are on one list.
                ListView listView = FindViewById<ListView>(Resource.Id.left_drawer);
                listView.Adapter = adptrMenuList;
                // The lambda captures lstMenuItems, so the position the list reports is turned
                // back into the name that ListItemClicked switches on.
                drawerListView.ItemClick += (sender, args) => { ListItemClicked(args.Position, lstMenuItems[args.Position].ItemName); };
                drawerLayout.AddDrawerListener(drawerToggle);
                AndroidX.Fragment.App.Fragment fragment = null;
                // A stored TriplegId starts on the trip view, with no back-stack entry and no
                // change to the heading or page name. Otherwise My Reservations is pushed, using
                // its heading as the back-stack name.
                if (SplashActivity.sharedPreferences.GetString("TriplegId", null) != null)
                {
                    fragment = new MemberTripViewFragment(this);
                    SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, fragment).Commit();
                }
                else
                {
                    fragment = new MemberHomeFragment(this);
                    txtHeading.Text = "My Reservations";
                    MemberAppPageName = "My Reservations";
                    SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, fragment)
                    .AddToBackStack(txtHeading.Text).Commit();
                }
               
                drawerLayout.CloseDrawers();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Handles the photo chosen from the drawer header. A cancelled result changes nothing. An
        /// OK result updates the header image and the upload state, then starts ProfileImageUpload.
        /// Any other result code is ignored.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            try
            {
                if (resultCode == Result.Canceled)
                {
                    return;
                }
                if (resultCode == Result.Ok)
                {
                    var test = string.Empty;
                    // uploadValue 1 selects the camera path and any other value the gallery path.
                    // The camera path leaves the flag at 0 and the gallery path leaves it at 1, so
                    // the adapter's value at the next result decides again.
                    if (adptrMenuList.uploadValue == 1)
                    {

                        ImageView imageView = new ImageView(this);
                        // The Bitmap is taken from the result's data extra, so nothing is read
                        // from disk on this path.
                        bitmap = (Bitmap)data.Extras.Get("data");
                        int bitmaplength = bitmap.ByteCount;

                        adptrMenuList.profileImage.SetImageBitmap(bitmap);
                        adptrMenuList.uploadValue = 0;
                        Android.Net.Uri tempUri = data.Data;
                        // A camera thumbnail is always marked for upload, with no size check.
                        // An earlier gallery pick is dropped, so the thumbnail is what is sent.
                        imgUri = null;
                        UpdatedImage = 1;
                    }
                    else
                    {
                        adptrMenuList.uploadValue = 1;
                        imgUri = data.Data;
                        // The picked content URI is turned into a file path and read in full, so
                        // the decoded bitmap and the byte count below both come from the file on
                        // disk.
                        string path = FileUploadHelper.GetFilePath(imgUri, this);
                        string fileName = FileUploadHelper.GetFileName(path);
                        byte[] imagebyte = FileUploadHelper.ConvertFileIntoByte(path);
                        bitmap = BitmapFactory.DecodeByteArray(imagebyte, 0, imagebyte.Length);

                        test = imagebyte.Length.ToString();
                        adptrMenuList.profileImage.SetImageURI(imgUri);
                        int length = Convert.ToInt32(test);
                        // 1048576 bytes is 1 MiB. A 900,000-byte file sets UpdatedImage to 1 and
                        // will be uploaded. A 2,000,000-byte file sets it to 0, and
                        // ProfileImageUpload then shows a message and reloads the stored photo.
                        // The picked image is on screen in either case.
                        if(length <=1048576)
                        {
                            UpdatedImage = 1;
                        }
                        else
                        {
                            UpdatedImage = 0;
                        }
                      
                    }
                    // ProfileImageUpload is queued on the UI thread and reads the imgUri, bitmap
                    // and UpdatedImage values set above.
                    RunOnUiThread(() =>
                    {
                        ProfileImageUpload();
                    });
                }


            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Decodes raw image bytes into the drawer header's profile image, stretched to fill it;
        /// GetMemberDetail calls it with the server's stored photo.
        /// </summary>
        private void SetUserImage(byte[] imgByteArr)
        {
            var bitmap = BitmapFactory.DecodeByteArray(imgByteArr, 0, imgByteArr.Length);
            adptrMenuList.profileImage.SetScaleType(ImageView.ScaleType.FitXy);
            adptrMenuList.profileImage.SetImageBitmap(bitmap);
            // Dispose releases this C# wrapper after the ImageView has been given the bitmap.
            bitmap.Dispose();
        }
        /// <summary>
        /// Downloads an image synchronously, blocking the calling thread, and decodes it. A null or
        /// empty download returns null.
        /// </summary>
        private Bitmap GetImageBitmapFromUrl(string url)
        {
            Bitmap imageBitmap = null;
            using (var webClient = new WebClient())
            {
                var imageBytes = webClient.DownloadData(url);
                if (imageBytes != null && imageBytes.Length > 0)
                {
                    imageBitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                }
            }
            return imageBitmap;
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            try
            {
                base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
                // Only the first result is checked, whatever the request code. A denial closes the
                // activity, and so does an empty result array, because indexing it throws into the
                // catch.
                if (grantResults[0] != Permission.Granted)
                    Finish();
            }
            catch (Exception)
            {
                Finish();
            }
        }
        /// <summary>
        /// Starts a new trip request. Draft state from any earlier request is cleared first, a
        /// fresh model is built for the signed-in member, and PreviousLosDetailsAPI decides which
        /// first page opens. The requestTrip argument becomes the back-stack entry name; it is null
        /// when called from the drawer menu.
        /// </summary>
        public async void CheckMultipleRequestTrips(string requestTrip)
        {
            try
            {
                // Putting null for a key removes it, so the snapshots OnBackPressed would restore
                // and the saved tag value are gone before a new request starts.
                SplashActivity.sharedPreferences.Edit().PutString("TripLegModel", null).Commit();
                SplashActivity.sharedPreferences.Edit().PutString("TripModel", null).Commit();
                SplashActivity.sharedPreferences.Edit().PutString("CreateTagValue", null).Commit();
                Constants.isRowEditable = false;
                Constants.isNoBackOnReviewYourTrip= false;
                Constants.tripAppointmentDate = string.Empty;
                // Both branches end with a new MemberTripModel holding an empty TripModel, so legs
                // from an earlier request are not carried over.
                if (TripListDetails.memberTripModel != null)
                {
                    TripListDetails.memberTripModel = null;
                    TripListDetails.memberTripModel = new MemberTripModel();
                    TripListDetails.memberTripModel.TripModel = new TripModel();
                }
                else
                {
                    TripListDetails.memberTripModel = new MemberTripModel();
                    TripListDetails.memberTripModel.TripModel = new TripModel();
                }
                TripListDetails.memberTripModel.TripModel.MemberUserName = SplashActivity.sharedPreferences.GetString("username", null);
                AndroidX.Fragment.App.Fragment fragment = null;
                if (utility == null)
                {
                    utility = new Utility(this);
                }
                PreviousLosDetailsResponse obj = new PreviousLosDetailsResponse();
                // The awaited result picks the page: with no previous details
                // RequestTripFirstFragment opens, otherwise RequestTripForMultipleFragment. If the
                // call returns null, reading PreviousLosDetails throws into the catch and no page
                // opens.
                obj = await utility.PreviousLosDetailsAPI();
                if (obj.PreviousLosDetails == null)
                {
                    fragment = new RequestTripFirstFragment(this);
                    txtHeading.Text = "REQUEST TRIP";
                    MemberAppPageName = "RequestTripFirst";
                }
                else
                {
                    fragment = new RequestTripForMultipleFragment(this);
                    txtHeading.Text = "REQUEST TRIP";
                    MemberAppPageName = "RequestTripMultiple";
                }
                if (fragment != null)
                {
                    // One branch above always sets fragment, so this transaction runs whenever the
                    // request succeeds.
                    SupportFragmentManager.BeginTransaction().AddToBackStack(requestTrip).Replace(Resource.Id.content_frame, fragment).Commit();

                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Implementing onbackpressed, to go back to the previous fragment.
        /// Created a static string to keep a check on the page name, where we are currently.
        /// for each case we need to maintain a previous fragmen name.
        /// </summary>
        public override void OnBackPressed()
        {
            try
            {
                // Back walks the page names like a stack. Each case maps the page being left to
                // the page that becomes visible, so MemberAppPageName stays in step with
                // content_frame. With no connection, only a toast results.
                IsBackButtonPressed = true;
                Utility utility = new Utility(this);
                if (!utility.CheckInternetConnection())
                {
                    Toast.MakeText(this, Resource.String.txtCheckInternetConnection, ToastLength.Long).Show();
                    return;
                }
                // With an empty back stack, default back handling runs at the end instead.
                if (SupportFragmentManager.BackStackEntryCount > 0)
                {
                    switch (MemberAppPageName)
                    {
                        case "My Reservations":
                            Constants.isNotificationRecevied = false;
                            // My Reservations is the root page. PopBackStack only queues a pop, so
                            // the count stays put during the loop and one pop is queued per entry.
                            // Default back handling then runs, and unless isNoBackOnReviewYourTrip
                            // is set, the pop below is queued as well.
                            AndroidX.Fragment.App.FragmentManager manerDelete = SupportFragmentManager;
                            for (int i = 0; i < manerDelete.BackStackEntryCount; ++i)
                            {
                                manerDelete.PopBackStack();
                            }
                            base.OnBackPressed();
                            break;
                        // Leaving a notification page clears the notification flag and the
                        // matching field, so OnResume may push that page again for a later
                        // notification.
                        case "MemberTripViewFragment":
                            MemberAppPageName = "My Reservations";
                            Constants.isNotificationRecevied = false;
                            fragmentupcoming = null;
                            break;

                        case "MemberRateDriverFragment":
                            Constants.isNotificationRecevied = false;
                            MemberAppPageName = "My Reservations";
                            fragmentRate = null;
                            break;
                        
                        case "SETTINGS":
                            MemberAppPageName = "My Reservations";
                            break;
                        case "ChangePasswordFragment":
                        case "MemberEditProfileFragment":
                            MemberAppPageName = "My Reservations";
                            break;
                        case "MemberTripCancellationFragment":
                            MemberAppPageName = "MemberTripViewFragment";
                            break;
                        case "MemberTrackDriverFragment":
                            MemberAppPageName = "MemberTripViewFragment";
                            break;
                        // The trip-request pages form a chain, and each case names its
                        // predecessor. For example, leaving RequestTripForWheelChair or
                        // RequestTripForAssitantWalk returns to RequestTripForWalk, and
                        // RequestTripForWalk returns to RequestTripFirst.
                        case "RequestTripMultiple":
                            MemberAppPageName = "My Reservations";
                            break;
                        case "RequestTripFirst":
                            MemberAppPageName = "RequestTripMultiple";
                            break;
                        case "RequestTripForWalk":
                            MemberAppPageName = "RequestTripFirst";
                            break;
                        case "RequestTripForAssitantWalk":
                            MemberAppPageName = "RequestTripForWalk";
                            break;
                        case "RequestTripForWheelChair":
                            MemberAppPageName = "RequestTripForWalk";
                            break;
                        case "RequestTripCreateTag":
                            MemberAppPageName = "RequestTripMultiple";
                            break;
                        case "RequestTripAppointmentInfo":
                            MemberAppPageName = "RequestTripCreateTag";
                            // When a new leg is being added (isRowEditable false), the leg
                            // appended for it is last in the list and is discarded, so three legs
                            // become two. When an existing row is being edited, the JSON snapshots
                            // read from preferences restore that leg at editRowIndex and the trip
                            // model. Both keys are then removed so they cannot be applied twice.
                            if (!Constants.isRowEditable)
                            {
                                if ((TripListDetails.memberTripModel.TripLegModel != null) && (TripListDetails.memberTripModel.TripLegModel.Count > 0))
                                {
                                    TripListDetails.memberTripModel.TripLegModel.RemoveAt(TripListDetails.memberTripModel.TripLegModel.Count - 1);
                                }
                                break;
                            }
                            else
                            {
                                string jsonString = SplashActivity.sharedPreferences.GetString("TripLegModel", null);
                                if (!string.IsNullOrEmpty(jsonString))
                                {
                                    TripListDetails.memberTripModel.TripLegModel[Constants.editRowIndex] = JsonConvert.DeserializeObject<TripLegModel>(jsonString);
                                }
                                string tripmodelstring = SplashActivity.sharedPreferences.GetString("TripModel", null);
                                if(!string.IsNullOrEmpty(tripmodelstring))
                                {
                                    TripListDetails.memberTripModel.TripModel = JsonConvert.DeserializeObject<TripModel>(tripmodelstring);
                                }
                                SplashActivity.sharedPreferences.Edit().PutString("TripLegModel", null).Commit();
                                SplashActivity.sharedPreferences.Edit().PutString("TripModel", null).Commit();
                            }                           
                            break;
                        case "RequestTripAppointmentRoute":
                            MemberAppPageName = "RequestTripAppointmentInfo";
                            // Leaving the route page discards or restores a leg only when it is a
                            // return-to-home leg: the last leg when adding, the leg at
                            // editRowIndex when editing. Other legs stay in place, and with no
                            // legs at all only the page name changes.
                            if ((TripListDetails.memberTripModel.TripLegModel != null) && (TripListDetails.memberTripModel.TripLegModel.Count > 0))
                            {
                                int length = TripListDetails.memberTripModel.TripLegModel.Count - 1;
                                if (!Constants.isRowEditable)
                                {
                                    if ((TripListDetails.memberTripModel.TripLegModel[length].IsReturnToHome))
                                    {
                                        TripListDetails.memberTripModel.TripLegModel.RemoveAt(TripListDetails.memberTripModel.TripLegModel.Count - 1);
                                    }
                                    break;
                                }
                                else
                                {
                                    bool isReturnToHome = TripListDetails.memberTripModel.TripLegModel[Constants.editRowIndex].IsReturnToHome;
                                    if(isReturnToHome)
                                    {
                                        string jsonString = SplashActivity.sharedPreferences.GetString("TripLegModel", null);
                                        if (!string.IsNullOrEmpty(jsonString))
                                        {
                                            TripListDetails.memberTripModel.TripLegModel[Constants.editRowIndex] = JsonConvert.DeserializeObject<TripLegModel>(jsonString);
                                        }
                                        string tripmodelstring = SplashActivity.sharedPreferences.GetString("TripModel", null);
                                        if (!string.IsNullOrEmpty(tripmodelstring))
                                        {
                                            TripListDetails.memberTripModel.TripModel = JsonConvert.DeserializeObject<TripModel>(tripmodelstring);
                                        }
                                        SplashActivity.sharedPreferences.Edit().PutString("TripLegModel", null).Commit();
                                        SplashActivity.sharedPreferences.Edit().PutString("TripModel", null).Commit();
                                    }
                                }                               
                            }
                            break;
                        case "RequestTripAppointmentDropoffRoute":
                            MemberAppPageName = "RequestTripAppointmentRoute";
                            break;
                        case "RequestTripForPickUpTimeTrip":
                            MemberAppPageName = "RequestTripAppointmentDropoffRoute";
                            break;
                        // This case changes no page name, so MemberAppPageName keeps its value
                        // while the pop below still runs.
                        case "ReservationTripAdapter":
                            Constants.isNotificationRecevied = false;
                            fragmentupcoming = null;                                                  
                            break;
                        case "MemberReservationOrderDetails":
                            Constants.isNotificationRecevied = false;
                            fragmentReservationOrderDetails = null;
                            MemberAppPageName = "My Reservations";
                            break;
                        case "RequestTripForReviewTripRequest":
                            // While editing, leaving the review page returns to the route page for
                            // a return-to-home leg and to the appointment page otherwise. For a
                            // new request a confirmation popup opens instead and the page name
                            // stays; whether the pop below also runs depends on
                            // isNoBackOnReviewYourTrip.
                            if (Constants.isRowEditable)
                            {
                                if (TripListDetails.memberTripModel.TripLegModel[Constants.editRowIndex].IsReturnToHome)
                                {
                                    MemberAppPageName = "RequestTripAppointmentRoute";
                                }
                                else
                                {
                                    MemberAppPageName = "RequestTripAppointmentInfo";
                                }
                            }
                            else
                            {
                                CustomPopupForbackbutton();
                            }
                           
                            break;
                        default:

                            break;
                    }
                    // Set on every back press that reaches the back-stack handling, whatever the
                    // page.
                    Constants.isNotificationBackground = true;
                  
                    // While isNoBackOnReviewYourTrip is true no pop is made. The popup's YES
                    // button clears it and goes home through RedirectToHomeScreen.
                    if(!Constants.isNoBackOnReviewYourTrip)
                    {
                        SupportFragmentManager.PopBackStack();

                    }

                }
                else
                {
                    base.OnBackPressed();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
        /// <summary>
        /// Asks whether to leave the trip review. NO only closes the dialog; YES clears
        /// isNoBackOnReviewYourTrip and replaces the content with My Reservations. Views are looked
        /// up from the dialog after SetContentView, and colours come from the same Utility calls
        /// used for the header.
        /// </summary>
        public void CustomPopupForbackbutton()
        {
            try
            {
                Dialog dialog = new Dialog(this);
                dialog.RequestWindowFeature(1);
                dialog.SetContentView(Resource.Layout.custom_popup_layout);
                dialog.Show();

                RelativeLayout rllHeaderTitle = dialog.FindViewById<RelativeLayout>(Resource.Id.rllHeaderTitle);
                TextView txtTitle = dialog.FindViewById<TextView>(Resource.Id.txtTitle);
                TextView txtMessage = dialog.FindViewById<TextView>(Resource.Id.txtMessage);
                Button btnNo = dialog.FindViewById<Button>(Resource.Id.btnNo);
                Button btnYes = dialog.FindViewById<Button>(Resource.Id.btnYes);

                txtTitle.Text = this.Resources.GetString(Resource.String.txtTitle);
                txtMessage.Text = this.Resources.GetString(Resource.String.txtMessageBackbutton);
                btnYes.Text = "YES";
                btnNo.Text = "NO";
                Button[] arrButton = { btnNo, btnYes };
                if (utility == null)
                {
                    utility = new Utility(this);
                }
                utility.SetColorCode();
                rllHeaderTitle.SetBackgroundColor(Color.Rgb(ConstantValues.HeaderRed, ConstantValues.HeaderGreen, ConstantValues.HeaderBlue));
                utility.SetButtonRadiusAndColor(arrButton);

                btnNo.Click += (s, e) =>
                {
                    dialog.Hide();
                    dialog.Dismiss();
                };
                btnYes.Click += (s, e) =>
                {
                    Constants.isNoBackOnReviewYourTrip = false;
                    RedirectToHomeScreen();
                    dialog.Hide();
                    dialog.Dismiss();
                };
                // Set after Show; from then on, Back and outside taps do not close the dialog,
                // only its buttons do.
                dialog.SetCancelable(false);
            }
            catch (System.Exception)
            {
                // Any failure while building the dialog shows a generic error toast. A failure
                // after Show leaves the dialog already on screen.
                Toast.MakeText(this, this.Resources.GetString(Resource.String.txtError), ToastLength.Long).Show();
            }

        }

        /// <summary>
        /// Pushes My Reservations under the TabDriverFragment tag, with a back-stack entry named
        /// null. The heading text is left as it is; only the page name is reset.
        /// </summary>
        public void RedirectToHomeScreen()
        {
            AndroidX.Fragment.App.Fragment fragment = null;
            fragment = new MemberHomeFragment(this);
            MemberAppPageName = "My Reservations";
            SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, fragment, Constants.TabDriverFragment).AddToBackStack(null).Commit();
        }
        public void OnClick(View v)
        {
            switch (v.Id)
            {
                case Resource.Id.imgHamburger:
                    // Opens the drawer from the start edge, which is the left edge in
                    // left-to-right layouts.
                    drawerLayout.OpenDrawer((int)GravityFlags.Start);
                    break;

            }
        }

        /// <summary>
        /// Decides what to do with the photo just chosen. A gallery pick supplies a file path; a
        /// camera result leaves FilePath unset, and UpdateMember then encodes the bitmap.
        /// UpdatedImage is used up here: 1 starts the upload and drops to 0, while 0 rises to 1,
        /// shows the txtImageUpload message and reloads the stored profile, replacing the oversized
        /// picture on screen.
        /// </summary>
        public void ProfileImageUpload()
        {
            try
            {
                MemberUpdateRequestEntity obj = new MemberUpdateRequestEntity();
                Utility utility = new Utility(this);
                if (imgUri != null)
                {
                    obj.FilePath = utility.GetPathToImage(imgUri);
                }
                if (UpdatedImage == 1)
                {
                    UpdatedImage = 0;
                    // ProfileImageUpload returns before the upload finishes; the lambda awaits
                    // UpdateMember on its own.
                    RunOnUiThread(async () =>
                    {
                        await UpdateMember(obj);
                        
                    });
                }
                else
                {
                    UpdatedImage = 1;
                    Toast.MakeText(this, Resource.String.txtImageUpload, ToastLength.Long).Show();
                    RunOnUiThread(() =>
                    {
                        GetMemberDetail();
                        var test = Constants.imageValue;
                    });
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Posts the profile photo as multipart form data to the member-update endpoint, with the
        /// access token and member id as headers. The file at FilePath is sent when present;
        /// otherwise the shared bitmap is PNG-encoded. A success response only shows its message.
        /// Any other response shows its message and reloads the stored profile so the screen
        /// matches the server.
        /// </summary>
        public async Task UpdateMember(MemberUpdateRequestEntity memberUpdateRequestEntity)
        {
            string ImageName = null;
            System.Uri myUri = new System.Uri(Constants.baseURL+ BaseContext.Resources.GetString(Resource.String.urlmemberupdate));
            HttpRequestMessage httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, myUri);
            // ExpectContinue makes the request wait for the server's 100 Continue reply to the
            // headers before sending the body.
            httpRequestMessage.Headers.ExpectContinue = true;
            httpRequestMessage.Headers.Add(BaseContext.Resources.GetString(Resource.String.accesstoken), SplashActivity.sharedPreferences.GetString(BaseContext.Resources.GetString(Resource.String.tokenid), null));
            // MemberId is read from the driverId preference key, the same key GetMemberDetail
            // uses.
            httpRequestMessage.Headers.Add("MemberId", SplashActivity.sharedPreferences.GetString("driverId", null));
            try
            {
                MultipartFormDataContent form = new MultipartFormDataContent(BaseContext.Resources.GetString(Resource.String.Boundary));
                if (!string.IsNullOrEmpty(memberUpdateRequestEntity.FilePath))
                {
                    FileInfo fileInfo = new FileInfo(memberUpdateRequestEntity.FilePath);
                    // The part takes the file's name, so for a path ending in photo.jpg the
                    // uploaded file name is photo.jpg; it is sent as an octet stream.
                    ImageName = fileInfo.Name;
                    byte[] fileContent = System.IO.File.ReadAllBytes(fileInfo.FullName);
                    ByteArrayContent fileContentByteArray = new ByteArrayContent(fileContent);
                    fileContentByteArray.Headers.Add(BaseContext.Resources.GetString(Resource.String.contenttype), BaseContext.Resources.GetString(Resource.String.octetStream));
                    form.Add(fileContentByteArray, BaseContext.Resources.GetString(Resource.String.file), ImageName);

                }
                else
                {
                    using (MemoryStream stream = new MemoryStream())
                    {
                        // PNG is lossless, so Android ignores the quality value 60 here. The bytes
                        // then go to Base64 and back, which gives the same bytes and leaves the
                        // encoded text in strBase64String.
                        bitmap.Compress(Bitmap.CompressFormat.Png, 60, stream);
                        byte[] array = stream.ToArray();
                        strBase64String = Convert.ToBase64String(array);
                    }
                    var data = Convert.FromBase64String(strBase64String);
                    ByteArrayContent fileContentByte = new ByteArrayContent(data);
                    fileContentByte.Headers.Add(BaseContext.Resources.GetString(Resource.String.contenttype), BaseContext.Resources.GetString(Resource.String.octetStream));
                    // The generated file name embeds the current date and time in the device
                    // culture's default format.
                    form.Add(fileContentByte, BaseContext.Resources.GetString(Resource.String.file), "Profile Image" + DateTime.Now.ToString() + ".png");
                }
                httpRequestMessage.Content = form;
                HttpClient httpClient = new HttpClient();
                Utility utility = new Utility(this);
                // The connection is checked only after the form is built; without one, a toast is
                // shown and nothing is sent.
                if (!utility.CheckInternetConnection())
                {
                    Toast.MakeText(this, Resource.String.txtCheckInternetConnection, ToastLength.Long).Show();
                    return;
                }
                var task = httpClient.SendAsync(httpRequestMessage, HttpCompletionOption.ResponseContentRead, System.Threading.CancellationToken.None);
                // The response is awaited before the body is read and parsed.
                HttpResponseMessage httpResponseMessage = await task;
                var statusCode = httpResponseMessage.StatusCode;
                HttpContent responseContent = httpResponseMessage.Content;
                // The body is parsed as MemberUpdateReponseEntity whatever the HTTP status.
                // Success means StatusCode 200 with HasError 0 inside the body.
                if (responseContent != null)
                {
                    var readTask = responseContent.ReadAsStringAsync();
                    var data = await readTask;
                    MemberUpdateReponseEntity memberUpdateReponseEntity = JsonConvert.DeserializeObject<MemberUpdateReponseEntity>(data);
                    if (memberUpdateReponseEntity.StatusCode == 200 && memberUpdateReponseEntity.HasError == 0)
                    {
                        Toast.MakeText(this, memberUpdateReponseEntity.Message, ToastLength.Long).Show();
                    }
                    else
                    {
                        Toast.MakeText(this, memberUpdateReponseEntity.Message, ToastLength.Long).Show();
                        RunOnUiThread(() =>
                        {
                            GetMemberDetail();
                        });
                    }
                }

                // Any loading overlay is dismissed once a response has been handled.
                if (Utility.overlay != null)
                {
                    Utility.overlay.Dismiss();
                }
                return;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Reloads the member's profile from the member-get endpoint and shows its photo in the
        /// drawer header. It also stores the image string in Constants.imageValue and the full name
        /// under MemberFullName. It returns quietly without a connection, on a non-success response
        /// or on any exception, and the finally block dismisses any overlay on every path.
        /// </summary>
        private async void GetMemberDetail()
        {
            try
            {
                // The using block disposes this Utility whichever way the method leaves.
                using (Utility util = new Utility(this))
                {
                    bool isNetworkAvaialble = util.CheckInternetConnection();
                    if (!isNetworkAvaialble)
                    {

                        return;
                    }
                    // The overlay shown here is dismissed in the finally block, also after
                    // exceptions.
                    Utility.Show_Overlay(this);
                    List<KeyValuePair<string, string>> slist = new List<KeyValuePair<string, string>>();
                    slist.Add(new KeyValuePair<string, string>(BaseContext.Resources.GetString(Resource.String.accesstoken), SplashActivity.sharedPreferences.GetString(BaseContext.Resources.GetString(Resource.String.tokenid), null)));
                    slist.Add(new KeyValuePair<string, string>("MemberId", SplashActivity.sharedPreferences.GetString("driverId", null)));

                    ServiceHelper serviceHelper = new ServiceHelper();
                    string json = "";
                    var result = await serviceHelper.GetRequest(json, BaseContext.Resources.GetString(Resource.String.memberget), true, slist, "GET");

                    if (!string.IsNullOrEmpty(result))
                    {
                        MemberProfileEntity memberDetails = JsonConvert.DeserializeObject<MemberProfileEntity>(result);
                        if (memberDetails.StatusCode == 200 && memberDetails.HasError == 0)
                        {
                            img64 = memberDetails.MemberDetail.Image;
                            if (img64 != null)
                            {
                                Constants.imageValue = memberDetails.MemberDetail.Image;
                                // The image is expected as head,body. Splitting on commas and
                                // taking the second part drops the head before decoding. A string
                                // with no comma throws on the index, which ends the method through
                                // the catch and skips the name update.
                                var imgByteArr = Convert.FromBase64String(img64.Split(',')[1]);
                                SetUserImage(imgByteArr);
                            }
                            //Setting firstname and lastname for show
                            string firstLetter = memberDetails.MemberDetail.FirstName + " " + memberDetails.MemberDetail.MiddleName + " " + memberDetails.MemberDetail.LastName;
                             // Concatenation turns a null middle name into an empty string, so
                             // First, null and Last give First, two spaces, Last.
                             SplashActivity.sharedPreferences.Edit().PutString("MemberFullName", firstLetter).Commit();
                        }
                    }
                    return;
                }
            }
            catch (Exception ex)
            {
                return;
            }
            finally
            {
                if (Utility.overlay != null)
                {
                    Utility.overlay.Dismiss();
                }
            }
        }
        /// <summary>
        /// Runs on every return to the activity, including a SingleTask relaunch. It clears an
        /// upload gate left at 1. Then, if the notification flag is set, it opens the page for the
        /// stored notification title when the stored usernames match, or falls back to My
        /// Reservations with a warning when they do not.
        /// </summary>
        protected override async void OnResume()
        {
            base.OnResume();
            try
            {
                // OnActivityResult sets the gate again for each new photo, so clearing it here
                // affects only a value left from earlier.
                if (UpdatedImage == 1)
                {
                    UpdatedImage = 0;
                }
                if (Constants.isNotificationRecevied == true)
                {
                    Console.WriteLine("Notification recevied");
                    string title = SplashActivity.sharedPreferences.GetString("NotificaionTitleMSG", null);
                    // The notification is handled only when both stored usernames match, ignoring
                    // case; a missing one counts as empty.
                    string userName = SplashActivity.sharedPreferences.GetString(this.Resources.GetString(Resource.String.username), "").ToLower();
                    string memberUserName = SplashActivity.sharedPreferences.GetString("username", "").ToLower();
                    if (memberUserName.Equals(userName))
                    {
                        switch (title)
                        {

                            case "Upcoming Reservation":
                                // This title leaves isNotificationRecevied set, so each later
                                // OnResume returns here, and the non-null field stops the trip
                                // view from being pushed a second time. Otherwise a rate or
                                // order-detail page in view is popped first, so only one
                                // notification page sits on the stack.
                                if (fragmentupcoming != null)
                                {
                                    return;
                                }
                                if (fragmentRate != null)
                                {
                                    SupportFragmentManager.PopBackStack();
                                    fragmentRate = null;
                                }
                                else if (fragmentReservationOrderDetails != null)
                                {
                                    SupportFragmentManager.PopBackStack();
                                    fragmentReservationOrderDetails = null;
                                }
                                // The page name comes from the same resource as the heading, so
                                // OnBackPressed matches it only if that text equals one of its
                                // case labels.
                                fragmentupcoming = new MemberTripViewFragment(this);
                                txtHeading.Text = this.Resources.GetString(Resource.String.txtUpcomingTrips);
                                MemberAppPageName = this.Resources.GetString(Resource.String.txtUpcomingTrips);
                                SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, fragmentupcoming).AddToBackStack(txtHeading.Text).Commit();

                                break;

                            case "Rate Your Ride":
                                // Works like the Upcoming Reservation case, but for the rate page,
                                // and commits under the TabDriverFragment tag with a back-stack
                                // entry named null.
                                if (fragmentRate != null)
                                {
                                    return;
                                }
                                if (fragmentupcoming != null)
                                {
                                    SupportFragmentManager.PopBackStack();
                                    fragmentupcoming = null;
                                }
                                else if (fragmentReservationOrderDetails != null)
                                {
                                    SupportFragmentManager.PopBackStack();
                                    fragmentReservationOrderDetails = null;
                                }
                                fragmentRate = new MemberRateDriverFragment(this);
                                txtHeading.Text = (this.Resources.GetString(Resource.String.txtRateYourRide));
                                MemberAppPageName = this.Resources.GetString(Resource.String.txtRateYourRide);
                                SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, fragmentRate, Constants.TabDriverFragment).AddToBackStack(null).Commit();

                                break;

                            case "Trip Request Processed":
                                // Unlike the other titles, this case clears
                                // isNotificationRecevied. An existing order-detail page is popped
                                // and rebuilt for the new trip.
                                Constants.isNotificationRecevied = false;
                                if (fragmentReservationOrderDetails == null)
                                {
                                    if (fragmentupcoming != null)
                                    {
                                        SupportFragmentManager.PopBackStack();
                                        fragmentupcoming = null;
                                    }
                                    else if (fragmentRate != null)
                                    {
                                        SupportFragmentManager.PopBackStack();
                                        fragmentRate = null;
                                    }
                                }
                                else if (fragmentReservationOrderDetails != null)
                                {
                                    SupportFragmentManager.PopBackStack();
                                }
                                // The trip id is stored as a string and converted. A non-numeric
                                // value throws into the outer catch and no detail page opens. With
                                // no stored id, the fetch is skipped and the detail page opens
                                // anyway.
                                string orderDetailsId = SplashActivity.sharedPreferences.GetString(this.Resources.GetString(Resource.String.tripId), null);
                                if (!string.IsNullOrEmpty(orderDetailsId))
                                {
                                    int tripId = Convert.ToInt32(orderDetailsId);
                                    // The fetch is awaited so its JSON is stored under
                                    // ReservationOrderDetails before the detail fragment is
                                    // created; its true or false result does not change what
                                    // follows.
                                    bool isOrderDetails = await GetReservationOrderDetailsFromNotification(tripId);
                                }
                                fragmentReservationOrderDetails = new ReservationOrderDetailFragment(this);
                                txtHeading.Text = "RESERVATION ORDER DETAIL";
                                MemberAppPageName = "RESERVATION ORDER DETAIL";
                                SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, fragmentReservationOrderDetails, Constants.TabDriverFragment).AddToBackStack(null).Commit();
                                break;
                        }
                    }
                    else
                    {
                        // The stored usernames differ, so the notification is dropped, its flag
                        // cleared, and My Reservations pushed as in OnCreate.
                        Toast.MakeText(this, Resource.String.txtSomeoneLoggedMessage, ToastLength.Long).Show();
                        Constants.isNotificationRecevied = false;
                        MemberHomeFragment.selectedTab = Constants.current;
                        AndroidX.Fragment.App.Fragment fragment = null;
                        fragment = new MemberHomeFragment(this);
                        txtHeading.Text = this.Resources.GetString(Resource.String.txtMyTrip);
                        MemberAppPageName = "My Reservations";
                        SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, fragment)
                        .AddToBackStack(txtHeading.Text).Commit();
                    }
                }
            }
            catch(Exception ex)
            {
                
            }
        }
        /// <summary>
        /// Fetches one trip by id and stores the returned JSON under ReservationOrderDetails. It
        /// returns false on any exception, leaving the stored value as it was, and hides and
        /// dismisses any overlay on every path. It uses the utility field, so OnCreate must have
        /// run first.
        /// </summary>
        public async Task<bool> GetReservationOrderDetailsFromNotification(int tripId)
        {
            try
            {
                string jsonString = await utility.GetReservationTrips(tripId);
                SplashActivity.sharedPreferences.Edit().PutString("ReservationOrderDetails", jsonString).Commit();
                return true;
            }
            catch (Exception exp)
            {
                return false;
            }
            finally
            {
                if (Utility.overlay != null)
                {
                    Utility.overlay.Hide();
                    Utility.overlay.Dismiss();
                }
            }
        }
        protected override void OnPause()
        {
            base.OnPause();
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
        }
    }
}
