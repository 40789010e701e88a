/*
 * Sets up the credit card detail screen as a modal activity with a generic recycler view, an
 * action bar and a back button.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using MvvmCross.Binding.BindingContext;
using CustomerMobile.Droid.Views.Base;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Xamarin.Essentials;

namespace CustomerMobile.Droid.Views.CreditCards
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/ActionBarActivityTheme")]
    public class ManageCreditCardDetailsView : BaseModalActionBarActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The layout is set first so the recycler, action bar and back button setup that
            // follow can find their views in it.
            SetContentView(Resource.Layout.view_manage_creditcards_detail);

            SetUpGenericRecyclerView();

            SetUpActionBar();

            SetUpBackButton(false, false);
        }
    }
}
