/*
 * Calendar day states valued 0 to 5; the seven later names are aliases, so Full and FullyAvailable
 * both equal AmPmAvailable (0), and None equals Unavailable (3).
 */
namespace CustomerMobile.Core.Models.Onboarding
{
    public enum CalendarDayType
    {
        AmPmAvailable,
        AmAvailable,
        PmAvailable,
        Unavailable,
        Overflow,
        AvailableFromCalendarMonth,
        Full = AmPmAvailable,
        AM = AmAvailable,
        PM = PmAvailable,
        None = Unavailable,
        FullyAvailable = AmPmAvailable,
        PartiallyAvailableStart = AmAvailable,
        PartiallyAvailableEnd = PmAvailable
    }
}
