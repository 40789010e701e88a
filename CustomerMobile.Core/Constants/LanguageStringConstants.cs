/*
 * Holds string constants whose values are spelled exactly like their own names. Code can then
 * refer to each text key through an identifier the compiler checks, instead of repeating the
 * literal.
 */
namespace CustomerMobile.Core.Constants
{
    /// <summary>
    /// Because these are const, the compiler copies their values into every assembly that uses
    /// them. Changing a value only takes effect in callers after they are rebuilt.
    /// </summary>
    public static class LanguageStringConstants
    {
        /// <summary>
        /// AlertOkText and Ok are two distinct keys with distinct values, so one cannot stand in
        /// for the other.
        /// </summary>
        public const string AlertOkText = "AlertOkText";
        public const string CodeExpiredBottomLinkText = "CodeExpiredBottomLinkText";
        public const string CodeExpiredBottomTextDescription = "CodeExpiredBottomTextDescription";
        public const string CodeExpiredDescription = "CodeExpiredDescription";
        public const string CodeExpiredReEnterCodeButton = "CodeExpiredReEnterCodeButton";
        public const string CodeExpiredResendCodeButton = "CodeExpiredResendCodeButton";
        public const string CodeExpiredTitle = "CodeExpiredTitle";
        public const string ContactUsTitle = "ContactUsTitle";
        public const string EnterPasswordTitle = "EnterPasswordTitle";
        public const string EnterPasswordTitleSubText = "EnterPasswordTitleSubText";
        public const string GeneralAPIErrorMessage = "GeneralAPIErrorMessage";
        public const string GenericLoadingTitle = "GenericLoadingTitle";
        public const string GetLoginLoadingTitle = "GetLoginLoadingTitle";
        public const string LoadingDashoardTitle = "LoadingDashoardTitle";
        public const string LogInNavigationTitle = "LogInNavigationTitle";
        /// <summary>
        /// Renaming an identifier here leaves its value unchanged unless the string is edited too,
        /// which would break the name-equals-value pattern the whole class follows.
        /// </summary>
        public const string Ok = "Ok";
        public const string PasswordsDescriptionText = "PasswordsDescriptionText";
        public const string RegisterNavigationTitle = "RegisterNavigationTitle";
        public const string SetPasswordLoadingTitle = "SetPasswordLoadingTitle";
        public const string SetPasswordText = "SetPasswordText";
        public const string SubmitButtonTitle = "SubmitButtonTitle";
        public const string TokenExpiryBottomDescriptionText = "TokenExpiryBottomDescriptionText";
        public const string TokenExpiryContactUsLinkText = "TokenExpiryContactUsLinkText";
        public const string TokenExpiryDescriptionText = "TokenExpiryDescriptionText";
        public const string TokenExpiryRegisterLinkText = "TokenExpiryRegisterLinkText";
        public const string TokenExpiryTitle = "TokenExpiryTitle";
    }
}
