/*
 * Meter read screen states; Success is an alias for Completed (1), and Form is an alias for
 * Initial (0).
 */
namespace CustomerMobile.Core.Models.Onboarding
{
    public enum MeterReadScreenType
    {
        Initial,
        Completed,
        Refreshing,
        Success = Completed,
        Form = Initial
    }
}
