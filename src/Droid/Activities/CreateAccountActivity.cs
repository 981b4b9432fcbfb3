/*
 * Lets a user pick an account type and drives an image-upload flow. OnCreate inflates the layout,
 * routes every wired view through the single OnClick switch, and asks for camera and storage
 * permissions up front. The member and provider choices start their setup activities, the driver
 * choice shows a coming-soon alert, and the photo controls toggle panels or launch the camera or a
 * gallery chooser. Both launches use request code 0, so the public uploadValue field, set to 1
 * before the camera opens, is what tells OnActivityResult whether to read a bitmap or a URI.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using AndroidX.AppCompat.App;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Android.Views;
using Android.Widget;
using MeltaVo.Droid.Helper;
using Java.IO;
using System;

namespace MeltaVo.Droid.Activities
{
    [Activity()]
    public class CreateAccountActivity : AppCompatActivity, View.IOnClickListener
    {
        TextView txtHeading, txtAreYoua, txtViewClose;
        Button btnMember, btnProvider, btnDriver, btnBack, btnTakePhoto, BtnGallery, btnTakePicture, btnChooseGallery;
        private ImageView _imageView, imgCross;
        private LinearLayout llPopup, llContainer, llUploadImage;
        /// <summary>
        /// Both permissions are checked together and requested as one batch by OpenCamera and
        /// SetPermission.
        /// </summary>
        private readonly string[] PermissionsCamera =
        {
            Manifest.Permission.Camera,
            Manifest.Permission.ReadExternalStorage

        };
        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                // The no-title feature has to be requested before SetContentView adds content, or
                // Android throws, so this call must stay ahead of the next line.
                Window.RequestFeature(WindowFeatures.NoTitle);
                SetContentView(Resource.Layout.CreateAccount);
                this.RequestedOrientation = ScreenOrientation.Portrait;
                FindControlsById();
                btnBack.SetBackgroundResource(Resource.Drawable.BackButton);
                // Asks for camera and storage access at launch, so that a later camera tap can
                // open the camera directly.
                SetPermission();

            }
            catch (Exception ex)
            {

                // Any exception during setup ends in a generic toast rather than a crash, and the
                // screen may be left partly wired.
                Toast.MakeText(this, Resource.String.sysException, ToastLength.Long).Show();
            }
        }

        private void FindControlsById()
        {
            txtHeading = FindViewById<TextView>(Resource.Id.txtCreateAccountheading);
            btnMember = FindViewById<Button>(Resource.Id.btnMember);
            btnDriver = FindViewById<Button>(Resource.Id.btnDriver);
            btnProvider = FindViewById<Button>(Resource.Id.btnProvider);
            btnBack = FindViewById<Button>(Resource.Id.btnBack);
            txtAreYoua = FindViewById<TextView>(Resource.Id.txtAreYoua);
            _imageView = FindViewById<ImageView>(Resource.Id.imageView);
            BtnGallery = FindViewById<Button>(Resource.Id.btnGallery);
            btnTakePhoto = FindViewById<Button>(Resource.Id.btnTakePhoto);
            imgCross = FindViewById<ImageView>(Resource.Id.imgCross);
            llPopup = FindViewById<LinearLayout>(Resource.Id.llPopup);
            llContainer = FindViewById<LinearLayout>(Resource.Id.llContainer);
            llUploadImage = FindViewById<LinearLayout>(Resource.Id.llUploadImage);
            txtViewClose = FindViewById<TextView>(Resource.Id.txtClose);
            btnTakePicture = FindViewById<Button>(Resource.Id.btnTakePicture);
            btnChooseGallery = FindViewById<Button>(Resource.Id.btnChooseGallery);
            btnMember.SetOnClickListener(this);
            btnDriver.SetOnClickListener(this);
            btnProvider.SetOnClickListener(this);
            btnBack.SetOnClickListener(this);
            imgCross.SetOnClickListener(this);
            btnTakePhoto.SetOnClickListener(this);
            BtnGallery.SetOnClickListener(this);
            txtViewClose.SetOnClickListener(this);
            btnTakePicture.SetOnClickListener(this);
            btnChooseGallery.SetOnClickListener(this);

            // Fonts are applied only to the views listed in these two arrays.
            Button[] btn = new Button[] { btnDriver, btnMember, btnBack, btnTakePicture, btnChooseGallery, btnTakePhoto, BtnGallery };
            TextView[] lbl = new TextView[] { txtAreYoua, txtHeading, txtViewClose };
            Utility.SettingFonts(null, lbl, btn);
        }
        /// <summary>
        /// Back just finishes this activity, and btnBack is routed here as well.
        /// </summary>
        public override void OnBackPressed()
        {
            Finish();
        }
        /// <summary>
        /// One listener serves every wired view, and the case is chosen by resource id. Unmatched
        /// ids, including btnTakePhoto, do nothing.
        /// </summary>
        public void OnClick(View v)
        {
            switch (v.Id)
            {
                case Resource.Id.btnBack:
                    this.OnBackPressed();
                    break;
                case Resource.Id.btnDriver:
                    PopupAlert popupAlert = new PopupAlert(this);
                    popupAlert.ShowAlertDialogWithOK(this.Resources.GetString(Resource.String.titleComingSoonPopups), this.Resources.GetString(Resource.String.driverComingSoon));
                    break;
                case Resource.Id.btnProvider:
                    StartActivity(new Intent(this, typeof(ProviderAccountSetupActivity)));
                    break;
                case Resource.Id.btnChooseGallery:
                    var imageIntent = new Intent();
                    imageIntent.SetType("image/*");
                    imageIntent.SetAction(Intent.ActionGetContent);
                    // Request code 0 is shared with the camera, so only uploadValue distinguishes
                    // this result in OnActivityResult.
                    StartActivityForResult(Intent.CreateChooser(imageIntent, this.Resources.GetString(Resource.String.selectImage)), 0);
                    break;
                case Resource.Id.btnMember:
                    // Writing null for MemberDOB removes the stored value before member setup
                    // starts.
                    SplashActivity.sharedPreferences.Edit().PutString("MemberDOB", null).Commit();
                    var intent = new Intent(this, typeof(MemberAccountSetupidentityActivity));
                    // With ClearTop, if the target activity is already on the stack, the
                    // activities above it are cleared instead of a second copy being stacked.
                    intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop);
                    StartActivity(intent);
                    break;
                case Resource.Id.imgCross:
                    // Closing either panel makes the main container visible again.
                    llContainer.Visibility = ViewStates.Visible;
                    llPopup.Visibility = ViewStates.Gone;
                    break;
                case Resource.Id.btnTakePicture:
                    // Marks the next result as a camera capture before the camera is opened.
                    uploadValue = 1;
                    OpenCamera();
                    break;
                case Resource.Id.txtClose:
                    llContainer.Visibility = ViewStates.Visible;
                    llUploadImage.Visibility = ViewStates.Gone;
                    break;
                case Resource.Id.btnTakePhoto:
                    break;
                default:
                    break;
            }

        }
        /// <summary>
        /// Handles both camera and gallery results, which share request code 0. Canceled leaves the
        /// image as it is. On Ok, uploadValue 1 means the camera's thumbnail bitmap is in the
        /// "data" extra, and any other value means a content URI is in data.Data. Errors are
        /// swallowed, so a bad result leaves the image unchanged.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            try
            {
                if (resultCode == Result.Canceled)
                { }
                else if (resultCode == Result.Ok)
                {
                    if (uploadValue == 1)
                    {
                        var bitmap = (Bitmap)data.Extras.Get("data");
                        _imageView.SetImageBitmap(bitmap);
                        // Reset so that a later gallery result is read as a URI.
                        uploadValue = 0;
                    }
                    else {
                        var imageFile = data.Data;
                        _imageView.SetImageURI(imageFile);
                    }
                    
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Set to 1 by the take-picture buttons; cleared after a camera result is shown.
        /// </summary>
        public int uploadValue;
        /// <summary>
        /// Offers the photo-source choice as a modal dialog instead of the in-layout panel. Its
        /// buttons repeat the camera and gallery actions, and each one hides the dialog after
        /// acting.
        /// </summary>
        public void CustomPopup()
        {
            try
            {
                Dialog alert = new Dialog(this);
                alert.RequestWindowFeature(1);
                alert.SetContentView(Resource.Layout.CustomDialog);
                alert.Show();

                TextView txtChoicePhotoO = alert.FindViewById(Resource.Id.txtChoicePhotoO) as TextView;
                Button btnTakePhoto = alert.FindViewById(Resource.Id.btnTakePhoto) as Button;
                Button btnGallery = alert.FindViewById(Resource.Id.btnGallery) as Button;
                TextView txtClose = alert.FindViewById(Resource.Id.txtClose) as TextView;
                txtClose.Click += (s, e) =>
                {
                    alert.Hide();
                };
                btnTakePhoto.Click += (s, e) =>
                {
                    uploadValue = 1;
                    OpenCamera();
                    alert.Hide();
                };
                btnGallery.Click += (s, e) =>
                {
                    var imageIntent = new Intent();
                    imageIntent.SetType("image/*");
                    imageIntent.SetAction(Intent.ActionGetContent);
                    StartActivityForResult(Intent.CreateChooser(imageIntent, this.Resources.GetString(Resource.String.selectImage)), 0);
                    alert.Hide();
                };
                // Non-cancelable, so Back or a tap outside does not dismiss it; only the close
                // text or one of the two actions hides it.
                alert.SetCancelable(false);
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        /// <summary>
        /// Launches the system camera only when both permissions are already granted. Otherwise it
        /// requests them and returns without opening the camera.
        /// </summary>
        public void OpenCamera()
        {
            if (ContextCompat.CheckSelfPermission(this, Manifest.Permission.Camera) == (int)Permission.Granted
                && ContextCompat.CheckSelfPermission(this, Manifest.Permission.ReadExternalStorage) == (int)Permission.Granted)
            {
                Intent intent = new Intent(Android.Provider.MediaStore.ActionImageCapture);
                StartActivityForResult(intent, 0);
            }
            else
            {
                ActivityCompat.RequestPermissions(this, PermissionsCamera, 0);

            }
        }
        /// <summary>
        /// Runs the same check as OpenCamera but only requests the missing permissions, and does
        /// nothing when both are granted.
        /// </summary>
        public void SetPermission()
        {
            if (ContextCompat.CheckSelfPermission(this, Manifest.Permission.Camera) == (int)Permission.Granted
                && ContextCompat.CheckSelfPermission(this, Manifest.Permission.ReadExternalStorage) == (int)Permission.Granted)
            {

            }
            else
            {
                ActivityCompat.RequestPermissions(this, PermissionsCamera, 0);

            }
        }
    }
}
