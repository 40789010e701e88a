/*
 * Builds the prompt-payment-discount card on the dashboard as an MvvmCross fragment. It inflates
 * the card layout and looks up its labels, pay button and two chart indicator views. It then
 * styles them with fonts loaded from the app's assets and colors taken from the core color
 * constants. Finally it binds them to PromptPaymentDiscountCardViewModel. Styling is set in code
 * before binding, so bound values change text and the button's command but never fonts or colors.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Dashboard.CardViewModels;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Widget;


namespace CustomerMobile.Droid.Views.Dashboard.CardViews
{
    /// <summary>
    /// Registers the Java peer under the plain class name, so Android can refer to this fragment by
    /// that name.
    /// </summary>
    [Register(nameof(PromptPaymentDiscountCardView))]
    public class PromptPaymentDiscountCardView : MvxFragment
    {
        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // The view is not attached to the container here because the fragment manager adds the
            // returned view itself; the container only supplies layout parameters.
            var view = inflater.Inflate(Resource.Layout.view_prompt_payment_discount_card, container, false);
            var button = view.FindViewById<Button>(Resource.Id.buttonPayNowAndSave);
            var disclaimer = view.FindViewById<TextView>(Resource.Id.promptPaymentDisclaimer);
            var overdueTitle = view.FindViewById<TextView>(Resource.Id.overdueAmountTitle);
            var overdueAmount = view.FindViewById<TextView>(Resource.Id.overdueAmount);
            var promptPaymentDiscountAmount = view.FindViewById<TextView>(Resource.Id.promptPaymentDiscountAmount);
            var promptPaymentText = view.FindViewById<TextView>(Resource.Id.promptPaymentDiscountText);
            var overdueAmountWrapper = view.FindViewById<LinearLayout>(Resource.Id.overdueAmountWrapper);
            var chartIndicatorOverdue = view.FindViewById<View>(Resource.Id.chartIndicatorOverdue);
            var chartIndicatorDiscount = view.FindViewById<View>(Resource.Id.chartIndicatorDiscount);

            // Typefaces are created from the hosting activity's assets, so the fragment must be
            // attached to an activity, which is the case during OnCreateView; one instance per
            // weight is shared by several views.
            var infoTypeface = Typeface.CreateFromAsset(Activity.Assets, FontHelper.LightFontFile);
            disclaimer.Typeface = infoTypeface;

            var regularTypeface = Typeface.CreateFromAsset(Activity.Assets, FontHelper.RegularFontFile);
            overdueAmount.Typeface = regularTypeface;
            overdueTitle.Typeface = regularTypeface;            
            promptPaymentDiscountAmount.Typeface = regularTypeface;
            promptPaymentText.Typeface = regularTypeface;
            button.Typeface = regularTypeface;

            overdueAmountWrapper.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.OverdueBillRed));
            overdueTitle.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
            overdueAmount.SetTextColor(CoreColorConverter.GetColor(ColorConstants.BalancesSummaryItemText));
            button.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
            button.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.BalanceSummaryBlue));

            // Both chart indicators use the separator color, so the overdue and discount rows are
            // marked the same way.
            chartIndicatorOverdue.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.BalancesSummaryItemSeparator));
            chartIndicatorDiscount.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.BalancesSummaryItemSeparator));

            var headingText = view.FindViewById<TextView>(Resource.Id.balancesLabel);
            headingText.Typeface = regularTypeface;
            headingText.SetTextColor(CoreColorConverter.GetColor(ColorConstants.BalanceSummaryCardText));


            // Bindings without For use each view's default target: Text for the labels, and for
            // the button its click, which runs the bound command. The button therefore has two
            // bindings, one for its caption and one for its action.
            var bindingSet = this.CreateBindingSet<PromptPaymentDiscountCardView, PromptPaymentDiscountCardViewModel>();
            bindingSet.Bind(headingText).To(vm => vm.HeadingText);            
            bindingSet.Bind(overdueTitle).To(vm => vm.OverdueTitle);
            bindingSet.Bind(overdueAmount).To(vm => vm.OverdueAmount);            
            bindingSet.Bind(overdueAmount).To(vm => vm.OverdueAmount);            
            bindingSet.Bind(button).For(v => v.Text).To(vm => vm.PayNowAndSaveTitle);
            bindingSet.Bind(button).To(vm => vm.PayNowAndSaveCommand);
            bindingSet.Bind(promptPaymentText).To(vm => vm.PromptPaymentDiscountTitle);
            bindingSet.Bind(promptPaymentDiscountAmount).To(vm => vm.PromptPaymentDiscountAmount);
            bindingSet.Bind(disclaimer).To(vm => vm.PromptPaymentDisclaimerText);
            // Apply registers the bindings described above; until it runs, no view receives
            // view-model values.
            bindingSet.Apply();


            // The view inflated here is returned rather than the base result, so this layout is
            // what the fragment shows.
            return view;           
        }
    }
}
