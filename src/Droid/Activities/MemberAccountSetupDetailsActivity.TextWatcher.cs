using System.Text.RegularExpressions;
using Android.Widget;

namespace MeltaVo.Droid.Activities
{
    public partial class MemberAccountSetupDetailsActivity
    {
        public partial class CustomTextWatcher
        {
            /// <summary>
            /// Colours the rule labels and sets their Tag (1 met, 0 not) from the password (the rules
            /// of Utility.IsValidPassword: upper case, lower case, digit, one of "$!%*?&amp;@", at least
            /// 8 characters) and the match label from both fields.
            /// </summary>
            public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
            {
                MemberAccountSetupDetailsActivity activity = (MemberAccountSetupDetailsActivity)context;
                string text = s?.ToString() ?? view.Text;
                string password = (view.Id == Resource.Id.editPassword ? text : activity.editPassword.Text).Trim();
                string confirmPassword = (view.Id == Resource.Id.editConfirmPassword ? text : activity.editConfirmPassword.Text).Trim();
                bool hasSpecial = Regex.IsMatch(password, "[$!%*?&@]");
                activity.SetRule(activity.txtUppercase, Regex.IsMatch(password, "[A-Z]"));
                activity.SetRule(activity.txtLowercase, Regex.IsMatch(password, "[a-z]"));
                activity.SetRule(activity.txtNumber, Regex.IsMatch(password, "[0-9]"));
                activity.SetRule(activity.txtSpecialCharacter, hasSpecial);
                activity.SetRule(activity.txtSymbols, hasSpecial);
                activity.SetRule(activity.txtCharacterLength, password.Length >= 8);
                activity.SetRule(activity.txtConfirmPassword, password.Length > 0 && password == confirmPassword);
            }
        }

        private void SetRule(TextView label, bool isMet)
        {
            label.SetTextColor(isMet ? greenColor : Android.Graphics.Color.Red);
            label.Tag = isMet ? 1 : 0;
        }
    }
}
