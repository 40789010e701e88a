/*
 * Keeps the last resumed or paused activity in a static field, and publishes a dashboard refresh
 * message through the MvvmCross messenger when that same activity resumes again.
 */
using Android.App;

using CustomerMobile.Core.Messages;

using MvvmCross;
using MvvmCross.ViewModels;
using MvvmCross.Plugin.Messenger;
using Firebase.Messaging;
using Android.OS;
using CustomerMobile.Droid.Views.Dashboard;

namespace CustomerMobile.Droid.Helpers
{
    public static class AppState
    {
        static IMvxMessenger _messenger => Mvx.IoCProvider.Resolve<IMvxMessenger>();
        
        static Activity _currentActivity;

        public static void ActivityResumed(Activity activity)
        {
            // The first resume of a different activity only records it. ShowLoading is true only
            // when the activity is the dashboard.
            if (_currentActivity == activity) _messenger.Publish(new RefreshDashboardFromAPIMessage(activity) { ShowLoading = activity is DashboardView });
            _currentActivity = activity;
        }

        public static void ActivityPaused(Activity activity)
        {
            _currentActivity = activity;
        }
    }
}
