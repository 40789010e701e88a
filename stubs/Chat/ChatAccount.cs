// Stand-in for the chat vendor SDK's account configuration: the app's account at the vendor (AccountKey), the app's name
// there and the vendor's addresses for it (domain, CDN, mobile chat site), as the app's StringConstants.Chat settings give them.
namespace ChatSdk
{
    public sealed class ChatAccount
    {
        public ChatAccount(string accountKey, string appName, string domainUrl, string domainCdnUrl, string mobileSiteUrl)
        {
            AccountKey = accountKey;
            AppName = appName;
            DomainUrl = domainUrl;
            DomainCdnUrl = domainCdnUrl;
            MobileSiteUrl = mobileSiteUrl;
        }

        public string AccountKey { get; }
        public string AppName { get; }
        public string DomainUrl { get; }
        public string DomainCdnUrl { get; }
        public string MobileSiteUrl { get; }
    }
}
