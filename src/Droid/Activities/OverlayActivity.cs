/*
 * Shows a dialog with no title over the given activity, using the overlay layout on a transparent
 * window background. The caller's activity is kept in context.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;

namespace MeltaVo.Droid.Activities
{
    [Activity()]
    public class OverlayActivity : Dialog
    {
        public Activity context;

        public static string mainresult;

        public OverlayActivity(Activity a) : base(a)
        {
            this.context = a;
        }


        //show overlay with a transparent window background.
        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);
                Window.RequestFeature(WindowFeatures.NoTitle);
                SetContentView(Resource.Layout.overlay);
                this.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            }
            catch (Exception ex)
            {
                // Setup errors are only written to the console, not rethrown.
                Console.WriteLine(ex.Message);
            }
        }
    }
}
