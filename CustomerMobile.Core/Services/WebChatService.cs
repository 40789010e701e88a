/*
 * Asks the server whether web chat is available, but only when an authentication token is stored.
 * It reports false on any failure.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models.WebResponses.WebChat;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.Utilities;
using Newtonsoft.Json;

namespace CustomerMobile.Core.Services
{
    public class WebChatService : BaseWebService, IWebChatService
    {
        public async Task<bool> IsWebChatAvailable()
        {
            try
            {
                // A missing or blank stored token returns false before any request, so the
                // endpoint is never called without one.
                if (string.IsNullOrWhiteSpace(_secureStorageService.GetValue("Storage.AuthenticationToken")))
					return false;

                // Prepares the authenticated client in BaseWebService before the GET is made.
                CreateAuthenticatedHttpClient();

                // check if chat is available

                var url = StringConstants.Web.WebChatAvailable;

                var response = await PerformGetAsync(url);

                var data = await response.Content.ReadAsStringAsync();

                // The body is parsed before the status is checked. A body that is not valid JSON
                // therefore throws, ends in the catch and returns false.
                WebChatStatusWebResponse webChatAvailabilityResponse = JsonConvert.DeserializeObject<WebChatStatusWebResponse>(data);

                // Returns true only when the status is 200 and the available value is true. A null
                // or false value gives false.
                return response.StatusCode == HttpStatusCode.OK && webChatAvailabilityResponse.IsChatAvailable == true;
            }
            catch (Exception e)
            {
                LogException(e);
                return false;
            }
        }
    }
}
