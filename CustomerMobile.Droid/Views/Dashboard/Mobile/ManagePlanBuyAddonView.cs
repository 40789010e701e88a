/*
 * Portrait-locked modal activity for buying a mobile plan add-on. After the base OnCreate it runs
 * the base class's generic recycler view, action bar and back-button setup in that order, passing
 * false to the back-button setup.
 */
using Android.App;
using Android.OS;
using Android.Content.PM;
using CustomerMobile.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile;
using static Android.App.ActionBar;

namespace CustomerMobile.Droid.Views.Dashboard.Mobile
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/ActionBarActivityTheme")]
    public class ManagePlanBuyAddonView : BaseModalActionBarActivity
    {
        #region Lifecycle

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetUpGenericRecyclerView();
            SetUpActionBar();
            SetUpBackButton(false);
        }

        #endregion
    }
}
