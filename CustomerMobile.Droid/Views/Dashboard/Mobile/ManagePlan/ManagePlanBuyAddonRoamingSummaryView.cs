/*
 * Portrait activity for the roaming add-on purchase summary. On creation it runs the base activity
 * setup, then three inherited helpers in order: the generic form views, the action bar, and the
 * back button.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan;
using CustomerMobile.Core.ViewModels.Onboarding;
using CustomerMobile.Droid.Views.Base;
using MvvmCross;

namespace CustomerMobile.Droid.Views.Dashboard.Mobile.ManagePlan
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/ActionBarActivityTheme")]
    internal class ManagePlanBuyAddonRoamingSummaryView : BaseModalActionBarActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The base OnCreate runs first, so the helpers below work on an activity the base
            // class has already set up.
            base.OnCreate(savedInstanceState);

            SetUpGenericFormViews();
            SetUpActionBar();
            SetUpBackButton(false, false);
        }
    }
}
