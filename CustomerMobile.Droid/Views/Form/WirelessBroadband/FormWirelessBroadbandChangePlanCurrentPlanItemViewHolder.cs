/*
 * Styles and binds the card that shows the current wireless broadband plan in the change-plan
 * list. The constructor looks up the heading, data, pricing and divider views and sets their fonts
 * and colours once. It then defers the data bindings until MvvmCross supplies a
 * FormCurrentWirelessBroadbandPlanItemViewModel.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Dashboard.Wireless.ChangePlan;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace CustomerMobile.Droid.Views.Form.WirelessBroadband
{
    public class FormWirelessBroadbandChangePlanCurrentPlanItemViewHolder : MvxRecyclerViewHolder
    {
        public FormWirelessBroadbandChangePlanCurrentPlanItemViewHolder(Activity activity, Android.Views.View view, IMvxAndroidBindingContext context)
            : base(view, context)
        {
            var headingTextView = view.FindViewById<TextView>(Resource.Id.planCurrentPlanHeadingTextView);
            var planDataTextView = view.FindViewById<TextView>(Resource.Id.planDataTextView);
            var planPricingTextView = view.FindViewById<TextView>(Resource.Id.planPricingTextView);
            var dividerView = view.FindViewById<Android.Views.View>(Resource.Id.dividerView);

            // The data and pricing lines share one light typeface, while the heading gets the
            // regular one created below.
            var lightTypeFace = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            planDataTextView.Typeface = lightTypeFace;
            planPricingTextView.Typeface = lightTypeFace;

            var regularTypeFace = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);
            headingTextView.Typeface = regularTypeFace;

            // Colours come from shared colour constants through CoreColorConverter, so each line
            // follows the app-wide palette rather than values set in the layout.
            headingTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.BalanceSummaryCardText));
            planDataTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultHighlightColor));
            planPricingTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.InternetChangePlanCurrentPlanPricing));

            dividerView.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormBorderColor));

            // The bindings wait until the recycled holder receives its view model, so each reuse
            // shows the plan it is currently bound to.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<FormWirelessBroadbandChangePlanCurrentPlanItemViewHolder, FormCurrentWirelessBroadbandPlanItemViewModel>();

                // No For target is given, so these bindings use the default target of a TextView,
                // its text.
                set.Bind(headingTextView).To((vm) => vm.HeadingText);
                set.Bind(planDataTextView).To((vm) => vm.PlanDataText);
                set.Bind(planPricingTextView).To((vm) => vm.PlanPricingText);
                // The pricing view is bound twice: once for its text, and once through the
                // VisibleOrGoneString converter, which turns the same pricing string into the
                // view's Visibility.
                set.Bind(planPricingTextView).For((v) => v.Visibility).To((vm) => vm.PlanPricingText).WithConversion("VisibleOrGoneString");

                // Apply starts all four bindings together.
                set.Apply();
            });
        }
    }
}
