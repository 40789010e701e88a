/*
 * Reads the customer's SmoothPay arrangement and submits a new one through BaseWebService's GET
 * and send helpers. GetSmoothPayAsync follows the same pattern as the direct debit fetch: 200
 * returns the parsed body, 502 returns an object carrying the server's message, other statuses and
 * failures return null. SubmitSetupSmoothPay posts an anonymous object as JSON and returns Success
 * false instead of null on any failure.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models.WebResponses.SmoothPay;
using CustomerMobile.Core.Services.Interfaces;
using Newtonsoft.Json;

namespace CustomerMobile.Core.Services
{
    public class SmoothPayService : BaseWebService, ISmoothPayService
    {
        public async Task<SmoothPayWebResponse> GetSmoothPayAsync(CancellationToken cancellationToken)
        {
            try
            {
                cancellationToken.ThrowIfCancellationRequested();
                var url = StringConstants.Web.SmoothPaytUrl;
                var response = await PerformGetAsync(url);
                var jsonResponse = await response.Content.ReadAsStringAsync();
                // The token is not passed to PerformGetAsync, so a cancellation during the request
                // is only seen here after the body is read.
                cancellationToken.ThrowIfCancellationRequested();
                var smoothPayResponse = JsonConvert.DeserializeObject<SmoothPayWebResponse>(jsonResponse);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return smoothPayResponse;
                }
                else if (response.StatusCode == HttpStatusCode.BadGateway)
                {
                    // A missing "message" key leaves messageValue null, since TryGetValue
                    // overwrites the initial empty string with default on failure.
                    var dictionaryObj = JsonConvert.DeserializeObject<Dictionary<string, string>>(jsonResponse);
                    var messageValue = string.Empty;
                    dictionaryObj.TryGetValue("message", out messageValue);
                    return new SmoothPayWebResponse { ErrorMessage = messageValue };
                }
                else
                {
                    return null;
                }

            }
            catch (OperationCanceledException e)
            {
                // Caller-requested cancellation returns null without logging; other
                // OperationCanceledExceptions, such as timeouts, are logged first.
                if (cancellationToken.IsCancellationRequested)
                {
                    return null;
                }

                LogException(e);

                return null;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }

        public async Task<SmoothPaySubmitWebResponse> SubmitSetupSmoothPay(
            string paymentFrequency, DateTime date, string bankAccountNumber, string branch, string accountName)
        {
            try
            {
                // Anonymous type property names are serialized as written, so these camelCase
                // names are the JSON field names the server receives; Json.NET writes startDate as
                // an ISO 8601 string by default.
                var request = new
                {
                    paymentFrequency = paymentFrequency,
                    startDate = date,
                    bankAccountNumber = bankAccountNumber,
                    branchCode = branch,
                    accountHolder = accountName
                };
                var httpRequest = new HttpRequestMessage(HttpMethod.Post, StringConstants.Web.SmoothPaySubmitUrl);
                httpRequest.Content = new StringContent(JsonConvert.SerializeObject(request),
                    Encoding.UTF8,
                    "application/json");
                var response = await PerformSendAsync(httpRequest);
                var jsonResponse = await response.Content.ReadAsStringAsync();
                var smoothPay = JsonConvert.DeserializeObject<SmoothPaySubmitWebResponse>(jsonResponse);

                // A 200 whose body deserializes to null falls through to the Success false result.
                if (response.StatusCode == HttpStatusCode.OK && smoothPay != null)
                {
                    return smoothPay;
                }

                return new SmoothPaySubmitWebResponse { Success = false };
            }
            catch (Exception ex)
            {
                LogException(ex);
                return new SmoothPaySubmitWebResponse { Success = false };
            }
        }
    }
}
