/*
 * Sets up a portrait-only modal activity that shows the generic recycler-view modal layout and
 * then runs the base class's recycler, action-bar and back-button setup.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Services;
using CustomerMobile.Core.ViewModels;
using CustomerMobile.Core.ViewModels.Dashboard;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Views.Base;
using CustomerMobile.Droid.Views.Dashboard;
using Google.Android.Material.FloatingActionButton;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.Converters;
using MvvmCross.Navigation;
using MvvmCross.Plugin;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace CustomerMobile.Droid.Views.Settings.ManageBankDetails
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/ActionBarActivityTheme")]
    public class ManageBankDetailsView : BaseModalActionBarActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The layout is inflated here first, so the three setup calls below run against views
            // that already exist; moving them above this line would run them before any content
            // view is set.
            SetContentView(Resource.Layout.GenericRecyclerViewModal);

            SetUpGenericRecyclerView();
            SetUpActionBar();
            SetUpBackButton();

        }
    }

   
}
