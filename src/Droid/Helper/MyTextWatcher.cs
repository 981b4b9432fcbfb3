namespace MeltaVo.Droid.Helper
{
    using Android.Text;
    using Android.Widget;
    using Java.Lang;

    public class MyTextWatcher : Java.Lang.Object, ITextWatcher, INoCopySpan
    {
        public EditText view;

        public MyTextWatcher(EditText view)
        {
            this.view = view;            
        }

        /// <summary>
        /// Ten digits are shown as (###)###-####; the text is set only when it changes, so setting
        /// it does not come back here without end. Any other text is left as typed.
        /// </summary>
        public void AfterTextChanged(IEditable s)
        {
            if (s.ToString().Length == 10 && long.TryParse(s.ToString(), out long number))
            {
                view.Text = number.ToString("(###)###-####");
            }
        }
        public void BeforeTextChanged(ICharSequence s, int start, int count, int after)
        {
           
        }

        public void OnTextChanged(ICharSequence s, int start, int before, int count)
        {
          
        }
    }
}
