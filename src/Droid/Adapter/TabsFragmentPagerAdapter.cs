/*
 * Feeds a view pager from two parallel arrays: fragment i is page i and titles[i] is its caption,
 * so both arrays must have the same length.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Java.Lang;

namespace MeltaVo.Droid.Adapter
{
    public class TabsFragmentPagerAdapter : FragmentPagerAdapter
    {
        // The fragments to display
        private readonly Fragment[] fragments;
        // The tab captions
        private readonly ICharSequence[] titles;



        public TabsFragmentPagerAdapter(FragmentManager fm, Fragment[] fragments, ICharSequence[] titles) : base(fm)
        {
            this.fragments = fragments;
            this.titles = titles;
        }

        /// <summary>
        /// The page count comes from fragments alone, so a shorter titles array throws when a
        /// missing caption is requested.
        /// </summary>
        public override int Count => fragments.Length;

        public override Fragment GetItem(int position)
        {
            return fragments[position];
        }

        public override ICharSequence GetPageTitleFormatted(int position)
        {
            // This method returns the page title for the given position.
            return titles[position];
        }
    }
}
