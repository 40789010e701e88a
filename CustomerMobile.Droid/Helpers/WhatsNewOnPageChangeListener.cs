/*
 * Keeps a WhatsNewView's CurrentPageIndex in step with the ViewPager. The listener remembers the
 * position reported during scrolling. Once scrolling settles to idle, it writes that position to
 * the view, and only when the position has changed.
 */
using AndroidX.ViewPager.Widget;
using CustomerMobile.Droid.Views.WhatsNew;

namespace CustomerMobile.Droid.Helpers
{
    public class WhatsNewOnPageChangeListener : ViewPager.SimpleOnPageChangeListener
    {
        private WhatsNewView _view;

        /// <summary>
        /// This is the position argument of the last OnPageScrolled call, which is the index of the
        /// leftmost visible page.
        /// </summary>
        private int _currentPosition;

        public WhatsNewOnPageChangeListener(WhatsNewView whatsNewView)
        {
            _view = whatsNewView;
        }

        public override void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
            base.OnPageScrolled(position, positionOffset, positionOffsetPixels);

            // It is updated on every scroll frame but is not applied here, so the view is not
            // touched mid-swipe.
            _currentPosition = position;
        }

        public override void OnPageScrollStateChanged(int state)
        {
            base.OnPageScrollStateChanged(state);

            // Checks to see page has been properly scrolled, then calls the PageIndex setter if PageIndex needs to be updated
            if (state == ViewPager.ScrollStateIdle && _view.CurrentPageIndex != _currentPosition)
            {
                _view.CurrentPageIndex = _currentPosition;
            }
        }
    }
}
