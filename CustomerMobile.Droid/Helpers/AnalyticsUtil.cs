/*
 * Records a screen view in Firebase Analytics: the title is normalized, set as the current screen
 * together with the given class, and then logged as an event named after it.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Firebase.Analytics;

namespace CustomerMobile.Droid.Helpers
{
    public static class AnalyticsUtil
    {
        [Obsolete]
        public static void TrackScreen(Activity activity, string screenTitle, string screenClass)
        {
            // Titles that are blank or only whitespace are dropped without logging anything.
            if (screenTitle == null || string.IsNullOrWhiteSpace(screenTitle)) return;

            var analytics = FirebaseAnalytics.GetInstance(activity);

            var sanitizedScreenTitle = screenTitle.ToLower().Replace(" ", "_").Replace("&", "and");
            
            analytics.SetCurrentScreen(activity, sanitizedScreenTitle, screenClass);
            var eventInfo = string.Format("pageview_{0}", sanitizedScreenTitle);

            analytics.LogEvent(eventInfo, null);
        }
    }
}
