/*
 * Forwards each Android global-layout pass to the dashboard view. Deriving from Java.Lang.Object
 * lets this C# class implement the Java listener interface.
 */
using System;

using Android.Views;

using CustomerMobile.Droid.Views.Dashboard;

namespace CustomerMobile.Droid.Helpers
{
    public class DashboardOnGlobalLayoutListener : Java.Lang.Object, ViewTreeObserver.IOnGlobalLayoutListener
    {
        private DashboardView _dashboard;

        public DashboardOnGlobalLayoutListener(DashboardView dashboard)
        {
            _dashboard = dashboard;
        }

        public void OnGlobalLayout()
        {
            _dashboard.OnGlobalLayout();
        }
    }
}
