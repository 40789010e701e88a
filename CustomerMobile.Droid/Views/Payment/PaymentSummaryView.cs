/*
 * Portrait-locked modal activity built entirely from base-class helpers: after the base OnCreate
 * it sets up the generic recycler view, then the action bar, then the back button with both flags
 * false.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using CustomerMobile.Core.ViewModels.Payment;
using CustomerMobile.Droid.Views.Base;

namespace CustomerMobile.Droid.Views.Payment
{
  [Activity(
      ScreenOrientation = ScreenOrientation.Portrait,
      Theme = "@style/ActionBarActivityTheme"
  )]
  public class PaymentSummaryView : BaseModalActionBarActivity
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
