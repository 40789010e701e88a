/*
 * Portrait modal screen for a speed boost add-on purchase summary. It calls the base activity's
 * form, action bar and back button setup after base creation.
 */
using Android.App;
using Android.Content.PM;
using CustomerMobile.Droid.Views.Base;

namespace CustomerMobile.Droid.Views.Dashboard.Mobile.ManagePlan
{
    [Activity(Theme = "@style/ActionBarActivityTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ManagePlanBuyAddonSpeedBoostSummaryView : BaseModalActionBarActivity
    {
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {

            // The base call comes before the setup helpers, so the activity is created before they
            // run.
            base.OnCreate(savedInstanceState);
            SetUpGenericFormViews();
            SetUpActionBar();
            SetUpBackButton(false, false);
        }
    }
}
