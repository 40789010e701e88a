/*
 * Styles and binds one recycler row that shows the current internet plan: a heading, the plan data
 * and the pricing. The constructor finds the row's views, sets fonts and colours once, then
 * registers a deferred MvvmCross binding set. That set maps the three text views to a
 * FormCurrentInternetPlanLineItemViewModel and also ties the pricing view's visibility to the
 * pricing text.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using CustomerMobile.Core.ViewModels.Dashboard.Internet;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

using CColors = CustomerMobile.Core.Constants.ColorConstants;

namespace CustomerMobile.Droid.Views.Form
{
    public class FormInternetChangePlanCurrentPlanItemViewHolder : MvxRecyclerViewHolder
    {
        public FormInternetChangePlanCurrentPlanItemViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            var headingTextView = view.FindViewById<TextView>(Resource.Id.headingTextView);
            var planDataTextView = view.FindViewById<TextView>(Resource.Id.planDataTextView);
            var planPricingTextView = view.FindViewById<TextView>(Resource.Id.planPricingTextView);
       
            var separator = view.FindViewById<View>(Resource.Id.separatorView);

            // A separate Typeface is loaded from the app assets on each construction. The light
            // face goes to the two detail lines and the regular face goes to the heading.
            Typeface lightTypeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            planDataTextView.Typeface = lightTypeface;
            planPricingTextView.Typeface = lightTypeface;

            Typeface regularTypeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);
            headingTextView.Typeface = regularTypeface;

            // Colours are set once here and are not bound, so a view model cannot change them.
            headingTextView.SetTextColor(CoreColorConverter.GetColor(CColors.BalanceSummaryCardText));
            planDataTextView.SetTextColor(CoreColorConverter.GetColor(CColors.DefaultHighlightColor));
            planPricingTextView.SetTextColor(CoreColorConverter.GetColor(CColors.InternetChangePlanCurrentPlanPricing));
            separator.SetBackgroundColor(CoreColorConverter.GetColor(CColors.FormBorderColor));

            // DelayBind holds these bindings until MvvmCross first gives the holder a data
            // context. That is when a row item is attached, so the view model properties exist
            // when the bindings resolve.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<FormInternetChangePlanCurrentPlanItemViewHolder, FormCurrentInternetPlanLineItemViewModel>();
                set.Bind(headingTextView).To(vm => vm.HeadingText);
                set.Bind(planDataTextView).To(vm => vm.PlanDataText);
                set.Bind(planPricingTextView).To(vm => vm.PlanPricingText);
                // The same PlanPricingText value drives both the text and the Visibility of the
                // pricing view, through the converter registered under the name
                // VisibleOrGoneString.
                set.Bind(planPricingTextView).For(v => v.Visibility).To(vm => vm.PlanPricingText).WithConversion("VisibleOrGoneString");
                set.Apply();
            });
        }
    }
}
