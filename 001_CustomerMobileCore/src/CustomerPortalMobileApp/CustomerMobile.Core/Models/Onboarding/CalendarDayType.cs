namespace CustomerMobile.Core.Models.Onboarding
{
    public enum CalendarDayType
    {
        AmPmAvailable,
        AmAvailable,
        PmAvailable,
        Unavailable
    }
}
