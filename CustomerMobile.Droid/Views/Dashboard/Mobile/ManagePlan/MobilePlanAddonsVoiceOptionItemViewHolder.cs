/*
 * Sets up one recycler row for a voice add-on option. It styles the title, price, border and
 * footer views with fonts and core color constants, then binds the row to its view model once a
 * data context exists. Title and price are bound as plain text, while the description goes through
 * the FooterHtml property so its markup is rendered into the footer view.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace CustomerMobile.Droid.Views.Dashboard.Mobile.ManagePlan
{
    internal class MobilePlanAddonsVoiceOptionItemViewHolder : MvxRecyclerViewHolder
    {
        /// <summary>
        /// Bound target for the view model's Description. Each assignment re-renders the HTML into
        /// the footer view, using the default text color.
        /// </summary>
        public string FooterHtml
        {
            get => _footerHtml;
            set
            {
                _footerHtml = value;
                HtmlTextViewHelper.SetHtmlString(_footerTextView, _footerHtml, null, _defaultTextColor);
            }
        }

        private string _footerHtml;
        private TextView _footerTextView;
        /// <summary>
        /// Shared by the title, the footer and the HTML rendering, so all three use the same header
        /// text color.
        /// </summary>
        private Color _defaultTextColor;

        public MobilePlanAddonsVoiceOptionItemViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            _defaultTextColor = CoreColorConverter.GetColor(ColorConstants.ManagePlanHeaderText);
            var separatorColor = CoreColorConverter.GetColor(ColorConstants.BalancesSummaryItemSeparator);

            var typefaceLight = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            var titleTextView = view.FindViewById<TextView>(Resource.Id.titleTextView);
            var priceTextView = view.FindViewById<TextView>(Resource.Id.priceTextView);
            var topBorderView = view.FindViewById<View>(Resource.Id.topBorderView);
            var bottomBorderView = view.FindViewById<View>(Resource.Id.bottomBorderView);
            _footerTextView = view.FindViewById<TextView>(Resource.Id.footerTextView);

            titleTextView.Typeface = typefaceLight;
            titleTextView.SetTextColor(_defaultTextColor);

            priceTextView.Typeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.MediumFontFile);
            priceTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormSectionHeaderText));

            topBorderView.SetBackgroundColor(separatorColor);
            bottomBorderView.SetBackgroundColor(separatorColor);

            // Configure footer
            _footerTextView.Typeface = typefaceLight;
            _footerTextView.SetTextColor(_defaultTextColor);

            // DelayBind defers this block until a data context is attached. By then the
            // constructor has assigned _footerTextView and _defaultTextColor, which the FooterHtml
            // setter needs.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<MobilePlanAddonsVoiceOptionItemViewHolder, MobilePlanAddonsVoiceOptionItemViewModel>();

                set.Bind(titleTextView).To(vm => vm.PackTitle);
                set.Bind(priceTextView).To(vm => vm.PriceText);
                // Routed through FooterHtml instead of a direct text binding so the description is
                // shown as formatted HTML rather than raw markup.
                set.Bind(this).For(v => v.FooterHtml).To(vm => vm.Description);
                set.Apply();
            });
        }
    }
}
