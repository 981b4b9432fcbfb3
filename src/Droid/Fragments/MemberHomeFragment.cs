/*
 * Hosts the member's trips as three tabs in a ViewPager, each a MemberTripsListFragment given a
 * filter value. The active tab is recorded in the static selectedTab. While the view is built, it
 * also fetches the call-centre number in the background and stores it in shared preferences. A
 * static flag in Constants decides whether the pending tab or the first tab opens.
 */
using System.Net.Http.Headers;
using System.Text;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager.Widget;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Adapter;
using MeltaVo.Droid.Helper;
using MeltaVo.Models.MemberModel;
using MeltaVo.Services;
using Google.Android.Material.Tabs;
using Javax.Security.Auth;
using Newtonsoft.Json;

namespace MeltaVo.Droid.Fragments
{
    public class MemberHomeFragment : AndroidX.Fragment.App.Fragment, TabLayout.IOnTabSelectedListener
    {
        /// <summary>
        /// Host activity passed to the child list fragments and to Utility; nothing here assigns it
        /// when the empty constructor is used.
        /// </summary>
        MemberHomeActivity context;
        public Utility utility = null;
        /// <summary>
        /// Static, so the value outlives this fragment; it holds one of Constants.current, past or
        /// pending.
        /// </summary>
        public static string selectedTab = string.Empty;
        public MemberHomeFragment(MemberHomeActivity context)
        {
            this.context = context;
        }

        public MemberHomeFragment()
        {

        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);


        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_member_home, container, false);
            TabLayout tabLayout = view.FindViewById<TabLayout>(Resource.Id.tabLayout);
            ViewPager viewPager = view.FindViewById<ViewPager>(Resource.Id.viewpager);
            // Not awaited, so the number request runs alongside the rest of view creation.
            GetCallCenterNumber();
            // The order must match the titles below: index 0 current, 1 past, 2 pending.
            // OnTabSelected and the initial selection rely on the same order.
            AndroidX.Fragment.App.Fragment[] fragments = new AndroidX.Fragment.App.Fragment[]
            {
                new MemberTripsListFragment(context,this.Resources.GetString(Resource.String.current_smallCase)  ),
                new MemberTripsListFragment(context, this.Resources.GetString(Resource.String.past_smallCase) ),
                 new MemberTripsListFragment(context, "PENDING TRIPS")
            };

            Java.Lang.ICharSequence[] titles = CharSequence.ArrayFromStringArray(new string[]
            {
                this.Resources.GetString(Resource.String.UPCOMING),
                this.Resources.GetString(Resource.String.PAST),
                this.Resources.GetString(Resource.String.PENDING),
            });
            viewPager.Adapter = new TabsFragmentPagerAdapter(this.ChildFragmentManager, fragments, titles);


            tabLayout.SetupWithViewPager(viewPager);
            tabLayout.AddOnTabSelectedListener(this);

            // The flag is reset as soon as it is read, so only the next home view opens on the
            // pending tab (index 2).
            if (Constants.isSaveReviewTrips == true)
            {
                Constants.isSaveReviewTrips = false;
                tabLayout.SetScrollPosition(2, 0, true);
                viewPager.SetCurrentItem(2, true);
                selectedTab = Constants.pending;
            }
            else
            {
                tabLayout.SetScrollPosition(0, 0, true);
                viewPager.SetCurrentItem(0, true);
                selectedTab = Constants.current;
            }

            return view;
        }

        public async void GetCallCenterNumber()
        {
            try
            {
                if (utility == null)
                    utility = new Utility(context);
                var resultNumber = await utility.CallNumberAPI();
                var num = resultNumber;
                // Commit writes synchronously; if the number call throws, the empty catch leaves
                // any earlier stored value in place.
                SplashActivity.sharedPreferences.Edit().PutString("RequestTripcallCenter", num).Commit();
            }
            catch (System.Exception)
            {

            }

        }

        public void OnTabReselected(TabLayout.Tab tab)
        {
        }

        /// <summary>
        /// Maps position to filter: 0 is current, 1 is past and any other position is pending.
        /// </summary>
        public void OnTabSelected(TabLayout.Tab tab)
        {
            if (tab.Position == 0)
                selectedTab = Constants.current;
            else if (tab.Position == 1)
                selectedTab = Constants.past;
            else
                selectedTab = Constants.pending;
        }

        public void OnTabUnselected(TabLayout.Tab tab)
        {
        }
    }
}
