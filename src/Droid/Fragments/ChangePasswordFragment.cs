using System;
using System.Text;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Helper;
using MeltaVo.Enums;
using MeltaVo.Models.DriverModel;
using Java.Lang;

namespace MeltaVo.Droid.Fragments
{
    public partial class ChangePasswordFragment : AndroidX.Fragment.App.Fragment, View.IOnTouchListener, View.IOnClickListener, View.IOnFocusChangeListener
    {
        #region Private variable
        /// <summary>
        /// Set by the one-argument constructor, or from the host activity in OnCreate when the
        /// fragment is re-created through the parameterless constructor.
        /// </summary>
        private MemberHomeActivity context;
        private Utility utility;

        private EditText editNewPassword, editConfirmPassword;
        private Button btnUpdatePassword, btnBack;
        private TextView txtHeading, txtUpdateHeading,txtPasswordRequirment, txtUppercase, txtLowercase, txtNumber, txtSpecialCharacter, txtSymbols, txtAnd, txtCharacterLength, txtPasswordMatch,txtConfirmPassword;

        /// <summary>
        /// Tracks whether each field currently shows plain text, so a tap on its eye icon flips the
        /// right state.
        /// </summary>
        private bool isNewPasswordVisible = false;
        private bool isConfirmPasswordVisible = false;

        public ImageView chkUpperCase, chkLowerCase, chkNumeric, chkSpecialCharacter, chkLength, chkUserName, chkFirstLastName, chkLastFivePsd, chkNewAndConfirm;
        #endregion
        private Android.Graphics.Color greenColor;
        #region Constructor
        public ChangePasswordFragment(MemberHomeActivity context)
        {
            this.context = context;
        }
        public ChangePasswordFragment()
        {
            
        }
        #endregion

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (context == null)
            {
                context = Activity as MemberHomeActivity;
            }
           
        }

        #region Overriden method
        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            Android.Views.View rootView = inflater.Inflate(Resource.Layout.fragment_change_password, container, false);

            editNewPassword = rootView.FindViewById<EditText>(Resource.Id.editNewPassword);
            editConfirmPassword = rootView.FindViewById<EditText>(Resource.Id.editConfirmPassword);

            btnUpdatePassword = rootView.FindViewById<Button>(Resource.Id.btnUpdatePassword);

            chkUpperCase = rootView.FindViewById<ImageView>(Resource.Id.chkUpperCase);
            chkLowerCase = rootView.FindViewById<ImageView>(Resource.Id.chkLowerCase);
            chkNumeric = rootView.FindViewById<ImageView>(Resource.Id.chkNumeric);
            chkSpecialCharacter = rootView.FindViewById<ImageView>(Resource.Id.chkSpecialCharacter);
            chkLength = rootView.FindViewById<ImageView>(Resource.Id.chkLength);
            chkNewAndConfirm = rootView.FindViewById<ImageView>(Resource.Id.chkNewAndConfirm);

            txtPasswordRequirment = rootView.FindViewById<TextView>(Resource.Id.txtPasswordRequirment);
            txtUppercase = rootView.FindViewById<TextView>(Resource.Id.txtUppercase);
            txtLowercase = rootView.FindViewById<TextView>(Resource.Id.txtLowercase);
            txtNumber = rootView.FindViewById<TextView>(Resource.Id.txtNumber);
            txtSpecialCharacter = rootView.FindViewById<TextView>(Resource.Id.txtSpecialCharacter);
            txtSymbols = rootView.FindViewById<TextView>(Resource.Id.txtSymbols);
            txtAnd = rootView.FindViewById<TextView>(Resource.Id.txtAnd);
            txtCharacterLength = rootView.FindViewById<TextView>(Resource.Id.txtCharacterLength);
            txtPasswordMatch = rootView.FindViewById<TextView>(Resource.Id.txtPasswordMatch);
            txtConfirmPassword = rootView.FindViewById<TextView>(Resource.Id.txtConfirmPassword);


            #region Tag Check
            // Records the current page so MemberHomeActivity can tell which screen is open.
            MemberHomeActivity.MemberAppPageName = "ChangePasswordFragment";
            txtUppercase.PaintFlags = txtUppercase.PaintFlags | PaintFlags.UnderlineText;
            txtLowercase.PaintFlags = txtLowercase.PaintFlags | PaintFlags.UnderlineText;
            txtNumber.PaintFlags = txtNumber.PaintFlags | PaintFlags.UnderlineText;
            txtSpecialCharacter.PaintFlags = txtSpecialCharacter.PaintFlags | PaintFlags.UnderlineText;
            txtSymbols.PaintFlags = txtSymbols.PaintFlags | PaintFlags.UnderlineText;
            txtCharacterLength.PaintFlags = txtCharacterLength.PaintFlags | PaintFlags.UnderlineText;
            txtConfirmPassword.PaintFlags = txtConfirmPassword.PaintFlags | PaintFlags.UnderlineText;
            #endregion

            #region Tag Available Check
            greenColor = ConstantValues.greenColor;

            txtUppercase.SetTextColor(Android.Graphics.Color.Red);
            txtLowercase.SetTextColor(Android.Graphics.Color.Red);
            txtNumber.SetTextColor(Android.Graphics.Color.Red);
            txtSpecialCharacter.SetTextColor(Android.Graphics.Color.Red);
            txtSymbols.SetTextColor(Android.Graphics.Color.Red);
            txtCharacterLength.SetTextColor(Android.Graphics.Color.Red);
            txtConfirmPassword.SetTextColor(Android.Graphics.Color.Red);

            // Lists the allowed special characters next to the requirement.
            txtSymbols.Text = "($!%*?&@)";


            // Each requirement label's Tag is 0 while unmet and 1 once met; OnClick submits only
            // when every one is 1, and all start red and at 0.
            txtUppercase.Tag = 0;
            txtLowercase.Tag = 0;
            txtNumber.Tag = 0;
            txtSpecialCharacter.Tag = 0;
            txtSymbols.Tag = 0;
            txtCharacterLength.Tag = 0;
            txtConfirmPassword.Tag = 0;
            #endregion

            Button[] btnArray = { btnUpdatePassword };
            TextView[] txtViewArray = { txtHeading, txtUpdateHeading };
            EditText[] editTextArray = { editNewPassword, editConfirmPassword };

            // txtHeading and txtUpdateHeading are never looked up, so this array holds nulls.
            Utility.SettingFonts(editTextArray, txtViewArray, btnArray);

            if (utility == null)
            {
                utility = new Utility(context);
            }
            utility.SetButtonRadiusAndColor(btnArray);

            editNewPassword.SetOnTouchListener(this);
            editConfirmPassword.SetOnTouchListener(this);

            // Each field gets its own watcher so the rule labels can react to that field's text.
            editNewPassword.AddTextChangedListener(new CustomTextWatcher(editNewPassword, this));
            editConfirmPassword.AddTextChangedListener(new CustomTextWatcher(editConfirmPassword, this));
            btnUpdatePassword.SetOnClickListener(this);

            foreach (var editText in editTextArray)
            {
                editText.OnFocusChangeListener = this;
            }

            return rootView;
        }

        /// <summary>
        /// Toggles between masked and plain text for the given field and swaps the eye icon to
        /// match.
        /// </summary>
        public void ShowHidePassword(EditText edittext)
        {
            EditText edit = edittext;
            EditText withoutCross = null;

            switch (edit.Id)
            {
                case Resource.Id.editConfirmPassword:
                    if (isConfirmPasswordVisible)
                    {
                        isConfirmPasswordVisible = false;
                        // ClassText together with TextVariationPassword masks the characters.
                        edit.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
                        edit.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.show_password, 0);
                        // Changing InputType moves the caret to the start, so it is put back at
                        // the end of the text.
                        edit.SetSelection(edit.Text.Length);
                    }
                    else
                    {
                        isConfirmPasswordVisible = true;
                        // TextVariationPassword without ClassText is what shows the text unmasked
                        // here.
                        edit.InputType = InputTypes.TextVariationPassword;
                        edit.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.hide_password, 0);
                        edit.SetSelection(edit.Text.Length);
                    }
                    break;

                case Resource.Id.editNewPassword:
                    if (isNewPasswordVisible)
                    {
                        isNewPasswordVisible = false;
                        edit.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
                        edit.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.show_password, 0);
                        edit.SetSelection(edit.Text.Length);
                    }
                    else
                    {
                        isNewPasswordVisible = true;
                        edit.InputType = InputTypes.TextVariationPassword;
                        edit.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.hide_password, 0);
                        edit.SetSelection(edit.Text.Length);
                    }
                    break;

                default:
                    break;
            }
        }
        #endregion

        #region Overridden methods

        /// <summary>
        /// Handles a touch on the right compound drawable, the eye icon, as a show/hide toggle.
        /// </summary>
        public bool OnTouch(Android.Views.View v, MotionEvent e)
        {
            switch (v.Id)
            {
                case Resource.Id.editConfirmPassword:
                    if (e.Action == MotionEventActions.Down)
                    {
                        // Index 2 is the right-hand drawable. RawX is in screen coordinates while
                        // Right is relative to the parent, so the hit test relies on the field
                        // sitting near the screen's left edge.
                        if (editConfirmPassword.GetCompoundDrawables()[2] != null && e.RawX >= (editConfirmPassword.Right - editConfirmPassword.GetCompoundDrawables()[2].Bounds.Width()))
                        {
                            // your action for drawable click event Open and close eye of Password Text
                            ShowHidePassword(editConfirmPassword);
                            // Returning true consumes the touch so the field does not also take
                            // focus or move the caret.
                            return true;
                        }
                    }
                    break;

                case Resource.Id.editNewPassword:
                    if (e.Action == MotionEventActions.Down)
                    {
                        if (editNewPassword.GetCompoundDrawables()[2] != null && e.RawX >= (editNewPassword.Right - editNewPassword.GetCompoundDrawables()[2].Bounds.Width()))
                        {
                            // your action for drawable click event Open and close eye of Password Text
                            ShowHidePassword(editNewPassword);
                            return true;
                        }
                    }
                    break;
                default:
                    break;
            }



            // Any other touch goes on to the field's normal handling.
            return false;
        }

        public void OnClick(Android.Views.View v)
        {
            switch (v.Id)
            {
                case Resource.Id.btnUpdatePassword:
                    // The space check runs first and shows its own message; the rule Tags are
                    // checked only after it passes.
                    if (IsValidPassword())
                    {
                        if (Convert.ToInt32(txtUppercase.Tag) == 1 && Convert.ToInt32(txtLowercase.Tag) == 1 && Convert.ToInt32(txtNumber.Tag) == 1 && Convert.ToInt32(txtSpecialCharacter.Tag) == 1 && Convert.ToInt32(txtSymbols.Tag) == 1 && Convert.ToInt32(txtCharacterLength.Tag) == 1 && Convert.ToInt32(txtConfirmPassword.Tag) == 1)
                        {
                            ResetPasswordRequestEntity resetPasswordRequestEntity = new ResetPasswordRequestEntity()
                            {
                                OldPassword = SplashActivity.sharedPreferences.GetString("password", null),
                                NewPassword = editNewPassword.Text.Trim()
                            };
                            // A new Utility is built for each submit, separate from the field set
                            // in OnCreateView.
                            Utility utility = new Utility(context);
                            utility.ResetPasswordAPI(resetPasswordRequestEntity);
                        }
                        else
                        {
                            Toast.MakeText(context, Resource.String.PasswordMustBe, ToastLength.Long).Show();
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        public bool IsValidPassword()
        {
            // Trim drops only leading and trailing spaces, so only inner spaces are rejected; the
            // submitted value is trimmed the same way.
            if (editNewPassword.Text.Trim().Contains(" "))
            {
                Toast.MakeText(context, Resource.String.CannotContainSpace, ToastLength.Long).Show();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only the confirm field is validated on focus change, once it loses focus.
        /// </summary>
        public void OnFocusChange(Android.Views.View v, bool hasFocus)
        {
            switch (v.Id)
            {
                case Resource.Id.editConfirmPassword:
                    CheckValidation(editConfirmPassword, hasFocus);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// async void: exceptions from the awaited call are not seen by the caller, and the using
        /// block disposes Utility only after the await finishes.
        /// </summary>
        public async void CheckValidation(EditText edit, bool hasFocus)
        {
            using (Utility utility = new Utility(context))
            {
                // Runs only when focus is lost and the field has non-blank text; an empty field
                // keeps its old colour and Tag.
                if (!hasFocus && !string.IsNullOrEmpty(edit.Text.Trim()))
                {
                    switch (edit.Id)
                    {
                        case Resource.Id.editConfirmPassword:
                            // If the new password is empty, the label turns red but its Tag keeps
                            // its earlier value.
                            if (!string.IsNullOrEmpty(editNewPassword.Text))
                            {
                                // Both sides are trimmed, so a difference only in outer spaces
                                // still counts as a match.
                                if (editNewPassword.Text.Trim() == editConfirmPassword.Text.Trim())
                                {
                                    txtConfirmPassword.SetTextColor(greenColor);
                                    txtConfirmPassword.Tag = 1;
                                }
                                else
                                {
                                    txtConfirmPassword.SetTextColor(Android.Graphics.Color.Red);
                                    txtConfirmPassword.Tag = 0;
                                }
                            }
                            else
                            {
                                txtConfirmPassword.SetTextColor(Android.Graphics.Color.Red);
                            }
                            break;

                        // OnFocusChange never passes editNewPassword, so this branch only runs if
                        // something else calls CheckValidation with that field.
                        case Resource.Id.editNewPassword:
                            ResetPasswordRequestEntity resetPasswordRequestEntity = new ResetPasswordRequestEntity()
                            {
                                OldPassword = SplashActivity.sharedPreferences.GetString("password", null),
                                NewPassword = editNewPassword.Text.Trim(),
                                ConfirmPassword = editConfirmPassword.Text.Trim()
                            };

                            int validation = await utility.ValidatePasswordAPI(resetPasswordRequestEntity);

                            break;

                        default:
                            break;
                    }
                }
            }
        }
        #endregion
        #region Custom TextWatcher
        public partial class CustomTextWatcher : Java.Lang.Object, ITextWatcher
        {
            private EditText view;
            private EditText editNewPassword;
            ChangePasswordFragment changePasswordFragment;

            public CustomTextWatcher(EditText view, ChangePasswordFragment changePasswordFragment)
            {
                this.view = view;
                this.changePasswordFragment = changePasswordFragment;
            }


            public void AfterTextChanged(IEditable s)
            {
                
            }

            public void BeforeTextChanged(ICharSequence s, int start, int count, int after)
            {
               
            }
        }
        #endregion
    }
}
