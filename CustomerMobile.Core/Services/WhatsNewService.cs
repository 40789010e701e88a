/*
 * Fetches the What's New payload as raw JSON. It also posts a tutorial submission and sends a
 * PATCH with a list of notification ids. Each of these has a variant that reads an embedded JSON
 * file or waits a second and reports success. Every network method logs and absorbs exceptions,
 * returning null or false, and counts only one status code as success.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models.WebResponses.WhatsNew;
using CustomerMobile.Core.Services.Interfaces;
using Newtonsoft.Json;

namespace CustomerMobile.Core.Services
{
	public class WhatsNewService : BaseWebService, IWhatsNewService
	{
        public async Task<string> GetWhatsNewAsync(CancellationToken? cancellationToken = null)
        {
            try
            {
                // Cancellation is checked only before the request and after the body is read. The
                // request itself is not given the token, so a cancel during the request takes
                // effect only once it finishes.
                cancellationToken?.ThrowIfCancellationRequested();

                var url = StringConstants.Web.WhatsNewURL;

                var response = await PerformGetAsync(url);
                var json = await response.Content.ReadAsStringAsync();

                cancellationToken?.ThrowIfCancellationRequested();

                // Only a 200 response returns the JSON. A 204 and every other status both return
                // null.
                if(response.StatusCode == HttpStatusCode.OK)
                {
                    return json;
                }
                else if(response.StatusCode == HttpStatusCode.NoContent)
                {
                    return null;
                }
                else
                {
                    var status = response.StatusCode;
                    return null;
                }
            }
            catch(OperationCanceledException e) when(cancellationToken?.IsCancellationRequested == true)
            {
                return null;
            }
            catch(Exception e)
            {
                LogException(e);
                return null;
            }
        }

        /// <summary>
        /// Returns the embedded JSON text. The method is async but awaits nothing, so it runs
        /// synchronously.
        /// </summary>
        public async Task<string> GetWhatsNewMocks()
        {
            var assembly = typeof(WhatsNewService).GetTypeInfo().Assembly;

            WhatsNewWebResponse whatsNewWebResponse = new WhatsNewWebResponse();
            // The manifest name must match the embedded resource exactly. If the resource is
            // absent, the stream is null and the StreamReader constructor throws.
            using (Stream stream = assembly.GetManifestResourceStream("CustomerMobile.Core.Mock.WhatsNew.json"))
            {
                using (StreamReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }
        public async Task<bool> SubmitTutorial()
        {
            try
            {
                // The request is built with no content set before it is posted to the tutorial
                // URL.
                HttpRequestMessage postRequest = new HttpRequestMessage(HttpMethod.Post, StringConstants.Web.SubmitTutorialURL);

                HttpResponseMessage response = await PerformSendAsync(postRequest);

                var responseContent = response.Content;

                // Success means 202 Accepted, so 200 or 204 count as failure.
                return response.StatusCode == HttpStatusCode.Accepted;
            }
            catch (Exception e)
            {
                LogException(e);
                return false;
            }
        }
        public async Task<bool> SubmitTutorialMock()
        {
            // Waits one second and always reports success without making any network call.
            await Task.Delay(1000);
            return true;
        }

        public async Task<bool> SubmitWhatsNew(int[] NotificationIds)
        {
            try
            {

                // Wraps the ids so the body is {"ids": [...]}. Json.NET includes nulls by default,
                // so a null array is sent as ids: null.
                WhatsNewFeauresNotificationIds ids = new WhatsNewFeauresNotificationIds();
                ids.Ids = NotificationIds;

                HttpRequestMessage httpRequestMessage = new HttpRequestMessage(new HttpMethod("PATCH"), StringConstants.Web.SubmitWhatsNewURL);

                httpRequestMessage.Content = new StringContent(JsonConvert.SerializeObject(ids), System.Text.Encoding.UTF8, "application/json");
                
                HttpResponseMessage response = await PerformSendAsync(httpRequestMessage);

                var responseContent = response.Content;

                // As in SubmitTutorial, only 202 Accepted counts as success.
                return response.StatusCode == HttpStatusCode.Accepted;
            }
            catch (Exception e)
            {
                LogException(e);
                return false;
            }
        }
        public async Task<bool> SubmitWhatsNewMock()
        {
            // Waits one second and returns true, like SubmitTutorialMock.
            await Task.Delay(1000);
            return true;
        }
    }
}
