/*
 * Builds the provider home screen by setting the activity's heading and filling a tabbed ViewPager
 * with two ProviderTripsListFragment pages: today under the service-date tab and tomorrow under
 * the next-day tab.
 */
using Android;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Adapter;
using MeltaVo.Droid.Helper;
using Google.Android.Material.Tabs;
using Newtonsoft.Json;
using System;

namespace MeltaVo.Droid.Fragments
{
    public class ProviderHomeFragment : AndroidX.Fragment.App.Fragment  
    {
        private ProviderHomeActivity context;
        private TextView txtHeading;
        private TabLayout tabLayout;
        private AndroidX.ViewPager.Widget.ViewPager viewPager;
  
        public ProviderHomeFragment(ProviderHomeActivity context)
        {
            this.context = context;
        }
        /// <summary>
        /// After a system re-creation this constructor leaves context null, and OnCreateView then
        /// takes it from the hosting activity.
        /// </summary>
        public ProviderHomeFragment()
        { }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.providerhome_fragment, container, false);
            if (context == null)
                context = (ProviderHomeActivity)Activity;
            // The heading lives in the activity's layout, so it is looked up there. A missing view
            // or null context throws here uncaught.
            txtHeading = context.FindViewById<TextView>(Resource.Id.txtHeading);            
            txtHeading.Text = Resources.GetString(Resource.String.str_providerHome);

            tabLayout = view.FindViewById<TabLayout>(Resource.Id.tab_layout);
            viewPager = view.FindViewById<AndroidX.ViewPager.Widget.ViewPager>(Resource.Id.viewPager);

            //  Tab Fragment      
            AndroidX.Fragment.App.Fragment[] fragments = new AndroidX.Fragment.App.Fragment[] { new ProviderTripsListFragment(context, Resources.GetString(Resource.String.str_today)),
                                                                                                new ProviderTripsListFragment(context, Resources.GetString(Resource.String.str_tomorrow)) };

            // Tab Header
            Java.Lang.ICharSequence[] tabTitles = Android.Runtime.CharSequence.ArrayFromStringArray(new string[] { Resources.GetString(Resource.String.service_date), Resources.GetString(Resource.String.str_next_day) });

            // ChildFragmentManager is used because the pages are nested inside this fragment.
            // SetupWithViewPager then creates one tab for each adapter page.
            viewPager.Adapter = new TabsFragmentPagerAdapter(ChildFragmentManager, fragments, tabTitles);
            tabLayout.SetupWithViewPager(viewPager);

            return view;
        }
    }
}
