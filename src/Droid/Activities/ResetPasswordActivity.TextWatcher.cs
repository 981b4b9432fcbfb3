using System.Text.RegularExpressions;
using Android.Widget;

namespace MeltaVo.Droid.Activities
{
    public partial class ResetPasswordActivity
    {
        public partial class CustomTextWatcher
        {
            /// <summary>
            /// Sets the rule indicators from the new password (the rules of Utility.IsValidPassword:
            /// upper case, lower case, digit, one of "$!%*?&amp;@", at least 8 characters) and the
            /// match indicator from both fields.
            /// </summary>
            public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
            {
                ResetPasswordActivity activity = (ResetPasswordActivity)context;
                string text = s?.ToString() ?? view.Text;
                string newPassword = view.Id == Resource.Id.editNewPassword ? text : activity.editNewPassword.Text;
                string confirmPassword = view.Id == Resource.Id.editConfirmPassword ? text : activity.editConfirmPassword.Text;
                SetIndicator(activity.chkUpperCase, Regex.IsMatch(newPassword, "[A-Z]"));
                SetIndicator(activity.chkLowerCase, Regex.IsMatch(newPassword, "[a-z]"));
                SetIndicator(activity.chkNumeric, Regex.IsMatch(newPassword, "[0-9]"));
                SetIndicator(activity.chkSpecialCharacter, Regex.IsMatch(newPassword, "[$!%*?&@]"));
                SetIndicator(activity.chkLength, newPassword.Length >= 8);
                SetIndicator(activity.chkNewAndConfirm, newPassword.Length > 0 && newPassword == confirmPassword);
            }

            private static void SetIndicator(ImageView indicator, bool isMet)
            {
                indicator.SetImageResource(isMet ? Resource.Drawable.EditSelector : Resource.Drawable.etCloseIcon);
            }
        }
    }
}
