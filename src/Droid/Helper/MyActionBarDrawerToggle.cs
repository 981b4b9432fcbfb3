namespace MeltaVo.Droid.Helper
{
    using Android.Views;
    using AndroidX.DrawerLayout.Widget;
    using System;

    /// <summary>
    /// Drawer listener that passes the drawer's callbacks on as events carrying
    /// ActionBarDrawerEventArgs.
    /// </summary>
    public class MyActionBarDrawerToggle : Java.Lang.Object, DrawerLayout.IDrawerListener
    {
        public event EventHandler<ActionBarDrawerEventArgs> DrawerClosed;
        public event EventHandler<ActionBarDrawerEventArgs> DrawerOpened;
        public event EventHandler<ActionBarDrawerEventArgs> DrawerSlide;
        public event EventHandler<ActionBarDrawerEventArgs> DrawerStateChanged;

        public void OnDrawerClosed(View drawerView)
        {
            DrawerClosed?.Invoke(this, new ActionBarDrawerEventArgs { DrawerView = drawerView });
        }

        public void OnDrawerOpened(View drawerView)
        {
            DrawerOpened?.Invoke(this, new ActionBarDrawerEventArgs { DrawerView = drawerView });
        }

        public void OnDrawerSlide(View drawerView, float slideOffset)
        {
            DrawerSlide?.Invoke(this, new ActionBarDrawerEventArgs { DrawerView = drawerView, SlideOffset = slideOffset });
        }

        public void OnDrawerStateChanged(int newState)
        {
            DrawerStateChanged?.Invoke(this, new ActionBarDrawerEventArgs { NewState = newState });
        }
    }
}
