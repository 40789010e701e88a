/*
 * Two payload-free bus messages asking for a dashboard refresh, one from the API and one from
 * cached data.
 */
using MvvmCross.Plugin.Messenger;

namespace CustomerMobile.Core.Messages
{
    public class RefreshDashboardFromAPIMessage : MvxMessage
    {
        /// <summary>
        /// Defaults to false unless the publisher sets it.
        /// </summary>
        public bool ShowLoading { get; set; }
        public RefreshDashboardFromAPIMessage(object sender) : base(sender) { }
    }

	public class RefreshDashboardFromCacheMessage : MvxMessage
	{
		public RefreshDashboardFromCacheMessage(object sender) : base(sender) { }
	}
}
