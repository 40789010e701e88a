/*
 * Lists the kinds of app link; Settings is the only member, with value 0.
 */
namespace CustomerMobile.Core.Models
{
    public enum AppLinkType
    {
        Settings
    }
}
