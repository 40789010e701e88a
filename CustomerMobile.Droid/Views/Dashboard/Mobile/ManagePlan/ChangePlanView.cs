/*
 * Portrait-only modal activity for the change-plan screen. It relies on BaseModalActionBarActivity
 * helpers for its list, action bar and back button.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using MvvmCross.Platforms.Android.Presenters;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan;
using CustomerMobile.Droid.Views.Base;
using Android.Widget;
using Android.Graphics;
using CustomerMobile.Droid.Converters;
using MvvmCross.Presenters.Attributes;
using CustomerMobile.Core.Constants;

namespace CustomerMobile.Droid.Views.Dashboard.Mobile.ManagePlan
{
    [Activity(
        ScreenOrientation = ScreenOrientation.Portrait,
        Theme = "@style/ActionBarActivityTheme")]
    internal class ChangePlanView : BaseModalActionBarActivity
    {

        /// <summary>
        /// base.OnCreate runs first, as Android requires. After it come the recycler view, then the
        /// action bar, then the back-button setup.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetUpGenericRecyclerView();
            SetUpActionBar();
            SetUpBackButton(false, false);
        }
    }
}
