/*
 * Hosts a two-tab screen in which a planned maintenance fragment and a current faults map fragment
 * share one layout, and switches between them as the bound view model's selected tab changes.
 * OnCreate styles the tab labels and binds three properties of this activity to the view model,
 * and the setters of those properties do all the fragment work. Setting either child view model
 * removes that tab's previous fragment, if there was one, and adds a new fragment built for the
 * new view model. Setting the selected tab hides one fragment, shows the other and animates the
 * tab bar, but only once both fragments exist.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using Android.Widget;
using CustomerMobile.Core.ViewModels.MaintenanceAndFaults;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using Xamarin.Essentials;
using CustomerMobile.Core.Constants;
using CustomerMobile.Droid.Views.Controls;
using Android.Graphics;
using CustomerMobile.Droid.Animations;
using CustomerMobile.Core.Utilities;
using CustomerMobile.Core.Models.MaintenanceAndFaults;

namespace CustomerMobile.Droid.Views.MaintenanceAndFaults
{
	[Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/ActionBarActivityTheme")]
	public class MaintenanceAndFaultsView : BaseModalActionBarActivity
	{
		#region Private Variables

        private LinearLayout _contentLayout;
        private PlannedMaintenanceView _plannedMaintenanceViewFragment;
        private CurrentFaultsMapView _currentFaultsMapViewFragment;
        private TabSelectionBar _tabSelectionBar;

        private PlannedMaintenanceViewModel _pannedMaintenanceViewModel;
        private CurrentFaultsMapViewModel _currentFaultsMapViewModel;

        /// <summary>
        /// Holds the last tab pushed by the binding; UpdateContentView reads it through
        /// SelectedTabType to choose which fragment to show.
        /// </summary>
        private MaintenanceAndFaultsTabType _selectedTabType;

        #endregion

        #region Public Properties

        public PlannedMaintenanceViewModel PlannedMaintenanceViewModel
        {
            get
            {
                return _pannedMaintenanceViewModel;
            }
            set
            {
                // The old fragment must be removed before the field changes, because
                // UpdatePlannedMaintenanceView overwrites _plannedMaintenanceViewFragment and
                // would otherwise leave the old fragment in the layout with no reference to it.
                // The check is on the old view model, so the first assignment skips removal.
                if (PlannedMaintenanceViewModel != null)
                {
                    var transaction = SupportFragmentManager.BeginTransaction();
                    transaction.Remove(_plannedMaintenanceViewFragment);
                    transaction.Commit();
                }

                // Assigning null removes the fragment and adds none, because
                // UpdatePlannedMaintenanceView does nothing on null.
                _pannedMaintenanceViewModel = value;
                UpdatePlannedMaintenanceView();
            }
        }

        public CurrentFaultsMapViewModel CurrentFaultsMapViewModel
        {
            get
            {
                return _currentFaultsMapViewModel;
            }
            set
            {
                // Same replace-then-rebuild order as PlannedMaintenanceViewModel, for the faults
                // map fragment.
                if (CurrentFaultsMapViewModel != null)
                {
                    var transaction = SupportFragmentManager.BeginTransaction();
                    transaction.Remove(_currentFaultsMapViewFragment);
                    transaction.Commit();
                }

                _currentFaultsMapViewModel = value;
                UpdateCurrentFaultsMapView();
            }
        }

        public MaintenanceAndFaultsTabType SelectedTabType
        {
            get
            {
                return _selectedTabType;
            }
            set
            {
                // Each assignment reruns the hide, show and tab animation, even when the value is
                // unchanged.
                _selectedTabType = value;
                UpdateContentView();
            }
        }

		#endregion

		#region Override Methods

		protected override void OnCreate(Bundle bundle)
		{
            base.OnCreate(bundle);

			SetContentView(Resource.Layout.MaintenanceAndFaultsView);
			SetUpActionBar();
            SetUpBackButton(false, false);

            _contentLayout = FindViewById<LinearLayout>(Resource.Id.maintenanceAndFaults_layout);
            var maintenanceAndFaults_tabDivider = FindViewById<View>(Resource.Id.maintenanceAndFaults_tabDivider);
            maintenanceAndFaults_tabDivider.SetBackgroundColor(ColorConstants.FormSeparator.GetColor());
            _tabSelectionBar = FindViewById<TabSelectionBar>(Resource.Id.maintenanceAndFaults_tabSelectionBar);
            // Two tabs, matching the two target indices, 1 and 2, that UpdateContentView animates
            // to.
            _tabSelectionBar.NumberOfTabs = 2;

            var maintenanceAndFaults_maintenanceTab = FindViewById<TextView>(Resource.Id.maintenanceAndFaults_maintenanceTab);
            var maintenanceAndFaults_currentFaultsTab = FindViewById<TextView>(Resource.Id.maintenanceAndFaults_currentFaultsTab);
            var fontFace = Typeface.CreateFromAsset(Assets, FontHelper.RegularFontFile);
            maintenanceAndFaults_maintenanceTab.Typeface = fontFace;
            maintenanceAndFaults_currentFaultsTab.Typeface = fontFace;
            maintenanceAndFaults_maintenanceTab.SetTextColor(ColorConstants.FormText.GetColor());
            maintenanceAndFaults_currentFaultsTab.SetTextColor(ColorConstants.FormText.GetColor());

            // The first three bindings push view model values into this activity's property
            // setters, which are the only place fragments are created and switched.
            var set = this.CreateBindingSet<MaintenanceAndFaultsView, MaintenanceAndFaultsViewModel>();
            set.Bind(this).For(x => x.PlannedMaintenanceViewModel).To(vm => vm.PlannedMaintenanceViewModel);
            set.Bind(this).For(x => x.CurrentFaultsMapViewModel).To(vm => vm.CurrentFaultsMapViewModel);
            set.Bind(this).For(x => x.SelectedTabType).To(vm => vm.SelectedTabType);

            set.Bind(maintenanceAndFaults_maintenanceTab).For("Click").To(vm => vm.MaintenanceTabTappedCommand);
            set.Bind(maintenanceAndFaults_currentFaultsTab).For("Click").To(vm => vm.CurrentFaultsTabTappedCommand);

            // Each tab label shows the Title of its child view model.
            set.Bind(maintenanceAndFaults_maintenanceTab).To(vm => vm.PlannedMaintenanceViewModel.Title);
            set.Bind(maintenanceAndFaults_currentFaultsTab).To(vm => vm.CurrentFaultsMapViewModel.Title);
            set.Apply();
		}

		#endregion

		#region Private Methods

		private void UpdatePlannedMaintenanceView()
		{
            if (PlannedMaintenanceViewModel != null)
            {
                var viewName = ViewModelToViewNameConverter.GetName(PlannedMaintenanceViewModel);
                // The fragment is created from the class name that the converter returns, then
                // cast. The cast throws if that name resolves to a different fragment type.
                _plannedMaintenanceViewFragment = (PlannedMaintenanceView)SupportFragmentManager.FragmentFactory.Instantiate(ClassLoader, viewName);
                _plannedMaintenanceViewFragment.DataContext = PlannedMaintenanceViewModel;

                var transaction = SupportFragmentManager.BeginTransaction();
                // Both fragments are added to the same layout, so both stay attached until
                // UpdateContentView hides one of them.
                transaction.Add(Resource.Id.maintenanceAndFaults_layout, _plannedMaintenanceViewFragment);
                transaction.Commit();
            }
		}

		private void UpdateCurrentFaultsMapView()
		{
            if (CurrentFaultsMapViewModel != null)
            {
                var viewName = ViewModelToViewNameConverter.GetName(CurrentFaultsMapViewModel);
                _currentFaultsMapViewFragment = (CurrentFaultsMapView)SupportFragmentManager.FragmentFactory.Instantiate(ClassLoader, viewName);
                _currentFaultsMapViewFragment.DataContext = CurrentFaultsMapViewModel;

                var transaction = SupportFragmentManager.BeginTransaction();
                transaction.Add(Resource.Id.maintenanceAndFaults_layout, _currentFaultsMapViewFragment);
                transaction.Commit();
            }
        }

        private void UpdateContentView()
        {
            // Until both fragments exist, no switching or animation happens, and an earlier tab
            // selection is only kept in _selectedTabType.
            if (_currentFaultsMapViewFragment != null && _plannedMaintenanceViewFragment != null)
            {
                var transaction = SupportFragmentManager.BeginTransaction();

                // The animation starts at the bar's current tab, and the target index is 1 for
                // Maintenance and 2 for any other tab type. For example, switching from
                // Maintenance to current faults animates from 1.0 to 2.0.
                var fromTabIndex = _tabSelectionBar.SelectedTab;
                var toTabIndex = 0.0f;

                if (SelectedTabType == MaintenanceAndFaultsTabType.Maintenance)
                {
                    toTabIndex = 1.0f;
                    transaction.Hide(_currentFaultsMapViewFragment);
                    transaction.Show(_plannedMaintenanceViewFragment);
                }
                else
                {
                    toTabIndex = 2.0f;
                    transaction.Hide(_plannedMaintenanceViewFragment);
                    transaction.Show(_currentFaultsMapViewFragment);
                }

                // The animation is stored on the bar and then started, and its length comes from
                // the shared tab bar constant.
                _tabSelectionBar.Animation = new TabBarAnimation(_tabSelectionBar, fromTabIndex, toTabIndex) { Duration = NumberConstants.TabBar.SelectionChangedDuration };
                _tabSelectionBar.StartAnimation(_tabSelectionBar.Animation);

                // The hide and the show are committed in one transaction, so the visible fragment
                // is swapped in a single step.
                transaction.Commit();
            }
        }

		#endregion
	}
}
