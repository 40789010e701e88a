/*
 * Sends a star rating and free-text feedback for the selected account as a JSON POST and reports
 * the outcome as a boolean. An analytics event is tracked only on a 200 response. All errors,
 * including network failures, are logged and returned as false.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models.WebResponses.Feedback;
using CustomerMobile.Core.Services.Interfaces;
using Newtonsoft.Json;

namespace CustomerMobile.Core.Services
{
	public class FeedbackService : BaseWebService, IFeedbackService
	{
        private IAccountInfoService _accountInfoService;
        private IAnalyticsService _analyticsService;

        public FeedbackService(IAccountInfoService accountInfoService, IAnalyticsService analyticsService)
        {
            _accountInfoService = accountInfoService;            
            _analyticsService = analyticsService;
        }

        public async Task<bool> PostFeebackAsync(int rating, string feedbackText)
		{
			try
			{
                // The account number is read from secure storage and parsed with Int64.Parse; a
                // missing or non-numeric value throws, and the method returns false without
                // sending anything.
                var accountNumber = _secureStorageService.GetValue("Storage.SelectedAccountNumber");
                var url = StringConstants.Web.PostFeedback;
                var data = new PostFeedbackRequest
                {
                    StarRating = rating,
                    FeedBack = feedbackText,
                    AccountNumber = Int64.Parse(accountNumber)
                };

				var requestMessage = new HttpRequestMessage(HttpMethod.Post, url);
				// The body is the request object serialized by Json.NET as UTF-8 with an
				// application/json content type.
				requestMessage.Content = new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json");

				var response = await PerformSendAsync(requestMessage);

				var responseString = await response.Content.ReadAsStringAsync();

				if (response.StatusCode == HttpStatusCode.OK)
				{
                    _analyticsService.TrackEvent("feedback_submit");
                    return true;
				}
				else
				{
					return false;
				}
			}
			catch (Exception ex)
			{
				LogException(ex);
				return false;
			}
		}
	}
}
