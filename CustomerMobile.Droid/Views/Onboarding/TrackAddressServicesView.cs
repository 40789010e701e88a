/*
 * Shows one fragment per bound order view model, each in its own FrameLayout inside a shared
 * container, and switches between them with a tab bar. The binding set in OnCreate feeds
 * ViewModels, TabBarVisible and DefaultSelectedTab. Setting ViewModels rebuilds the fragments,
 * then the tabs, then the scroll chevrons, and rebuilding the tabs restores the earlier selection
 * through DefaultSelectedTab. Selecting a tab hides the current frame, or every frame when none is
 * current, then shows the chosen one and asks its fragment to animate in.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Onboarding;
using CustomerMobile.Core.ViewModels.Onboarding.TrackYourOrder;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Views.Base;
using Google.Android.Material.Tabs;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Binding.BindingContext;
using System.Linq;
using System.Collections.Generic;
using Android.Animation;
using CustomerMobile.Droid.Animations;
using MvvmCross.ViewModels;
using CustomerMobile.Core.Utilities;
using Android.Views.Animations;

namespace CustomerMobile.Droid.Views.Onboarding
{
    /// <summary>
    /// Pairs a fragment with the FrameLayout it was added to, so tab switching can show or hide the
    /// frame and call the fragment by tab position.
    /// </summary>
    public class FragmentContainer
    {
        public TrackYourOrderView Fragment;
        public ViewGroup container;
    }

    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Theme = "@style/ActionBarActivityTheme")]
    public class TrackAddressServicesView : BaseModalActionBarActivity, TabLayout.IOnTabSelectedListener, ViewTreeObserver.IOnScrollChangedListener
    {
        TabLayout TabLayout;
        /// <summary>
        /// Built in the same order as ViewModels and the tabs, so tab.Position indexes it directly.
        /// </summary>
        List<FragmentContainer> FragmentContainers = new List<FragmentContainer>();
        private ViewGroup TabContainer;
        private View CheveronLeft, CheveronRight;

        /// <summary>
        /// Null after each rebuild until a tab is selected; UpdateContentView treats null as a cue
        /// to hide every frame.
        /// </summary>
        private FragmentContainer CurrentFragment;
        private ViewGroup ContainerView;

        private bool _tabBarVisible;
        public bool TabBarVisible
        {
            get => _tabBarVisible;
            set
            {
                _tabBarVisible = value;
                ToogleTabBar(_tabBarVisible);
            }
        }

        private int _defaultSelectedTab;
        public int DefaultSelectedTab
        {
            get => _defaultSelectedTab;
            set
            {
                _defaultSelectedTab = value;
                // Every assignment reselects, so SetupTabIcons uses this setter to restore the
                // selection after rebuilding tabs.
                SelectTab();
            }
        }

        private MvxObservableCollection<TrackYourOrderViewModel> _viewModels;
        public MvxObservableCollection<TrackYourOrderViewModel> ViewModels
        {
            get => _viewModels;
            set
            {
                _viewModels = value;
                // Only assignment rebuilds the pages; this class does not subscribe to the
                // collection's change events.
                UpdatePages();
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.viewtrackaddressservices);

            this.SetUpActionBar();
            this.SetUpBackButton(false);

            TabLayout = FindViewById<TabLayout>(Resource.Id.tabLayout);
            TabLayout.SetSelectedTabIndicatorColor((int)CoreColorConverter.GetColor(ColorConstants.DefaultHighlightColor));
            TabLayout.AddOnTabSelectedListener(this);
            // Scrolling the tab strip calls OnScrollChanged, which updates the chevrons.
            TabLayout.ViewTreeObserver.AddOnScrollChangedListener(this);

            ContainerView = FindViewById<ViewGroup>(Resource.Id.container);
            TabContainer = FindViewById<ViewGroup>(Resource.Id.tabContainer);
            CheveronLeft = FindViewById(Resource.Id.chevronLeft);
            CheveronRight = FindViewById(Resource.Id.chevronRight);

            var set = this.CreateBindingSet<TrackAddressServicesView, TrackAddressServicesViewModel>();
            set.Bind(this).For(v => v.ViewModels).To(vm => vm.OrderViewModels);
            set.Bind(this).For(v => v.TabBarVisible).To(vm => vm.TabBarVisible);
            set.Bind(this).For(v => v.DefaultSelectedTab).To(vm => vm.DefaultSelectedTab);
            // Apply can run the setters, which touch TabLayout, ContainerView and TabContainer, so
            // those views are looked up above first.
            set.Apply();
        }

        private void UpdatePages()
        {
            SetupFragments();
            SetupTabIcons();
            ToogleScrollingIndicator();
        }

        private void SelectTab()
        {
            // Select the tab
            int selected = this.DefaultSelectedTab;
            var tab = TabLayout.GetTabAt(selected);

            // An index past the last tab also gives a null tab and falls back to position 0: with
            // two tabs, DefaultSelectedTab 3 makes GetTabAt return null, so OnTabSelected gets
            // GetTabAt(0).
            if (selected == 0 || tab == null)
            {
                // If the default index is zero we can't use the select method to trigger a fragment load, just do it this way
                OnTabSelected(TabLayout.GetTabAt(0));
            }
            else
            {
                tab.Select();
            }
        }

        private void SetupFragments()
        {
            // Clear all the old containers and fragments
            foreach (FragmentContainer container in FragmentContainers)
            {
                // Both the fragment and its frame are removed so frames from earlier collections
                // do not stack up in ContainerView.
                this.SupportFragmentManager.BeginTransaction().Remove(container.Fragment).Commit();
                ContainerView.RemoveView(container.container);
            }

            FragmentContainers = new List<FragmentContainer>();
            CurrentFragment = null;

            // Build a fragment container and add the fragment for every view model in the 
            // collection
            int index = 1;
            foreach(TrackYourOrderViewModel vm in ViewModels)
            {
                var className = ViewModelToViewNameConverter.GetName(vm);
                var fragment = SupportFragmentManager.FragmentFactory.Instantiate(ClassLoader, className);

                // The cast throws InvalidCastException if the named fragment is not a
                // TrackYourOrderView; DataContext is set before the fragment is committed.
                TrackYourOrderView customFragment = (TrackYourOrderView)fragment;
                customFragment.DataContext = vm;

                ViewGroup container = new FrameLayout(this);
                FrameLayout.LayoutParams parms = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                // Ids start at 1 and follow collection order, so the second view model gets frame
                // id 2 and fragment tag "2". The frame joins ContainerView before the transaction,
                // so the id can be resolved.
                container.Id = index;
                ContainerView.AddView(container);

                // Add a fragment to the fragment manager - first create a transcation  
                var trans = SupportFragmentManager.BeginTransaction();
                trans.Add(container.Id, fragment, index.ToString() ?? "");
                trans.Commit();

                FragmentContainer newContainer = new FragmentContainer();
                newContainer.Fragment = customFragment;
                newContainer.container = container;

                this.FragmentContainers.Add(newContainer); // add so that we know which one is current

                index++;
            }
        }

        // Loop over the view models and build a set of tab icons and labels
        private void SetupTabIcons()
        {
            // Detaching the listener stops tab events raised while tabs are removed and re-added
            // from reaching OnTabSelected and OnTabUnselected.
            TabLayout.RemoveOnTabSelectedListener(this);
            // Read before RemoveAllTabs clears it; it is -1 when nothing was selected, and then no
            // selection is restored below.
            int selected = TabLayout.SelectedTabPosition;
            TabLayout.RemoveAllTabs();

            int numItems = ViewModels.Count;

            foreach (TrackYourOrderViewModel vm in ViewModels)
            {
                var tabView = LayoutInflater.Inflate(Resource.Layout.tabcustom, null) as ViewGroup;

                // With one or two tabs each gets a fixed, centred width: on a 1080px-wide screen,
                // 1080 / 2.5 + 42 = 474px.
                if (numItems <= 2)
                {
                    var width = (int)(Resources.DisplayMetrics.WidthPixels / 2.5 + 42);
                    LinearLayout.LayoutParams w = new LinearLayout.LayoutParams(width, ViewGroup.LayoutParams.WrapContent);
                    w.Gravity = GravityFlags.Center;
                    tabView.LayoutParameters = w;
                }

                // Apply the font
                var text = tabView.FindViewById<TextView>(Resource.Id.tabTitle);
                text.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));
                text.Typeface = Android.Graphics.Typeface.CreateFromAsset(this.Assets, FontHelper.RegularFontFile);

                var icon = tabView.FindViewById<ImageView>(Resource.Id.tabIcon);

                // A null title becomes an empty label instead of reaching ToUpper.
                text.Text = vm.TabTitle == null ? "" : vm.TabTitle.ToUpper();
                icon.SetImageResource(IconImageNameHelper.GetResourceIdForAccordion(vm.TabIcon, vm.HasAction));

                TabLayout.Tab tab = TabLayout.NewTab();
                tab.SetCustomView(tabView);
                TabLayout.AddTab(tab);
            }

            // Reattached before the selection is restored, so tab.Select() in SelectTab reaches
            // OnTabSelected and shows a fragment.
            TabLayout.AddOnTabSelectedListener(this);

            // Keep the tab that was on display selected
            if (selected >= 0) DefaultSelectedTab = selected;
        }

        private void ToogleTabBar(bool show)
        {
            if (show)
            {
                TabContainer.Visibility = ViewStates.Visible;
            }
            else
            {
                TabContainer.Visibility = ViewStates.Gone;
            }
        }

        public void OnTabReselected(TabLayout.Tab tab)
        {

        }

        public void OnTabSelected(TabLayout.Tab tab)
        {

            if (tab != null)
            {
                // Set the text to selected state
                var text = tab.CustomView.FindViewById<TextView>(Resource.Id.tabTitle);
                // A selected tab shows its title and the selected icon variant; OnTabUnselected
                // hides the title and restores the plain icon.
                text.Visibility = ViewStates.Visible;
                var icon = tab.CustomView.FindViewById<ImageView>(Resource.Id.tabIcon);
                var vm = ViewModels[tab.Position];
                icon.SetImageResource(IconImageNameHelper.GetSelectedResourceIdForAccordion(vm.TabIcon, vm.HasAction));
            }

            // A null tab maps to position 0; CurrentFragment is swapped first, so
            // UpdateContentView receives the previous container.
            FragmentContainer newContainer = FragmentContainers[tab != null ? tab.Position : 0];
            var current = CurrentFragment;
            CurrentFragment = newContainer;

            UpdateContentView(current, newContainer);
        }

        public void OnTabUnselected(TabLayout.Tab tab)
        {
            // Unset the text
            var text = tab.CustomView.FindViewById<TextView>(Resource.Id.tabTitle);
            text.Visibility = ViewStates.Gone;
            var icon = tab.CustomView.FindViewById<ImageView>(Resource.Id.tabIcon);
            var vm = ViewModels[tab.Position];
            icon.SetImageResource(IconImageNameHelper.GetResourceIdForAccordion(vm.TabIcon, vm.HasAction));
        }

        private void UpdateContentView(FragmentContainer current, FragmentContainer newFragment)
        {
            // If we are replacing a fragment then we need to hide this fragment first
            if (current != null)
            {
                current.container.Visibility = ViewStates.Gone;
            }
            else // if we don't have a current fragment then make sure all the fragments are gone otherwise they may overlap 
                 // this will happen when we are switching between address services for the same location
            {
                foreach (FragmentContainer fc in FragmentContainers)
                {
                    fc.container.Visibility = ViewStates.Gone;
                }
            }

            // Next set the new one as being visible
            newFragment.container.Visibility = ViewStates.Visible;
            // Hiding comes before showing, so reselecting the current frame, as SelectTab does for
            // index 0, leaves it visible and replays its animation.
            newFragment.Fragment.showAnimated();
        }

        public void OnScrollChanged()
        {
            ToogleScrollingIndicator();
        }

        private void ToogleScrollingIndicator() 
        {
            // -1 asks whether content lies off the left edge and 1 whether more lies to the right.
            // A strip scrolled to its start shows only the right chevron, and one that fits
            // entirely shows neither.
            bool can_scroll_left = TabLayout.CanScrollHorizontally(-1);
            bool can_scroll_right = TabLayout.CanScrollHorizontally(1);

            CheveronLeft.Visibility = ViewStates.Gone;
            CheveronRight.Visibility = ViewStates.Gone;

            if (can_scroll_left)
            {
                CheveronLeft.Visibility = ViewStates.Visible;
            }

            if (can_scroll_right)
            {
                CheveronRight.Visibility = ViewStates.Visible;
            }
        }
    }
}
