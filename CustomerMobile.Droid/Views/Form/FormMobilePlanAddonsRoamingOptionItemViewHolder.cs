/*
 * Expandable roaming-option row that extends the radio-button line item holder, so the base
 * constructor finishes before any of this styling. It styles the title, description, price, the
 * two dividers, the expand row and the HTML text area. Bindings feed PackInformation into
 * HtmlText, which renders HTML and sends link taps to the view model's PerformHtmlAction. They
 * also feed the view model's IsExpanded into IsExpanded, whose setter swaps the arrow icon and
 * animates the collapsible layout. Tapping the expand row runs ExpandViewCommand, and tapping the
 * collapsible layout runs BlankViewCommand.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace CustomerMobile.Droid.Views.Form
{
    internal class FormMobilePlanAddonsRoamingOptionItemViewHolder : FormRadioButtonLineItemViewHolder
    {
        private bool _isExpanded;
        private string _htmlText;
        /// <summary>
        /// Base text color for the rendered HTML. It is assigned in the constructor before bindings
        /// are built, so the HtmlText setter always has a value when it runs.
        /// </summary>
        private Color _defaultTextColor;
        private ImageView _expandRowIcon;
        private TextView _htmlTextView;
        private LinearLayout _collapsedLayout;
        /// <summary>
        /// The setter animates on every assignment, even when the value is unchanged, so a repeated
        /// true replays the expand.
        /// </summary>
        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                _isExpanded = value;
                if (IsExpanded)
                {
                    ExpandCell();
                }
                else
                {
                    CollapseCell();
                }
            }
        }

        /// <summary>
        /// Each assignment re-renders the HTML and builds a new link command. The lambda reads
        /// DataContext only when a link is tapped, so it acts on whatever item is bound at that
        /// moment.
        /// </summary>
        public string HtmlText
        {
            get => _htmlText;
            set
            {
                _htmlText = value;
                HtmlTextViewHelper.SetHtmlString(_htmlTextView, value, new MvxCommand<string>(linkText =>
                {
                    (DataContext as MobilePlanAddonsRoamingOptionItemViewModel).PerformHtmlAction(linkText);
                }), _defaultTextColor);
            }
        }

        public FormMobilePlanAddonsRoamingOptionItemViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(activity, view, context)
        {
            _defaultTextColor = CoreColorConverter.GetColor(ColorConstants.ManagePlanHeaderText);
            Color expandableTextColor = CoreColorConverter.GetColor(ColorConstants.AutoAllowanceDropdownText);
            
            Color lineColor = CoreColorConverter.GetColor(ColorConstants.FormSeparator);
            Typeface lightFont = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            Typeface regularFont = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);
            
            TextView titleTextView = view.FindViewById<TextView>(Resource.Id.titleTextView);
            titleTextView.Typeface = lightFont;
            titleTextView.SetTextColor(_defaultTextColor);
            
            TextView descriptionTextView = view.FindViewById<TextView>(Resource.Id.descriptionTextView);
            descriptionTextView.Typeface = lightFont;
            descriptionTextView.SetTextColor(_defaultTextColor);
            
            TextView priceTextView = view.FindViewById<TextView>(Resource.Id.valueTextView);
            // The price is the only text here in the medium font, set straight from the asset
            // rather than through a shared local.
            priceTextView.Typeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.MediumFontFile);
            priceTextView.SetTextColor(_defaultTextColor);
            
            View headerDividerView = view.FindViewById<View>(Resource.Id.headerDividerView);
            headerDividerView.SetBackgroundColor(lineColor);
            
            View expandDividerView = view.FindViewById<View>(Resource.Id.expandedDividerView);
            expandDividerView.SetBackgroundColor(lineColor);

            ConstraintLayout expandRowLayout = view.FindViewById<ConstraintLayout>(Resource.Id.expandRowLayout);
            TextView expandRowTextView = view.FindViewById<TextView>(Resource.Id.expandRowTextView);
            expandRowTextView.Typeface = regularFont;
            expandRowTextView.SetTextColor(expandableTextColor);
            _expandRowIcon = view.FindViewById<ImageView>(Resource.Id.expandRowImageView);
            
            _htmlTextView = view.FindViewById<TextView>(Resource.Id.collapsedTextView);
            _htmlTextView.Typeface = lightFont;
            _htmlTextView.SetTextColor(_defaultTextColor);
            _collapsedLayout = view.FindViewById<LinearLayout>(Resource.Id.collapsedLayout);

            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<FormMobilePlanAddonsRoamingOptionItemViewHolder, MobilePlanAddonsRoamingOptionItemViewModel>();
                set.Bind(titleTextView).To(vm => vm.PackTitle);
                set.Bind(descriptionTextView).To(vm => vm.Description);
                set.Bind(priceTextView).To(vm => vm.PriceText);
                set.Bind(expandRowTextView).To(vm => vm.InformationTitle);
                set.Bind(this).For(v => v.HtmlText).To(vm => vm.PackInformation);
                set.Bind(this).For(v => v.IsExpanded).To(vm => vm.IsExpanded);
                // The row's data context is passed as the command parameter, read when this
                // binding set is built, so the view model knows which option was tapped.
                set.Bind(expandRowLayout).For("Click").To(vm => vm.ExpandViewCommand).CommandParameter(this.DataContext);
                // Binding a click to the collapsible layout means taps inside it run
                // BlankViewCommand and are not handled by the rest of the row.
                set.Bind(_collapsedLayout).For("Click").To(vm => vm.BlankViewCommand);
                set.Apply();
            });
        }

        /// <summary>
        /// Sets the down arrow, then hands the collapsible layout to the collapse animation.
        /// </summary>
        private void CollapseCell()
        {
            _expandRowIcon.SetImageResource(Resource.Drawable.expand_row_down_icon);
            LayoutAnimations.CollapseView(_collapsedLayout);
        }

        /// <summary>
        /// Mirror of CollapseCell: sets the collapse icon, then runs the expand animation on the
        /// same layout.
        /// </summary>
        private void ExpandCell()
        {
            _expandRowIcon.SetImageResource(Resource.Drawable.collapse_row_icon);
            LayoutAnimations.ExpandView(_collapsedLayout);
        }
    }
}
