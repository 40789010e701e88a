/*
 * Empty marker interface: implementing it only tags a type and adds no members.
 */
namespace CustomerMobile.Core.ViewModels.Dashboard.CardViewModels
{
    public interface IRaisableScrollViewItem
    {
    }
}
