/*
 * Keeps a bill inspector fragment's page index in step with its ViewPager: scroll callbacks record
 * the displayed position, and once scrolling goes idle that position is written back to the view.
 */
using Android.OS;

using AndroidX.ViewPager.Widget;

using CustomerMobile.Core.Constants;
using CustomerMobile.Droid.Views.UnderstandingYourBill;

using MvvmCross.Platforms.Android.Views.Fragments;

namespace CustomerMobile.Droid.Helpers
{
    public class BillInspectorOnPageChangeListener : ViewPager.SimpleOnPageChangeListener
    {
        BillInspectorView _view;
        int _currentPosition = 0;

        public BillInspectorOnPageChangeListener(MvxFragment view)
        {
            // Throws InvalidCastException if the fragment passed in is not a BillInspectorView.
            _view = (BillInspectorView)view;
        }

        public override void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
            base.OnPageScrolled(position, positionOffset, positionOffsetPixels);
            _currentPosition = position;
        }

        public override void OnPageScrollStateChanged(int state)
        {
            base.OnPageScrollStateChanged(state);
            // Only at idle has the offset settled, so only then is the recorded position the final
            // page. The write is skipped when the index is unchanged.
            if (state == ViewPager.ScrollStateIdle)
            {
                if (_view.CurrentPageIndex != _currentPosition)
                {
                    _view.CurrentPageIndex = _currentPosition;
                }
            }
        }
    }
}
