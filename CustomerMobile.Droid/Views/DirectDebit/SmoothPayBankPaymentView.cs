/*
 * Opens a portrait-only modal action-bar screen built through the base class's generic form setup.
 */
using Android.App;
using Android.OS;
using CustomerMobile.Droid.Views.Base;

namespace CustomerMobile.Droid.Views.DirectDebit
{
    [Activity(Theme = "@style/ActionBarActivityTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class SmoothPayBankPaymentView : BaseModalActionBarActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The form views are set up before the action bar and back button.
            SetUpGenericFormViews();
            SetUpActionBar();
            SetUpBackButton(false, false);
        }
    }
}
