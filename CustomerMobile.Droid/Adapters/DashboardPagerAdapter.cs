/*
 * Supplies the dashboard's view pager with one fragment per view model, from the array given at
 * construction. GetItem takes the view model at the requested position and resolves a fragment
 * class name for it. It instantiates that class through the fragment manager's factory and binds
 * the view model as the fragment's data context. Count reports the array length, so valid
 * positions run from zero to length minus one.
 */
using System;
using System.Linq;
using Android.Content;
using AndroidX.Fragment.App;
using CustomerMobile.Core.Utilities;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views.ViewPager;
using MvvmCross.ViewModels;
using CustomerMobile.Droid.Views.Dashboard.Mobile.ManagePlan;


namespace CustomerMobile.Droid.Adapters
{
    public class DashboardPagerAdapter : MvxCachingFragmentPagerAdapter
    {
        private readonly Context _context;
        private readonly FragmentManager _fragmentManager;
        private IMvxViewModel[] _viewModels;
       

        public DashboardPagerAdapter(Context context, FragmentManager fragmentManager, IMvxViewModel[] viewModels) : base(fragmentManager)
        {
            _context = context;
            _viewModels = viewModels;
            // Only the fragment manager is null-checked; a null context or view model array fails
            // later, in GetItem or Count.
            _fragmentManager = fragmentManager ?? throw new ArgumentNullException(nameof(fragmentManager));
        }

        public override AndroidX.Fragment.App.Fragment GetItem(int position, AndroidX.Fragment.App.Fragment.SavedState fragmentSavedState = null)
        {      
            var viewModel = _viewModels.ElementAt(position);
            var viewName = ViewModelToViewNameConverter.GetName(viewModel);
            var item = _fragmentManager.FragmentFactory.Instantiate(_context.ClassLoader, viewName);
            
            ((MvvmCross.Platforms.Android.Views.Fragments.MvxFragment)item).DataContext = viewModel;
            return item; 
        }

        public override int Count => _viewModels.Count();
    }
}
