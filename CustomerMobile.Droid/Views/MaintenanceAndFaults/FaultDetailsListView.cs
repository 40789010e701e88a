/*
 * Portrait-only modal activity that builds its screen from base-class helpers, calling them in
 * order after base initialization: a generic recycler view, then the action bar, then the back
 * button.
 */
using Android.App;
using Android.OS;
using CustomerMobile.Droid.Views.Base;

namespace CustomerMobile.Droid.Views.MaintenanceAndFaults
{
    [Activity(Theme = "@style/ActionBarActivityTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class FaultDetailsListView : BaseModalActionBarActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            
            SetUpGenericRecyclerView();
            
            SetUpActionBar();
            SetUpBackButton(false, false);
        }
    }
}
