using System;
using Android.App;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace MeltaVo.Droid.Fragments
{
    /// <summary>
    /// Dialog that picks an appointment date and hands it to the callback given to NewInstance; the
    /// selectable range starts tomorrow and ends about a month out.
    /// </summary>
    public class AppointmentDatePickerFragment : DialogFragment, DatePickerDialog.IOnDateSetListener
    {
        public static readonly string TAG = "X:" + typeof(AppointmentDatePickerFragment).Name.ToUpper();
        // Initialize this value to prevent NullReferenceExceptions.
        Action<DateTime> _dateSelectedHandler = delegate { };
        DatePickerDialog dialog;
        DateTime currently;
        /// <summary>
        /// A fragment re-created by the system after a configuration change is built without this
        /// factory, so the handler falls back to the empty delegate and selections are dropped.
        /// </summary>
        public static AppointmentDatePickerFragment NewInstance(Action<DateTime> onDateSelected)
        {
            AppointmentDatePickerFragment frag = new AppointmentDatePickerFragment();
            frag._dateSelectedHandler = onDateSelected;
            return frag;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // An existing trip date wins over the computed default, so editing a booking reopens
            // the picker on that day.
            string tripAppointmentDate = Constants.tripAppointmentDate;
            if (!string.IsNullOrEmpty(tripAppointmentDate))
            {
                DateTime tripDate = Convert.ToDateTime(tripAppointmentDate);
                currently = tripDate;
            }
            else
            {
                // From 18:00 on, the default jumps two days ahead instead of one; the minimum
                // below still allows tomorrow.
                if (DateTime.Now.Hour >= 18)
                {
                    currently = DateTime.Now.AddDays(2);
                }
                else
                {
                    currently = DateTime.Now.AddDays(1);
                }
            }
            // DatePicker bounds are milliseconds since the Unix epoch; local times are converted
            // to UTC before being measured from the 1970 UTC base.
            DateTime baseDate = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // DatePickerDialog takes a zero-based month, so 1 is subtracted here (March is passed
            // as 2).
            dialog = new DatePickerDialog(Activity, Resource.Style.AlertDialogCustom, this, currently.Year, currently.Month - 1, currently.Day);
            dialog.DatePicker.MinDate = (long)(SetMinDateInTimePicker().ToUniversalTime() - baseDate).TotalMilliseconds;
            dialog.DatePicker.MaxDate = (long)(SetMaxDateInTimePicker().ToUniversalTime() - baseDate).TotalMilliseconds;
            // Blocks focus on the picker's inner fields so the date cannot be typed past the
            // Min/Max bounds.
            dialog.DatePicker.DescendantFocusability = DescendantFocusability.BlockDescendants;
            return dialog;
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // Note: monthOfYear is a value between 0 and 11, not 1 and 12!
            DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
            Android.Util.Log.Debug(TAG, selectedDate.ToLongDateString());
            _dateSelectedHandler(selectedDate);
        }

        /// <summary>
        /// Earliest bookable date is always tomorrow at the current time of day; both branches give
        /// the same result.
        /// </summary>
        public DateTime SetMinDateInTimePicker()
        {
            DateTime minDate = DateTime.Now;
            if (DateTime.Now.Hour >= 18)
            {
                minDate = DateTime.Now.AddDays(1);
            }
            else
            {
                minDate = DateTime.Now.AddDays(1);
            }
            return minDate;
        }

        /// <summary>
        /// Latest bookable date: 29 days ahead from 18:00 on, otherwise 30; at 19:00 on the 1st
        /// that is the 30th.
        /// </summary>
        public DateTime SetMaxDateInTimePicker()
        {
            DateTime maxDate = DateTime.Now;
            if (DateTime.Now.Hour >= 18)
            {
                maxDate = DateTime.Now.AddDays(29);
            }
            else
            {
                maxDate = DateTime.Now.AddDays(30);
            }
            return maxDate;
        }
    }
}
