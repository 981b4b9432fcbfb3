/*
 * Shows a static driver setup screen. OnCreate hides the title, inflates the layout, locks
 * portrait orientation and wires the views, and the only action is the back button, which finishes
 * the activity.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using MeltaVo.Droid.Helper;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using Android.Graphics;

namespace MeltaVo.Droid.Activities
{
    [Activity()]
    public class DriverAccountSetupActivity : AppCompatActivity,View.IOnClickListener
    {
        TextView txtDriverAccountSetup, txtContaint;
        Button btnBack;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // This must run before SetContentView, because Android rejects feature requests once
            // content has been added.
            Window.RequestFeature(WindowFeatures.NoTitle);
            SetContentView(Resource.Layout.DriverAccountSetup);
            this.RequestedOrientation = ScreenOrientation.Portrait;
            FindControlsById();   
        }

        private void FindControlsById()
        {
            txtDriverAccountSetup = FindViewById<TextView>(Resource.Id.txtDriverAccountSetup);
            txtContaint = FindViewById<TextView>(Resource.Id.txtContaint);
            btnBack = FindViewById<Button>(Resource.Id.btnBack);
            btnBack.SetOnClickListener(this);
            Button[] btn = new Button[] { btnBack };
            TextView[] lbl = new TextView[] { txtDriverAccountSetup, txtContaint };
            // Applies the app fonts to the two labels and the back button.
            Utility.SettingFonts(null, lbl, btn);
        }
        public override void OnBackPressed()
        {
            Finish();
        }
        /// <summary>
        /// Only btnBack is handled; any other id falls through to the empty default.
        /// </summary>
        public void OnClick(View v)
        {
            switch(v.Id)
            {
                case Resource.Id.btnBack:
                    this.OnBackPressed();
                    break;
                default:
                    break;
            }
        }

    }
}
