using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using MeltaVo.Droid.Activities;
using System;
using System.Globalization;
using System.Text;

namespace MeltaVo.Droid.Helper
{
    /// <summary>
    /// Date picker dialog that opens on the stored member birth date when there is one, otherwise
    /// on today, and passes the chosen date to the handler given to NewInstance.
    /// </summary>
    public class DatePickerFragment : DialogFragment, DatePickerDialog.IOnDateSetListener
    {
        /*
	 * When creating the fragment, we provide a mechanism to announce
	 * date selections using a strongly-typed delegate. This delegate is
	 * defined at the class level and gets implemented by the Activity that
	 * consumes the DatePickerFragment.  Doing it this way makes it trivial to
	 * later re-purpose the fragment.
	 */
        Action<DateTime> _dateSelectedHandler = delegate { };

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            DatePickerDialog dialog = null;
            DateTime dtToday;
            dtToday = DateTime.Now;
            string MemberDOB = SplashActivity.sharedPreferences.GetString("MemberDOB", null);
            if (!String.IsNullOrEmpty(MemberDOB))
            {
                // ParseExact accepts any one of these patterns under the invariant culture. A
                // stored value matching none of them throws a FormatException, and this method
                // does not catch it.
                string[] formats = { "dd/MM/yyyy", "dd-MMM-yyyy", "yyyy-MM-dd", "dd-MM-yyyy", "M/d/yyyy", "dd MMM yyyy", "dd MMMM yyyy", "MM/dd/yyyy" };
                DateTime result = DateTime.ParseExact(MemberDOB, formats, CultureInfo.InvariantCulture, DateTimeStyles.None);
                dtToday = result;
            }
            else
            {
                dtToday = DateTime.Now;
            }
            // DatePickerDialog counts months from zero, so one is subtracted here; a 15 March date
            // opens with month index 2.
            dialog = new DatePickerDialog(Activity, Resource.Style.datepickerStyle, this, dtToday.Year, dtToday.Month - 1, dtToday.Day);
            return dialog;
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            /*
		 * We take the information provided in the DatePicker dialog (in this case just the date) and send it off to whatever
		 * has registered with us.  In this case, we're sending it back to the activity.
		 */
            DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
            Log.Debug(DatePickerFragment.TAG, selectedDate.ToLongDateString());
            _dateSelectedHandler(selectedDate);
        }
        public static readonly string TAG = "X:" + typeof(DatePickerFragment).Name.ToUpper();
        /// <summary>
        /// Use this rather than the constructor so the selection handler is set.
        /// </summary>
        public static DatePickerFragment NewInstance(Action<DateTime> onDateSelected)
        {
            DatePickerFragment frag = new DatePickerFragment();
            frag._dateSelectedHandler = onDateSelected;
            return frag;
        }
    }
}
