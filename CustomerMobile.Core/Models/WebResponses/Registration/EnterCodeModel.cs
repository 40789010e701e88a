/*
 * Read-only pair of a reset password token response and an HTTP status code, both fixed by the
 * constructor and never changed afterwards.
 */
using System.Net;

namespace CustomerMobile.Core.Models.WebResponses.Registration
{
    public class EnterCodeModel
    {
        public EnterCodeModel(ResetPasswordTokenResponse resetPasswordTokenResponse, HttpStatusCode statusCode)
        {
            ResetPasswordTokenResponse = resetPasswordTokenResponse;
            StatusCode = statusCode;
        }

        public ResetPasswordTokenResponse ResetPasswordTokenResponse { get; }

        public HttpStatusCode StatusCode { get; }
    }
}
