/*
 * Sends analytics to Firebase. Events are logged with an "action_" prefix and no parameters. Page
 * views go through AnalyticsUtil with the activity that is on top at call time, resolved from the
 * MvvmCross container.
 */
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Droid.Helpers;
using MvvmCross;
using MvvmCross.Platforms.Android;
using Xamarin.Essentials;

using Firebase.Analytics;

namespace CustomerMobile.Droid.Services
{
    public class AnalyticsService : IAnalyticsService
    {
        public void TrackEvent(string eventName)
        {
            FirebaseAnalytics.GetInstance(Setup.Context).LogEvent($"action_{eventName}", null);
        }

        public void TrackPageView(string screenTitle, string screenClass)
        {
            var topActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            AnalyticsUtil.TrackScreen(topActivity, screenTitle, screenClass);
        }
    }
}
