/*
 * Dialog that offers to take a photo or pick one from the gallery. Each button starts another
 * activity with request code 0; the camera button does so only once its permission is held.
 * OnActivityResult reads any returned bitmap from the result's "data" extra, and the close label
 * dismisses the dialog.
 */
using Android;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using MeltaVo.Droid.Helper;
using System;
using Android.Database;
using Android.Provider;
using Android.Webkit;
using System.Net.Http.Headers;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Android.Graphics;
using Android.Media;

namespace MeltaVo.Droid.Fragments
{
    public class UploadPicturePopup : Android.App.DialogFragment, View.IOnClickListener
    {
        private Android.App.Activity context;
        private Button btnTakePicture,btnChooseGallery;
        private TextView txtViewClose;
        /// <summary>
        /// Passed to RequestPermissions when the camera permission has not yet been granted.
        /// </summary>
        readonly string[] PermissionsCamera = { Manifest.Permission.Camera };
        public UploadPicturePopup(Android.App.Activity a)
        {
            context = a;
        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.UploadPicturePopup, container, false);
            txtViewClose = view.FindViewById<TextView>(Resource.Id.txtViewClose);
            btnTakePicture = view.FindViewById<Button>(Resource.Id.btnTakePicture);
            btnChooseGallery = view.FindViewById<Button>(Resource.Id.btnChooseGallery);
            txtViewClose.SetOnClickListener(this);
            btnTakePicture.SetOnClickListener(this);
            btnChooseGallery.SetOnClickListener(this);

            // Fonts are applied to both buttons and the close label.
            Button[] btnArray = new Button[] { btnTakePicture, btnChooseGallery };
            TextView[] txtViewArray = new TextView[] { txtViewClose };
            Utility.SettingFonts(arrBackupPost:btnArray, arrBackupTextView:txtViewArray);

            return view;
            
        }



        public void OnClick(View v)
        {
            switch (v.Id)
            {
                case Resource.Id.btnChooseGallery:
                    {
                        Intent intent = new Intent();
                        intent.SetType("image/*");
                        intent.SetAction(Intent.ActionGetContent);
                        StartActivityForResult(Intent.CreateChooser(intent, Resources.GetString(Resource.String.select_picture)), 0);
                        break;
                    }

                case Resource.Id.btnTakePicture:
                    {

                   
                        OpenCamera();
                        break;
                    }


                case Resource.Id.txtViewClose:
                    {
                        Dismiss();
                        break;
                    }
            }
        }

        /// <summary>
        /// The camera is launched only when the permission is already granted. Otherwise the
        /// permission is requested, and the button opens the camera once it has been granted.
        /// </summary>
        public void OpenCamera()
        {
            if (ContextCompat.CheckSelfPermission(Context, Manifest.Permission.Camera) == Android.Content.PM.Permission.Granted)
            {
                Android.Widget.Toast.MakeText(Context, "Opening Camera", Android.Widget.ToastLength.Long).Show();
                // With no output location given, the camera app returns only a small thumbnail
                // bitmap in the "data" extra.
                Intent imageCapture = new Intent(MediaStore.ActionImageCapture);
                StartActivityForResult(imageCapture, 0);
            }
            else
            {
                RequestPermissions(PermissionsCamera, 0);
            }
        }

        public override void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // The null-conditional calls turn a cancelled result with no intent into a null bitmap
            // rather than an exception.
            Android.Graphics.Bitmap bitIMAGE = (Android.Graphics.Bitmap)data?.Extras?.Get("data");
        }
    }
}
