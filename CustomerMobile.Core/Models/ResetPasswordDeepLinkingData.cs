/*
 * Holds the email, token and code values for a password-reset deep link.
 */
namespace CustomerMobile.Core.Models
{
    public class ResetPasswordDeepLinkingData
    {
        public string Email { get; set; }
        public string Token { get; set; }
        public string Code { get; set; }
    }
}
