using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.View;
using AndroidX.DrawerLayout.Widget;
using MeltaVo.Droid.Adapter;
using MeltaVo.Droid.AndroidModels;
using MeltaVo.Droid.Fragments;
using MeltaVo.Droid.Helper;

namespace MeltaVo.Droid.Activities
{
    /// <summary>
    /// Provider home: a side menu and one container, contentFrame, that every provider screen is
    /// placed in; the screens set the header text txtHeading.
    /// </summary>
    [Activity(WindowSoftInputMode = SoftInput.StateAlwaysHidden)]
    public class ProviderHomeActivity : BaseActivity, View.IOnClickListener
    {
        ImageView imgHamburger;
        DrawerLayout drawerLayout;
        ListView drawerListView;
        TextView txtHeading;
        List<MenuEntity> lstMenuItems;

        protected override int LayoutResource => Resource.Layout.ProviderHomeLayout;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawerLayout);
            drawerListView = FindViewById<ListView>(Resource.Id.left_drawer);
            txtHeading = FindViewById<TextView>(Resource.Id.txtHeading);
            imgHamburger = FindViewById<ImageView>(Resource.Id.imgHamburger);
            imgHamburger.SetOnClickListener(this);

            // MenuAdapter shows row 0 as the profile header for every role but the driver's.
            lstMenuItems = new List<MenuEntity>
            {
                new MenuEntity { ItemName = "FIRST" },
                new MenuEntity { ItemName = GetString(Resource.String.PROVIDERHOME) },
                new MenuEntity { ItemName = GetString(Resource.String.FOLLOWNEWTRIP) },
                new MenuEntity { ItemName = GetString(Resource.String.EDITPROFILE) },
                new MenuEntity { ItemName = GetString(Resource.String.Logout) }
            };
            drawerListView.Adapter = new MenuAdapter(this, lstMenuItems, SplashActivity.sharedPreferences.GetString("role", null));
            drawerListView.ItemClick += (sender, args) => ListItemClicked(args.Position);

            SupportFragmentManager.BeginTransaction().Replace(Resource.Id.contentFrame, new ProviderHomeFragment(this)).Commit();
        }

        public void ListItemClicked(int position)
        {
            AndroidX.Fragment.App.Fragment fragment = null;
            switch (position)
            {
                case 1:
                    fragment = new ProviderHomeFragment(this);
                    break;
                case 2:
                    fragment = new ProviderSearchTripFragment(this);
                    txtHeading.Text = lstMenuItems[position].ItemName;
                    break;
                case 3:
                    fragment = new ProviderEditProfileFragment(this);
                    txtHeading.Text = lstMenuItems[position].ItemName;
                    break;
                case 4:
                    new Utility(this).LogoutAPI();
                    break;
            }
            if (fragment != null)
            {
                SupportFragmentManager.BeginTransaction().Replace(Resource.Id.contentFrame, fragment).AddToBackStack(null).Commit();
            }
            drawerLayout.CloseDrawers();
        }

        public void OnClick(View v)
        {
            if (v.Id == Resource.Id.imgHamburger)
            {
                drawerLayout.OpenDrawer(GravityCompat.Start);
            }
        }
    }
}
