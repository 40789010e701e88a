/*
 * Extends the shared radio-button line item with a pricing-frequency label for wireless broadband
 * plans, styled once and then bound to the plan view model's PricingFrequencyText.
 */
using Android.App;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Dashboard.Wireless.ChangePlan;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using MvvmCross.Binding.BindingContext;

namespace CustomerMobile.Droid.Views.Form.WirelessBroadband
{
    public class FormWirelessBroadbandChangePlanRadioButtonLineItemViewHolder : FormRadioButtonLineItemViewHolder
    {
        /// <summary>
        /// The base constructor runs first with the same activity, view and context; this
        /// constructor then handles only the extra pricing-frequency view.
        /// </summary>
        public FormWirelessBroadbandChangePlanRadioButtonLineItemViewHolder(Activity activity, Android.Views.View view, MvvmCross.Platforms.Android.Binding.BindingContext.IMvxAndroidBindingContext context)
            : base(activity, view, context)
        {
            var pricingFrequencyTextView = view.FindViewById<TextView>(Resource.Id.pricingFrequencyTextView);
            pricingFrequencyTextView.Typeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            pricingFrequencyTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.InternetChangePlanPricingFrequency));

            // A separate binding set typed to WirelessBroadbandPlanViewModel is created, so the
            // extra label binds against that view model's own PricingFrequencyText once the data
            // context arrives.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<FormWirelessBroadbandChangePlanRadioButtonLineItemViewHolder, WirelessBroadbandPlanViewModel>();

                set.Bind(pricingFrequencyTextView).To((vm) => vm.PricingFrequencyText);

                set.Apply();
            });
        }
    }
}
