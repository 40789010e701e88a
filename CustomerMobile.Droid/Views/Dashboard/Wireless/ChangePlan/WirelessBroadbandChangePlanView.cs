/*
 * Opens the wireless broadband change-plan screen as a portrait, modal action-bar activity whose
 * content comes from the base class's generic form, action-bar and back-button setup.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using CustomerMobile.Core.ViewModels.Dashboard;
using CustomerMobile.Core.ViewModels.Dashboard.Wireless.ChangePlan;
using CustomerMobile.Droid.Views.Base;

namespace CustomerMobile.Droid.Views.Dashboard.Wireless.ChangePlan
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/ActionBarActivityTheme")]
    public class WirelessBroadbandChangePlanView : BaseModalActionBarActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetUpGenericFormViews();
            SetUpActionBar();
            SetUpBackButton(false, false);

        }
    }
}
