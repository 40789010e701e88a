/*
 * Fragment pager that shows one BillMarkerDescriptionView per bill marker. Each page's DataContext
 * is the marker view model at the same index, and the page count follows the array length.
 */
using System.Linq;
using Android.Content;
using AndroidX.Fragment.App;
using CustomerMobile.Core.ViewModels.UnderstandingYourBill;
using CustomerMobile.Droid.Views.UnderstandingYourBill;
using MvvmCross.Platforms.Android.Views.ViewPager;

namespace CustomerMobile.Droid.Adapters
{
    public class BillMarkerDescriptionPagerAdapter : MvxCachingFragmentPagerAdapter
    {
        private readonly Context _context;
        private BillMarkerViewModel[] _billMarkers;

        public BillMarkerDescriptionPagerAdapter(Context context, FragmentManager fragmentManager, BillMarkerViewModel[] billMarkers) : base(fragmentManager)
        {
            _context = context;
            _billMarkers = billMarkers;
        }

        public override AndroidX.Fragment.App.Fragment GetItem(int position, AndroidX.Fragment.App.Fragment.SavedState fragmentSavedState = null)
        {
            // A new fragment is built on every call and the saved state argument is ignored.
            // ElementAt throws when position falls outside the array.
            return new BillMarkerDescriptionView { DataContext = _billMarkers.ElementAt(position) };
        }

        /// <summary>
        /// For an array, Count() returns its length, so this stays in step with the indices used by
        /// GetItem.
        /// </summary>
        public override int Count => _billMarkers.Count();
    }
}
