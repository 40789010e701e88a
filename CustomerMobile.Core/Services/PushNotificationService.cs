/*
 * Registers and unregisters this device's push notification token with the backend, using the send
 * helper and the fields inherited from BaseWebService. PostNotificationToken builds a JSON body
 * from the platform, the token and the user agent string supplied by the injected device service.
 * DeleteNotificationToken first requires a stored authentication value, then sends a DELETE keyed
 * by the device id, and removes that stored value once the server accepts. Both methods log any
 * exception and return false, so true only ever means an HTTP 200.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models.WebResponses.NotificationToken;
using CustomerMobile.Core.Services.Interfaces;
using MvvmCross;
using Newtonsoft.Json;

namespace CustomerMobile.Core.Services
{
    public class PushNotificationService : BaseWebService, IPushNotificationService
    {
        IPushNotificationDeviceService _pushNotificationDeviceService;
        public PushNotificationService(IPushNotificationDeviceService pushNotificationDeviceService)
        {
            _pushNotificationDeviceService = pushNotificationDeviceService;
        }
        /// <summary>
        /// The user agent is read from the injected device service at call time, so it reflects the
        /// device state when the token is posted.
        /// </summary>
        public async Task<bool> PostNotificationToken(NotificationTokenPlatfrom platform, string notificationToken)
        {
            try
            {
                var request = new PostNotificationTokenRequest()
                {
                    UserAgentString = _pushNotificationDeviceService.GetUserAgentString(),
                    Platform = platform,
                    NotificationToken = notificationToken
                };

                var httpRequest = new HttpRequestMessage(HttpMethod.Post, StringConstants.Web.PostNotificationToken);
                httpRequest.Content = new StringContent(JsonConvert.SerializeObject(request),
                    Encoding.UTF8,
                    "application/json");
                var response = await PerformSendAsync(httpRequest);
                // Only exactly 200 counts as success; any other status, including other 2xx codes
                // such as 204, returns false.
                if (response.StatusCode == HttpStatusCode.OK)
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                LogException(ex);
            }

            return false;
        }

        public async Task<bool> DeleteNotificationToken()
        {
            try
            {
                // Without a stored value the DELETE is never sent and the method reports false.
                if (string.IsNullOrWhiteSpace(_secureStorageService.GetValue("Storage.AuthenticationToken")))
                    return false;

                // The device id fills the URL template, so the server identifies the token to
                // remove by device rather than by token string.
                var url = string.Format(StringConstants.Web.DeleteNotificationToken, _deviceService.GetDeviceId());
                var httpRequest = new HttpRequestMessage(HttpMethod.Delete, url);
                var response = await PerformSendAsync(httpRequest);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // The stored value is removed only after a 200, so a failed call leaves it in
                    // place and a later call still passes the check above.
                    _secureStorageService.Delete("Storage.AuthenticationToken");
                    return true;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                LogException(ex);
            }

            return false;
        }
    }
}
