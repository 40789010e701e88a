/*
 * Contract for sending named events, and page views given a screen title and a screen class.
 */
using MvvmCross.Plugin;

namespace CustomerMobile.Core.Services.Interfaces {
    public interface IAnalyticsService {
        void TrackEvent(string eventName);
        void TrackPageView(string screenTitle, string screenClass);
    }
}
