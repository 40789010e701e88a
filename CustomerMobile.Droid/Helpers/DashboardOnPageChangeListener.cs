/*
 * Follows swipes on the dashboard ViewPager. When scrolling goes idle, the last scrolled position
 * becomes the dashboard's page index, and a screen view is sent to analytics only if the page
 * actually changed.
 */
using AndroidX.ViewPager.Widget;
using CustomerMobile.Droid.Views.Dashboard;

namespace CustomerMobile.Droid.Helpers
{
    public class DashboardOnPageChangeListener : ViewPager.SimpleOnPageChangeListener
    {
        DashboardView _dashboardView;
        int _currentPosition;

        public DashboardOnPageChangeListener(DashboardView dashboardView)
        {
            _dashboardView = dashboardView;
        }

        public override void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
            base.OnPageScrolled(position, positionOffset, positionOffsetPixels);
            _currentPosition = position;
        }

        public override void OnPageScrollStateChanged(int state)
        {
            base.OnPageScrollStateChanged(state);
            if (state == ViewPager.ScrollStateIdle)
            {
                // The comparison is made before the assignment below, because afterwards the two
                // values would always match.
                var trackScreen = _dashboardView.CurrentPageIndex != _currentPosition;
                _dashboardView.CurrentPageIndex = _currentPosition;
                // Settling back on the same page logs nothing, and a null CurrentPage also skips
                // tracking.
                if (_dashboardView.CurrentPage != null && trackScreen) 
                {
                    AnalyticsUtil.TrackScreen(_dashboardView, _dashboardView.CurrentPage.Title, _dashboardView.CurrentPage.GetType().Name);
                }
            }
        }
    }
}
