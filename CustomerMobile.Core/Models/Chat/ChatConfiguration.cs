/*
 * Holds five chat endpoint and identity strings that only the constructor can set, plus a shared
 * default built from the chat string constants.
 */
using CustomerMobile.Core.Constants;

namespace CustomerMobile.Core.Models.Chat
{
    public class ChatConfiguration
    {
        public string DomainURL { get; private set; }
        public string DomainCdnURL { get; private set; }
        public string AccountKey { get; private set; }
        public string MobileSiteURL { get; private set; }
        public string AppName { get; private set; }

        /// <summary>
        /// Stores each argument exactly as given, with no null or format checks.
        /// </summary>
        public ChatConfiguration(string domainURL, string domainCdnURL, string accountKey, string mobileSiteURL, string appName)
        {
            DomainURL = domainURL;
            DomainCdnURL = domainCdnURL;
            AccountKey = accountKey;
            MobileSiteURL = mobileSiteURL;
            AppName = appName;
        }

        /// <summary>
        /// Built once, when the type is first initialised, from StringConstants.Chat. The field is
        /// static and not readonly, so assigning to it changes the default for every later reader.
        /// </summary>
        public static ChatConfiguration DEFAUL_CONFIGURATION = new ChatConfiguration(StringConstants.Chat.DomainURL, StringConstants.Chat.DomainCdnURL,
                                                                                StringConstants.Chat.AccountKey, StringConstants.Chat.MobileSiteURL, StringConstants.Chat.AppName);
    }
}
