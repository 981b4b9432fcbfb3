/*
 * Shows the driver's settings screen, which has one switch bound to the shared preference
 * "simplifiedEnabled". When the view is created, the switch is loaded from that preference,
 * defaulting to off, and the heading in the host activity is set. Only pressing the save button
 * writes the switch state back, so toggling without saving stores nothing.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MeltaVo.Droid.Helper;
using AndroidX.AppCompat.Widget;
using Android;
using MeltaVo.Droid.Activities;

namespace MeltaVo.Droid.Fragments
{
    public class DriverSettingsFragment : AndroidX.Fragment.App.Fragment, View.IOnClickListener
    {
        DriverHomeActivity context;
        TextView txtHeading, txtConfigureSettings;
        Button btnSaveSettings;
        SwitchCompat switchSimplified;

        public DriverSettingsFragment()
        {
        }

        public DriverSettingsFragment(DriverHomeActivity context)
        {
            this.context = context;

        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_driver_settings, container, false);
            // The parameterless constructor leaves context null, as when the system recreates the
            // fragment, so the attached activity is cast instead; a host that is not
            // DriverHomeActivity would throw here.
            context = context ?? (DriverHomeActivity)Activity;

            // The heading is looked up on the activity, not on the inflated view, because it
            // belongs to the host layout.
            txtHeading = context.FindViewById<TextView>(Resource.Id.txtHeading);
            txtConfigureSettings = view.FindViewById<TextView>(Resource.Id.txtConfigureSettings);
            btnSaveSettings = view.FindViewById<Button>(Resource.Id.btnSaveSettings);
            switchSimplified = view.FindViewById<SwitchCompat>(Resource.Id.switchSimplified);

            txtHeading.Text = "My Settings";
            SetSwitchValue();

            btnSaveSettings.SetOnClickListener(this);

            Utility.SettingFonts(null, new TextView[] { txtHeading, txtConfigureSettings }, new Button[] { btnSaveSettings });

            return view;
        }

        public void OnClick(View v)
        {
            switch (v.Id)
            {
				case Resource.Id.btnSaveSettings:
                    // Commit writes synchronously, so SetSwitchValue reads the saved value on the
                    // next view creation.
                    SplashActivity.sharedPreferences.Edit().PutBoolean("simplifiedEnabled", switchSimplified.Checked).Commit();
                    break;
            }
        }

        public void SetSwitchValue()
        {
            var simplified = SplashActivity.sharedPreferences.GetBoolean("simplifiedEnabled", false);
            switchSimplified.Checked = simplified;
        }
    }
}
