/*
 * Portrait-only activity with a named action bar theme. On creation it runs the base activity's
 * creation first, then three setup calls inherited from its modal action bar base class, in order.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using CustomerMobile.Droid.Views.Base;

namespace CustomerMobile.Droid.Views.Dashboard.Mobile.ManagePlan
{
    [Activity(
        ScreenOrientation = ScreenOrientation.Portrait,
        Theme = "@style/ActionBarActivityTheme")]
    public class MobileManagePlanView : BaseModalActionBarActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetUpGenericRecyclerView();
            SetUpActionBar();
            SetUpBackButton();
        }
    }
}
