/*
 * Links drawer movement to two view models: opening the drawer tells the menu view model it is
 * visible and hides the dashboard's floating chat, and closing it reverses both. Slide progress
 * and state changes are ignored. Both view models are supplied once at construction.
 */
using AndroidX.DrawerLayout.Widget;
using Android.Views;
using CustomerMobile.Core.ViewModels;
using CustomerMobile.Core.ViewModels.Dashboard;

namespace CustomerMobile.Droid.Views.Dashboard
{
    public class CustomDrawerListener : DrawerLayout.SimpleDrawerListener
    {
        MenuViewModel _menuViewModel;
        DashboardViewModel _dashboardViewModel;

        public CustomDrawerListener(MenuViewModel menuViewModel, DashboardViewModel dashboardViewModel)
        {
            _menuViewModel = menuViewModel;
            _dashboardViewModel = dashboardViewModel;
        }

        /// <summary>
        /// Left empty on purpose, so the overlay reacts only to a drawer that has fully opened or
        /// fully closed.
        /// </summary>
        public override void OnDrawerSlide(View drawerView, float slideOffset)
        {
            
        }

        public override void OnDrawerOpened(View drawerView)
        {
            _menuViewModel.ViewDidBecomVisible();
            _dashboardViewModel.ShouldDisplayFloatChat(false);
        }

        public override void OnDrawerClosed(View drawerView)
        {
            _menuViewModel.ViewDidBecomInVisible();
            _dashboardViewModel.ShouldDisplayFloatChat(true);
        }

        public override void OnDrawerStateChanged(int newState)
        {
            
        }
    }
}
