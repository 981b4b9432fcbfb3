/*
 * Runs the member account setup screen, where a member enters an email, a password and its
 * confirmation, and may attach a profile picture from the camera or the gallery. The send-code
 * button checks the fields and the password requirement tags, then asks the server for a
 * verification code. A dialog collects that code, and CreateMember posts everything as multipart
 * form data. On success the saved sign-in values are cleared and the member is taken to
 * SignInActivity. A shared overlay from Utility covers the screen while work is in progress, and
 * each path that finishes dismisses it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using MeltaVo.Droid.Fragments;
using MeltaVo.Droid.Helper;
using MeltaVo.Enums;
using MeltaVo.Models.DriverModel;
using MeltaVo.Models.MemberModel;
using MeltaVo.Services;
using Google.Android.Material.TextField;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MeltaVo.Droid.Activities
{
    [Activity(WindowSoftInputMode = SoftInput.StateAlwaysHidden)]
    public partial class MemberAccountSetupDetailsActivity : AndroidX.AppCompat.App.AppCompatActivity, View.IOnClickListener, View.IOnTouchListener, View.IOnFocusChangeListener
    {
        #region Attributes
        TextView txtMemeberAccountSetup;
        TextView txtIdentityConfirm;
        TextView txtUploadPicture;
        TextView txtInfo;
        /// <summary>
        /// The requirement labels also carry state in their Tag: 0 means the rule is not met and 1
        /// means it is. OnClick sends the code request only when all seven tags are 1.
        /// </summary>
        TextView txtPasswordRequirment, txtUppercase, txtLowercase, txtNumber, txtSpecialCharacter, txtSymbols, txtAnd, txtCharacterLength, txtPasswordMatch, txtConfirmPassword;
        Button btnBack, btnPickImage, btnReceivedValidationCode;
        EditText editEmail, editPassword, editConfirmPassword;
        ImageView imgProfile;
        /// <summary>
        /// Holds the gallery pick. It is cleared when a camera photo is taken, so only one picture
        /// source is set at a time.
        /// </summary>
        Android.Net.Uri imgUri;
        /// <summary>
        /// Track whether each password field is currently shown as plain text. ShowHidePassword
        /// flips them on each tap of the field's end icon.
        /// </summary>
        bool isNewPasswordVisible, isConfirmPasswordVisible;
        /// <summary>
        /// Set just before an image picker is launched: 1 for the camera and 0 for the gallery.
        /// OnActivityResult reads it to decide how to read the returned intent, because both
        /// launches use request code 0.
        /// </summary>
        public int uploadValue;
        TextInputLayout txtInputLayoutEmail, txtInputLayoutPassword, txtInputLayoutConfirmPassword;
        public ImageView chkUpperCase, chkLowerCase, chkNumeric, chkSpecialCharacter, chkLength, chkUserName, chkFirstLastName, chkLastFivePsd, chkNewAndConfirm;
        /// <summary>
        /// Camera thumbnail taken from the result intent. CreateMember uploads it only when no
        /// gallery file path is set.
        /// </summary>
        public Bitmap bitmap = null;
        /// <summary>
        /// Only holds the Base64 form of the last compressed camera bitmap between its encoding and
        /// decoding in CreateMember.
        /// </summary>
        string strBase64String;
        /// <summary>
        /// Names the camera and storage permissions. OpenCamera checks these same two, one call
        /// each.
        /// </summary>
        private readonly string[] PermissionsCamera =
        {
            Android.Manifest.Permission.Camera,
            Android.Manifest.Permission.ReadExternalStorage
        };
        /// <summary>
        /// Colour for a met requirement. Unmet requirements are shown in red.
        /// </summary>
        Android.Graphics.Color greenColor;
        #endregion
        #region Method

        /// <summary>
        /// Sets up the screen. The no-title feature is requested before SetContentView because
        /// window features have to be set before content is added. Any failure during setup shows
        /// the generic error toast instead of crashing.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                Window.RequestFeature(WindowFeatures.NoTitle);
                SetContentView(Resource.Layout.DriverAccountSetupOne);
                RequestedOrientation = ScreenOrientation.Portrait;
                FindControlsById();
            }
            catch (Exception ex)
            {
                Toast.MakeText(this, Resource.String.logError, ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Binds every control from the layout and puts each password requirement label in its
        /// unmet state: underlined, red and Tag 0. It then applies fonts and registers this
        /// activity as the click, touch and focus listener.
        /// </summary>
        private void FindControlsById()
        {
            txtMemeberAccountSetup = FindViewById<TextView>(Resource.Id.txtDriverAccountSetup);
            txtIdentityConfirm = FindViewById<TextView>(Resource.Id.txtIdentityConfirm);
            txtUploadPicture = FindViewById<TextView>(Resource.Id.txtUploadPicture);
            txtInfo = FindViewById<TextView>(Resource.Id.txtInfo);
            editEmail = FindViewById<EditText>(Resource.Id.editEmail);
            editPassword = FindViewById<EditText>(Resource.Id.editPassword);
            editConfirmPassword = FindViewById<EditText>(Resource.Id.editConfirmPassword);
            txtInputLayoutEmail = FindViewById<TextInputLayout>(Resource.Id.txtInputLayoutEmail);
            txtInputLayoutPassword = FindViewById<TextInputLayout>(Resource.Id.txtInputLayoutPassword);
            txtInputLayoutConfirmPassword = FindViewById<TextInputLayout>(Resource.Id.txtInputLayoutConfirmPassword);
            btnBack = (Button)FindViewById(Resource.Id.btnBack);
            btnReceivedValidationCode = (Button)FindViewById(Resource.Id.btnReceivedValidationCode);
            btnPickImage = (Button)FindViewById(Resource.Id.btnPickImage);
            imgProfile = FindViewById<ImageView>(Resource.Id.imgProfile);
            chkUpperCase = FindViewById<ImageView>(Resource.Id.chkUpperCase);
            chkLowerCase = FindViewById<ImageView>(Resource.Id.chkLowerCase);
            chkNumeric = FindViewById<ImageView>(Resource.Id.chkNumeric);
            chkSpecialCharacter = FindViewById<ImageView>(Resource.Id.chkSpecialCharacter);
            chkLength = FindViewById<ImageView>(Resource.Id.chkLength);
            chkNewAndConfirm = FindViewById<ImageView>(Resource.Id.chkNewAndConfirm);
            txtPasswordRequirment = FindViewById<TextView>(Resource.Id.txtPasswordRequirment);
            txtUppercase = FindViewById<TextView>(Resource.Id.txtUppercase);
            txtLowercase = FindViewById<TextView>(Resource.Id.txtLowercase);
            txtNumber = FindViewById<TextView>(Resource.Id.txtNumber);
            txtSpecialCharacter = FindViewById<TextView>(Resource.Id.txtSpecialCharacter);
            txtSymbols = FindViewById<TextView>(Resource.Id.txtSymbols);
            txtAnd = FindViewById<TextView>(Resource.Id.txtAnd);
            txtCharacterLength = FindViewById<TextView>(Resource.Id.txtCharacterLength);
            txtPasswordMatch = FindViewById<TextView>(Resource.Id.txtPasswordMatch);
            txtConfirmPassword = FindViewById<TextView>(Resource.Id.txtConfirmPassword);

            // Underlines the requirement labels so they read as a checklist. Their colour and Tag
            // change later as the password is checked.
            txtUppercase.PaintFlags |= PaintFlags.UnderlineText;
            txtLowercase.PaintFlags |= PaintFlags.UnderlineText;
            txtNumber.PaintFlags |= PaintFlags.UnderlineText;
            txtSpecialCharacter.PaintFlags |= PaintFlags.UnderlineText;
            txtSymbols.PaintFlags |= PaintFlags.UnderlineText;
            txtCharacterLength.PaintFlags |= PaintFlags.UnderlineText;
            txtConfirmPassword.PaintFlags |= PaintFlags.UnderlineText;

            greenColor = ConstantValues.greenColor;
            txtUppercase.SetTextColor(Android.Graphics.Color.Red);
            txtLowercase.SetTextColor(Android.Graphics.Color.Red);
            txtNumber.SetTextColor(Android.Graphics.Color.Red);
            txtSpecialCharacter.SetTextColor(Android.Graphics.Color.Red);
            txtSymbols.SetTextColor(Android.Graphics.Color.Red);
            txtCharacterLength.SetTextColor(Android.Graphics.Color.Red);
            txtConfirmPassword.SetTextColor(Android.Graphics.Color.Red);
            // The symbol list is set in code rather than in the layout.
            txtSymbols.Text = "($!%*?&@)";
            txtUppercase.Tag = 0;
            txtLowercase.Tag = 0;
            txtNumber.Tag = 0;
            txtSpecialCharacter.Tag = 0;
            txtSymbols.Tag = 0;
            txtCharacterLength.Tag = 0;
            txtConfirmPassword.Tag = 0;
            EditText[] editFieldArray = new EditText[] { editEmail, editPassword, editConfirmPassword };
            TextView[] textViewArray = new TextView[] {
                                                         txtMemeberAccountSetup,
                                                         txtIdentityConfirm,
                                                         txtUploadPicture,
                                                         txtInfo,
                                                         txtPasswordRequirment,
                                                         txtUppercase,
                                                         txtLowercase,
                                                         txtNumber,
                                                         txtSpecialCharacter,
                                                         txtSymbols,
                                                         txtAnd,
                                                         txtCharacterLength,
                                                         txtPasswordMatch,
                                                         txtConfirmPassword
                                                      };
            // Only the back and pick-image buttons get the custom font. The validation-code button
            // is left out of this array.
            Button[] btnArry = new Button[] { btnBack, btnPickImage };
            Utility.SettingFonts(editFieldArray, textViewArray, btnArry);

            btnBack.SetOnClickListener(this);
            btnPickImage.SetOnClickListener(this);
            btnReceivedValidationCode.SetOnClickListener(this);
            // Touch listeners on both password fields detect taps on the eye icon at the field's
            // end, which is handled in OnTouch.
            editPassword.SetOnTouchListener(this);
            editConfirmPassword.SetOnTouchListener(this);
            // Each watcher gets the field it watches and this activity as context.
            editPassword.AddTextChangedListener(new CustomTextWatcher(editPassword, this));
            editConfirmPassword.AddTextChangedListener(new CustomTextWatcher(editConfirmPassword, this));
            // All three edit fields report focus changes, but OnFocusChange acts only on the
            // confirm password field.
            foreach (EditText photoEditText in editFieldArray)
            {
                photoEditText.OnFocusChangeListener = this;
            }
            // Turns off automatic upper-casing so the labels keep the case of their text.
            btnPickImage.SetAllCaps(false);
            btnReceivedValidationCode.SetAllCaps(false);
        }

        /// <summary>
        /// Closes this activity rather than running the default back handling. The back button in
        /// the layout is routed here as well.
        /// </summary>
        public override void OnBackPressed()
        {
            Finish();
        }

        /// <summary>
        /// Sends each button tap to its handler. The code request goes through these steps in
        /// order: show the overlay, build the request entity, run IsValidateFields, check all seven
        /// requirement tags, then call GetVerficationCodeForMember.
        /// </summary>
        public void OnClick(View v)
        {
            var id = v.Id;
            switch (id)
            {
                case Resource.Id.btnBack:
                    OnBackPressed();
                    break;

                case Resource.Id.btnPickImage:
                    CustomUploadImagePopup();
                    break;

                case Resource.Id.btnReceivedValidationCode:

                    // The overlay is shown first. IsValidateFields dismisses it again whether or
                    // not the fields pass.
                    Utility.Show_Overlay(this);
                    var result = Task.Delay(1000);

                    MemberCreateAccountRequestEntity memberCreateAccountRequestEntity = new MemberCreateAccountRequestEntity();
                    memberCreateAccountRequestEntity.Email = editEmail.Text;
                    memberCreateAccountRequestEntity.Password = editPassword.Text;
                    memberCreateAccountRequestEntity.FavRadioStation = string.Empty;
                    // The member id is read from the shared preferences that SplashActivity keeps,
                    // using the key named by the MemberId string resource.
                    memberCreateAccountRequestEntity.MemberId = SplashActivity.sharedPreferences.GetString(Resources.GetString(Resource.String.MemberId), "");
                    // A gallery pick sets imgUri and its path goes into FilePath. A camera capture
                    // clears imgUri and sets bitmap, which CreateMember sends when FilePath is empty.
                    if (imgUri != null)
                    {
                        Utility utility = new Utility(this);
                        memberCreateAccountRequestEntity.FilePath = utility.GetPathToImage(imgUri);
                    }
                    // Field errors show under the inputs. The password rule toast appears only
                    // when the fields are valid but at least one requirement tag is still 0.
                    if (IsValidateFields())
                    {
                        if (Convert.ToInt32(txtUppercase.Tag) == 1 && Convert.ToInt32(txtLowercase.Tag) == 1 && Convert.ToInt32(txtNumber.Tag) == 1 && Convert.ToInt32(txtSpecialCharacter.Tag) == 1 && Convert.ToInt32(txtSymbols.Tag) == 1 && Convert.ToInt32(txtCharacterLength.Tag) == 1 && Convert.ToInt32(txtConfirmPassword.Tag) == 1)
                        {
                            GetVerficationCodeForMember(memberCreateAccountRequestEntity);
                        }
                        else
                        {
                            Toast.MakeText(this, Resource.String.validPassword, ToastLength.Long).Show();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Checks every field without stopping at the first failure, so all errors show together.
        /// Each error is cleared first, so errors from an earlier try do not stay on screen.
        /// </summary>
        private bool IsValidateFields()
        {
            txtInputLayoutEmail.ErrorEnabled = false;
            txtInputLayoutPassword.ErrorEnabled = false;

            txtInputLayoutConfirmPassword.ErrorEnabled = false;

            var flag = true;

            using (Utility utility = new Utility(this))
            {
                // Empty and malformed emails get different messages. The format check runs only
                // when the trimmed text is not empty.
                if (string.IsNullOrEmpty(editEmail.Text.Trim()))
                {
                    txtInputLayoutEmail.Error = Resources.GetString(Resource.String.requiredEmail);
                    flag = false;
                }
                else if (!utility.IsValidEmail(editEmail.Text.Trim()))
                {
                    txtInputLayoutEmail.Error = Resources.GetString(Resource.String.invalidEmail);
                    flag = false;
                }

                if (string.IsNullOrEmpty(editPassword.Text.Trim()))
                {
                    txtInputLayoutPassword.Error = Resources.GetString(Resource.String.passwordValidation);
                    flag = false;
                }
                // The text is trimmed before the space test, so only inner spaces count. For
                // example, " ab cd " becomes "ab cd" and fails, but " abcd " becomes "abcd" and
                // passes.
                if (editPassword.Text.Trim().Contains(" "))
                {
                    txtInputLayoutPassword.Error = Resources.GetString(Resource.String.containsSpace);
                    flag = false;
                }
                if (string.IsNullOrEmpty(editConfirmPassword.Text.Trim()))
                {
                    txtInputLayoutConfirmPassword.Error = Resources.GetString(Resource.String.confirmPasswordValidation);
                    flag = false;
                }
                else if (!string.IsNullOrEmpty(editConfirmPassword.Text.Trim()) && editPassword.Text.Trim() != editConfirmPassword.Text.Trim())
                {
                    txtInputLayoutConfirmPassword.Error = Resources.GetString(Resource.String.passwordMismatch);
                    flag = false;
                }
                // Dismisses the overlay shown by OnClick, whatever the result.
                if (Utility.overlay != null)
                {
                    Utility.overlay.Dismiss();
                }
            }
            // Returns the accumulated result. Any single failed check above makes it false.
            if (flag)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Shows the dialog in which the member types the emailed code. It is called after a code
        /// is sent and again when the server rejects a code. The dialog cannot be closed with back
        /// or an outside tap; only its two buttons close it.
        /// </summary>
        public void CustomEmailValitionPopup(MemberCreateAccountRequestEntity memberCreateAccountRequestEntity)
        {
            try
            {
                var dialog = new Dialog(this);
                dialog.RequestWindowFeature(1);
                dialog.SetContentView(Resource.Layout.VerificationCODEPopupLayout);
                dialog.Show();
                var editValidationCode = dialog.FindViewById<EditText>(Resource.Id.editValidationCode);
                var btnOk = dialog.FindViewById<Button>(Resource.Id.btnOk);
                var btnCancel = dialog.FindViewById<Button>(Resource.Id.btnCancel);
                btnOk.Click += (a, e) =>
                {
                    // The connection is checked before the code. Without a connection the dialog
                    // stays open and the code is kept, so the member can try again.
                    var text = editValidationCode.Text;
                    Utility utility = new Utility(this);
                    bool isConnected = utility.CheckInternetConnection();
                    if (!isConnected)
                    {
                        Toast.MakeText(this, this.Resources.GetString(Resource.String.internetConnectionError), ToastLength.Long).Show();
                        return;
                    }
                    // A non-empty code is stored on the same entity and the create call starts. An
                    // empty code leaves the dialog open with a toast.
                    if (!string.IsNullOrEmpty(text))
                    {
                        dialog.Hide();
                        memberCreateAccountRequestEntity.Code = text;
                        CreateMemberAPI(memberCreateAccountRequestEntity);
                    }
                    else
                    {
                        Toast.MakeText(this, Resource.String.invalidCode, ToastLength.Long).Show();
                        dialog.Show();
                    }
                };
                // Cancel also removes the overlay, because no request will follow to dismiss it.
                btnCancel.Click += (a, e) =>
                {
                    dialog.Hide();
                    if (Utility.overlay != null)
                    {
                        Utility.overlay.Dismiss();
                    }
                };
                dialog.SetCancelable(false);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Sends the create-member request as multipart form data and awaits the reply, so the UI
        /// thread stays free. Field names come from string resources, so the server contract
        /// depends on those resource values.
        /// </summary>
        public async Task CreateMember(MemberCreateAccountRequestEntity memberCreateAccountRequestEntity)
        {
            // The route is joined to Constants.baseURL with a slash, so the final address is the
            // base URL followed by "/user/VerifyCodeAndCreateMember".
            var requestAPI = "user/VerifyCodeAndCreateMember";
            var weburl = new Uri(Constants.baseURL + "/" + requestAPI);
            try
            {
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, weburl);
                request.Headers.ExpectContinue = false;
                // The constructor argument is the multipart boundary, which is taken from a string
                // resource.
                var multiDataContent = new MultipartFormDataContent(this.Resources.GetString(Resource.String.formData));
                // Each text value is sent as a separate form part whose name is the matching
                // resource string.
                var keyValuePairs = new List<KeyValuePair<string, string>>()
                    {
                        new KeyValuePair<string, string>(this.Resources.GetString(Resource.String.MemberId), memberCreateAccountRequestEntity.MemberId),
                        new KeyValuePair<string, string>(this.Resources.GetString(Resource.String.email), memberCreateAccountRequestEntity.Email),
                        new KeyValuePair<string, string>(this.Resources.GetString(Resource.String.password), memberCreateAccountRequestEntity.Password),
                        new KeyValuePair<string, string>(this.Resources.GetString(Resource.String.code), memberCreateAccountRequestEntity.Code)
                    };

                foreach (KeyValuePair<string, string> keyValuePair in keyValuePairs)
                {
                    multiDataContent.Add(new StringContent(keyValuePair.Value), keyValuePair.Key);
                }
                // A gallery file is read from disk and sent under its own file name. When there is
                // no path, the camera bitmap is used instead, and when neither is set no image
                // part is sent.
                if (!string.IsNullOrEmpty(memberCreateAccountRequestEntity.FilePath))
                {
                    var fileInfo = new FileInfo(memberCreateAccountRequestEntity.FilePath);
                    var fileName = fileInfo.Name;
                    var fileContent = File.ReadAllBytes(fileInfo.FullName);
                    var byteContent = new ByteArrayContent(fileContent);
                    byteContent.Headers.Add(this.Resources.GetString(Resource.String.contentDisposition), this.Resources.GetString(Resource.String.formData));
                    multiDataContent.Add(byteContent, this.Resources.GetString(Resource.String.filepath), fileName);
                }
                else
                {
                    // Compresses the bitmap to PNG in memory. It is turned into Base64 and
                    // straight back into bytes, so the uploaded bytes are the PNG bytes
                    // themselves.
                    if (bitmap != null)
                    {
                        using (MemoryStream ms = new MemoryStream())
                        {
                            bitmap.Compress(Bitmap.CompressFormat.Png, 50, ms);
                            byte[] byteImage_photo = ms.ToArray();
                            strBase64String = Convert.ToBase64String(byteImage_photo);
                        }
                        var fileContent = Convert.FromBase64String(strBase64String);
                        var byteContent = new ByteArrayContent(fileContent);
                        byteContent.Headers.Add(this.Resources.GetString(Resource.String.contentType), this.Resources.GetString(Resource.String.octetStream));
                        // The file name includes the current time text, so uploads made at
                        // different times get different names.
                        multiDataContent.Add(byteContent, this.Resources.GetString(Resource.String.filepath), "Profile Image"+ DateTime.Now.ToString()+".png");
                    }
                }
                request.Content = multiDataContent;

                // The full reply body is read before the send completes, so the later string read
                // works on buffered content.
                HttpClient client = new HttpClient();
                var task = client.SendAsync(request, HttpCompletionOption.ResponseContentRead, CancellationToken.None);
                // A failure is rethrown below, and CreateMemberAPI catches it.
                var t = await task;

                HttpStatusCode statuscode = t.StatusCode;
                HttpContent stream = t.Content;
                if (stream != null)
                {
                    var resultTask = stream.ReadAsStringAsync();
                    var data = await resultTask;
                    MemberCreateAccountResponseEntity memberCreateAccountResponseEntity = new MemberCreateAccountResponseEntity();
                    memberCreateAccountResponseEntity = JsonConvert.DeserializeObject<MemberCreateAccountResponseEntity>(data);
                    // Success is judged by StatusCode and HasError in the JSON body, not by the
                    // HTTP status. A body that fails to deserialize to an object leaves the entity
                    // null, and reading it throws into CreateMemberAPI's error toast.
                    if (memberCreateAccountResponseEntity.StatusCode == 200 && memberCreateAccountResponseEntity.HasError == 0)
                    {
                        // On success the remembered email and password are blanked and remembering
                        // is switched off, so the sign-in screen starts empty for the new account.
                        Constants.isMemberCreated = true;
                        SplashActivity.sharedPreferences.Edit().PutString("email", string.Empty).Commit();
                        SplashActivity.sharedPreferences.Edit().PutString("password", string.Empty).Commit();
                        SplashActivity.sharedPreferences.Edit().PutBoolean(Resources.GetString(Resource.String.isRemembered), false).Commit();
                        Toast.MakeText(this, Resource.String.memberCreatedSuccessMessage, ToastLength.Long).Show();
                        Intent intent = new Intent(this, typeof(SignInActivity));
                        // ClearTop together with NewTask removes the setup activities above the
                        // sign-in screen, so back does not return to this form.
                        intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
                        StartActivity(intent);
                    }
                    else if (memberCreateAccountResponseEntity.StatusCode == 400 && memberCreateAccountResponseEntity.HasError == 1)
                    {
                        // A rejected code reopens the code dialog with the same entity, so email,
                        // password and picture do not have to be entered again.
                        Toast.MakeText(this, Resource.String.invalidCodeMessage, ToastLength.Long).Show();
                        CustomEmailValitionPopup(memberCreateAccountRequestEntity);
                    }
                    else
                    {
                        // Any other combination shows the server's Message text.
                        Toast.MakeText(this, memberCreateAccountResponseEntity.Message.ToString(), ToastLength.Long).Show();
                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs after success, failure or an exception, so the overlay never outlives the
                // request.
                if (Utility.overlay != null)
                {
                    Utility.overlay.Dismiss();
                }
            }
        }


        /// <summary>
        /// Runs when a field loses focus and has non-empty trimmed text. For the confirm field it
        /// marks the match requirement green with Tag 1 when both trimmed passwords are equal, and
        /// red with Tag 0 otherwise. If the password field is empty, only the colour turns red and
        /// the tag keeps its last value.
        /// </summary>
        public async void CheckValidation(EditText edit, Boolean hasFocus)
        {
            using (Utility utility = new Utility(this))
            {
                if (!hasFocus)
                {
                    if (!string.IsNullOrEmpty(edit.Text.Trim()))
                    {
                        switch (edit.Id)
                        {
                            case Resource.Id.editConfirmPassword:
                                if (!string.IsNullOrEmpty(editPassword.Text))
                                {
                                    txtConfirmPassword.SetTextColor(editPassword.Text.Trim() == editConfirmPassword.Text.Trim() ? greenColor : Color.Red);
                                    txtConfirmPassword.Tag = (editPassword.Text.Trim() == editConfirmPassword.Text.Trim()) ? 1 : 0;
                                }
                                else
                                {
                                    txtConfirmPassword.SetTextColor(Color.Red);
                                }
                                break;
                            case Resource.Id.editPassword:
                                // The old password comes from the saved "password" preference, or
                                // null when none is saved, and is sent with both typed passwords
                                // to the validation call.
                                ResetPasswordRequestEntity resetPasswordRequestEntity = new ResetPasswordRequestEntity
                                {
                                    OldPassword = SplashActivity.sharedPreferences.GetString("password", null),
                                    NewPassword = editPassword.Text.Trim(),
                                    ConfirmPassword = editConfirmPassword.Text.Trim()
                                };
                                var value = await utility.ValidatePasswordAPI(resetPasswordRequestEntity);
                                // Both outcomes end the method here, so the returned value does
                                // not change anything on this screen.
                                if (value == 0)
                                {
                                    return;
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the confirm password field is handled. The focus changes of the email and password
        /// fields do nothing here.
        /// </summary>
        public void OnFocusChange(View v, bool hasFocus)
        {
            var id = v.Id;
            switch (id)
            {
                case Resource.Id.editConfirmPassword:
                    CheckValidation(editConfirmPassword, hasFocus);
                    break;
            }
        }

        /// <summary>
        /// Treats a press as a tap on the eye icon when its screen X lies within the icon's width
        /// of the field's right edge. For example, with Right at 1000 and an icon 60 wide, a press
        /// at 940 or more toggles the field. Returning true consumes that press, and any other
        /// touch is passed on.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            var value = false;
            switch (v.Id)
            {
                case Resource.Id.editConfirmPassword:
                    if (e.Action == MotionEventActions.Down)
                    {
                        // Index 2 of the compound drawables is the right-hand one. A field without
                        // that icon never toggles.
                        if (editConfirmPassword.GetCompoundDrawables()[2] != null)
                        {
                            if (e.RawX >= (editConfirmPassword.Right - editConfirmPassword.GetCompoundDrawables()[2].Bounds.Width()))
                            {
                                ShowHidePassword(editConfirmPassword);
                                value = true;
                            }
                        }
                    }
                    break;

                case Resource.Id.editPassword:
                    if (e.Action == MotionEventActions.Down)
                    {
                        if (editPassword.GetCompoundDrawables()[2] != null)
                        {
                            if (e.RawX >= (editPassword.Right - editPassword.GetCompoundDrawables()[2].Bounds.Width()))
                            {
                                ShowHidePassword(editPassword);
                                value = true;
                            }
                        }
                    }
                    break;
            }
            return value;

        }

        /// <summary>
        /// Switches one field between hidden and shown text and swaps its end icon between the hide
        /// and unShow drawables. The field's own flag records the current state. The cursor is put
        /// back at the end because changing the input type moves the selection.
        /// </summary>
        public void ShowHidePassword(EditText edittext)
        {
            var contrl = edittext;
            switch (contrl.Id)
            {
                case Resource.Id.editConfirmPassword:
                    if (isConfirmPasswordVisible)
                    {
                        isConfirmPasswordVisible = false;
                        contrl.InputType = (Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword);
                        contrl.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.hide, 0);
                        contrl.SetSelection(contrl.Text.Length);
                    }
                    else
                    {
                        isConfirmPasswordVisible = true;
                        contrl.InputType = Android.Text.InputTypes.TextVariationPassword;
                        contrl.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.unShow, 0);
                        contrl.SetSelection(contrl.Text.Length);
                    }
                    break;
                case Resource.Id.editPassword:
                    if (isNewPasswordVisible)
                    {
                        isNewPasswordVisible = false;
                        contrl.InputType = (Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword);
                        contrl.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.hide, 0);
                        contrl.SetSelection(contrl.Text.Length);
                    }
                    else
                    {
                        isNewPasswordVisible = true;
                        contrl.InputType = Android.Text.InputTypes.TextVariationPassword;
                        contrl.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.unShow, 0);
                        contrl.SetSelection(contrl.Text.Length);
                    }
                    break;
            }
        }

        /// <summary>
        /// Asks the server to email a verification code for the member id and email. On a 200
        /// status with no error in the JSON reply it opens the code dialog, and on a 400 with an
        /// error it shows the server's Message. Any other combination shows nothing.
        /// </summary>
        public async void GetVerficationCodeForMember(MemberCreateAccountRequestEntity memberCreateAccountRequestEntity)
        {
            try
            {
                using (Utility util = new Utility(this))
                {
                    // With no connection it shows a toast and returns, and the finally block still
                    // runs.
                    bool isConnected = util.CheckInternetConnection();
                    if (!isConnected)
                    {
                        Toast.MakeText(this, this.Resources.GetString(Resource.String.internetConnectionError), ToastLength.Long).Show();
                        return;
                    }
                    var pairs = new List<KeyValuePair<string, string>>();
                    pairs.Add(new KeyValuePair<string, string>("MemberId", memberCreateAccountRequestEntity.MemberId));
                    pairs.Add(new KeyValuePair<string, string>("Email", memberCreateAccountRequestEntity.Email));
                    ServiceHelper serviceHelper = new ServiceHelper();
                    string URL = "";
                    var result = await serviceHelper.GetRequest(URL, "GetVerificationCode", true, pairs, "POST", 1);
                    var js2 = result;
                    // The status and error keys come from string resources, but the message key is
                    // the literal "Message". A missing key or a non-JSON reply throws and ends in
                    // the error toast.
                    JObject json = JObject.Parse(js2);
                    if ((int)json[this.Resources.GetString(Resource.String.statusCode)] == 200 && (int)json[this.Resources.GetString(Resource.String.hasError)] == 0)
                    {
                        CustomEmailValitionPopup(memberCreateAccountRequestEntity);
                    }
                    else if ((int)json[this.Resources.GetString(Resource.String.statusCode)] == 400 && (int)json[this.Resources.GetString(Resource.String.hasError)] == 1)
                    {
                        Toast.MakeText(this, (string)json["Message"], ToastLength.Long).Show();
                    }
                }
            }
            catch (Exception ex)
            {
                Toast.MakeText(this, Resource.String.logError, ToastLength.Long).Show();
            }
            finally
            {
                // Dismisses the overlay on every path, including the early return when there is no
                // connection.
                if (Utility.overlay != null)
                {
                    Utility.overlay.Dismiss();
                }
            }
        }

        /// <summary>
        /// Any failure of the request or of reading its reply, such as an empty body, ends in the
        /// error toast.
        /// </summary>
        public async void CreateMemberAPI(MemberCreateAccountRequestEntity memberCreateAccountRequestEntity)
        {
            try
            {
                await CreateMember(memberCreateAccountRequestEntity);
            }
            catch (Exception e)
            {
                Toast.MakeText(this, Resource.String.logError, ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Shows ValidateMemberDialogFragment through the fragment manager with an empty tag.
        /// Cancelable is set after Show, so back and outside taps cannot close it.
        /// </summary>
        public void OpenPopup()
        {
            var transaction = FragmentManager.BeginTransaction();
            ValidateMemberDialogFragment dialog = new ValidateMemberDialogFragment(this);
            dialog.Show(transaction, "");
            dialog.Cancelable = false;
        }

        /// <summary>
        /// A second form of the code dialog. On OK it hides itself and shows the overlay before
        /// checking the connection and the code. An empty code gives only a toast, and the dialog
        /// stays hidden.
        /// </summary>
        public void CustomValidationPopup(MemberCreateAccountRequestEntity memberCreateAccountRequestEntity)
        {
            try
            {
                var dialog = new Dialog(this);
                dialog.RequestWindowFeature(1);
                dialog.SetContentView(Resource.Layout.VerificationCODEPopupLayout);
                dialog.Show();
                var txtTitle = dialog.FindViewById<TextView>(Resource.Id.txtTitle);
                var editValidationCode = dialog.FindViewById<EditText>(Resource.Id.editValidationCode);
                var btnCancel = dialog.FindViewById<Button>(Resource.Id.btnCancel);
                var btnOk = dialog.FindViewById<Button>(Resource.Id.btnOk);
                btnCancel.Click += (a, e) =>
                {
                    if (Utility.overlay != null)
                    {
                        Utility.overlay.Dismiss();
                    }
                    dialog.Hide();
                };
                btnOk.Click += (a, e) =>
                {
                    dialog.Hide();
                    Utility.Show_Overlay(this);
                    var text = editValidationCode.Text;
                    Utility utility = new Utility(this);
                    bool isConnected = utility.CheckInternetConnection();
                    if (!isConnected)
                    {
                        Toast.MakeText(this, this.Resources.GetString(Resource.String.internetConnectionError), ToastLength.Long).Show();
                        return;
                    }
                    if (!string.IsNullOrEmpty(text))
                    {
                        memberCreateAccountRequestEntity.Code = text;
                        CreateMemberAPI(memberCreateAccountRequestEntity);
                    }
                    else
                    {
                        Toast.MakeText(this, Resource.String.invalidCode, ToastLength.Long).Show();
                    }
                };
                // The finally below runs once when this method returns after wiring the handlers,
                // not when a button is tapped.
                dialog.SetCancelable(false);
            }
            catch (Exception ex)
            {
                throw ex;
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
        /// Lets the member choose the camera or the gallery. Each choice sets uploadValue before
        /// launching, so OnActivityResult reads the returned intent the right way.
        /// </summary>
        public void CustomUploadImagePopup()
        {
            try
            {
                var dialog = new Dialog(this);
                dialog.RequestWindowFeature(1);
                dialog.SetContentView(Resource.Layout.UploadImageLayout);
                dialog.Show();
                var txtTitle = dialog.FindViewById<TextView>(Resource.Id.txtTitle);
                var btnChooseFromExisting = dialog.FindViewById<Button>(Resource.Id.btnChooseFromExisting);
                var btnTakeFromCamera = dialog.FindViewById<Button>(Resource.Id.btnTakeFromCamera);
                var txtCancel = dialog.FindViewById<TextView>(Resource.Id.txtCancel);
                txtCancel.Click += (a, e) =>
                {
                    dialog.Hide();
                };
                btnTakeFromCamera.Click += (a, e) =>
                {
                    dialog.Hide();
                    uploadValue = 1;
                    OpenCamera();
                };
                btnChooseFromExisting.Click += (a, e) =>
                {
                    dialog.Hide();
                    uploadValue = 0;
                    OpenInternalStorage();
                };
                dialog.SetCancelable(false);
            }
            catch (Exception ex)
            {
                Toast.MakeText(this, Resources.GetString(Resource.String.logError), ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Launches the camera only when both camera and external storage read permission are
        /// granted. Otherwise an alert offers to open this app's settings page, where the member
        /// can grant them. The package name is put into a "package:" URI for that settings intent.
        /// </summary>
        public void OpenCamera()
        {
            if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.Camera) == Permission.Granted && AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.ReadExternalStorage) == Permission.Granted)
            {
                Intent intent = new Intent(Android.Provider.MediaStore.ActionImageCapture);
                StartActivityForResult(intent, 0);
            }
            else
            {
                AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                alert.SetTitle(Resources.GetString(Resource.String.permissionCamera));
                alert.SetMessage(Resources.GetString(Resource.String.requestCameraAllowAccessPermission));
                alert.SetPositiveButton((Resources.GetString(Resource.String.accessPermissionOk)), (senderAlert, args) =>
                {
                    StartActivity(new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings, Android.Net.Uri.Parse("package:" + Android.App.Application.Context.PackageName)));
                });
                // The negative button has no action. Tapping it just closes the alert.
                alert.SetNegativeButton(Resources.GetString(Resource.String.cancel), (senderAlert2, args2) =>
                {

                });
                Dialog dialog = alert.Create();
                dialog.Show();
            }
        }

        /// <summary>
        /// Opens a chooser for any image type once storage read permission is granted. Otherwise it
        /// shows the same settings alert as OpenCamera, with the same title resource and a
        /// gallery-specific message.
        /// </summary>
        public void OpenInternalStorage()
        {
            if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.ReadExternalStorage) == Permission.Granted)
            {
                Intent intent = new Intent();
                intent.SetType("image/*");
                intent.SetAction(Intent.ActionGetContent);
                StartActivityForResult(Intent.CreateChooser(intent, Resources.GetString(Resource.String.selectPicture)), 0);
            }
            else
            {
                AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                alert.SetTitle(Resources.GetString(Resource.String.permissionCamera));
                alert.SetMessage(Resources.GetString(Resource.String.requestGalleryAllowAccessPermission));
                alert.SetPositiveButton((Resources.GetString(Resource.String.accessPermissionOk)), (senderAlert, args) =>
                {
                    StartActivity(new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings, Android.Net.Uri.Parse("package:" + Android.App.Application.Context.PackageName)));
                });
                alert.SetNegativeButton(Resources.GetString(Resource.String.cancel), (senderAlert2, args2) =>
                {

                });
                Dialog dialog = alert.Create();
                dialog.Show();
            }
        }

        /// <summary>
        /// Handles results from both pickers. A cancelled pick returns early. A successful one
        /// takes the bitmap from the intent extras for the camera, or the content URI for the
        /// gallery, and shows the profile image. Any exception, such as a missing extra, is caught
        /// and ignored, so the earlier picture state stays.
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
                else if (resultCode == Result.Ok)
                {
                    if (uploadValue == 1)
                    {
                        bitmap = (Bitmap)data.Extras.Get("data");
                        imgUri = null;
                        imgProfile.Visibility = ViewStates.Visible;
                        imgProfile.SetImageBitmap(bitmap);
                        uploadValue = 0;
                    }
                    else
                    {
                        // The gallery branch sets the flag to 1, but CustomUploadImagePopup sets
                        // it again before the next launch, so the next result is still read
                        // correctly.
                        uploadValue = 1;
                        imgUri = data.Data;
                        imgProfile.Visibility = ViewStates.Visible;
                        var uri = data.Data;
                        // The image view is shown before the size check. The check hides it again
                        // when the file is too large.
                        CalculateFileSize(uri);
                    }

                }
            }
            catch (Exception ex)
            {
            }

        }


        /// <summary>
        /// Resolves the URI to a file path and shows the image only when the file is at most 5 MB.
        /// For example, 6,291,456 bytes divided by 1024 twice gives 6 MB, which is rejected.
        /// Exactly 5,242,880 bytes gives 5 MB and is accepted. Any failure to resolve or read the
        /// file is caught and ignored, and the image view keeps what it showed before.
        /// </summary>
        public void CalculateFileSize(Android.Net.Uri uri)
        {
            try
            {
                string path = Helper.FileUploadHelper.GetFilePath(uri, this);
                string fileName = Helper.FileUploadHelper.GetFileName(path);
                FileInfo fileInfo = new FileInfo(path);
                float length = fileInfo.Length;
                float kb = length / 1024;
                float mb = kb / 1024;
                if (mb <= 5)
                {
                    imgProfile.SetImageURI(uri);
                }
                else
                {
                    // A too-large pick is hidden from view, but imgUri still holds it, so OnClick
                    // still passes its path to the request.
                    Toast.MakeText(this, "Please choose less than 5 mb picture.", ToastLength.Short).Show();
                    imgProfile.Visibility = ViewStates.Gone;
                }

            }
            catch (Exception ex)
            {
            }
        }

        public partial class CustomTextWatcher : Java.Lang.Object, ITextWatcher
        {
            /// <summary>
            /// The field this watcher was created for.
            /// </summary>
            Android.Widget.EditText view;
            Android.Content.Context context;
            Android.Widget.EditText editPassword;
            /// <summary>
            /// Keeps the watched field and the activity as its context. The activity creates one
            /// watcher for each password field.
            /// </summary>
            public CustomTextWatcher(Android.Widget.EditText view, Activity context)
            {
                this.view = view;
                this.context = context;
            }
            /// <summary>
            /// Both callbacks shown here are empty, so typing triggers no work through them.
            /// </summary>
            public void AfterTextChanged(IEditable s)
            {
            }
            public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after)
            {

            }
        }
        #endregion
    }

}
