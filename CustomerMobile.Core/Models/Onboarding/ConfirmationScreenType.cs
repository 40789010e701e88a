/*
 * Confirmation screen modes; View is an alias for Preloaded, so both equal 0.
 */
namespace CustomerMobile.Core.Models.Onboarding
{
    public enum ConfirmationScreenType
    {
        Preloaded,
        RequestRequired,
        View = Preloaded
    }
}
