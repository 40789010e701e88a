/*
 * Hosts a portrait modal screen with two tabs, each showing a BillInspectorView fragment built for
 * its inspector view model and stacked in the same content layout. Bindings from
 * UnderstandingYourBillViewModel drive it all. Assigning an inspector view model removes the old
 * fragment and adds a new one. Changing SelectedTabType hides one fragment, shows the other and
 * slides the tab selection bar to position 1 or 2. The tab row plays a one-time entrance animation
 * once it has been laid out.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.Fragment.App;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models.UnderstandingYourBill;
using CustomerMobile.Core.Utilities;
using CustomerMobile.Core.ViewModels.UnderstandingYourBill;
using CustomerMobile.Droid.Animations;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Views.Base;
using CustomerMobile.Droid.Views.Controls;
using Java.Lang;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;

namespace CustomerMobile.Droid.Views.UnderstandingYourBill
{
    [Activity (ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/ActionBarActivityTheme")]
    public class UnderstandingYourBillView : BaseModalActionBarActivity, ViewTreeObserver.IOnGlobalLayoutListener
    {
        private LinearLayout _contentLayout;
        /// <summary>
        /// Both fragments sit in contentLinearLayout at the same time; which one is visible is
        /// decided only by the hide and show calls in UpdateContentView.
        /// </summary>
        private BillInspectorView _firstBillInspectorViewFragment;
        private BillInspectorView _regularBillInspectorViewFragment;
        private TabSelectionBar _tabSelectionBar;
        private LinearLayout _tabLayout;
        private BillInspectorViewModel _firstBillInspectorViewModel;
        private BillInspectorViewModel _regularBillInspectorViewModel;
        private UnderstandingYourBillTabType _selectedTabType;

        public BillInspectorViewModel FirstBillInspectorViewModel {
            get {
                return _firstBillInspectorViewModel;
            }
            set {
                // The old fragment is removed before the field is overwritten, because
                // UpdateFirstBillInspectorView replaces the fragment reference; a null new value
                // removes the fragment and adds nothing.
                if (FirstBillInspectorViewModel != null) {
                    var fragmentTransaction = SupportFragmentManager.BeginTransaction ();
                    fragmentTransaction.Remove (_firstBillInspectorViewFragment);
                    fragmentTransaction.Commit ();
                }

                _firstBillInspectorViewModel = value;
                UpdateFirstBillInspectorView ();
            }
        }

        public BillInspectorViewModel RegularBillInspectorViewModel {
            get {
                return _regularBillInspectorViewModel;
            }
            set {
                // Same replace-then-rebuild sequence as the first-tab setter, for the second tab.
                if (RegularBillInspectorViewModel != null) {
                    var fragmentTransaction = SupportFragmentManager.BeginTransaction ();
                    fragmentTransaction.Remove (_regularBillInspectorViewFragment);
                    fragmentTransaction.Commit ();
                }

                _regularBillInspectorViewModel = value;
                UpdateRegularBillInspectorView ();
            }
        }

        public UnderstandingYourBillTabType SelectedTabType {
            get {
                return _selectedTabType;
            }
            set {
                // Every assignment, even of the tab already shown, reruns the hide/show step and
                // restarts the bar animation.
                _selectedTabType = value;
                UpdateContentView ();
            }
        }

        protected override void OnCreate (Bundle bundle)
        {
            base.OnCreate (bundle);
            SetContentView (Resource.Layout.view_understanding_your_bill);

            _contentLayout = FindViewById<LinearLayout> (Resource.Id.contentLinearLayout);

            var headerSeparator = this.FindViewById<View> (Resource.Id.headerSeparator);
            headerSeparator.SetBackgroundColor (ColorConstants.FormSeparator.GetColor ());

            var closeButton = this.FindViewById<LinearLayout> (Resource.Id.closeButton);

            var closeButtonSeparator = this.FindViewById<View> (Resource.Id.closeButtonSeparator);
            closeButtonSeparator.SetBackgroundColor (ColorConstants.FormSeparator.GetColor ());

            _tabSelectionBar = this.FindViewById<TabSelectionBar> (Resource.Id.tabSelectionBar);
            // Two positions match the two tab buttons and the offsets 1 and 2 used in
            // UpdateContentView.
            _tabSelectionBar.NumberOfTabs = 2;

            var headerFirstBillTabButtonTextView = this.FindViewById<TextView> (Resource.Id.headerFirstBillTabButtonTextView);
            var headerRegularBillTabButtonTextView = this.FindViewById<TextView> (Resource.Id.headerRegularBillTabButtonTextView);

            var regularFont = Typeface.CreateFromAsset (Assets, FontHelper.RegularFontFile);
            _tabLayout = FindViewById<LinearLayout> (Resource.Id.tabLinearLayout);
            // Registered here and removed in OnGlobalLayout, so the entrance animation waits for
            // the first layout pass, when the tab row has its measured size.
            _tabLayout.ViewTreeObserver.AddOnGlobalLayoutListener (this);

            // Modify the font and colors
            headerFirstBillTabButtonTextView.Typeface = regularFont;
            headerRegularBillTabButtonTextView.Typeface = regularFont;
            headerFirstBillTabButtonTextView.SetTextColor (ColorConstants.FormText.GetColor ());
            headerRegularBillTabButtonTextView.SetTextColor (ColorConstants.FormText.GetColor ());

            // Create the binding
            var set = this.CreateBindingSet<UnderstandingYourBillView, UnderstandingYourBillViewModel> ();
            // These three property bindings feed the setters above; the title bindings below reach
            // through the inspector view models, so each tab label follows its inspector's Title.
            set.Bind (this).For (v => v.FirstBillInspectorViewModel).To (vm => vm.FirstTabBillInspectorViewModel);
            set.Bind (this).For (v => v.RegularBillInspectorViewModel).To (vm => vm.SecondTabBillInspectorViewModel);
            set.Bind (this).For (v => v.SelectedTabType).To (vm => vm.SelectedTabType);

            set.Bind (headerFirstBillTabButtonTextView).For ("Click").To (vm => vm.FirstBillTabTappedCommand);
            set.Bind (headerRegularBillTabButtonTextView).For ("Click").To (vm => vm.RegularBillTabTappedCommand);

            set.Bind (headerFirstBillTabButtonTextView).To (vm => vm.FirstTabBillInspectorViewModel.Title);
            set.Bind (headerRegularBillTabButtonTextView).To (vm => vm.SecondTabBillInspectorViewModel.Title);
        
            set.Bind (closeButton).For ("Click").To (vm => vm.CloseSelf);
            set.Apply ();

        }

        private void UpdateFirstBillInspectorView ()
        {
            if (FirstBillInspectorViewModel != null) {
                var className = ViewModelToViewNameConverter.GetName (FirstBillInspectorViewModel);
                // The fragment class name comes from the view model through the converter, and the
                // fragment factory creates it. Its DataContext is set before the add transaction
                // is committed, so the view model is already in place when the fragment creates
                // its view.
                _firstBillInspectorViewFragment = (BillInspectorView)SupportFragmentManager.FragmentFactory.Instantiate (this.ClassLoader, className);
                _firstBillInspectorViewFragment.DataContext = FirstBillInspectorViewModel;

                var fragmentTransaction = SupportFragmentManager.BeginTransaction ();
                fragmentTransaction.Add (Resource.Id.contentLinearLayout, _firstBillInspectorViewFragment);
                fragmentTransaction.Commit ();
            }
        }

        private void UpdateRegularBillInspectorView ()
        {
            if (RegularBillInspectorViewModel != null) {
                var className = ViewModelToViewNameConverter.GetName (RegularBillInspectorViewModel);
                _regularBillInspectorViewFragment = (BillInspectorView)SupportFragmentManager.FragmentFactory.Instantiate (this.ClassLoader, className);
                _regularBillInspectorViewFragment.DataContext = RegularBillInspectorViewModel;

                var fragmentTransaction = SupportFragmentManager.BeginTransaction ();
                fragmentTransaction.Add (Resource.Id.contentLinearLayout, _regularBillInspectorViewFragment);
                fragmentTransaction.Commit ();
            }
        }

        private void UpdateContentView ()
        {
            // Nothing happens until both fragments exist, so a tab selection that arrives earlier
            // changes neither visibility nor the bar.
            if (_firstBillInspectorViewFragment != null && _regularBillInspectorViewFragment != null) {
                var fragmentTransaction = SupportFragmentManager.BeginTransaction ();
                // Example: with the bar at 1 and the regular tab chosen, it animates from 1 to 2
                // and the first fragment is hidden; choosing the tab already shown animates from 2
                // to 2.
                var fromOffset = _tabSelectionBar.SelectedTab;
                float toOffset;
                if (SelectedTabType == UnderstandingYourBillTabType.FirstBill) {
                    toOffset = 1;
                    fragmentTransaction.Hide (_regularBillInspectorViewFragment);
                    fragmentTransaction.Show (_firstBillInspectorViewFragment);
                } else {
                    toOffset = 2;
                    fragmentTransaction.Hide (_firstBillInspectorViewFragment);
                    fragmentTransaction.Show (_regularBillInspectorViewFragment);
                }

                // The animation is stored on the bar before it starts; its length comes from
                // NumberConstants.
                _tabSelectionBar.Animation = new TabBarAnimation (_tabSelectionBar, fromOffset, toOffset) { Duration = NumberConstants.TabBar.SelectionChangedDuration };
                _tabSelectionBar.StartAnimation (_tabSelectionBar.Animation);

                // Hide and show go out in one transaction, so the two fragments switch together.
                fragmentTransaction.Commit ();
            }
        }

        public void OnGlobalLayout ()
        {
            // Duration is in milliseconds, so the tab row's entrance takes one second.
            var tabBarAnimation = new BillInspectorTabsTranslationAnimation (_tabLayout) {
                Duration = 1000
            };
            _tabLayout.Animation = tabBarAnimation;
            _tabLayout.StartAnimation (tabBarAnimation);

            // Removing the listener makes this run once; later layout passes would otherwise
            // restart the animation each time.
            _tabLayout.ViewTreeObserver.RemoveOnGlobalLayoutListener (this);
        }
    }
}
