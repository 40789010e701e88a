/*
 * Points where a flow can begin, numbered from Dashboard as 0 to EnterCode as 9.
 */
namespace CustomerMobile.Core.Models
{
    public enum FlowEntryPoint
    {
        Dashboard,
        TrackYourOrder,
        MobileManagePlan,
        TokenExpired,
        CodeExpired,
        Registration,
        Login,
        Welcome,
        Deeplink,
        EnterCode
    }
}
