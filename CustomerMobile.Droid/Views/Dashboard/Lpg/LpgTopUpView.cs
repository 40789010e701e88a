/*
 * Portrait-only modal action-bar activity for the LPG top-up screen, which sets up the base
 * class's generic form views, then the action bar, then a back button with both flags false.
 */
using Android.App;
using CustomerMobile.Core.ViewModels.Dashboard.Lpg;
using CustomerMobile.Droid.Views.Base;

namespace CustomerMobile.Droid.Views.Dashboard.Lpg
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Theme = "@style/ActionBarActivityTheme")]
    public class LpgTopUpView : BaseModalActionBarActivity
    {
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            SetUpGenericFormViews();
            SetUpActionBar();
            SetUpBackButton(false, false);
        }
    }
}
