/*
 * Opens a portrait modal settings screen. Its content comes from the base class's generic recycler
 * view, followed by action bar and back button setup.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using CustomerMobile.Droid.Views.Base;

namespace CustomerMobile.Droid.Views.Settings
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/ActionBarActivityTheme")]
    public class SettingsView : BaseModalActionBarActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetUpGenericRecyclerView();
            SetUpActionBar();
            SetUpBackButton(false);
        }
    }
}
