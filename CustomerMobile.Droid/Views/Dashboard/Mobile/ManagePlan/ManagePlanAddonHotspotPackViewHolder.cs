/*
 * Renders one hotspot add-on pack row in a RecyclerView. The constructor looks up the row's child
 * views, styles them once with fonts and colors, and defers the MvvmCross bindings to
 * ManagePlanAddonHotspotPackViewModel until a data context exists. Two bindings target the holder
 * itself, IsExpanded and IsAutoRenewOn, and their setters push each new value straight into the
 * view. One expands or collapses the pack details section, and the other shows or hides the
 * recurring-text button. Taps on the dropdown row and on that button go to view-model commands, so
 * the view model owns both states and the holder only reflects them.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using ConstraintLayoutWidget = AndroidX.ConstraintLayout.Widget.ConstraintLayout;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace CustomerMobile.Droid.Views.Dashboard.Mobile.ManagePlan
{
    class ManagePlanAddonHotspotPackViewHolder : MvxRecyclerViewHolder
    {
        #region Fields
        /// <summary>
        /// These back the two bound properties; the views are adjusted only when a binding assigns
        /// a value, not from these defaults.
        /// </summary>
        bool _isExpanded;
        bool _isAutoRenewOn;
        /// <summary>
        /// These views are kept as fields because ToggleCell and UpdateAutoRenewButtonVisibility
        /// change them after construction; the other views are only captured by the binding
        /// closure.
        /// </summary>
        ImageView _dropdownIcon;
        View _dropdownDivider;
        LinearLayout _collapsedPackLayout;
        TextView _dropdownRecurringTextButton;
        #endregion

        #region Properties
        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                // The value is stored before ToggleCell because ToggleCell reads IsExpanded back;
                // in the reverse order the cell would animate to the old state. Every assignment
                // runs the toggle, even when the value is unchanged.
                _isExpanded = value;
                ToggleCell();
            }
        }

        public bool IsAutoRenewOn
        {
            get => _isAutoRenewOn;
            set
            {
                // The value is stored first for the same reason: UpdateAutoRenewButtonVisibility
                // reads the property, not the value passed in.
                _isAutoRenewOn = value;
                UpdateAutoRenewButtonVisibility();
            }
        }
        #endregion

        #region Constructors
        public ManagePlanAddonHotspotPackViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            // Fonts and colors are set once per holder here, not per bind, because they do not
            // depend on which pack the holder shows.
            Typeface lightFont = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            Typeface regularFont = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);

            var darkMulberry = CoreColorConverter.GetColor(ColorConstants.ManagePlanHeaderText);
            var mulberrySixtyPercent = CoreColorConverter.GetColor(ColorConstants.FormSectionHeaderSubText);
            var plumGrey = CoreColorConverter.GetColor(ColorConstants.BalancesSummaryItemSeparator);

            var packTitle = view.FindViewById<TextView>(Resource.Id.managePlanAddonHostspotTitle);
            var validText = view.FindViewById<TextView>(Resource.Id.txtManagePlanAddonHostspotSubTitle);
            var activeStateText = view.FindViewById<TextView>(Resource.Id.txtManagePlanAddonExpiry);
            var headerDivider = view.FindViewById<View>(Resource.Id.managePlanAddonHeaderDivider);
            var expandRowLayout = view.FindViewById<ConstraintLayoutWidget>(Resource.Id.addonPackDropdownLayout);
            var expandRowTextView = view.FindViewById<TextView>(Resource.Id.addonPackRowText);
            _dropdownIcon = view.FindViewById<ImageView>(Resource.Id.addonPackDropdownIcon);
            _dropdownDivider = view.FindViewById<View>(Resource.Id.managePlanAddonFooterDivider);
            _collapsedPackLayout = view.FindViewById<LinearLayout>(Resource.Id.managePlanAddonCollapsedPackLayout);
            var dropdownDescriptionText = view.FindViewById<TextView>(Resource.Id.managePlanAddonPackDescriptionText);
            _dropdownRecurringTextButton = view.FindViewById<TextView>(Resource.Id.managePlanAddonPackRecurringTextButton);

            packTitle.Typeface = lightFont;
            packTitle.SetTextColor(darkMulberry);
            validText.Typeface = regularFont;
            validText.SetTextColor(darkMulberry);
            activeStateText.Typeface = regularFont;
            activeStateText.SetTextColor(CoreColorConverter.GetColor(ColorConstants.GreenOn));
            headerDivider.SetBackgroundColor(plumGrey);
            expandRowTextView.Typeface = regularFont;
            expandRowTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.AutoAllowanceDropdownText));
            _dropdownDivider.SetBackgroundColor(plumGrey);
            dropdownDescriptionText.Typeface = regularFont;
            dropdownDescriptionText.SetTextColor(darkMulberry);
            _dropdownRecurringTextButton.Typeface = regularFont;
            _dropdownRecurringTextButton.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormBlueText));

            // DelayBind defers this block until the holder has a data context, so the bindings
            // attach to the pack view model given to this holder.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<ManagePlanAddonHotspotPackViewHolder, ManagePlanAddonHotspotPackViewModel>();
                set.Bind(packTitle).To(vm => vm.PackTitle);
                set.Bind(validText).To(vm => vm.PackSubTitle);
                set.Bind(expandRowTextView).To(vm => vm.DropDownText);
                set.Bind(dropdownDescriptionText).To(vm => vm.Description);
                set.Bind(_dropdownRecurringTextButton).To(vm => vm.AutoRenewText);
                // The same TextView is bound twice, its text to AutoRenewText and its Click to
                // CancelRecurringHotspotCommand, so it acts as a text button.
                set.Bind(_dropdownRecurringTextButton).For("Click").To(vm => vm.CancelRecurringHotspotCommand);
                // Binding to the holder's own properties routes view-model changes through their
                // setters, which drive the expand animation and the button visibility.
                set.Bind(this).For(v => v.IsAutoRenewOn).To(vm => vm.IsAutoRenewOn);
                set.Bind(this).For(v => v.IsExpanded).To(vm => vm.IsExpanded);
                set.Bind(expandRowLayout).For("Click").To(vm => vm.ExpandViewCommand);
                set.Bind(activeStateText).To(vm => vm.ActiveText);
                set.Apply();
            });
        }
        #endregion

        #region Methods
        /// <summary>
        /// Shows chevron_close_dark_blue and hides the footer divider as Invisible, so the divider
        /// keeps its space, then hands the details layout to LayoutAnimations.CollapseView.
        /// </summary>
        private void CollapseCell()
        {
            _dropdownIcon.SetImageResource(Resource.Drawable.chevron_close_dark_blue);
            _dropdownDivider.Visibility = ViewStates.Invisible;
            LayoutAnimations.CollapseView(_collapsedPackLayout);
        }

        /// <summary>
        /// This mirrors CollapseCell: it shows chevron_dark_blue, makes the footer divider visible
        /// and calls LayoutAnimations.ExpandView on the same layout.
        /// </summary>
        private void ExpandCell()
        {
            _dropdownIcon.SetImageResource(Resource.Drawable.chevron_dark_blue);
            _dropdownDivider.Visibility = ViewStates.Visible;
            LayoutAnimations.ExpandView(_collapsedPackLayout);
        }

        private void ToggleCell()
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

        /// <summary>
        /// Uses Gone rather than Invisible, so when auto-renew is off the button takes no room in
        /// the expanded section.
        /// </summary>
        private void UpdateAutoRenewButtonVisibility()
        {
            _dropdownRecurringTextButton.Visibility = IsAutoRenewOn ? ViewStates.Visible : ViewStates.Gone;
        }
        #endregion
    }
}
