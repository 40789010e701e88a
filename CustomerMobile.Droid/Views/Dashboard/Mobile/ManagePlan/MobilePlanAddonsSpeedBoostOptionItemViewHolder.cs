/*
 * Renders one speed boost option row: title, price, separators and an HTML footer, bound to a
 * MobilePlanAddonsSpeedBoostOptionItemViewModel. The constructor sets fonts and colors first. It
 * then defers binding until a data context exists, and Description updates flow through FooterHtml
 * into the footer text view.
 */
using System.Linq.Expressions;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Binding.BindingContext;
using CustomerMobile.Core.Constants;
using MvvmCross.DroidX.RecyclerView;

namespace CustomerMobile.Droid.Views.Dashboard.Mobile.ManagePlan
{
    public class MobilePlanAddonsSpeedBoostOptionItemViewHolder : MvxRecyclerViewHolder
    {
        string _footerHtml;
        /// <summary>
        /// Header text color is shared by the title, the footer and the HTML rendering.
        /// </summary>
        Color _defaultTextColor;
        TextView _footerTextView;

        public string FooterHtml
        {
            get { return _footerHtml; }
            set
            {
                _footerHtml = value;                
                // The link command is null, so links in the footer have no handler here. The text
                // view and default color must be set first, and the constructor does both before
                // binding.
                HtmlTextViewHelper.SetHtmlString(_footerTextView, _footerHtml, null, _defaultTextColor);
            }
        }

        public MobilePlanAddonsSpeedBoostOptionItemViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            // Set before DelayBind, so FooterHtml always renders with this color.
            _defaultTextColor = CoreColorConverter.GetColor(ColorConstants.ManagePlanHeaderText);
            var separatorColor = CoreColorConverter.GetColor(ColorConstants.BalancesSummaryItemSeparator);

            var lightTypeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            var titleTextView = view.FindViewById<TextView>(Resource.Id.option_title);
            var priceTextView = view.FindViewById<TextView>(Resource.Id.option_price);

            var topSeparator = view.FindViewById<View>(Resource.Id.top_separator);
            var bottomSeparator = view.FindViewById<View>(Resource.Id.bottom_separator);
            _footerTextView = view.FindViewById<TextView>(Resource.Id.footer_text_view);

            titleTextView.Typeface = lightTypeface;
            titleTextView.SetTextColor(_defaultTextColor);

            // The price uses the medium font and section header color, unlike the title and
            // footer, which use light text in the header color.
            priceTextView.Typeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.MediumFontFile);
            priceTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormSectionHeaderText));

            // Both separators share one color, so the option reads as a bordered row.
            topSeparator.SetBackgroundColor(separatorColor);
            bottomSeparator.SetBackgroundColor(separatorColor);

            _footerTextView.Typeface = lightTypeface;
            _footerTextView.SetTextColor(_defaultTextColor);

            // Binding is deferred until a DataContext is attached. The view model's Description
            // feeds FooterHtml, not the text view directly.
            this.DelayBind(()=>{
                var bindingSet = this.CreateBindingSet<MobilePlanAddonsSpeedBoostOptionItemViewHolder, MobilePlanAddonsSpeedBoostOptionItemViewModel>();

                bindingSet.Bind(titleTextView).To(vm => vm.PackTitle);
                bindingSet.Bind(priceTextView).To(vm => vm.PriceText);
                bindingSet.Bind(this).For(v => v.FooterHtml).To(vm => vm.Description);

                bindingSet.Apply();
            });
        }
    }
}
