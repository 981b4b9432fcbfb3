/*
 * Runs the screen where a signed-in user picks a new password, checks it against a set of rules
 * and sends it to the server. OnCreate loads the layout and FindControlsById wires both password
 * fields and both buttons to this activity. Leaving a field triggers CheckValidation, which sets
 * the match icon locally and asks the server about the new password to set the history, user-name
 * and name icons. Tapping the eye drawable at a field's right edge toggles masking. Update sends
 * the request only when every one of the nine check icons shows the passed drawable.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MeltaVo.Droid.Helper;
using MeltaVo.Models.DriverModel;
using System;

namespace MeltaVo.Droid.Activities
{
    [Activity(WindowSoftInputMode = Android.Views.SoftInput.StateAlwaysHidden)]
    public partial class ResetPasswordActivity : AndroidX.AppCompat.App.AppCompatActivity, View.IOnTouchListener, View.IOnClickListener, View.IOnFocusChangeListener
    {
        #region
        /// <summary>
        /// Both password fields. Each one has this activity as its touch and focus listener, plus
        /// its own CustomTextWatcher.
        /// </summary>
        EditText editNewPassword, editConfirmPassword;
        /// <summary>
        /// The update button submits the password and the back button returns to sign-in.
        /// </summary>
        Button btnUpdatePassword, btnBack;
        TextView txtHeading, txtUpdateHeading;
        #endregion

        #region
        /// <summary>
        /// Visibility state for each field. Both start false (masked), so the first tap on an eye
        /// icon reveals the text.
        /// </summary>
        bool isNewPasswordVisible, isConfirmPasswordVisible;
        /// <summary>
        /// One status icon per password rule. Each shows EditSelector when its rule passes or
        /// etCloseIcon when it fails, and OnClick reads these drawables back as the form's
        /// validation state.
        /// </summary>
        public ImageView chkUpperCase, chkLowerCase, chkNumeric, chkSpecialCharacter, chkLength, chkUserName, chkFirstLastName, chkLastFivePsd, chkNewAndConfirm;
        #endregion

        #region ON CREATE EVENT
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The title feature is requested before SetContentView because Android rejects feature
            // requests after content has been added.
            Window.RequestFeature(WindowFeatures.NoTitle);
            SetContentView(Resource.Layout.activity_reset_password);
            RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            // The listeners are bound only after the layout is inflated; before that, FindViewById
            // would return nothing.
            FindControlsById();
        }
        #endregion

        #region FIND CONTROLS
        private void FindControlsById()
        {
            editNewPassword = FindViewById<EditText>(Resource.Id.editNewPassword);
            editConfirmPassword = FindViewById<EditText>(Resource.Id.editConfirmPassword);
            txtHeading = FindViewById<TextView>(Resource.Id.txtHeading);
            txtUpdateHeading = FindViewById<TextView>(Resource.Id.txtUpdateHeading);
            btnUpdatePassword = FindViewById<Button>(Resource.Id.btnUpdatePassword);
            chkUpperCase = FindViewById<ImageView>(Resource.Id.chkUpperCase);
            chkLowerCase = FindViewById<ImageView>(Resource.Id.chkLowerCase);
            chkNumeric = FindViewById<ImageView>(Resource.Id.chkNumeric);
            chkSpecialCharacter = FindViewById<ImageView>(Resource.Id.chkSpecialCharacter);
            chkLength = FindViewById<ImageView>(Resource.Id.chkLength);
            chkFirstLastName = FindViewById<ImageView>(Resource.Id.chkFirstLastName);
            chkNewAndConfirm = FindViewById<ImageView>(Resource.Id.chkNewAndConfirm);
            chkUserName = FindViewById<ImageView>(Resource.Id.chkUserName);
            chkLastFivePsd = FindViewById<ImageView>(Resource.Id.chkLastFivePsd);
            btnBack = FindViewById<Button>(Resource.Id.btnBack);
            // Only the update button, the two headings and the two fields get the shared fonts;
            // the back button is left out of these arrays.
            Button[] btnArray = { btnUpdatePassword };
            TextView[] textArays = { txtHeading, txtUpdateHeading };
            EditText[] edittextArray = { editNewPassword, editConfirmPassword };
            Utility.SettingFonts(edittextArray, textArays, btnArray);
            editNewPassword.SetOnTouchListener(this);
            editConfirmPassword.SetOnTouchListener(this);
            editNewPassword.AddTextChangedListener(new CustomTextWatcher(editNewPassword, this));
            editConfirmPassword.AddTextChangedListener(new CustomTextWatcher(editConfirmPassword, this));
            btnUpdatePassword.SetOnClickListener(this);
            btnBack.SetOnClickListener(this);

            // The focus listener is set on both fields so that leaving either one starts its
            // validation.
            foreach (EditText edit in edittextArray)
            {
                edit.OnFocusChangeListener = this;
            }
        }
        #endregion

        #region ON BACK PRESSED
        public override void OnBackPressed()
        {
            // ClearTop together with Finish drops this screen and reuses an existing sign-in
            // activity, so back never returns here.
            var intent = new Intent(this, typeof(SignInActivity));
            intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop);
            StartActivity(intent);
            Finish();
        }
        #endregion

        #region Show or Hide Password
        /// <summary>
        /// To Show Or Hide Edittext Password
        /// </summary>
        /// <param name="edittext"></param>
        public void ShowHidePassword(EditText edittext)
        {
            // Both cases follow the same flow but keep separate flags, so the two fields toggle
            // independently. An id not handled here is ignored.
            switch (edittext.Id)
            {
                case Resource.Id.editConfirmPassword:
                    if (isConfirmPasswordVisible)
                    {
                        //hide password
                        isConfirmPasswordVisible = false;
                        // Masking uses text class plus password variation. The caret is then moved
                        // to the end, because changing InputType can reset the selection.
                        edittext.InputType = Android.Text.InputTypes.TextVariationPassword | Android.Text.InputTypes.ClassText;
                        edittext.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.signin_password_off, 0);
                        edittext.SetSelection(edittext.Text.Length);
                    }
                    else
                    {
                        //show password
                        isConfirmPasswordVisible = true;
                        // Reveal sets only the password variation flag and swaps the icon to the
                        // "on" drawable.
                        edittext.InputType = Android.Text.InputTypes.TextVariationPassword;
                        edittext.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.signin_password_on, 0);
                        edittext.SetSelection(edittext.Text.Length);
                    }
                    break;

                case Resource.Id.editNewPassword:
                    if (isNewPasswordVisible)
                    {
                        //hide password
                        isNewPasswordVisible = false;
                        edittext.InputType = Android.Text.InputTypes.TextVariationPassword | Android.Text.InputTypes.ClassText;
                        edittext.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.signin_password_off, 0);
                        edittext.SetSelection(edittext.Text.Length);
                    }
                    else
                    {
                        //show password
                        isNewPasswordVisible = true;
                        edittext.InputType = Android.Text.InputTypes.TextVariationPassword;
                        edittext.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.signin_password_on, 0);
                        edittext.SetSelection(edittext.Text.Length);
                    }
                    break;
            }
        }
        #endregion

        #region
        public bool OnTouch(View v, MotionEvent e)
        {
            // A Down touch counts as an eye tap when its RawX lies within the right compound
            // drawable's width of the field's Right edge. For example, with Right 900 and a
            // 60-pixel icon, any x of 840 or more toggles.
            switch (v.Id)
            {
                case Resource.Id.editConfirmPassword:
                    if (e.Action == MotionEventActions.Down)
                    {
                        if (editConfirmPassword.GetCompoundDrawables()[2] != null)
                        {
                            if (e.RawX >= (editConfirmPassword.Right - editConfirmPassword.GetCompoundDrawables()[2].Bounds.Width()))
                            {
                                ShowHidePassword(editConfirmPassword);
                                // Returning true consumes the tap, so it does not also move the
                                // caret or open the keyboard.
                                return true;
                            }
                        }
                    }
                    break;
                case Resource.Id.editNewPassword:
                    if (e.Action == MotionEventActions.Down)
                    {
                        if (editNewPassword.GetCompoundDrawables()[2] != null)
                        {
                            if (e.RawX >= (editNewPassword.Right - editNewPassword.GetCompoundDrawables()[2].Bounds.Width()))
                            {
                                ShowHidePassword(editNewPassword);
                                return true;
                            }
                        }
                    }

                    break;
            }
            // Any other touch returns false so the EditText handles it as normal.
            return false;
        }
        #endregion

        #region
        public void OnClick(View v)
        {
            switch (v.Id)
            {
                case Resource.Id.btnBack:
                    OnBackPressed();
                    break;
                case Resource.Id.btnUpdatePassword:
                    // Icons are compared by drawable constant state against a fresh EditSelector.
                    // All nine must match; one failing or not-yet-checked icon shows the mismatch
                    // toast instead.
                    if (chkUpperCase.Drawable.GetConstantState() == Resources.GetDrawable(Resource.Drawable.EditSelector).GetConstantState()
                      && chkLowerCase.Drawable.GetConstantState() == Resources.GetDrawable(Resource.Drawable.EditSelector).GetConstantState()
                      && chkNumeric.Drawable.GetConstantState() == Resources.GetDrawable(Resource.Drawable.EditSelector).GetConstantState()
                      && chkSpecialCharacter.Drawable.GetConstantState() == Resources.GetDrawable(Resource.Drawable.EditSelector).GetConstantState()
                      && chkLength.Drawable.GetConstantState() == Resources.GetDrawable(Resource.Drawable.EditSelector).GetConstantState()
                      && chkUserName.Drawable.GetConstantState() == Resources.GetDrawable(Resource.Drawable.EditSelector).GetConstantState()
                      && chkFirstLastName.Drawable.GetConstantState() == Resources.GetDrawable(Resource.Drawable.EditSelector).GetConstantState()
                      && chkLastFivePsd.Drawable.GetConstantState() == Resources.GetDrawable(Resource.Drawable.EditSelector).GetConstantState()
                      && chkNewAndConfirm.Drawable.GetConstantState() == Resources.GetDrawable(Resource.Drawable.EditSelector).GetConstantState())
                    {
                        // The old password is read from the stored "password" preference and is
                        // null if that key is absent. The confirm text is not sent, since the
                        // match icon has already checked it.
                        ResetPasswordRequestEntity reqParam = new ResetPasswordRequestEntity
                        {
                          OldPassword = SplashActivity.sharedPreferences.GetString("password",null),
                          NewPassword = editNewPassword.Text,
                        };
                        Utility utility = new Utility(this);
                        utility.ResetPasswordAPI(reqParam);
                    }
                    else
                    {
                        Toast.MakeText(this, Resource.String.password_tit_tst_pasd_not_match, ToastLength.Long).Show();
                    }
                    break;
            }
        }

        #endregion

        #region

        /// <summary>
        /// Only the two password fields reach this handler, and each one routes to the shared
        /// validator with its own EditText.
        /// </summary>
        public void OnFocusChange(View v, bool hasFocus)
        {
            switch (v.Id)
            {
                case Resource.Id.editNewPassword:
                    CheckValidation(editNewPassword, hasFocus);
                    break;
                case Resource.Id.editConfirmPassword:
                    CheckValidation(editConfirmPassword, hasFocus);
                    break;
            }
        }

        /// <summary>
        /// The validator runs only when a field loses focus and its trimmed text is not empty;
        /// gaining focus or a blank field changes no icon. Because the method is async void, the
        /// await returns control to the UI thread, and the Utility is disposed only after the
        /// server reply arrives.
        /// </summary>
        public async void CheckValidation(EditText edit, bool hasFocus)
        {
            using (Utility utility = new Utility(this))
            {
                if (!hasFocus && !string.IsNullOrEmpty(edit.Text.Trim()))
                {
                    switch (edit.Id)
                    {
                        case Resource.Id.editConfirmPassword:
                            if (!string.IsNullOrEmpty(editNewPassword.Text))
                            {
                                // Compares the two fields exactly, with no trimming. For example,
                                // "Abc1!" and "Abc1!" give EditSelector, while "Abc1!" and "abc1!"
                                // give etCloseIcon. An empty new password always marks the match
                                // as failed.
                                chkNewAndConfirm.SetImageResource(editNewPassword.Text == editConfirmPassword.Text ? Resource.Drawable.EditSelector : Resource.Drawable.etCloseIcon);
                            }
                            else
                            {
                                chkNewAndConfirm.SetImageResource(Resource.Drawable.etCloseIcon);
                            }
                            break;
                        case Resource.Id.editNewPassword:
                            ResetPasswordRequestEntity reqPsParamL5 = new ResetPasswordRequestEntity
                            {
                                OldPassword = SplashActivity.sharedPreferences.GetString("password", null),
                                NewPassword = editNewPassword.Text,
                                ConfirmPassword = editConfirmPassword.Text,
                            };
                            // The server returns a code naming the failed rule, and only one
                            // failure can be reported per call.
                            int count = await utility.ValidatePasswordAPI(reqPsParamL5);
                            switch (count)
                            {

                                // Code 0 passes all three server-side rules and returns at once.
                                case 0:
                                    chkLastFivePsd.SetImageResource(Resource.Drawable.EditSelector);
                                    chkUserName.SetImageResource(Resource.Drawable.EditSelector);
                                    chkFirstLastName.SetImageResource(Resource.Drawable.EditSelector);
                                    return;
                                // Codes 1 to 4 each mark one rule as failed without resetting the
                                // others. Code 1 is the last-five-passwords rule, 2 is user name,
                                // and 3 and 4 both mark the first/last-name rule. Any other code
                                // leaves the icons unchanged.
                                case 1:
                                    chkLastFivePsd.SetImageResource(Resource.Drawable.etCloseIcon);
                                    break;
                                case 2:
                                    chkUserName.SetImageResource(Resource.Drawable.etCloseIcon);
                                    break;
                                case 3:
                                    chkFirstLastName.SetImageResource(Resource.Drawable.etCloseIcon);
                                    break;
                                case 4:
                                    chkFirstLastName.SetImageResource(Resource.Drawable.etCloseIcon);
                                    break;
                            }
                            break;
                    }
                }
            }
        }
        #endregion

        #region TEXT WATCHER
        public partial class CustomTextWatcher : Java.Lang.Object, ITextWatcher
        {
            /// <summary>
            /// Keeps the field this watcher is attached to, so one watcher class can serve both
            /// password inputs.
            /// </summary>
            private EditText view;
            private Context context;

            /// <summary>
            /// The Activity is stored as a Context, so code that uses it only sees the general
            /// Context type.
            /// </summary>
            public CustomTextWatcher(EditText view, Activity context)
            {
                this.view = view;
                this.context = context;
            }

            /// <summary>
            /// This hook is empty, so a text change does nothing here after it is applied.
            /// </summary>
            public void AfterTextChanged(IEditable s)
            {
            }

            /// <summary>
            /// This hook is empty, so nothing runs before a text change.
            /// </summary>
            public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after)
            {
            }
        }
        #endregion
    }
}
