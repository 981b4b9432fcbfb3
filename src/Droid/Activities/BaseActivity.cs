/*
 * Base for activities that supply their layout id through LayoutResource, which OnCreate inflates
 * while logging any Java exception. Toolbar must be assigned before ActionBarIcon is set.
 */
using Android.App;
using Android.OS;
using AndroidX.AppCompat.App;
using Android.Widget;

namespace MeltaVo.Droid.Activities
{
	[Activity]
	public abstract class BaseActivity : AppCompatActivity
	{
		public Toolbar Toolbar { get; set; }
		protected override void OnCreate(Bundle bundle)
		{
			try
			{
                base.OnCreate(bundle);
                SetContentView(LayoutResource);
            }
			catch (Java.Lang.Exception ex)
			{
				System.Console.WriteLine(ex.Message);
			}


		}

		protected abstract int LayoutResource { get;  }
		protected int ActionBarIcon
		{
			set
			{
				Toolbar.SetNavigationIcon(value);
			}
		}
	}
}
