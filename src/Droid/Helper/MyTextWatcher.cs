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
        /// Only text exactly 10 characters long goes through the format string. Any other length is
        /// written back unchanged.
        /// </summary>
        public void AfterTextChanged(IEditable s)
        {
            if (s.ToString().Length == 10)
            {
                view.Text = string.Format("{0:(###)###-####}", s);
            }
            else
	        {
                view.Text = s.ToString();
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
