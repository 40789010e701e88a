/*
 * Extends the radio-button row for internet plan choices by adding a pricing-frequency line. The
 * base constructor runs first and sets up the description, cost, separator and selection bindings.
 * This subclass then styles its extra text view and adds one more deferred binding, which reads
 * PricingFrequencyText from the row's data context.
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
    public class FormInternetChangePlanRadioButtonLineItemViewHolder : FormRadioButtonLineItemViewHolder
    {
        public FormInternetChangePlanRadioButtonLineItemViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(activity, view, context)
        {
            var pricingFrequencyTextView = view.FindViewById<TextView>(Resource.Id.pricingFrequencyTextView);
            pricingFrequencyTextView.Typeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            pricingFrequencyTextView.SetTextColor(CoreColorConverter.GetColor(CColors.InternetChangePlanPricingFrequency));

            // This DelayBind action is separate from the one the base class registers, so both
            // binding sets apply to the same row. Its set is typed to InternetPlanViewModel, while
            // the base set is typed to FormRadioButtonLineItemViewModel.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<FormInternetChangePlanRadioButtonLineItemViewHolder, InternetPlanViewModel>();
                set.Bind(pricingFrequencyTextView).To(vm => vm.PricingFrequencyText);
                set.Apply();
            });
        }
    }
}
