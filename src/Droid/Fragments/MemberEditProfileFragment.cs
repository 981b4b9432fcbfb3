/*
 * Shows and edits the signed-in member's profile. When the view is built it fetches the profile
 * and fills the radio-station field and the image. The user can pick a new image through a system
 * chooser. On submit, the station and an optional image file are posted as multipart form data.
 * The picked image's content URI is held in imgUri from OnActivityResult until the submit click,
 * where it becomes a file path that UpdateMember reads from disk. Both network calls read the
 * access token from SplashActivity's shared preferences.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Helper;
using MeltaVo.Models.MemberModel;
using MeltaVo.Services;
using Newtonsoft.Json;
using Firebase.Iid;

namespace MeltaVo.Droid.Fragments
{
    public class MemberEditProfileFragment : AndroidX.Fragment.App.Fragment, View.IOnClickListener
    {
        /// <summary>
        /// Host activity, used as the owner of the loading overlay. It is set by the one-argument
        /// constructor, or recovered from Activity in OnCreate when the framework recreates the
        /// fragment through the empty constructor.
        /// </summary>
        MemberHomeActivity memberHomeActivity;

        EditText editFavRadioStation;
        ImageView imgProfile;
        /// <summary>
        /// Content URI of the image picked in the chooser. It stays null until a pick returns data,
        /// and its presence decides whether the update sends a file part.
        /// </summary>
        Android.Net.Uri imgUri;
        Button btnPickImage, btnReceivedValidationCode, btnOpenConfig;
        /// <summary>
        /// Image string and station as returned by the last profile fetch in GetMemberDetail.
        /// </summary>
        string img64 = string.Empty;
        string favRadioStation = string.Empty;

        /// <summary>
        /// Parameterless constructor so Android can recreate the fragment; memberHomeActivity is
        /// then filled in OnCreate.
        /// </summary>
        public MemberEditProfileFragment()
        {
        }

        public MemberEditProfileFragment(MemberHomeActivity memberHomeActivity)
        {
            this.memberHomeActivity = memberHomeActivity;
        }



        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Falls back to the attached activity only when no activity was supplied; the cast
            // throws if the host is a different activity type.
            if (memberHomeActivity == null)
            {
                memberHomeActivity = (MemberHomeActivity)Activity;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_member_edit_profile, container, false);

            imgProfile = view.FindViewById<ImageView>(Resource.Id.imgProfile);
            editFavRadioStation = view.FindViewById<EditText>(Resource.Id.editFavRadioStation);
            btnPickImage = view.FindViewById<Button>(Resource.Id.btnPickImage);
            btnReceivedValidationCode = view.FindViewById<Button>(Resource.Id.btnReceivedValidationCode);
            btnOpenConfig = view.FindViewById<Button>(Resource.Id.btnOpenConfig);

            // Records the current page in a static field on MemberHomeActivity.
            MemberHomeActivity.MemberAppPageName = "MemberEditProfileFragment";

            btnPickImage.SetOnClickListener(this);
            btnOpenConfig.SetOnClickListener(this);
            btnReceivedValidationCode.SetOnClickListener(this);

            // Starts the profile fetch without awaiting it (async void), so the view returns at
            // once and the fields fill in when the response arrives.
            GetMemberDetail();
            return view;
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Only the presence of data is checked, not requestCode or resultCode; when the
            // chooser returns no data, imgUri and the shown image stay as they were.
            if (data != null)
            {
                imgUri = data.Data;
                imgProfile.Visibility = ViewStates.Visible;

                imgProfile.SetImageURI(data.Data);
            }


        }

        public void OnClick(View v)
        {
            switch (v.Id)
            {
                case Resource.Id.btnPickImage:
                    Intent imgIntent = new Intent();
                    imgIntent.SetType("image/*");
                    imgIntent.SetAction(Intent.ActionGetContent);
                    // Request code 0 is passed, but OnActivityResult does not branch on it.
                    StartActivityForResult(Intent.CreateChooser(imgIntent, Resources.GetString(Resource.String.select_Picture)), 0);
                    break;
                case Resource.Id.btnOpenConfig:
                    Intent openSetting = new Intent(this.Activity, typeof(MemberSettingsActivity));
                    // ClearTop closes any activities above an existing MemberSettingsActivity in
                    // the task instead of stacking a second copy.
                    openSetting.SetFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
                    StartActivity(openSetting);
                    break;
                case Resource.Id.btnReceivedValidationCode:
                    MemberUpdateRequestEntity memberUpdateRequestEntity = new MemberUpdateRequestEntity();
                    Utility utility = new Utility(this.Activity);
                    // Without a picked image FilePath stays unset, and UpdateMember then sends
                    // only the station field.
                    if (imgUri != null)
                    {
                        // Turns the content URI into a file system path because UpdateMember reads
                        // the image with File.ReadAllBytes.
                        memberUpdateRequestEntity.FilePath = utility.GetPathToImage(imgUri);
                    }
                    memberUpdateRequestEntity.FavRadioStation = editFavRadioStation.Text;
                    UpdateMember(memberUpdateRequestEntity);
                    break;
            }
        }

        /// <summary>
        /// Posts the profile update as multipart form data. On StatusCode 200 with HasError 0 in
        /// the JSON body it reopens the home screen; otherwise it shows the server's message. It is
        /// async void, so OnClick cannot await it.
        /// </summary>
        public async void UpdateMember(MemberUpdateRequestEntity memberUpdateRequestEntity)
        {
            var url = new System.Uri(Constants.baseURL + Resources.GetString(Resource.String.memberUpdateURL));
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url);
            // Sends Expect: 100-continue so the server can answer before the body, which may
            // include a whole image, is uploaded.
            request.Headers.ExpectContinue = true;
            // The header name and the preference key both come from string resources; the stored
            // token is used as the value with no prefix added here.
            request.Headers.Add(Resources.GetString(Resource.String.authorization), SplashActivity.sharedPreferences.GetString(Resources.GetString(Resource.String.access_token), null));


            // The string resource serves as the multipart boundary.
            var content = new MultipartFormDataContent(Resources.GetString(Resource.String.multipartFormDataContent));

            // Text fields to send, here a single pair keyed by the favRadioStation resource; each
            // pair is added below as a StringContent part.
            KeyValuePair<string, string>[] values = new KeyValuePair<string, string>[] {
                    new KeyValuePair<string, string>(Resources.GetString(Resource.String.favRadioStation),  memberUpdateRequestEntity.FavRadioStation )
                };
            foreach (KeyValuePair<string, string> pair in values)
            {
                content.Add(new StringContent(pair.Value), pair.Key);
            }

            if (!String.IsNullOrEmpty(memberUpdateRequestEntity.FilePath))
            {
                // Reads the whole file into memory; the form part's filename is the file's name
                // without its directory.
                var imgName = new System.IO.FileInfo(memberUpdateRequestEntity.FilePath);
                var fileName = imgName.Name;
                var stream = System.IO.File.ReadAllBytes(imgName.FullName);
                var streamContent = new ByteArrayContent(stream);
                // The part's Content-Type header value comes from a string resource.
                streamContent.Headers.Add(Resources.GetString(Resource.String.contentType), Resources.GetString(Resource.String.multipartFormData));
                content.Add(streamContent, "this is the name of the content", fileName);
            }
            request.Content = content;

            var client = new HttpClient();

            try
            {
                // Awaited, so the UI thread stays free while the upload and the response run.
                var uploadResult = await client.SendAsync(request);

                // The HTTP status is read, but the outcome is decided by the StatusCode and
                // HasError fields in the JSON body.
                var httpStatusCode = uploadResult.StatusCode;

                var httpContent = uploadResult.Content;

                if (null != httpContent)
                {
                    var data = await httpContent.ReadAsStringAsync();
                    var result = JsonConvert.DeserializeObject<MemberUpdateReponseEntity>(data);
                    // Both fields must match. For example, a body with StatusCode 200 and HasError
                    // 1 shows result.Message and stays on this screen.
                    if (result.StatusCode == 200 && result.HasError == 0)
                    {
                        Intent homeActivity = new Intent(this.Activity, typeof(MemberHomeActivity));
                        homeActivity.SetFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
                        StartActivity(homeActivity);
                        Toast.MakeText(this.Activity, Resources.GetString(Resource.String.MemberProfileUpdateSuccessfully), ToastLength.Short).Show();
                    }
                    else
                    {
                        Toast.MakeText(this.Activity, result.Message, ToastLength.Short).Show();
                    }


                }

            }
            catch (Exception ex)
            {
                // Network and parse failures are only written to the console; the user sees no
                // message.
                System.Console.WriteLine(ex.Message);

            }
        }

        /// <summary>
        /// Decodes the bytes into a bitmap, shows it and makes the image view visible.
        /// </summary>
        private void SetUserImage(byte[] imgByteArr)
        {
            var image = BitmapFactory.DecodeByteArray(imgByteArr, 0, imgByteArr.Length);
            imgProfile.SetImageBitmap(image);
            imgProfile.Visibility = ViewStates.Visible;
            image.Dispose();
        }

        /// <summary>
        /// Loads the profile with a GET through ServiceHelper behind an overlay and copies the
        /// station and image into the form. With no connection it returns early with a toast; the
        /// finally block still runs then and dismisses whatever overlay the static Utility.overlay
        /// holds.
        /// </summary>
        private async void GetMemberDetail()
        {
            try
            {
                // Utility is disposed when the block exits, including on the early return.
                using (Utility util = new Utility(this.Activity))
                {
                    bool isInternetAvail = util.CheckInternetConnection();
                    if (!isInternetAvail)
                    {
                        Toast.MakeText(this.Activity, Resources.GetString(Resource.String.there_is_no_internet_connectivity), ToastLength.Short).Show();
                        return;
                    }
                    Utility.Show_Overlay(memberHomeActivity);

                    List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
                    headers.Add(new KeyValuePair<string, string>(Resources.GetString(Resource.String.authorization), SplashActivity.sharedPreferences.GetString(Resources.GetString(Resource.String.access_token), null)));
                    ServiceHelper serviceHelper = new ServiceHelper();
                    string RequestContent = "";
                    // Sends an empty body to the memberProfile endpoint with the token header.
                    var resultApi = await serviceHelper.GetRequest(RequestContent, Resources.GetString(Resource.String.memberProfile), true, headers, Resources.GetString(Resource.String.HttpType_Get), 1);
                    var result = resultApi;
                    // A null or empty response leaves the form unfilled and shows no message.
                    if (!String.IsNullOrEmpty(result))
                    {
                        MemberProfileEntity _member = JsonConvert.DeserializeObject<MemberProfileEntity>(result);
                        // The fields are filled only when the body reports StatusCode 200 and
                        // HasError 0.
                        if (_member.StatusCode == 200 && _member.HasError == 0)
                        {
                            img64 = _member.MemberDetail.Image;
                            favRadioStation = _member.MemberDetail.FavRadioStation;
                            editFavRadioStation.Text = _member.MemberDetail.FavRadioStation;
                            // The stored image is expected as a data URI, meaning a header, a
                            // comma, then Base64; only the part after the first comma is decoded,
                            // so a value with no comma (or no image) throws and the catch below
                            // handles it, after the station is shown.
                            byte[] imgByteArr = System.Convert.FromBase64String(img64.Split(',')[1]);
                            SetUserImage(imgByteArr);

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Fills the ## placeholder of a format resource with the endpoint name, then
                // appends the stack trace.
                Console.WriteLine(Resources.GetString(Resource.String.catchExceptionPart1).Replace("##", Resources.GetString(Resource.String.memberProfile)) + ex.StackTrace);
            }
            finally
            {
                // Guards the case where no overlay was ever shown, such as the no-connection
                // return.
                if (Utility.overlay != null)
                {
                    Utility.overlay.Dismiss();
                }
            }
        }
    }
}
