/*
 * Bus message asking subscribers to refresh mobile plan management, carrying a consumer number and
 * a sort order as plain strings.
 */
using MvvmCross.Plugin.Messenger;

namespace CustomerMobile.Core.Messages
{
    public class RefreshMobileManagePlanMessage : MvxMessage
    {
        public RefreshMobileManagePlanMessage(object sender) : base(sender) { }
        public string ConsumerNumber { get; set; }
        public string SortOrder { get; set; }
    }
}
