/*
 * Shows a hotspot add-on option row whose extra information section can be expanded and collapsed.
 * The constructor finds the row's views, applies fonts and colours, keeps the icon, HTML text view
 * and expandable layout in fields, then defers bindings with DelayBind until a
 * MobilePlanAddonsHotspotOptionItemViewModel is attached. Bound PackInformation flows into
 * HtmlText, which renders it as HTML, and bound IsExpanded flows into IsExpanded, which runs the
 * expand or collapse animation. Tapping the expand row runs ExpandViewCommand on the view model;
 * the holder itself never changes IsExpanded.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Droid.Constants;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using DrawableConstants = CustomerMobile.Droid.Constants.DrawableConstants;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace CustomerMobile.Droid.Views.Form
{
    public class FormMobilePlanAddonsHotspotOptionItemViewHolder : FormRadioButtonLineItemViewHolder
    {
        private bool _isExpanded;
        /// <summary>
        /// Each assignment, including the first value delivered by the binding, runs UpdateCell, so
        /// the arrow icon and the animated layout follow the view model's state; setting the same
        /// value again repeats the animation call.
        /// </summary>
        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                _isExpanded = value;
                UpdateCell();
            }
        }

        private string _htmlText;
        /// <summary>
        /// Renders the bound HTML into _htmlTextView with the default text colour; both are
        /// assigned in the constructor before DelayBind, so they exist when the binding first sets
        /// this.
        /// </summary>
        public string HtmlText
        {
            get => _htmlText;
            set
            {
                _htmlText = value;
                HtmlTextViewHelper.SetHtmlString(_htmlTextView, value, textColor: _defaultTextColor);
            }
        }

        private Color _defaultTextColor;
        private ImageView _expandRowIcon;
        private TextView _htmlTextView;
        private LinearLayout _collapsedLayout;

        public FormMobilePlanAddonsHotspotOptionItemViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(activity, view, context)
        {
            _defaultTextColor = CoreColorConverter.GetColor(ColorConstants.ManagePlanHeaderText);
            // The link colour is used only for the expand-row label, and the separator colour only
            // for the top and bottom lines.
            var linkTextColor = CoreColorConverter.GetColor(ColorConstants.AutoAllowanceDropdownText);
            var separatorColor = CoreColorConverter.GetColor(ColorConstants.FormSeparator);
            var lightFace = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            var regularFace = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);
            var titleTextView = view.FindViewById<TextView>(Resource.Id.titleTextView);
            titleTextView.Typeface = lightFace;
            titleTextView.SetTextColor(_defaultTextColor);
            
            var descriptionTextView = view.FindViewById<TextView>(Resource.Id.descriptionTextView);
            descriptionTextView.Typeface = lightFace;
            descriptionTextView.SetTextColor(_defaultTextColor);
            
            var priceTextView = view.FindViewById<TextView>(Resource.Id.priceTextView);
            priceTextView.Typeface = regularFace;
            priceTextView.SetTextColor(_defaultTextColor);
            
            var topLine = view.FindViewById<View>(Resource.Id.topLine);
            topLine.SetBackgroundColor(separatorColor);
            
            var bottomLine = view.FindViewById<View>(Resource.Id.bottomLine);
            bottomLine.SetBackgroundColor(separatorColor);
            
            var expandRowLayout = view.FindViewById<ConstraintLayout>(Resource.Id.expandRowLayout);
            var expandRowTextView = view.FindViewById<TextView>(Resource.Id.expandRowTextView);
            expandRowTextView.Typeface = regularFace;
            expandRowTextView.SetTextColor(linkTextColor);
            _expandRowIcon = view.FindViewById<ImageView>(Resource.Id.expandRowIcon);

            _htmlTextView = view.FindViewById<TextView>(Resource.Id.htmlTextView);
            _htmlTextView.Typeface = lightFace;
            _htmlTextView.SetTextColor(_defaultTextColor);
            _collapsedLayout = view.FindViewById<LinearLayout>(Resource.Id.collapsedLayout);

            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<FormMobilePlanAddonsHotspotOptionItemViewHolder, MobilePlanAddonsHotspotOptionItemViewModel>();
                set.Bind(titleTextView).To(vm => vm.PackTitle);
                set.Bind(descriptionTextView).To(vm => vm.Description);
                set.Bind(priceTextView).To(vm => vm.PriceText);
                set.Bind(expandRowTextView).To(vm => vm.InformationTitle);
                // HtmlText and IsExpanded bind to this holder's own properties so their setters
                // can do work beyond setting view text.
                set.Bind(this).For(v => v.HtmlText).To(vm => vm.PackInformation);
                set.Bind(this).For(v => v.IsExpanded).To(vm => vm.IsExpanded);
                // DataContext is read when this block runs and passed as the command parameter, so
                // the command receives the view model the holder had at that moment.
                set.Bind(expandRowLayout).For("Click").To(vm => vm.ExpandViewCommand).CommandParameter(DataContext);
                set.Apply();
            });
        }

        private void CollapseCell()
        {
            _expandRowIcon.SetImageResource(DrawableConstants.PropertyAddressViewMore);
            LayoutAnimations.CollapseView(_collapsedLayout);
        }

        /// <summary>
        /// The layout named collapsedLayout is the one shown on expand and hidden on collapse, and
        /// the icon switches to the view-less drawable.
        /// </summary>
        private void ExpandCell()
        {
            _expandRowIcon.SetImageResource(DrawableConstants.PropertyAddressViewLess);
            LayoutAnimations.ExpandView(_collapsedLayout);
        }

        private void UpdateCell()
        {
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
}
