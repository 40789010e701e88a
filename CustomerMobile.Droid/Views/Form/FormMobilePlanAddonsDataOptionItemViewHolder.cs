/*
 * Styles a data add-on option row and binds its title and price text to a
 * MobilePlanAddonsDataOptionItemViewModel. The base radio-button row constructor runs first, then
 * this one sets fonts and the shared inactive colour, and the bindings are deferred with DelayBind
 * until the row has a view model.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using DrawableConstants = CustomerMobile.Droid.Constants.DrawableConstants;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace CustomerMobile.Droid.Views.Form
{
    public class FormMobilePlanAddonsDataOptionItemViewHolder : FormRadioButtonLineItemViewHolder
    {
        public FormMobilePlanAddonsDataOptionItemViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(activity, view, context)
        {
            // Title and price share one colour, taken from the plan header text constant.
            var inactiveColor = CoreColorConverter.GetColor(ColorConstants.ManagePlanHeaderText);
            var titleTextView = view.FindViewById<TextView>(Resource.Id.titleTextView);
            // Each holder loads its own Typeface from the assets; the title gets the light face
            // and the price the medium one.
            titleTextView.Typeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            titleTextView.SetTextColor(inactiveColor);

            var priceTextView = view.FindViewById<TextView>(Resource.Id.priceTextView);
            priceTextView.Typeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.MediumFontFile);
            priceTextView.SetTextColor(inactiveColor);
            
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<FormMobilePlanAddonsDataOptionItemViewHolder, MobilePlanAddonsDataOptionItemViewModel>();
                // Bind without For targets each TextView's default binding property, so the shown
                // text follows PackTitle and PriceText.
                set.Bind(titleTextView).To(vm => vm.PackTitle);
                set.Bind(priceTextView).To(vm => vm.PriceText);
                set.Apply();
            });
        }
    }
}
