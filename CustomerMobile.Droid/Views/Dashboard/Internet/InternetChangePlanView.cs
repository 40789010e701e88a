/*
 * Portrait-locked modal activity for changing the internet plan. After the base OnCreate it runs
 * the base class's generic form, action bar and back-button setup in that order, passing false to
 * the back-button setup.
 */
using Android.App;
using Android.Content.PM;
using CustomerMobile.Core.ViewModels.Dashboard;
using CustomerMobile.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using static Android.App.ActionBar;

namespace CustomerMobile.Droid.Views.Dashboard.Internet
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/ActionBarActivityTheme")]
    public class InternetChangePlanView : BaseModalActionBarActivity
    {
        #region Lifecycle

        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            SetUpGenericFormViews();
            SetUpActionBar();
            SetUpBackButton(false);
        }

        #endregion
    }
}
