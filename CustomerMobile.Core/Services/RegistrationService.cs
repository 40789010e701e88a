/*
 * Wraps the registration, reset-password, set-password and token-validation endpoints on top of
 * BaseWebService's GET and send helpers. Most methods either post a JSON body or call a templated
 * URL, then hand back the raw HTTP status code, leaving the caller to interpret it.
 * ResetPasswordToken instead deserializes the body and pairs it with the status in an
 * EnterCodeModel. Every method catches all exceptions, logs them and returns null, so null means
 * no usable response was obtained, as distinct from any status code.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models.WebResponses.Registration;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.Utilities;
using Newtonsoft.Json;

namespace CustomerMobile.Core.Services
{
    public class RegistrationService : BaseWebService, IRegistrationService
    {
        private IAnalyticsService _analyticsService;
        public RegistrationService(IAnalyticsService analyticsService)
        {
            _analyticsService = analyticsService;
        }

        /// <summary>
        /// The code is inserted into the URL template, and the model is built for any status, so
        /// callers see error payloads together with their status.
        /// </summary>
        public async Task<EnterCodeModel> ResetPasswordToken(string stringCode)
        {
            try
            {
                string url = string.Format(StringConstants.Web.ResetPasswordTokenUrl, stringCode);
                HttpResponseMessage response = await PerformGetAsync(url);

                // The body is deserialized before any status check; a body that is not valid JSON
                // for ResetPasswordTokenResponse throws and the method returns null instead of a
                // model.
                var resetPasswordResponse = JsonConvert.DeserializeObject<ResetPasswordTokenResponse>(await response.Content.ReadAsStringAsync());
                return new EnterCodeModel(resetPasswordResponse, response.StatusCode);
            }
            catch (Exception e)
            {
                LogException(e);
                return null;
            }
        }

        /// <summary>
        /// isRegisterViaCode defaults to false and travels in the body next to the address.
        /// </summary>
        public async Task<HttpStatusCode?> ResendEmail(string email, bool isRegisterViaCode = false)
        {
            try
            {
                // Formatting with no arguments still parses the template, so an unescaped
                // placeholder in it would throw FormatException, which the catch turns into null.
                string url = string.Format(StringConstants.Web.ResendPasswordEmailUrl);
                var request = new ResendEmailRequest()
                {
                    EmailAddress = email,
                    IsRegisterViaCode = isRegisterViaCode
                };
                HttpRequestMessage httpRequest = new HttpRequestMessage(HttpMethod.Post, url);
                httpRequest.Content = new StringContent(JsonConvert.SerializeObject(request),
                    Encoding.UTF8,
                    "application/json");
                HttpResponseMessage response = await PerformSendAsync(httpRequest);
                // The status is returned whatever it is, success or error, and the response body
                // is not read.
                return response.StatusCode;
            }
            catch (Exception e)
            {
                LogException(e);
                return null;
            }
        }

        public async Task<HttpStatusCode?> Registration(string email, string firstname, string lastname, string accountNumber)
        {
            try
            {
                string url = string.Format(StringConstants.Web.RegistrationUrl);
                var request = new RegistrationRequest()
                {
                    EmailAddress = email,
                    AccountNumber = accountNumber,
                    FirstName = firstname,
                    LastName = lastname,
                };

                HttpRequestMessage httpRequest = new HttpRequestMessage(HttpMethod.Post, url);
                httpRequest.Content = new StringContent(JsonConvert.SerializeObject(request),
                    Encoding.UTF8,
                    "application/json");
                HttpResponseMessage response = await PerformSendAsync(httpRequest);
                return response.StatusCode;
            }
            catch (Exception e)
            {
                LogException(e);
                return null;
            }
        }

        public async Task<HttpStatusCode?> SetPassword(string password, string token)
        {
            try
            {
                string url = string.Format(StringConstants.Web.SetPasswordUrl);
                var request = new SetPasswordRequest()
                {
                    Password = password.Base64Encode(),
                    Token = token
                };

                HttpRequestMessage httpRequest = new HttpRequestMessage(HttpMethod.Post, url);
                httpRequest.Content = new StringContent(JsonConvert.SerializeObject(request),
                    Encoding.UTF8,
                    "application/json");
                HttpResponseMessage response = await PerformSendAsync(httpRequest);
                return response.StatusCode;
            }
            catch (Exception e)
            {
                LogException(e);
                return null;
            }
        }

        public async Task<HttpStatusCode?> Validate(string token)
        {
            try
            {
                // The token goes into the URL template, so validation is a plain GET with no body.
                string url = string.Format(StringConstants.Web.ValidateTokenUrl, token);
                HttpResponseMessage response = await PerformGetAsync(url);
                // As in the other methods, a non-null result only means the server answered, not
                // that the token is valid.
                return response.StatusCode;
            }
            catch (Exception e)
            {
                LogException(e);
                return null;
            }
        }
    }
}
