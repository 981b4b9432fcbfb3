/*
 * Event data for drawer callbacks: the drawer view involved, how far it has slid, and its new
 * state.
 */
namespace MeltaVo.Droid.Helper
{
    using Android.Views;
    using AndroidX.DrawerLayout.Widget;
    using AndroidX.RecyclerView.Widget;
    using System;

    public class ActionBarDrawerEventArgs : EventArgs
    {
        public View DrawerView { get; set; }
        public float SlideOffset { get; set; }
        public int NewState { get; set; }
    }
}
