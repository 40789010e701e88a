/*
 * Talks to the message centre endpoints. It reads the message summary and the message list, and
 * marks single messages as deleted, read or received by id. The reads deserialize the JSON body
 * and need both a 200 status and a non-null result. The three per-message calls send no body,
 * ignore the response content and return true only on 200. Every method logs and swallows
 * exceptions, returning null or false. MessageViewModels holds view models for other code and is
 * not used by these methods.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models.WebResponses.MessageCentre;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Notifications;
using Newtonsoft.Json;

namespace CustomerMobile.Core.Services
{
	public class MessageCentreService : BaseWebService, IMessageCentreService
	{
		public NotificationLineItemViewModel[] MessageViewModels { get; set; }

		public async Task<MessageSummary> GetMessageSummaryAsync()
		{
			try
			{
				var url = StringConstants.Web.MessageCentreGetMessageSummary;
				
				var response = await PerformGetAsync(url);
				var responseString = await response.Content.ReadAsStringAsync();
				var modelResponse = JsonConvert.DeserializeObject<MessageSummary>(responseString);


                // A 200 whose body is the JSON literal null still returns null, so callers cannot
                // tell that reply apart from a failure.
                if (response.StatusCode == HttpStatusCode.OK && modelResponse != null)
				{
					return modelResponse;
				}

				return null;
			}
			catch (Exception ex)
			{
				LogException(ex);
				return null;
			}
		}

		public async Task<Message[]> GetMessageListAsync()
		{
			try
			{
				var url = StringConstants.Web.MessageCentreGetMessageList;
                var response = await PerformGetAsync(url);
				var responseString = await response.Content.ReadAsStringAsync();
				var modelResponse = JsonConvert.DeserializeObject<Message[]>(responseString);

				if (response.StatusCode == HttpStatusCode.OK && modelResponse != null)
				{
					return modelResponse;
				}

				return null;
			}
			catch (Exception ex)
			{
				LogException(ex);
				return null;
			}
		}

        public async Task<bool> DeleteMessageAsync(long messageId)
        {
            try
            {
                var url = string.Format(StringConstants.Web.MessageCentreDeleteMessage, messageId);

                var requestMessage = new HttpRequestMessage(HttpMethod.Delete, url);

                var response = await PerformSendAsync(requestMessage);

                return response.StatusCode == HttpStatusCode.OK;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        public async Task<bool> ReadMessageAsync(long messageId)
        {
            try
            {
                var url = string.Format(StringConstants.Web.MessageCentreReadMessage, messageId);

                // PATCH is built from its method name string, and the request has no content, so
                // only the id in the URL says which message is marked read.
                var requestMessage = new HttpRequestMessage(new HttpMethod("PATCH"), url);

                var response = await PerformSendAsync(requestMessage);

                return response.StatusCode == HttpStatusCode.OK;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

		public async Task<bool> MessagesReceived(long messageId)
		{
			try
			{
				var url = string.Format(StringConstants.Web.MessageCentreMessagesReceived, messageId);

				// Uses the same bodiless PATCH pattern as ReadMessageAsync, against the
				// received-message URL template.
				var requestMessage = new HttpRequestMessage(new HttpMethod("PATCH"), url);

				var response = await PerformSendAsync(requestMessage);

				return response.StatusCode == HttpStatusCode.OK;
			}
			catch (Exception ex)
			{
				LogException(ex);
				return false;
			}
		}
	}
}
