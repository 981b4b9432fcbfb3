using System;
using Android.App;
using Android.OS;
using Android.Text.Format;
using Android.Util;
using Android.Widget;

namespace MeltaVo.Droid.Fragments
{
    /// <summary>
    /// Dialog that picks a time of day and reports it as a DateTime dated today to the callback
    /// given to NewInstance.
    /// </summary>
    class AppointmentTimePickerFragment : DialogFragment, TimePickerDialog.IOnTimeSetListener
    {
        public static readonly string TAG = "MyTimePickerFragment";
        // Initialize TimeSelected to prevent System.NullReferenceException if user doesn't select a time.
        Action<DateTime> timeSelectedHandler = delegate { };

        public static AppointmentTimePickerFragment NewInstance(Action<DateTime> onTimeSelected)
        {
            AppointmentTimePickerFragment frag = new AppointmentTimePickerFragment();
            frag.timeSelectedHandler = onTimeSelected;
            return frag;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            DateTime currently = DateTime.Now;
            // Follows the device's 12/24-hour setting so the clock matches the rest of the system.
            bool is24HourFormat = DateFormat.Is24HourFormat(Activity);
            // Opens on the current hour and minute.
            TimePickerDialog dialog = new TimePickerDialog(Activity, Resource.Style.AlertDialogCustom,this, currently.Hour, currently.Minute, is24HourFormat);

            return dialog;
        }

        public void OnTimeSet(TimePicker view, int hourOfDay, int minute)
        {
            DateTime currently = DateTime.Now;
            // Only hour and minute come from the picker; the date part is today and seconds are
            // zero, so callers needing another day must merge it with their own date.
            DateTime selectedTime = new DateTime(currently.Year, currently.Month, currently.Day, hourOfDay, minute, 0);
            Android.Util.Log.Debug(TAG, selectedTime.ToLongTimeString());
            timeSelectedHandler(selectedTime);
          
        }
    }
}
