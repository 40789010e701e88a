/*
 * Binds one auto-allowance data row to a ManagePlanAutoAllowanceDataViewModel. The constructor
 * finds and styles the row's views, wires the switch, and holds off the MvvmCross bindings until a
 * data context exists. View-model values reach the row through the bindable properties IsExpanded,
 * IsSwitchActive, IsAutoAllowanceInUse and FooterHtml, and each setter redraws its views. A user
 * flip of the switch goes the other way: it writes IsActive and runs ActiveSwitchCommand on the
 * view model. UpdateSwitchRow and the CheckedChange handler share the _enableSwitch flag, which
 * stops a switch change made in code from being sent back to the view model as if the user had
 * made it.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace CustomerMobile.Droid.Views.Dashboard.Mobile.ManagePlan
{
    internal class ManagePlanAutoAllowanceDataViewHolder : BaseManagePlanMobileView
    {
        private bool _isExpanded;
        private bool _isSwitchActive;
        private bool _isAutoAllowanceInUse;
        private string _footerHtml;
        private ConstraintLayout _dataAllowanceGraphLayout;
        private LinearLayout _dataAllowanceGraph;
        private LinearLayout _dataAllowanceGraphBackground;
        private ImageView _dataGraphIndicator;
        private ImageView _dropdownIcon;
        private View _allowanceDropdownDivider;
        private View _toggleAndCellDivider;
        private ConstraintLayout _expandCellButtonArea;
        private LinearLayout _expandableCell;
        private TextView _footerTextView;
        private TextView _dataToggleText;
        private SwitchCompat _dataToggleButton;
        private Color _onSwitchColor;

        /// <summary>
        /// Every set runs the expand or collapse step, even when the value has not changed, so the
        /// first binding also brings the icon, divider and expandable cell into the matching state.
        /// </summary>
        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                _isExpanded = value;

                if (value)
                {
                    ExpandCell();
                    return;
                }
                CollapseCell();
            }
        }

        /// <summary>
        /// Fed from the view model's IsActive. The setter stores the value, then restyles the label
        /// and moves the switch through UpdateSwitchRow.
        /// </summary>
        public bool IsSwitchActive
        {
            get => _isSwitchActive;
            set
            {
                _isSwitchActive = value;
                UpdateSwitchRow(value);
            }
        }

        public bool IsAutoAllowanceInUse
        {
            get => _isAutoAllowanceInUse;
            set
            {
                _isAutoAllowanceInUse = value;
                // Uses Gone rather than Invisible, so the usage graph takes no space in the row
                // when the auto allowance is not in use.
                _dataAllowanceGraphLayout.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        public string FooterHtml
        {
            get => _footerHtml;
            set
            {
                _footerHtml = value;
                // Each new value is rendered again into the footer view in the base class's
                // default text colour.
                _footerTextView.SetHtmlString(value, null, _defaultTextColor);
            }
        }

        /// <summary>
        /// True means the next CheckedChange comes from the user and must reach the view model.
        /// UpdateSwitchRow clears it just before it moves the switch itself.
        /// </summary>
        private bool _enableSwitch = true;

        public ManagePlanAutoAllowanceDataViewHolder(Activity activity, View view,
            IMvxAndroidBindingContext context) : base(activity, view, context)
        {
            // Both colours are resolved once per view holder. The green one is applied to the
            // toggle label only while the switch is on.
            var allowanceDropdownColor = CoreColorConverter.GetColor(ColorConstants.AutoAllowanceDropdownText);
            _onSwitchColor = CoreColorConverter.GetColor(ColorConstants.GreenOn);

            var dataTitle = view.FindViewById<TextView>(Resource.Id.dataTitle);
            var dataSubTitle = view.FindViewById<TextView>(Resource.Id.dataSubTitle);
            _dataToggleText = view.FindViewById<TextView>(Resource.Id.dataToggleText);
            _expandCellButtonArea = view.FindViewById<ConstraintLayout>(Resource.Id.manageDataExpandCell);
            _footerTextView = view.FindViewById<TextView>(Resource.Id.textViewFooter);
            var allowanceDropdownText = view.FindViewById<TextView>(Resource.Id.allowanceDropdownText);
            var dataAllowanceUsedText = view.FindViewById<TextView>(Resource.Id.dataAllowanceUsedText);
            var packTitle = view.FindViewById<TextView>(Resource.Id.packTitle);
            var priceTextView = view.FindViewById<TextView>(Resource.Id.packCost);
            var dataToggleContainer = view.FindViewById<ConstraintLayout>(Resource.Id.dataToggleContainer);
            _dataAllowanceGraphLayout = view.FindViewById<ConstraintLayout>(Resource.Id.dataAllowanceGraphLayout);
            _dataAllowanceGraph = view.FindViewById<LinearLayout>(Resource.Id.dataAllowanceGraph);
            _dataAllowanceGraphBackground = view.FindViewById<LinearLayout>(Resource.Id.dataAllowanceGraphBackground);
            _dataGraphIndicator = view.FindViewById<ImageView>(Resource.Id.dataGraphIndicator);
            _toggleAndCellDivider = view.FindViewById<View>(Resource.Id.dataToggleAndExpandableCellSeparator);
            _dataToggleButton = view.FindViewById<SwitchCompat>(Resource.Id.dataToggleButton);
            _dropdownIcon = view.FindViewById<ImageView>(Resource.Id.allowanceDropdownIcon);
            _allowanceDropdownDivider = view.FindViewById<View>(Resource.Id.allowanceDropdownDivider);
            _expandableCell = view.FindViewById<LinearLayout>(Resource.Id.expandableCell);

            // The toggle container and both graph layouts are clipped to their outlines, so their
            // children cannot draw past their backgrounds' shape.
            dataToggleContainer.OutlineProvider = ViewOutlineProvider.Background;
            dataToggleContainer.ClipToOutline = true;
            _dataAllowanceGraphBackground.ClipToOutline = true;
            _dataAllowanceGraph.ClipToOutline = true;

            dataTitle.SetTextColor(_defaultTextColor);
            dataTitle.Typeface = _typefaceRegular;
            dataSubTitle.SetTextColor(_defaultTextColor);
            dataSubTitle.Typeface = _typefaceRegular;
            dataAllowanceUsedText.SetTextColor(_defaultTextColor);
            dataAllowanceUsedText.Typeface = _typefaceLight;
            _dataToggleText.SetTextColor(_defaultTextColor);
            _dataToggleText.Typeface = _typefaceLight;
            allowanceDropdownText.SetTextColor(allowanceDropdownColor);
            allowanceDropdownText.Typeface = _typefaceRegular;
            packTitle.SetTextColor(_defaultTextColor);
            packTitle.Typeface = _typefaceRegular;
            priceTextView.SetTextColor(_defaultTextColor);
            priceTextView.Typeface = _typefaceRegular;
            _footerTextView.SetTextColor(_defaultTextColor);
            _footerTextView.Typeface = _typefaceRegular;;
            _toggleAndCellDivider.SetBackgroundColor(_dividerColor);
            _allowanceDropdownDivider.SetBackgroundColor(_dividerColor); 
            _dataGraphIndicator.SetImageResource(Resource.Drawable.pin_datausage);

            // Example: the user turns the switch on while _enableSwitch is true, so IsActive
            // becomes true and ActiveSwitchCommand runs. When the view model later sends IsActive
            // true back, UpdateSwitchRow finds the switch already checked, and no second event
            // fires.
            _dataToggleButton.CheckedChange += (sender, toggle) =>
            {
                if (_enableSwitch)
                {
                    (DataContext as ManagePlanAutoAllowanceDataViewModel).IsActive = toggle.IsChecked;
                    (DataContext as ManagePlanAutoAllowanceDataViewModel).ActiveSwitchCommand.Execute();
                }
                // Reset after every event, so a skipped change made in code never blocks the next
                // user tap.
                _enableSwitch = true;
            };

            // Bind delayed so we receive `FooterHtml` after the view model has been set.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<ManagePlanAutoAllowanceDataViewHolder, ManagePlanAutoAllowanceDataViewModel>();

                set.Bind(dataTitle).To(vm => vm.Title);
                set.Bind(dataSubTitle).To(vm => vm.Description);
                set.Bind(_dataToggleText).To(vm => vm.IsActiveLabel);
                set.Bind(dataAllowanceUsedText).To(vm => vm.UsedDataTitle);
                set.Bind(allowanceDropdownText).To(vm => vm.DataDropdownTitle);
                set.Bind(packTitle).To(vm => vm.PackTitle);
                set.Bind(priceTextView).To(vm => vm.Price);
                set.Bind(this).For(v => v.FooterHtml).To(vm => vm.FooterHtml);
                set.Bind(this).For(v => v.IsExpanded).To(vm => vm.IsExpanded);
                set.Bind(this).For(v => v.IsAutoAllowanceInUse).To(vm => vm.IsAutoAllowanceInUse);
                set.Bind(this).For(v => v.ProductList).To(vm => vm.ProductBreakdownList);
                // A tap on the expand area only runs ExpandViewCommand. The row opens or closes
                // when the view model's IsExpanded comes back through its binding.
                set.Bind(_expandCellButtonArea).For("Click").To(vm => vm.ExpandViewCommand);
                set.Bind(this).For(v => v.IsSwitchActive).To(vm => vm.IsActive);
                set.Apply();
            });
        }

        void CollapseCell()
        {
            _dropdownIcon.SetImageResource(Resource.Drawable.dropdown_closed);
            // Invisible rather than Gone, so hiding the divider does not shift the header layout.
            _allowanceDropdownDivider.Visibility = ViewStates.Invisible;
            LayoutAnimations.CollapseView(_expandableCell);
        }

        void ExpandCell()
        {
            _dropdownIcon.SetImageResource(Resource.Drawable.dropdown_open);
            _allowanceDropdownDivider.Visibility = ViewStates.Visible;
            LayoutAnimations.ExpandView(_expandableCell);
        }

        void UpdateSwitchRow(bool isSwitchActive)
        {
            // Android raises CheckedChange only when Checked really changes. Example: the switch
            // is off and isSwitchActive is true, so this gives false. Setting Checked to true
            // below then fires the handler, which skips the view model and sets the flag back to
            // true. If the switch already matches, nothing fires and the flag stays true.
            _enableSwitch = _dataToggleButton.Checked == isSwitchActive;
            if (isSwitchActive)
            {
                _dataToggleText.Typeface = _typefaceRegular;
                _dataToggleText.SetTextColor(_onSwitchColor);
                _dataToggleButton.Checked = true;
            }
            else
            {
                _dataToggleText.Typeface = _typefaceLight;
                _dataToggleText.SetTextColor(_defaultTextColor);
                // Setting an unchecked switch to false raises no event, so the flag has to stay
                // true here for the next user tap.
                if (!_dataToggleButton.Checked)
                    _enableSwitch = true;
                _dataToggleButton.Checked = false;
            }
        }

        /// <summary>
        /// Passes the graph background to the base class's AddProgressBackgroundColors, and the bar
        /// with its pin indicator to AddDataProgress.
        /// </summary>
        protected override void SetCustomProgressBarSection()
        {
            AddProgressBackgroundColors(_dataAllowanceGraphBackground);
            AddDataProgress(_dataAllowanceGraph, _dataGraphIndicator);
        }
    }
}
