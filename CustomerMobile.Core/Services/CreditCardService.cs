/*
 * Wraps the customer's saved-card endpoints for listing, deleting and saving a card. Each call
 * builds its URL from a template in StringConstants.Web and sends it through the base class's
 * request helpers. Every method catches any exception, logs it with LogException and returns a
 * failure value (false or null) instead of throwing, so callers must check the result. The
 * customer-scoped calls read CurrentCustomerNumber at call time, so it must be set before they
 * run.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models.WebResponses.CreditCard;
using CustomerMobile.Core.Services.Interfaces;
using Newtonsoft.Json;

namespace CustomerMobile.Core.Services
{
	public class CreditCardService : BaseWebService, ICreditCardService
	{
		private IAccountInfoService _accountInfoService;
		private IAnalyticsService _analyticsService;

        public CreditCardService(IAccountInfoService accountInfoService, IDeviceService deviceService, IAnalyticsService analyticsService)
        {
			_accountInfoService = accountInfoService;
			_deviceService = deviceService;

			_analyticsService = analyticsService;
        }

		public async Task<bool> DeleteCreditCard(int creditCardId)
		{
			try
			{
				var url = string.Format(StringConstants.Web.DeleteCreditCard, _accountInfoService.CurrentCustomerNumber, creditCardId);
				var response = await PerformDeleteAsync(url);
				await response.Content.ReadAsStringAsync();

				// Only a 200 counts as a deletion; any other status returns false and no analytics
				// event is tracked.
				if (response.StatusCode == HttpStatusCode.OK)
				{
					_analyticsService.TrackEvent("delete_cc");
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

		public async Task<CreditCard[]> GetAllCreditCards(bool includeExpired)
		{
			try
			{
                var url = string.Format(StringConstants.Web.GetAllCreditCards, _accountInfoService.CurrentCustomerNumber);

				// With includeExpired true the bool interpolates as "True", so the query becomes
				// "?includeExpiredCreditCards=True"; false sends no parameter at all.
				if(includeExpired)
                {
					url += $"?includeExpiredCreditCards={includeExpired}";
                }

				var response = await PerformGetAsync(url);

				var responseString = await response.Content.ReadAsStringAsync();
				var modelResponse = JsonConvert.DeserializeObject<CreditCardsResponse>(responseString);

				// A 200 whose body deserializes to null still yields null, which is the same value
				// callers get for any failure.
				if (response.StatusCode == HttpStatusCode.OK && modelResponse != null)
				{
					return modelResponse.CreditCards;
				}

				return null;
			}
			catch (Exception ex)
			{
				LogException(ex);
				return null;
			}
		}

    	public async Task<string> SaveCreditCard(int paymentId)
		{
			try
			{
                var url = string.Format(StringConstants.Web.SaveCreditCard, paymentId);
				var requestMessage = new HttpRequestMessage(HttpMethod.Post, url);

				var response = await PerformSendAsync(requestMessage);

				var responseString = await response.Content.ReadAsStringAsync();

				// Returns the literal "success" on 200, the server's first error message on 406,
				// and null for any other status or exception, so callers tell the outcomes apart
				// by the string value.
				if (response.StatusCode == HttpStatusCode.OK)
				{
					JsonConvert.DeserializeObject<CreditCard>(responseString);
					return "success";
				}
				else if (response.StatusCode == HttpStatusCode.NotAcceptable)
				{
					// A 406 carries an error body whose first message is returned for display; an
					// empty Message array throws into the catch and the method gives null.
					var errorResponse = JsonConvert.DeserializeObject<AddCreditCardErrorResponse>(responseString);
					return errorResponse.Message[0];
				}

				return null;
			}
			catch (Exception ex)
			{
				LogException(ex);
				return null;
			}
		}
	}
}
