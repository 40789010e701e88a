/*
 * Plain data holder for one calendar day cell, with AM and PM availability flags and texts, a day
 * label, selection state and a numeric date id, and no logic of its own.
 */
namespace CustomerMobile.Core.ViewModels.Onboarding
{
    public class CalendarDayModel
    {
        public bool HasValue { get; set; }
        public bool IsHead { get; set; }
        public bool IsTail { get; set; }
        public string AvailableAmText { get; set; }
        public string AvailablePmText { get; set; }
        public string UnavailableAmText { get; set; }
        public string UnavailablePmText { get; set; }
        public string Day { get; set; }
        public bool IsAmAvailable { get; set; }
        public bool IsPmAvailable { get; set; }
        public bool IsSelected { get; set; }
        public long DateId { get; set; }
    }
}
