/*
 * Groups the app's fixed numbers into nested static classes, one per feature, and callers read
 * each by its qualified name, such as NumberConstants.Calendar.NumberOfDaysInWeek. These are const
 * values, so each one is copied into the calling code at build time, and changing one means
 * rebuilding the code that uses it.
 */
namespace CustomerMobile.Core.Constants
{
    public static class NumberConstants
    {
        public static class BankAccountConstants
        {
            public const int BankValueMaxCharacterCount = 2;
            public const int BranchValueMaxCharacterCount = 4;
            public const int AccountValueMaxCharacterCount = 7;
            public const int SuffixValueMaxCharacterCount = 3;
            /// <summary>
            /// The four part maxima above add up to this total: 2 + 4 + 7 + 3 = 16, so a change to
            /// any part needs this value changed to match.
            /// </summary>
            public const int BankAccountMaxCharacterCount = 16;
        }

        public static class BillInspector
        {
            public const int PagerDisplayAnimation = 500;
            public const int BillInspectorZoom = 500;
            public const int BillInspectorLoadAnimation = 1000;
        }

        public static class Calendar
        {
            public const int NumberOfCalendarRows = 6;
            public const int NumberOfDaysInWeek = 7;
            /// <summary>
            /// Kept equal to rows times days: 6 × 7 = 42.
            /// </summary>
            public const int NumberOfCalendarItems = 42;
        }

        public static class DashboardGradientTransition
        {
            /// <summary>
            /// The name gives milliseconds, so 15000 is fifteen seconds.
            /// </summary>
            public const int DashboardGradientTransitionLengthInMilliseconds = 15000;
            public const int DashboardGradientCount = 7;
        }

        public static class Map
        {
            public const double NzCenterLatitude = -41.373639;
            public const double NzCenterLongitude = 172.5419633;
            /// <summary>
            /// The bottom-left and top-right pairs are opposite corners of a box, and each
            /// bottom-left coordinate is the smaller one (-47.93 &lt; -34.14, 164.22 &lt; 178.65).
            /// </summary>
            public const double NzBottomLeftBoxLatitude = -47.931514;
            public const double NzBottomLeftBoxLongitude = 164.217269;
            public const double NzTopRightBoxLatitude = -34.143935;
            public const double NzTopRightBoxLongitude = 178.649851;
        }

        public static class Storage
        {
            public const int DefaultLoadingAnimationDelay = 1000;
            /// <summary>
            /// Both gaps here are negative, so code that adds one of them moves a value earlier
            /// rather than later.
            /// </summary>
            public const int DefaultTokenRefreshGap = -60;
            public const int DefaultIOSAndroidPopupGap = -2;
        }

        public static class TabBar
        {
            public const int SelectionChangedDuration = 200;
        }

        public static class TrackYourOrder
        {
            /// <summary>
            /// These values are declared as long, with L suffixes, while the rest of the file uses
            /// int or double.
            /// </summary>
            public const long AppearanceAnimationDistance = 100L;
            public const long AppearanceAnimationDuration = 200L;
            public const long GradientAnimationDistance = 200L;
            public const long GradientAnimationDuration = 200L;
            public const long IconAnimationDistance = 100L;
            public const long IconAnimationDuration = 200L;
            public const long ItemCollapseExpandDuration = 500L;
        }
    }
}
