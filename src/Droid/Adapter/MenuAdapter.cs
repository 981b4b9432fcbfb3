/*
 * Drives the side menu. Labels come from the MenuEntity names, and every role other than DRIVER or
 * SUBCONTRACTORDRIVER (compared case-insensitively) gets a header row at position 0 showing the
 * profile picture and a greeting. When a header view is first inflated, it starts an unawaited
 * fetch of the member's details. That fetch decodes a base64 image, corrects it by its EXIF
 * orientation, shows it, and saves the full name in shared preferences. Tapping the picture opens
 * a dialog offering a camera capture or a file pick. Both start an activity for result with
 * request code 0 on the host activity, and uploadValue records which source was chosen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.AndroidModels;
using MeltaVo.Droid.Helper;
using MeltaVo.Enums;
using MeltaVo.Models.MemberModel;
using MeltaVo.Services;
using Newtonsoft.Json;

namespace MeltaVo.Droid.Adapter
{
    public class MenuAdapter : BaseAdapter<string>
    {
        /// <summary>
        /// Built once in the constructor with Select and ToList, so it is a separate list and later
        /// changes to the MenuEntity list are not seen.
        /// </summary>
        private List<string> lstName;
        /// <summary>
        /// Both fields refer to the views of the row bound most recently, not to a fixed row.
        /// </summary>
        TextView txtItemName, txtUserName;
        readonly Activity context;
        /// <summary>
        /// Only assigned when a header row is inflated, so it stays null for driver roles.
        /// </summary>
        public ImageView profileImage;
        readonly string role;
        /// <summary>
        /// Set to 1 before the camera is opened and 0 before the file picker is opened, because
        /// both share request code 0.
        /// </summary>
        public int uploadValue;
        Android.Net.Uri imgUri;
        Utility utility;
        /// <summary>
        /// Holds the image string from the last successful member-detail response, in the form
        /// "prefix,base64data".
        /// </summary>
        string img64 = string.Empty;
        readonly string[] PermissionsCamera =
        {
            Manifest.Permission.Camera,
            Manifest.Permission.ReadExternalStorage
        };

        public MenuAdapter(Activity context, List<MenuEntity> lstMenuItem, string role)
        {
            this.context = context;
            this.lstName = lstMenuItem.Select(x => x.ItemName).ToList();
            this.role = role;
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override string this[int position] => lstName[position];
        public override int Count => lstName.Count;
        /// <summary>
        /// Two view types make the ListView recycle header and item rows separately, so a header
        /// view is never handed back as convertView for an item position.
        /// </summary>
        public override int ViewTypeCount => 2;
        public override int GetItemViewType(int position)
        {
            // A null or empty role counts as non-driver. For example, "driver" becomes "DRIVER",
            // so every row is type 1, while "member" makes position 0 type 0 and every other
            // position type 1.
            bool isDriver = !string.IsNullOrEmpty(role) && (role.ToUpper() == "DRIVER" || role.ToUpper() == "SUBCONTRACTORDRIVER");
            return (!isDriver && position == 0) ? 0 : 1;
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView;
            try
            {
                // An out-of-range position throws here, and the catch then returns convertView as
                // it came in.
                var item = lstName[position];
                // Rows are inflated when no convertView is given. A recycled item row has its label
                // reset, and the view types keep header and item rows in their own views.
                if (row == null)
                {

                    // Drivers get no header, so position 0 is an ordinary item row. Their item
                    // text is not given the header color.
                    if (!string.IsNullOrEmpty(role) && (role.ToUpper() == "DRIVER" || role.ToUpper() == "SUBCONTRACTORDRIVER"))
                    {
                        row = context.LayoutInflater.Inflate(Resource.Layout.MenuItem, null);
                        txtItemName = row.FindViewById<TextView>(Resource.Id.MenuItemTxt);
                        txtItemName.Text = lstName[position].ToUpper();
                    }
                    else
                    {
                        if (position == 0)
                        {
                            row = context.LayoutInflater.Inflate(Resource.Layout.MenuTitle, null);
                            profileImage = row.FindViewById<ImageView>(Resource.Id.profileImage);
                            txtUserName = row.FindViewById<TextView>(Resource.Id.txtUserName);
                            // Starts the async fetch without waiting for it, so GetView returns
                            // the header before the name and picture arrive. It runs again each
                            // time the ListView inflates a fresh header view.
                            GetMemberDetail();
                            // The tap handler is attached only here, when the view is newly
                            // inflated, so a recycled header does not collect extra subscriptions.
                            profileImage.Click += (object sender, EventArgs e) =>
                            {
                                CustomUploadImagePopup();
                            };
                        }
                        else
                        {
                            row = context.LayoutInflater.Inflate(Resource.Layout.MenuItem, null);
                            txtItemName = row.FindViewById<TextView>(Resource.Id.MenuItemTxt);
                            txtItemName.Text = lstName[position].ToUpper();
                            if (utility == null)
                            {
                                utility = new Utility(context);
                            }
                            // Runs just before ConstantValues.HeaderRed, HeaderGreen and
                            // HeaderBlue are read, and the item text takes that header color.
                            utility.SetColorCode();
                            txtItemName.SetTextColor(Color.Rgb(ConstantValues.HeaderRed, ConstantValues.HeaderGreen, ConstantValues.HeaderBlue));
                        }
                    }
                }
                else if (GetItemViewType(position) == 1)
                {
                    txtItemName = row.FindViewById<TextView>(Resource.Id.MenuItemTxt);
                    txtItemName.Text = lstName[position].ToUpper();
                }

                TextView[] TextViews = new TextView[]
                {
                        txtItemName
                };
                // For a header row, txtItemName still refers to the item row bound before it, or
                // is null if no item row has been bound yet.
                Utility.SettingFonts(null, TextViews);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            // Any exception is only logged, and the row is returned as far as it was built, which
            // may be null.
            return row;
        }

        /// <summary>
        /// Because this is async void, callers cannot await it or see its exceptions, so everything
        /// is caught and logged inside.
        /// </summary>
        private async void GetMemberDetail()
        {
            try
            {
                using (var util = new Utility(context))
                {
                    var isConnected = util.CheckInternetConnection();
                    if (!isConnected)
                    {
                        // This return happens before the overlay is shown, but the finally block
                        // still dismisses Utility.overlay if it is non-null.
                        return;
                    }
                    Utility.Show_Overlay(context);
                    List<KeyValuePair<string, string>> objclist = new List<KeyValuePair<string, string>>();
                    objclist.Add(new KeyValuePair<string, string>(context.Resources.GetString(Resource.String.keyAccessToken), SplashActivity.sharedPreferences.GetString(context.Resources.GetString(Resource.String.userAccessToken), null)));
                    // The member id is read from the "driverId" preference. A missing preference
                    // sends a null value here, as it does for a missing access token above.
                    objclist.Add(new KeyValuePair<string, string>("MemberId", SplashActivity.sharedPreferences.GetString("driverId", null)));
                    var objServiceHelper = new ServiceHelper();
                    var requestParams = "";
                    var jsonResponse = await objServiceHelper.GetRequest(requestParams, context.Resources.GetString(Resource.String.w_API_GetMemberDetail), true, objclist, context.Resources.GetString(Resource.String.w_API_Role_Member), 1);
                    if (!string.IsNullOrEmpty(jsonResponse))
                    {
                        MemberProfileEntity memberProfileEntity = JsonConvert.DeserializeObject<MemberProfileEntity>(jsonResponse);
                        // Only a 200 status with HasError equal to 0 updates the header; any other
                        // response leaves it unchanged without a message.
                        if (memberProfileEntity.StatusCode == 200 && memberProfileEntity.HasError == 0)
                        {
                            img64 = memberProfileEntity.MemberDetail.Image;
                            if (img64 != null)
                            {
                                Constants.imageValue = memberProfileEntity.MemberDetail.Image;
                                // Decodes only the text after the first comma, so
                                // "data:image/jpeg;base64,AAAA" decodes "AAAA". A string with no
                                // comma throws IndexOutOfRangeException, which leaves the name
                                // unset. Constants.imageValue has already been stored by then.
                                byte[] imgByteArr = System.Convert.FromBase64String(img64.Split(',')[1]);
                                SetUserImage(imgByteArr);

                            }
                            string middleName = string.Empty;
                            if (!string.IsNullOrEmpty(memberProfileEntity.MemberDetail.MiddleName))
                            {
                                middleName = memberProfileEntity.MemberDetail.MiddleName + " ";
                            }
                            // First "A", middle "B" and last "C" give "A B C". With no middle name
                            // the result is "A C", because the middle part carries its own
                            // trailing space. The greeting uses the first name only.
                            string currentUserName = memberProfileEntity.MemberDetail.FirstName + " " + middleName + memberProfileEntity.MemberDetail.LastName;
                            SplashActivity.sharedPreferences.Edit().PutString("MemberFullName", currentUserName).Commit();
                            txtUserName.Text = "Hello, " + memberProfileEntity.MemberDetail.FirstName;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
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
        /// Decodes the bytes into a bitmap, reads the EXIF orientation from the same bytes, and
        /// shows a copy transformed by a matching matrix.
        /// </summary>
        private void SetUserImage(byte[] imgByteArr)
        {
            Bitmap img = BitmapFactory.DecodeByteArray(imgByteArr, 0, imgByteArr.Length);
            Stream stream = new MemoryStream(imgByteArr);
            profileImage.SetScaleType(ImageView.ScaleType.FitXy);
            ExifInterface exif = new ExifInterface(stream);
            // When the orientation tag is missing, it defaults to Normal, which matches no case
            // and leaves the matrix as identity.
            int rotation = exif.GetAttributeInt(ExifInterface.TagOrientation, (int)Android.Media.Orientation.Normal);
            Matrix matrix = new Matrix();
            // Flips use a scale of -1 on x. The combined cases rotate first and then mirror; for
            // example, FlipVertical is a 180-degree rotation followed by a horizontal mirror.
            switch (rotation)
            {
                case (int)Android.Media.Orientation.FlipHorizontal:
                    matrix.SetScale(-1, 1);
                    break;
                case (int)Android.Media.Orientation.Rotate180:
                    matrix.SetRotate(180);
                    break;
                case (int)Android.Media.Orientation.FlipVertical:
                    matrix.SetRotate(180);
                    matrix.PostScale(-1, 1);
                    break;
                case (int)Android.Media.Orientation.Transpose:
                    matrix.SetRotate(90);
                    matrix.PostScale(-1, 1);
                    break;
                case (int)Android.Media.Orientation.Rotate90:
                    matrix.SetRotate(90);
                    break;
                case (int)Android.Media.Orientation.Transverse:
                    matrix.SetRotate(-90);
                    matrix.PostScale(-1, 1);
                    break;
                case (int)Android.Media.Orientation.Rotate270:
                    matrix.SetRotate(-90);
                    break;
            }
            // The whole source area is transformed, so the 90 and -90 cases produce a bitmap with
            // width and height swapped. Filtering is on for smoother scaling.
            using (Bitmap rotatedBitmap = Bitmap.CreateBitmap(img, 0, 0, img.Width, img.Height, matrix, true))
            {
                profileImage.SetImageBitmap(rotatedBitmap);
            }
            img.Dispose();
        }

        /// <summary>
        /// When offline, only a toast is shown. Otherwise the picker dialog is shown first, and its
        /// views are then found, colored and wired.
        /// </summary>
        public void CustomUploadImagePopup()
        {
            try
            {
                Utility util = new Utility(context);
                var isConnected = util.CheckInternetConnection();
                if (!isConnected)
                {
                    Toast.MakeText(context, context.Resources.GetString(Resource.String.ChkConnection), ToastLength.Long).Show();
                }
                else
                {
                    Dialog dialog = new Dialog(context);
                    dialog.RequestWindowFeature((int)Android.Views.WindowFeatures.NoTitle);
                    dialog.SetContentView(Resource.Layout.ImagePicker);
                    dialog.Show();
                    RelativeLayout relativelayouttitlebar = dialog.FindViewById<RelativeLayout>(Resource.Id.relativelayouttitlebar);
                    TextView txtDialogMessage = dialog.FindViewById<TextView>(Resource.Id.txtDialogMessage);
                    Android.Widget.Button btnTakePicture = dialog.FindViewById<Android.Widget.Button>(Resource.Id.btnTakePicture);
                    Android.Widget.Button btnChooseFile = dialog.FindViewById<Android.Widget.Button>(Resource.Id.btnChooseFile);
                    TextView txtCancel = dialog.FindViewById<TextView>(Resource.Id.txtCancel);

                    Button[] btns = new Button[]
                    {
                        btnTakePicture, btnChooseFile
                    };
                    if (utility == null)
                    {
                        utility = new Utility(context);
                    }
                    // Called before the header color is read for the title bar and before the
                    // buttons are styled.
                    utility.SetColorCode();
                    relativelayouttitlebar.SetBackgroundColor(Color.Rgb(ConstantValues.HeaderRed, ConstantValues.HeaderGreen, ConstantValues.HeaderBlue));
                    utility.SetButtonRadiusAndColor(btns);

                    txtCancel.Click += (sender, args) =>
                    {
                        dialog.Hide();
                    };
                    btnTakePicture.Click += (sender, args) =>
                    {
                        dialog.Hide();
                        // Set before the camera activity starts, so the value is already in place
                        // when the shared request code 0 comes back.
                        uploadValue = 1;
                        OpenCamera();
                    };

                    btnChooseFile.Click += (sender, args) =>
                    {
                        dialog.Hide();
                        uploadValue = 0;
                        OpenInternalStorage();
                    };
                    // With cancelling disabled, Back and outside taps do nothing, so only Cancel,
                    // Take Picture or Choose File can hide the dialog.
                    dialog.SetCancelable(false);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public void OpenCamera()
        {
            // Permissions are only checked here and never requested. Both camera and
            // external-storage read must already be granted, otherwise the alert below offers the
            // app's settings page.
            if ((ContextCompat.CheckSelfPermission(context, Manifest.Permission.Camera) == Permission.Granted) &&
                (ContextCompat.CheckSelfPermission(context, Manifest.Permission.ReadExternalStorage) == Permission.Granted))
            {
                Intent intent = new Intent(Android.Provider.MediaStore.ActionImageCapture);
                context.StartActivityForResult(intent, 0);

            }
            else
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(context);
                alert.SetTitle(context.Resources.GetString(Resource.String.alert));
                alert.SetMessage(context.Resources.GetString(Resource.String.camera_permission));
                alert.SetPositiveButton(context.Resources.GetString(Resource.String.settings), (senderAlert, args) =>
                {
                    // Opens the system details screen for this app's own package, where the user
                    // can grant permissions.
                    context.StartActivity(new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings, Android.Net.Uri.Parse("package:" + Android.App.Application.Context.PackageName)));
                });
                alert.SetNegativeButton(context.Resources.GetString(Resource.String.cancel), (senderAlert, args) =>
                {
                    return;
                });

                Dialog dialog = alert.Create();
                dialog.Show();
            }
        }
        public void OpenInternalStorage()
        {
            // The file picker needs only the external-storage read permission.
            if ((ContextCompat.CheckSelfPermission(context, Manifest.Permission.ReadExternalStorage) == Permission.Granted))
            {
                Intent intent = new Intent();
                intent.SetType("image/*");
                intent.SetAction(Intent.ActionGetContent);
                // Any image type is offered through a chooser titled with the selectImage string,
                // using the same request code 0 as the camera.
                context.StartActivityForResult(Intent.CreateChooser(intent, context.Resources.GetString(Resource.String.selectImage)), 0);
            }
            else
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(context);
                alert.SetTitle(context.Resources.GetString(Resource.String.alert));
                alert.SetMessage(context.Resources.GetString(Resource.String.storage_permission));
                alert.SetPositiveButton(context.Resources.GetString(Resource.String.settings), (senderAlert, args) =>
                {
                    context.StartActivity(new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings, Android.Net.Uri.Parse("package:" + Android.App.Application.Context.PackageName)));
                });
                alert.SetNegativeButton(context.Resources.GetString(Resource.String.cancel), (senderAlert, args) =>
                {
                    return;
                });
                Dialog dialog = alert.Create();
                dialog.Show();
            }
        }
    }
}
