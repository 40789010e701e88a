/*
 * Shows a portrait modal screen for internet top-up, built only from the base activity's generic
 * form views, action bar and back-button setup, with no view-model bindings declared here.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using CustomerMobile.Droid.Views.Base;

namespace CustomerMobile.Droid.Views.Dashboard.Internet
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/ActionBarActivityTheme")]
    public class InternetTopUpView : BaseModalActionBarActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetUpGenericFormViews();
            SetUpActionBar();

            SetUpBackButton(false, false);
        }
    }
}
