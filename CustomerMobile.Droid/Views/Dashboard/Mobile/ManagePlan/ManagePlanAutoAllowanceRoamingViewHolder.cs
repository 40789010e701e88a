/*
 * Builds and styles one RecyclerView row for an automatic roaming allowance: a title block, an
 * on/off switch with a status label, a collapsible section of pack details and an HTML footer with
 * links. The constructor caches fonts and colours, looks up the child views, styles them, hooks
 * the switch and defers MvvmCross bindings. Bound view-model values reach three properties whose
 * setters do the work: IsExpanded animates the dropdown, IsSwitchActive restyles the switch row
 * and FooterHtml renders the footer. User input goes back to the view model through the switch
 * handler and the dropdown row's Click binding.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.Content;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Logging;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace CustomerMobile.Droid.Views.Dashboard.Mobile.ManagePlan
{
    internal class ManagePlanAutoAllowanceRoamingViewHolder : MvxRecyclerViewHolder
    {
        bool _isExpanded;
        bool _isSwitchActive;
        string _footerHtml;
        private TextView _toggleTextView;
        private SwitchCompat _toggleSwitch;
        /// <summary>
        /// Gate shared by UpdateSwitchRow and the CheckedChange handler. While it is false, a
        /// switch change counts as coming from the view model and is not written back, so a bound
        /// update does not loop into IsActive and ActiveSwitchCommand. It starts false.
        /// </summary>
        private bool _enableSwitch;
        private View _roamingToggleDivider;
        private View _dropdownDivider;
        private Typeface _typefaceLight;
        private Typeface _typefaceRegular;
        private Color _onSwitchColor;
        private Color _defaultTextColor;
        private ConstraintLayout _dropdownExpandRowLayout;
        private LinearLayout _expandableCell;
        private ImageView _roamingDropdownIcon;
        private TextView _footerTextView;

        /// <summary>
        /// Every set reruns the chevron swap and the expand or collapse animation, even when the
        /// value has not changed.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                _isExpanded = value;
                if (value)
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
        /// The setter pushes the view model's IsActive into the switch row without echoing it back.
        /// </summary>
        public bool IsSwitchActive
        {
            get
            {
                return _isSwitchActive;
            }
            set
            {
                _isSwitchActive = value;
				UpdateSwitchRow(value);
            }
        }

        public string FooterHtml
        {
            get
            {
                return _footerHtml;
            }
            set
            {
                _footerHtml = value;

				// A link tap calls PerformHtmlAction on the DataContext current at tap time, not
				// on the one present when the HTML was set.
				_footerTextView.SetHtmlString(value, new MvvmCross.Commands.MvxCommand<string>((linkText) =>
				{
					(DataContext as ManagePlanAutoAllowanceRoamingViewModel).PerformHtmlAction(linkText);
				}
				), _defaultTextColor);
            }
        }

        /// <summary>
        /// The activity is used only for its assets, to load the two fonts. The rest of the setup
        /// works on the inflated view.
        /// </summary>
        public ManagePlanAutoAllowanceRoamingViewHolder(Activity activity, View view,
            IMvxAndroidBindingContext context) : base(view, context)
        {
            //Set layout references and typeface for dropdown header
			_typefaceLight = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
			_typefaceRegular = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);
			_onSwitchColor = CoreColorConverter.GetColor(ColorConstants.GreenOn);
			_defaultTextColor = CoreColorConverter.GetColor(ColorConstants.ManagePlanHeaderText);
			Android.Graphics.Color headerTextColor = CoreColorConverter.GetColor(ColorConstants.FormSectionHeaderSubText);
            Android.Graphics.Color dividerColor = CoreColorConverter.GetColor(ColorConstants.BalancesSummaryItemSeparator);
            Android.Graphics.Color dropdownTheme = CoreColorConverter.GetColor(ColorConstants.AutoAllowanceDropdownText);

            TextView dropdownTitle = view.FindViewById<TextView>(Resource.Id.DropdownTitleLabel);
			TextView roamingTitle = view.FindViewById<TextView>(Resource.Id.RoamingTitle);
			TextView roamingSubTitle = view.FindViewById<TextView>(Resource.Id.RoamingSubTitle);
            TextView packLabel = view.FindViewById<TextView>(Resource.Id.PackInfoLabel);
            TextView priceTextView = view.FindViewById<TextView>(Resource.Id.PriceLabel);
            TextView dataTextView = view.FindViewById<TextView>(Resource.Id.DataLabel);
            TextView inBoundTextView = view.FindViewById<TextView>(Resource.Id.InboundMinutesLabel);
            TextView outBoundTextView = view.FindViewById<TextView>(Resource.Id.OutboundMinutesLabel);
            TextView textsTextView = view.FindViewById<TextView>(Resource.Id.TextLabel);
            _footerTextView = view.FindViewById<TextView>(Resource.Id.FooterTextView);
            _toggleTextView = view.FindViewById<TextView>(Resource.Id.ToggleTextView);
            _toggleSwitch = view.FindViewById<SwitchCompat>(Resource.Id.roaming_toggle);
			_roamingToggleDivider = view.FindViewById<View>(Resource.Id.roamingToggleDivider);
			_dropdownDivider = view.FindViewById<View>(Resource.Id.bottomDivider);
			_roamingDropdownIcon = view.FindViewById<ImageView>(Resource.Id.roamingDropdownIcon);
            _dropdownExpandRowLayout = view.FindViewById<ConstraintLayout>(Resource.Id.dropdownExpandRow);
			_expandableCell = view.FindViewById<LinearLayout>(Resource.Id.dropdownSection);

            //Set header typeface, text colour
			roamingTitle.Typeface = _typefaceRegular;
			roamingTitle.SetTextColor(_defaultTextColor);
			roamingSubTitle.Typeface = _typefaceRegular;
			roamingSubTitle.SetTextColor(_defaultTextColor);
			dropdownTitle.Typeface = _typefaceRegular;
			dropdownTitle.SetTextColor(dropdownTheme);
			packLabel.Typeface = _typefaceRegular;
			packLabel.SetTextColor(_defaultTextColor);
            priceTextView.Typeface = _typefaceRegular;
			priceTextView.SetTextColor(_defaultTextColor);
            dataTextView.Typeface = _typefaceRegular;
			dataTextView.SetTextColor(_defaultTextColor);
            inBoundTextView.Typeface = _typefaceRegular;
			inBoundTextView.SetTextColor(_defaultTextColor);
            outBoundTextView.Typeface = _typefaceRegular;
			outBoundTextView.SetTextColor(_defaultTextColor);
            textsTextView.Typeface = _typefaceRegular;
			textsTextView.SetTextColor(_defaultTextColor);
			_footerTextView.Typeface = _typefaceRegular;
			_footerTextView.SetTextColor(_defaultTextColor);
			_roamingToggleDivider.SetBackgroundColor(dividerColor);
			_dropdownDivider.SetBackgroundColor(dividerColor);

            //Switch event handler
			_toggleSwitch.CheckedChange += (object secnder, CompoundButton.CheckedChangeEventArgs toggle) =>
			{
				// A programmatic change from UpdateSwitchRow arrives with the gate closed and is
				// skipped. Only changes made with the gate open copy the new state to IsActive and
				// run ActiveSwitchCommand.
				if (_enableSwitch)
				{
					(DataContext as ManagePlanAutoAllowanceRoamingViewModel).IsActive = toggle.IsChecked;
					(DataContext as ManagePlanAutoAllowanceRoamingViewModel).ActiveSwitchCommand.Execute();
				}
				// Reopens the gate after any change, so a skipped programmatic change does not
				// swallow the user's next tap.
				_enableSwitch = true;
			};

			// DelayBind postpones building the binding set until a data context is assigned.
			this.DelayBind(() =>
			{
				var set = this.CreateBindingSet<ManagePlanAutoAllowanceRoamingViewHolder, ManagePlanAutoAllowanceRoamingViewModel>();

				set.Bind(roamingTitle).To(vm => vm.Title);
				set.Bind(roamingSubTitle).To(vm => vm.SubTitle);
				set.Bind(_toggleTextView).To(vm => vm.IsActiveLabel);
				set.Bind(dropdownTitle).To(vm => vm.PackInfoLabel);
				set.Bind(priceTextView).To(vm => vm.Price);
				set.Bind(dataTextView).To(vm => vm.DataLabel);
				set.Bind(textsTextView).To(vm => vm.TextLabel);
				set.Bind(inBoundTextView).To(vm => vm.InboundMinutesLabel);
				set.Bind(outBoundTextView).To(vm => vm.OutboundMinutesLabel);
                set.Bind(packLabel).To(vm => vm.PackTitle);

				// These bind to the holder's own properties rather than to views, so their setters
				// run the custom rendering and animation code.
				set.Bind(this).For(v => v.FooterHtml).To(vm => vm.FooterHtml);
				set.Bind(this).For(v => v.IsExpanded).To(vm => vm.IsExpanded);
				set.Bind(this).For(v => v.IsSwitchActive).To(vm => vm.IsActive);

                // A tap only runs ExpandViewCommand. The cell opens or closes when the bound
                // IsExpanded value changes.
                set.Bind(_dropdownExpandRowLayout).For("Click").To(vm => vm.ExpandViewCommand);
				set.Apply();
            });

		}

		void CollapseCell()
		{
			_roamingDropdownIcon.SetImageResource(Resource.Drawable.down_chevron);
			// Invisible rather than Gone keeps the divider's space, so the row height does not
			// jump when the section collapses.
			_dropdownDivider.Visibility = ViewStates.Invisible;
			LayoutAnimations.CollapseView(_expandableCell);
		}

		void ExpandCell()
		{
			_roamingDropdownIcon.SetImageResource(Resource.Drawable.up_chevron);
			_dropdownDivider.Visibility = ViewStates.Visible;
			LayoutAnimations.ExpandView(_expandableCell);
		}

		/// <summary>
		/// Example: the switch is off and isSwitchActive is true. The gate closes, and setting
		/// Checked to true raises CheckedChange. The handler skips the view model and reopens the
		/// gate. The explicit reopen below also covers a switch that was already on, where no event
		/// fires.
		/// </summary>
		void UpdateSwitchRow(bool isSwitchActive)
		{
			_enableSwitch = false;
			if (isSwitchActive)
			{
				_toggleTextView.Typeface = _typefaceRegular;
				_toggleTextView.SetTextColor(_onSwitchColor);
				_toggleSwitch.Checked = true;
				_enableSwitch = true;
			}
			else
			{
				_toggleTextView.Typeface = _typefaceLight;
				_toggleTextView.SetTextColor(_defaultTextColor);
				// Android raises CheckedChange only when the checked state actually changes.
				// Setting false on a switch that is already off therefore leaves the gate closed
				// until the check below reopens it.
				_toggleSwitch.Checked = false;
				if (!_toggleSwitch.Checked)
				{
					_enableSwitch = true;
				}
				_toggleSwitch.Checked = false;
			}
		}
    }
}
