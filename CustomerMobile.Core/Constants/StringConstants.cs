/*
 * Gathers string values used across the app in nested static classes grouped by area. Storage
 * keys, plan texts and the survey header name are compile-time constants. Every other member is an
 * expression-bodied property that reads SelvaVanConfiguration.Instance.Data on each access, so it
 * reflects the configuration loaded at that moment rather than a cached value. Web endpoints are
 * built by appending a relative path to BaseApiUrl. Those containing {0}, {1} or {2} are composite
 * format strings that string.Format fills in argument order.
 */
using selvavan.ci;

namespace CustomerMobile.Core.Constants
{
    public static class StringConstants
    {
        public static class API
        {
            /// <summary>
            /// Looked up by key every time the property is read, like every configuration-backed
            /// member in this class; nothing is stored in a field.
            /// </summary>
            public static string EnvironmentHeaderValue => SelvaVanConfiguration.Instance.Data["EnvironmentHeaderValue"];
        }

        public static class Storage
        {
            /// <summary>
            /// These are fixed literals, not configuration values, so they are the same whatever
            /// environment the configuration describes.
            /// </summary>
            public const string AuthenticationTokenKey = "Storage.AuthenticationToken";
            public const string RefreshTokenKey = "Storage.RefreshToken";
        }

        public static class Chat
        {
            /// <summary>
            /// Each chat setting is read from the configuration entry whose key matches the
            /// property name.
            /// </summary>
            public static string DomainURL => SelvaVanConfiguration.Instance.Data["DomainURL"];
            public static string DomainCdnURL => SelvaVanConfiguration.Instance.Data["DomainCdnURL"];
            public static string AccountKey => SelvaVanConfiguration.Instance.Data["AccountKey"];
            public static string MobileSiteURL => SelvaVanConfiguration.Instance.Data["MobileSiteURL"];
            public static string AppName => SelvaVanConfiguration.Instance.Data["AppName"];
        }

        public static class FacebookIntegration
        {
            public static string AndroidFacebookAppId => SelvaVanConfiguration.Instance.Data["AndroidFacebookAppId"];
        }

        public static class EndlessPlan
        {
            /// <summary>
            /// Fixed display texts written in the code rather than read from configuration.
            /// </summary>
            public const string PlanName = "Endless";
            public const string TotalUsage = "Total usage";
            /// <summary>
            /// Ten dashes separated by single spaces.
            /// </summary>
            public const string DashLineText = "- - - - - - - - - -";
        }

        public static class Web
        {
            /// <summary>
            /// Every Web URL below is this value followed directly by a relative path, with no
            /// separator added. The configured base therefore needs a trailing slash: a base of X/
            /// gives X/api/auth/login, while a base of X gives Xapi/auth/login.
            /// </summary>
            public static string BaseApiUrl => SelvaVanConfiguration.Instance.Data["BaseApiUrl"];

            // Authentication
            public static string LogInUrl => BaseApiUrl + "api/auth/login";
            public static string RefreshTokenUrl => BaseApiUrl + "api/auth/refresh";
            public static string LogOutUrl => BaseApiUrl + "api/auth/logout";

            // Registration
            public static string RegistrationUrl => BaseApiUrl + "api/registration";
            public static string ResendPasswordEmailUrl => BaseApiUrl + "api/registration/resend";
            public static string SetPasswordUrl => BaseApiUrl + "api/registration/password";
            /// <summary>
            /// The single placeholder takes the code. For example,
            /// string.Format(ResetPasswordTokenUrl, 123456) gives the base followed by
            /// api/registration/codes/123456.
            /// </summary>
            public static string ResetPasswordTokenUrl => BaseApiUrl + "api/registration/codes/{0}";
            public static string ValidateTokenUrl => BaseApiUrl + "api/registration/tokens/{0}";

            // Products: {0} account number, {1} internet name id / consumer number, {2} plan id
            public static string ProductsUrl => BaseApiUrl + "api/products";
            /// <summary>
            /// Arguments fill the placeholders in order. string.Format(GetTopUpPacks, 1001, 7)
            /// gives the base followed by api/accounts/1001/internet/7/topuppacks.
            /// </summary>
            public static string GetTopUpPacks => BaseApiUrl + "api/accounts/{0}/internet/{1}/topuppacks";
            /// <summary>
            /// Takes only the account number; the internet segment has no placeholder here.
            /// </summary>
            public static string PostTopUpPack => BaseApiUrl + "api/accounts/{0}/internet/topup";
            public static string GetAvailablePlans => BaseApiUrl + "api/accounts/{0}/internet/{1}/plans";
            /// <summary>
            /// Needs all three arguments; if fewer are passed, string.Format throws a
            /// FormatException for the missing index.
            /// </summary>
            public static string InternetChangePlan => BaseApiUrl + "api/accounts/{0}/internet/{1}/plans/{2}";
            public static string LpgTopUpPack => BaseApiUrl + "api/lpg/{0}/topuppacks";
            public static string LpgTopUpOrder => BaseApiUrl + "api/lpg/orders";
            // {0} is a relative path given by the server (TopUpURL, ChangePlanRequestUrl)
            public static string PostWirelessBroadbandTopUpPack => BaseApiUrl + "{0}";
            /// <summary>
            /// Same template as the top-up one above. string.Format(template, path) gives the base
            /// followed by path, so a path that starts with a slash would produce a double slash
            /// after the base.
            /// </summary>
            public static string PostWirelessBroadbandChangePlan => BaseApiUrl + "{0}";

            // Mobile: {0} consumer / service id, {1} sort order / consumer id / nickname
            public static string MobileServiceURL => BaseApiUrl + "api/mobile/{0}/{1}";
            public static string EditNickNameURL => BaseApiUrl + "api/mobile/{0}/nickname/{1}";
            public static string MobileAddonsURL => BaseApiUrl + "api/mobile/{0}/{1}/addons";
            public static string BuyAddonData => BaseApiUrl + "api/mobile/addons";
            /// <summary>
            /// string.Format writes a bool as True or False, so the query becomes enabled=True or
            /// enabled=False.
            /// </summary>
            public static string EnableDataAutoAllowance => BaseApiUrl + "api/mobile/autoallowance?enabled={0}";
            public static string CancelRecurringHotspot => BaseApiUrl + "api/mobile/hotspot/recurring";
            public static string MobilChangePlanURL => BaseApiUrl + "api/mobile/{0}/{1}/plans";

            // Onboarding
            public static string TrackYourOrderUrl => BaseApiUrl + "api/orders/{0}/tracking";
            /// <summary>
            /// string.Format inserts the address as given, without URL escaping. Spaces, ampersands
            /// or hash signs must be encoded before formatting, or they change the meaning of the
            /// query.
            /// </summary>
            public static string TrackYourAddressUrl => BaseApiUrl + "api/tracking?address={0}";

            // Credit cards: {0} customer number or payment id, {1} credit card id
            public static string GetAllCreditCards => BaseApiUrl + "api/customers/{0}/creditcards";
            public static string DeleteCreditCard => BaseApiUrl + "api/customers/{0}/creditcards/{1}";
            /// <summary>
            /// Unlike the two card URLs above, this path has no customers segment, and its
            /// placeholder is a payment id.
            /// </summary>
            public static string SaveCreditCard => BaseApiUrl + "api/creditcards/payments/{0}";

            // Payments
            public static string PaymentRequestUrl => BaseApiUrl + "api/payments";
            public static string PaymentPayWithSavedCreditCard => BaseApiUrl + "api/payments/savedcard";
            public static string PaymentStatusUrl => BaseApiUrl + "api/payments/{0}/status";
            /// <summary>
            /// Same path as PaymentStatusUrl with review=true added as a query string.
            /// </summary>
            public static string PaymentStatusUrlWithReview => BaseApiUrl + "api/payments/{0}/status?review=true";
            public static string PaymentValidateBankAccountNumber => BaseApiUrl + "api/bankaccounts/{0}/validate";
            public static string PaymentBankTransfer => BaseApiUrl + "api/payments/banktransfer";
            public static string PaymentDirectDebit => BaseApiUrl + "api/payments/directdebit";
            public static string PaymentBankRegister => BaseApiUrl + "api/bankaccounts";
            public static string PaymentDeleteBankAccount => BaseApiUrl + "api/bankaccounts/{0}";

            // Direct debit and SmoothPay
            public static string DirectDebitUrl => BaseApiUrl + "api/directdebit";
            public static string SubmitNewDirectDebitUrl => BaseApiUrl + "api/directdebit/payments/{0}";
            public static string SubmitExistingDirectDebitUrl => BaseApiUrl + "api/directdebit/creditcards/{0}";
            public static string SmoothPaytUrl => BaseApiUrl + "api/smoothpay";
            public static string SmoothPaySubmitUrl => BaseApiUrl + "api/smoothpay/setup";

            // Settings
            public static string Settings => BaseApiUrl + "api/settings";
            public static string SettingsPayment => BaseApiUrl + "api/settings/payment";
            public static string PostUserNotifcationSettings => BaseApiUrl + "api/settings/notifications";

            // Message centre: {0} message id
            public static string MessageCentreGetMessageSummary => BaseApiUrl + "api/messages/summary";
            public static string MessageCentreGetMessageList => BaseApiUrl + "api/messages";
            public static string MessageCentreDeleteMessage => BaseApiUrl + "api/messages/{0}";
            public static string MessageCentreReadMessage => BaseApiUrl + "api/messages/{0}/read";
            public static string MessageCentreMessagesReceived => BaseApiUrl + "api/messages/received/{0}";

            // Push notifications: {0} device id
            public static string PostNotificationToken => BaseApiUrl + "api/notifications/token";
            /// <summary>
            /// Deleting puts the device id in the path, while posting a token uses the bare path.
            /// </summary>
            public static string DeleteNotificationToken => BaseApiUrl + "api/notifications/token/{0}";

            // Maintenance and faults
            public static string PlannedMaintenanceUrl => BaseApiUrl + "api/accounts/{0}/maintenance";
            public static string UnPlannedFaultsUrl => BaseApiUrl + "api/faults";
            /// <summary>
            /// The fault list takes no argument; the details URL adds one path argument after
            /// faults.
            /// </summary>
            public static string UnPlannedFaultDetailsUrl => BaseApiUrl + "api/faults/{0}";

            // What's new, feedback, survey, web chat
            public static string WhatsNewURL => BaseApiUrl + "api/whatsnew";
            public static string SubmitTutorialURL => BaseApiUrl + "api/whatsnew/tutorial";
            public static string SubmitWhatsNewURL => BaseApiUrl + "api/whatsnew/seen";
            public static string PostFeedback => BaseApiUrl + "api/feedback";
            public static string SurvetURL => BaseApiUrl + "api/surveys/{0}/activate";
            public static string WebChatAvailable => BaseApiUrl + "api/webchat/available";

            // Pages shown in web views; {0} bill pdf id
            public static string ViewBillPdfUrl => BaseApiUrl + "api/bills/{0}/pdf";
            /// <summary>
            /// These three are page paths under the same base rather than api routes, so they also
            /// depend on the base ending in a slash.
            /// </summary>
            public static string ForgotPasswordUrl => BaseApiUrl + "forgot-password";
            public static string UnrecognisedEmailContactUsUrl => BaseApiUrl + "contact-us";
            public static string MaintenanceAndFaultsFaqUrl => BaseApiUrl + "faq/maintenance-and-faults";

            // Name of the response header that carries a survey id
            public const string SurveyResponseHeaderUUID = "Survey-Response-UUID";
        }
    }
}
