/*
 * Fetches the customer's direct debit details and submits direct debit setups, with mock variants
 * that read embedded JSON resources instead of calling the network. GetDirectDebitAsync checks its
 * cancellation token only before the request and after the body is read, because PerformGetAsync
 * is not given the token; a 502 is turned into a result carrying the server's message. Both submit
 * entry points build a URL and share SubmitSetupDirectDebitAsync, which never returns null: any
 * failure yields an object with Success false. The mock methods wait one second and deserialize a
 * fixed resource regardless of the id passed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models.WebResponses.DirectDebit;
using CustomerMobile.Core.Services.Interfaces;
using Newtonsoft.Json;

namespace CustomerMobile.Core.Services
{
    public class SetupDirectDebitService : BaseWebService, ISetupDirectDebitService
    {
        public async Task<DirectDebitWebResponse> GetDirectDebitAsync(CancellationToken cancellationToken)
        {
            try
            {
                cancellationToken.ThrowIfCancellationRequested();
                var url = StringConstants.Web.DirectDebitUrl;
                var response = await PerformGetAsync(url);
                var jsonResponse = await response.Content.ReadAsStringAsync();
                // Cancellation during the request itself is only noticed here, after the whole
                // body has been read.
                cancellationToken.ThrowIfCancellationRequested();
                var directDebitResponse = JsonConvert.DeserializeObject<DirectDebitWebResponse>(jsonResponse);

                // Deserialization has already run, so a body that is not valid JSON throws before
                // the status is checked and ends in the general catch as null.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return directDebitResponse;
                }
                else if (response.StatusCode == HttpStatusCode.BadGateway)
                {
                    // For 502 the body is read as a flat string-to-string map; a missing "message"
                    // key leaves messageValue null, because TryGetValue sets the out value to its
                    // default on failure.
                    var dictionaryObj = JsonConvert.DeserializeObject<Dictionary<string, string>>(jsonResponse);
                    var messageValue = string.Empty;
                    dictionaryObj.TryGetValue("message", out messageValue);
                    return new DirectDebitWebResponse { ErrorMessage = messageValue };
                }
                else
                {
                    return null;
                }

            }
            catch (OperationCanceledException e)
            {
                // Cancellation asked for by the caller returns null without logging; an
                // OperationCanceledException without it, such as an HttpClient timeout, is logged
                // first.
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

        public async Task<DirectDebitSubmitWebResponse> SubmitNewSetupDirectDebitAsync(int paymentId)
        {
            // The payment id fills the URL template, so the request carries no body.
            var url = string.Format(StringConstants.Web.SubmitNewDirectDebitUrl, paymentId);
            return await SubmitSetupDirectDebitAsync(url);
        }

        public async Task<DirectDebitSubmitWebResponse> SubmitExistingSetupDirectDebitAsync(int creditCardId)
        {
            var url = string.Format(StringConstants.Web.SubmitExistingDirectDebitUrl, creditCardId);
            return await SubmitSetupDirectDebitAsync(url);
        }

        private async Task<DirectDebitSubmitWebResponse> SubmitSetupDirectDebitAsync(string url)
        {
            try
            {
                var response = await PerformPostAsync(url);
                var jsonResponse = await response.Content.ReadAsStringAsync();
                var submitResponse = JsonConvert.DeserializeObject<DirectDebitSubmitWebResponse>(jsonResponse);

                // A 200 whose body deserializes to null is treated like any other failure.
                if (response.StatusCode == HttpStatusCode.OK && submitResponse != null)
                {
                    return submitResponse;
                }

                return new DirectDebitSubmitWebResponse { Success = false };
            }
            catch (Exception ex)
            {
                LogException(ex);
                return new DirectDebitSubmitWebResponse { Success = false };
            }
        }

        /// <summary>
        /// Waits one second, then returns the embedded failure response; paymentId is not used.
        /// </summary>
        public async Task<DirectDebitSubmitWebResponse> MockSubmitNewSetupDirectDebitAsync(int paymentId)
        {
            var assembly = typeof(SetupDirectDebitService).GetTypeInfo().Assembly;
            await Task.Delay(1000);

            // GetManifestResourceStream returns null when the name matches no embedded resource,
            // and StreamReader then throws ArgumentNullException, which is not caught here.
            using (var reader = new StreamReader(assembly.GetManifestResourceStream("CustomerMobile.Core.Mock.direct_debit_submit_failure_response.json")))
            {
                return JsonConvert.DeserializeObject<DirectDebitSubmitWebResponse>(reader.ReadToEnd());
            }
        }

        public async Task<DirectDebitSubmitWebResponse> MockSubmitExistingSetupDirectDebitAsync(int creditCardId)
        {
            // creditCardId is forwarded only to be ignored, so both mock submits return the same
            // response.
            return await MockSubmitNewSetupDirectDebitAsync(creditCardId);
        }

        public async Task<DirectDebitWebResponse> GetMockDirectDebit()
        {
            var assembly = typeof(SetupDirectDebitService).GetTypeInfo().Assembly;
            await Task.Delay(1000);

            // Same loading pattern as the mock submit, reading the existing direct debit resource.
            using (var reader = new StreamReader(assembly.GetManifestResourceStream("CustomerMobile.Core.Mock.direct_debit_existing.json")))
            {
                return JsonConvert.DeserializeObject<DirectDebitWebResponse>(reader.ReadToEnd());
            }
        }
    }
}
