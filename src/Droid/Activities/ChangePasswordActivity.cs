/*
 * Declares an activity that keeps the soft keyboard hidden and, on creation, runs only the base
 * setup without setting a layout.
 */
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.App;
using Android.Views;

namespace MeltaVo.Droid.Activities
{
    [Activity(WindowSoftInputMode = SoftInput.StateAlwaysHidden)]
    public class ChangePasswordActivity :AppCompatActivity
    {

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

    }
}
