using System.Text.RegularExpressions;
using Android.Widget;

namespace MeltaVo.Droid.Fragments
{
    public partial class ChangePasswordFragment
    {
        public partial class CustomTextWatcher
        {
            /// <summary>
            /// Colours the rule labels and sets their Tag (1 met, 0 not) from the new password (the
            /// rules of Utility.IsValidPassword: upper case, lower case, digit, one of "$!%*?&amp;@", at
            /// least 8 characters) and the match label from both fields.
            /// </summary>
            public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
            {
                ChangePasswordFragment fragment = changePasswordFragment;
                string text = s?.ToString() ?? view.Text;
                string newPassword = (view.Id == Resource.Id.editNewPassword ? text : fragment.editNewPassword.Text).Trim();
                string confirmPassword = (view.Id == Resource.Id.editConfirmPassword ? text : fragment.editConfirmPassword.Text).Trim();
                bool hasSpecial = Regex.IsMatch(newPassword, "[$!%*?&@]");
                fragment.SetRule(fragment.txtUppercase, Regex.IsMatch(newPassword, "[A-Z]"));
                fragment.SetRule(fragment.txtLowercase, Regex.IsMatch(newPassword, "[a-z]"));
                fragment.SetRule(fragment.txtNumber, Regex.IsMatch(newPassword, "[0-9]"));
                fragment.SetRule(fragment.txtSpecialCharacter, hasSpecial);
                fragment.SetRule(fragment.txtSymbols, hasSpecial);
                fragment.SetRule(fragment.txtCharacterLength, newPassword.Length >= 8);
                fragment.SetRule(fragment.txtConfirmPassword, newPassword.Length > 0 && newPassword == confirmPassword);
            }
        }

        private void SetRule(TextView label, bool isMet)
        {
            label.SetTextColor(isMet ? greenColor : Android.Graphics.Color.Red);
            label.Tag = isMet ? 1 : 0;
        }
    }
}
