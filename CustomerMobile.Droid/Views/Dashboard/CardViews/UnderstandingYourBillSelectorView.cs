/*
 * Builds a portrait screen that offers two bill-explanation choices, each shown as a card with
 * heading text and a button. OnCreate inflates the layout and sets up the action bar. It then
 * styles each view by hand with card backgrounds, a light typeface for the text, a regular
 * typeface for the buttons, and colors taken from shared constants. Finally, an MvvmCross binding
 * set connects the labels, the button titles and the button commands to
 * UnderstandingYourBillSelectorViewModel.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.UnderstandingYourBill;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;

namespace CustomerMobile.Droid.Views.Dashboard.CardViews
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/ActionBarActivityTheme")]
    public class UnderstandingYourBillSelectorView : BaseModalActionBarActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The layout has to be inflated before the FindViewById lookups below, or those
            // lookups would find no views.
            SetContentView(Resource.Layout.view_understanding_your_bill_selector);
            SetUpActionBar();
            SetUpBackButton(false, false);

            var optionOneHeaderTextView = FindViewById<TextView>(Resource.Id.OptionOneHeaderTextView);
            var optionTwoHeaderTextView = FindViewById<TextView>(Resource.Id.OptionTwoHeaderTextView);
            var optionOneBillButton = FindViewById<Button>(Resource.Id.optionOneBillButtonText);
            var optionTwoDescriptionText = FindViewById<TextView>(Resource.Id.OptionTwoDescriptionText);
            var optionTwoBillButton = FindViewById<Button>(Resource.Id.optionTwoBillButtonText);
            var optionOneCard = FindViewById<LinearLayout>(Resource.Id.OptionOneCard);
            optionOneCard.SetBackgroundResource(Resource.Drawable.card_cell);
            var optionTwoCard = FindViewById<LinearLayout>(Resource.Id.OptionTwoCard);
            optionTwoCard.SetBackgroundResource(Resource.Drawable.card_cell);

            // Each typeface is loaded once from the app's assets and shared across several views,
            // so no separate Typeface object is created for each view.
            var light = Android.Graphics.Typeface.CreateFromAsset(Assets, FontHelper.LightFontFile);

            optionOneHeaderTextView.Typeface = light;
            optionTwoHeaderTextView.Typeface = light;
            optionTwoDescriptionText.Typeface = light;

            var regular = Android.Graphics.Typeface.CreateFromAsset(Assets, FontHelper.RegularFontFile);

            optionOneBillButton.Typeface = regular;
            optionTwoBillButton.Typeface = regular;

            // The header and description text share the FormText color, while both buttons get
            // DefaultText on a BalanceSummaryBlue background. Every color is resolved through
            // CoreColorConverter from the shared constants.
            optionOneHeaderTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));
            optionTwoHeaderTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));
            optionTwoDescriptionText.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));
            optionOneBillButton.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
            optionOneBillButton.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.BalanceSummaryBlue));
            optionTwoBillButton.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.BalanceSummaryBlue));
            optionTwoBillButton.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));

            var bindingSet = this.CreateBindingSet<UnderstandingYourBillSelectorView, UnderstandingYourBillSelectorViewModel>();
            bindingSet.Bind(optionOneHeaderTextView).To(vm => vm.Heading);
            bindingSet.Bind(optionTwoHeaderTextView).To(vm => vm.FirstBillHeading);
            bindingSet.Bind(optionTwoDescriptionText).To(vm => vm.RegularBillHeading);
            // A Button bound without For targets its click, so tapping it runs the command. The
            // lines below bind the same buttons a second time, this time their Text, to the title
            // properties.
            bindingSet.Bind(optionOneBillButton).To(vm => vm.ExploreFirstBillCommand);
            bindingSet.Bind(optionTwoBillButton).To(vm => vm.ExploreRegularBillCommand);
            bindingSet.Bind(optionOneBillButton).For(view => view.Text).To(vm => vm.ExploreFirstBillButtonTitle);
            bindingSet.Bind(optionTwoBillButton).For(view => view.Text).To(vm => vm.ExploreRegularBillButtonTitle);

            // None of the bindings described above take effect until Apply is called.
            bindingSet.Apply();

        }
    }
}
