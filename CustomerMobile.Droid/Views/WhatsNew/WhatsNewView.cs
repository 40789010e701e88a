/*
 * A dialog-themed activity that pages through the "what's new" features in a ViewPager with a
 * circle page indicator. Bindings push view-model values into properties whose setters update the
 * widgets. Features rebuilds the pager adapter, the two flags switch visibility, and
 * CurrentPageIndex scrolls the pager and writes the index back to the view model. The Next, Done
 * and Close buttons are bound to commands. The adapter creates one WhatsNewFeatureView fragment
 * per feature view model and sets it as that fragment's DataContext. The Back button does nothing.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.WhatsNew;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Views.Controls;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Views;
using Android.Graphics;
using MvvmCross.Commands;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.Platforms.Android.Views.ViewPager;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using Android.Widget;
using Android.Views.InputMethods;
using Android.Text.Method;
using Android.Text;
using View = Android.Views.View;
using System.Linq;
using MvvmCross.ViewModels;

namespace CustomerMobile.Droid.Views.WhatsNew
{
    [Activity (Theme = "@style/ActivityDialogTheme")]
    public class WhatsNewView : MvxActivity
    {
        WhatsNewViewHolder _viewHolder;
        WhatsNewFeaturePagerAdapter _pagerAdapter;

        WhatsNewFeatureViewModel[] _features;

        private bool _isNextButtonHidden;
        private bool _isPageIndicatorHidden;
        /// <summary>
        /// Starts at 0, the page a ViewPager shows first.
        /// </summary>
        private int _currentPageIndex;

        public WhatsNewFeatureViewModel[] Features
        {
            get { return _features; }
            set
            {
                _features = value;
                UpdateFeatureViews();
            }
        }

        public bool IsNextButtonHidden
        {
            get
            {
                return _isNextButtonHidden;
            }
            set
            {
                _isNextButtonHidden = value;
                ToggleNextButton();
            }
        }

        public bool IsPageIndicatorHidden
        {
            get
            {
                return _isPageIndicatorHidden;
            }
            set
            {
                _isPageIndicatorHidden = value;
                TogglePageIndicator();
            }
        }

        public int CurrentPageIndex
        {
            get
            {
                return _currentPageIndex;
            }
            set
            {
                // Reads the old index before overwriting it so a change can be detected. Setting 2
                // while already at 2 does nothing.
                var previousIndex = CurrentPageIndex;
                _currentPageIndex = value;
                ProcessPagerIndexChange(previousIndex, value);
            }
        }

        WhatsNewFeatureViewModel _selectedFeature;
        public WhatsNewFeatureViewModel SelectedFeature
        {
            get
            {
                return _selectedFeature;
            }
            set
            {
                _selectedFeature = value;
            }
        }


        protected override void OnCreate (Bundle bundle)
        {
            base.OnCreate (bundle);
            SetContentView (Resource.Layout.WhatsNewView);
            // Must follow SetContentView, because the view holder's lookups need the inflated
            // layout.
            _viewHolder = new WhatsNewViewHolder(this);

            var circlePageIndicator = _viewHolder.CirclePageIndicator;
            circlePageIndicator.SetPageColor(CoreColorConverter.GetColor(ColorConstants.WhatsNewCirclePageIndicatorSelected));
            circlePageIndicator.SetFillColor(CoreColorConverter.GetColor(ColorConstants.WhatsNewCirclePageIndicatorUnselected));
            _viewHolder.Pager.AddOnPageChangeListener(new WhatsNewOnPageChangeListener(this));

            circlePageIndicator.SetViewPager(_viewHolder.Pager);

            // Bindings are applied last, so setters such as Features find _viewHolder and the
            // pager ready.
            var set = this.CreateBindingSet<WhatsNewView, WhatsNewViewModel>();
            set.Bind(this).For(v => v.Features).To(vm => vm.Features);
            set.Bind(this).For(v => v.CurrentPageIndex).To(vm => vm.CurrentPageIndex);
            set.Bind(this).For(v => v.IsNextButtonHidden).To(vm => vm.IsNextButtonHidden);
            set.Bind(this).For(v => v.IsPageIndicatorHidden).To(vm => vm.IsPageIndicatorHidden);
            set.Bind(_viewHolder.DoneBtn).For(v => v.Text).To(vm => vm.DoneButtonTitle);
            set.Bind(_viewHolder.NextBtn).For(v => v.Text).To(vm => vm.NextButtonTitle);
            // "Click" binds the button's click event to the command.
            set.Bind(_viewHolder.NextBtn).For("Click").To(vm => vm.MoveToNextPageCommand);
            set.Bind(_viewHolder.DoneBtn).For("Click").To(vm => vm.DoneButtonCommand);
            set.Bind(_viewHolder.CloseBtn).For("Click").To(vm => vm.CloseCommand);
            set.Apply();
        }

        protected override void OnResume()
        {
            base.OnResume();
            (ViewModel as WhatsNewViewModel).ViewDidBecomeVisible();
        }	

        void UpdateFeatureViews()
        {
            // Setting the limit to the feature count keeps every page's fragment alive, so swiping
            // never recreates a page or reloads its image. With 3 features the limit is 3.
            _viewHolder.Pager.OffscreenPageLimit = Features.Length;
            // A new adapter is built and assigned each time Features changes, replacing the
            // previous one.
            _pagerAdapter = new WhatsNewFeaturePagerAdapter(this, SupportFragmentManager, Features);
            _viewHolder.Pager.Adapter = _pagerAdapter;
        }

        /// <summary>
        /// The inequality check stops repeated work. If the view model echoes the written index
        /// back through the binding, the second call sees equal indices and returns.
        /// </summary>
        private void ProcessPagerIndexChange(int prevIndex, int currentIndex)
        {
            if (prevIndex != currentIndex)
            {
                (ViewModel as WhatsNewViewModel).CurrentPageIndex = CurrentPageIndex;
                // true animates the scroll to the new page.
                _viewHolder.Pager.SetCurrentItem(CurrentPageIndex, true);
            }
        }

        void ToggleNextButton()
        {
            // Gone also removes the button from layout, so it takes no space.
            _viewHolder.NextBtn.Visibility = IsNextButtonHidden ? ViewStates.Gone : ViewStates.Visible;
        }

        void TogglePageIndicator()
        {
            _viewHolder.CirclePageIndicator.Visibility = IsPageIndicatorHidden ? ViewStates.Gone : ViewStates.Visible;
        }

        /// <summary>
        /// The base method is not called, so Back neither finishes nor navigates away from this
        /// activity.
        /// </summary>
        public override void OnBackPressed()
        {
            // no-op
        }
    }

    public class WhatsNewFeaturePagerAdapter : MvxCachingFragmentPagerAdapter
	{
        private readonly AndroidX.Fragment.App.FragmentManager _fragmentManager;
        readonly Context _context;
        IMvxViewModel[] _viewModels;

        /// <summary>
        /// The context is kept only for its ClassLoader, which GetItem passes to the fragment
        /// factory.
        /// </summary>
        public WhatsNewFeaturePagerAdapter(Context context, AndroidX.Fragment.App.FragmentManager fragmentManager, IMvxViewModel[] viewModels) : base(fragmentManager)
        {
            _context = context;
            _viewModels = viewModels;

            _fragmentManager = fragmentManager ?? throw new ArgumentNullException("fragmentManager");
        }

        /// <summary>
        /// The position indexes the view-model array, and the fragment is created by its registered
        /// name. Setting DataContext makes that fragment's bindings resolve against its own
        /// feature. The saved-state argument is ignored.
        /// </summary>
        public override AndroidX.Fragment.App.Fragment GetItem(int position, AndroidX.Fragment.App.Fragment.SavedState fragmentSavedState = null)
        {
            var viewModel = _viewModels.ElementAt(position);
            var fragment = _fragmentManager.FragmentFactory.Instantiate(_context.ClassLoader, "WhatsNewFeatureView");
            (fragment as MvxFragment).DataContext = viewModel;
            return fragment;
        }

        /// <summary>
        /// Page count equals the number of view models, so each valid position has a matching entry
        /// for GetItem.
        /// </summary>
        public override int Count => _viewModels.Count();
    }

    public class WhatsNewViewHolder
    {
        public ViewPager Pager { get; private set; }
        public TextView DoneBtn { get; private set; }
        public TextView NextBtn { get; private set; }
        public ImageView CloseBtn { get; private set; }
        public CustomCirclePageIndicator CirclePageIndicator { get; private set; }

        /// <summary>
        /// Looks views up in the activity's content, so it must run after SetContentView or every
        /// property is null.
        /// </summary>
        public WhatsNewViewHolder (MvxActivity context)
        {
            Pager = context.FindViewById<ViewPager>(Resource.Id.views_WhatsNew_activityWhatsNewLayout_viewPager);
            DoneBtn = context.FindViewById<TextView>(Resource.Id.strings_UI_done);
            NextBtn = context.FindViewById<TextView>(Resource.Id.strings_UI_next);
            CirclePageIndicator = context.FindViewById<CustomCirclePageIndicator>(Resource.Id.views_WhatsNew_activityWhatsNewLayout_circlePageIndicator);
            CloseBtn = context.FindViewById<ImageView>(Resource.Id.views_SendMoney_sendMoneyBeneficiaryHistory_backButton);
        }
    }
}
