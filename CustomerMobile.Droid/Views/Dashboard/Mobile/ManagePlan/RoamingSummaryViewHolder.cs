/*
 * Shows a roaming summary row: it applies fonts and colors to its text views and dividers, binds
 * texts and pack settings to a RoamingSummaryViewModel, and builds one orange tab button per pack.
 * The NumberOfPacks setter builds the tabs once there is more than one pack. The SelectedIndex
 * setter highlights the matching button, and a press on any button sends its index back to the
 * view model's SelectedPack. SetPacks uses PackTitle as a format string, so PackTitle must be set
 * before NumberOfPacks rises above one.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Views.Controls;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System.Collections.Generic;

namespace CustomerMobile.Droid.Views.Dashboard.Mobile.ManagePlan
{
    internal class RoamingSummaryViewHolder : MvxRecyclerViewHolder
    {
        private LinearLayout _packListLayout;
        private List<MobileTabButton> _tabButtonList;
        /// <summary>
        /// Remembers the highlighted button so that it can be unselected when another index
        /// arrives.
        /// </summary>
        private MobileTabButton _currentlySelected;
        private Activity _activity;
        private readonly Typeface _typefaceRegular;
        private int _numberOfPacks;
        private int _selectedIndex;
        private string _packTitle;

        public int NumberOfPacks
        {
            get { return _numberOfPacks; }
            set
            {
                _numberOfPacks = value;
                // Tabs are built only the first time the count exceeds one; later changes never
                // add or remove buttons, so going from 3 to 2 still leaves three buttons.
                if (value > 1 && _tabButtonList.Count == 0)
                {
                    SetPacks();
                }
            }
        }

        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                _selectedIndex = value;
                // An index that arrives before the buttons exist is ignored by DisplaySelectedPack
                // and is not replayed once SetPacks runs.
                DisplaySelectedPack();
            }
        }

        public string PackTitle
        {
            get { return _packTitle; }
            set
            {
                _packTitle = value;
            }
        }

        public RoamingSummaryViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            _activity = activity;
            _tabButtonList = new List<MobileTabButton>();
            // The light face styles both titles and subtitles; the regular face is kept in a field
            // because the pack buttons also use it, after the constructor has finished.
            var typeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            _typefaceRegular = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);

            var titleTextColor = CoreColorConverter.GetColor(ColorConstants.ManagePlanHeaderText);
            var subTitleTextColor = CoreColorConverter.GetColor(ColorConstants.FadedTextColor);
            var dividerColor = CoreColorConverter.GetColor(ColorConstants.BalancesSummaryItemSeparator);

            var roamingSummaryTitle = view.FindViewById<TextView>(Resource.Id.roamingSummaryTitle);
            var roamingSummarySubTitle = view.FindViewById<TextView>(Resource.Id.roamingSummarySubTitle);
            var dividerTop = view.FindViewById<View>(Resource.Id.divider);
            _packListLayout = view.FindViewById<LinearLayout>(Resource.Id.packListLayout);
            var divider = view.FindViewById<View>(Resource.Id.topSeperator);
            divider.SetBackgroundColor(dividerColor);
            var roamingPackNameTitle = view.FindViewById<TextView>(Resource.Id.roamingPackNameTitle);
            var roamingPackNameSubTitle = view.FindViewById<TextView>(Resource.Id.roamingPackNameSubTitle);

            roamingSummaryTitle.Typeface = typeface;
            roamingSummaryTitle.SetTextColor(titleTextColor);
            roamingSummarySubTitle.Typeface = typeface;
            roamingSummarySubTitle.SetTextColor(subTitleTextColor);

            dividerTop.SetBackgroundColor(dividerColor);
            roamingPackNameTitle.Typeface = _typefaceRegular;
            roamingPackNameTitle.SetTextColor(titleTextColor);
            roamingPackNameSubTitle.Typeface = typeface;
            roamingPackNameSubTitle.SetTextColor(subTitleTextColor);

            // DelayBind defers this binding set until a data context is assigned, so the binding
            // targets only need to exist by then.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<RoamingSummaryViewHolder, RoamingSummaryViewModel>();

                set.Bind(roamingSummaryTitle).To(vm => vm.RoamingTitle);
                set.Bind(this).For(v => v.PackTitle).To(vm => vm.PackTabTitle);
                set.Bind(roamingSummarySubTitle).To(vm => vm.RoamingSubTitle);
                set.Bind(roamingPackNameTitle).To(vm => vm.RoamingPackTitle);
                set.Bind(roamingPackNameSubTitle).To(vm => vm.RoamingPackExpireTitle);
                set.Bind(this).For(v => v.NumberOfPacks).To(vm => vm.NumberOfPacks);
                set.Bind(this).For(v => v.SelectedIndex).To(vm => vm.SelectedIndex);

                set.Apply();
            });
        }

        void SetPacks()
        {
            for (int i = 0; i < _numberOfPacks; i++)
            {
                // Each button is labelled with a one-based number: a PackTitle of "Pack {0}" gives
                // "Pack 1" when i is 0, and a null PackTitle makes string.Format throw.
                var packNumber = string.Format(_packTitle, (i + 1));
                // The loop index is handed to the button, which passes it to TabButtonSelected
                // when pressed.
                var button = new MobileTabButton(_activity, packNumber, i, MobileTabButton.ButtonTypeColor.ORANGE);
                button.buttonPressed += TabButtonSelected;
                button.Typeface = _typefaceRegular;
                // A width of zero with a weight of one makes the buttons share the layout's width
                // equally.
                var layoutParams = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent);
                layoutParams.Weight = 1f;
                button.LayoutParameters = layoutParams;
                _packListLayout.AddView(button);
                _tabButtonList.Add(button);
            }
        }

        void DisplaySelectedPack()
        {
            // An out-of-range index, including -1 or any index when no tabs exist, leaves the
            // current highlight unchanged.
            if (_selectedIndex < 0 || _selectedIndex >= _tabButtonList.Count)
            {
                return;
            }
            // This is null on the first selection, when no button has been highlighted yet.
            if (_currentlySelected != null)
            {
                _currentlySelected.UnselectedState();
            }
            _tabButtonList[_selectedIndex].SelectedState();
            _currentlySelected = _tabButtonList[_selectedIndex];
        }

        /// <summary>
        /// Forwards the pressed button's index to the view model. If the data context is not a
        /// RoamingSummaryViewModel, the "as" cast yields null and the call throws a
        /// NullReferenceException.
        /// </summary>
        public void TabButtonSelected(int index)
        {
            (base.DataContext as RoamingSummaryViewModel).SelectedPack(index);
        }
    }
}
