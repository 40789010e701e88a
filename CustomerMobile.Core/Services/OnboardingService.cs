/*
 * Calls the onboarding and order-tracking endpoints: available install dates, meter reads,
 * confirmation details, meter-read submission, order confirmation, date changes, and tracking by
 * order ID or address. Most methods take a relative endpoint, append it to BaseApiUrl, send it
 * through the BaseWebService helpers, and map failures to null or false after logging.
 * GetConfirmationDetailsAsync and a successful SubmitDateChangeAsync cache the returned attributes
 * and actions in ConfirmationItems and ConfirmationActions, so later readers see the last
 * successful result. Successful confirmations and date changes publish messenger messages that ask
 * listeners to refresh order tracking and, for confirmations, the dashboard.
 */
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Messages;
using CustomerMobile.Core.Models.WebResponses.Onboarding;
using CustomerMobile.Core.Services.Interfaces;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Newtonsoft.Json;
using System;
using System.Text;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Reflection;


namespace CustomerMobile.Core.Services
{
    public class OnboardingService : BaseWebService, IOnboardingService
    {
        /// <summary>
        /// Set only on successful confirmation-detail fetches or date changes; after a failed call
        /// these properties keep their earlier values.
        /// </summary>
        public OnboardingAction[] ConfirmationActions { get; set; }

        public ConfirmationItem[] ConfirmationItems { get; set; }

        /// <summary>
        /// On 200 it returns the parsed body even if that is null; on 502 it returns an object
        /// carrying only the server's "message"; any other status gives null.
        /// </summary>
        public async Task<AvailableDatesWebResponse> GetAvailableDatesAsync(string urlEndPoint, CancellationToken cancellationToken)
        {
            try
            {
                // The token is checked only here and after the body is read; it is not passed to
                // PerformGetAsync, so a cancel during the request lets the request finish and then
                // discards its result.
                cancellationToken.ThrowIfCancellationRequested();

                var getAvailableDatesUrl = $"{StringConstants.Web.BaseApiUrl}{urlEndPoint}";
                var response = await PerformGetAsync(getAvailableDatesUrl);
                var responseString = await response.Content.ReadAsStringAsync();

                cancellationToken.ThrowIfCancellationRequested();

                AvailableDatesWebResponse availableDates = JsonConvert.DeserializeObject<AvailableDatesWebResponse>(responseString);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return availableDates;
                }

                // A 502 body is read as a flat string map, so {"message":"No slots"} yields
                // ErrorMessage "No slots".
                if (response.StatusCode == HttpStatusCode.BadGateway)
                {
                    Dictionary<string, string> errorResponse = JsonConvert.DeserializeObject<Dictionary<string, string>>(responseString);
                    string message = string.Empty;
                    // If the key is absent, TryGetValue sets message to null, so ErrorMessage is
                    // then null rather than empty.
                    errorResponse.TryGetValue("message", out message);

                    return new AvailableDatesWebResponse()
                    {
                        ErrorMessage = message
                    };
                }
                return null;
            }
            catch (OperationCanceledException ex)
            {
                // A cancellation from this caller's token is expected and returns null quietly;
                // any other OperationCanceledException is logged first.
                if (cancellationToken.IsCancellationRequested)
                {
                    return null;
                }

                LogException(ex);
                return null;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns the tracking details for one order, or null when the status is not 200, the body
        /// parses to null, or anything throws.
        /// </summary>
        public async Task<TrackYourOrder> GetOrderTrackingDetailsAsync(string orderId)
        {
            try
            {
                var trackYourOrderUrl = string.Format(StringConstants.Web.TrackYourOrderUrl, orderId);

                var response = await PerformGetAsync(trackYourOrderUrl);
                var data = await response.Content.ReadAsStringAsync();

                var result = JsonConvert.DeserializeObject<TrackYourOrder>(data);

                if (response.StatusCode == HttpStatusCode.OK && result != null)
                {
                    return result;
                }
                return null;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Follows the same steps as GetAvailableDatesAsync: cancellation is checked before and
        /// after the request, the full body is returned on 200, and only the message is returned on
        /// 502.
        /// </summary>
        public async Task<MeterReadsWebResponse> GetMeterReadsAsync(string urlEndPoint, CancellationToken cancellationToken)
        {
            try
            {
                cancellationToken.ThrowIfCancellationRequested();

                var serviceUrl = $"{StringConstants.Web.BaseApiUrl}{urlEndPoint}";
                var response = await PerformGetAsync(serviceUrl);

                var str = await response.Content.ReadAsStringAsync();
                cancellationToken.ThrowIfCancellationRequested();

                MeterReadsWebResponse meterReads = JsonConvert.DeserializeObject<MeterReadsWebResponse>(str);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return meterReads;
                }

                if (response.StatusCode == HttpStatusCode.BadGateway)
                {
                    Dictionary<string, string> errorResponse = JsonConvert.DeserializeObject<Dictionary<string, string>>(str);
                    string message = string.Empty;
                    errorResponse.TryGetValue("message", out message);

                    return new MeterReadsWebResponse()
                    {
                        ErrorMessage = message
                    };
                }

                return null;
            }
            catch (OperationCanceledException ex)
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    return null;
                }

                LogException(ex);
                return null;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }

        public async Task<ConfirmationDetailsWebResponse> GetConfirmationDetailsAsync(string urlEndPoint)
        {
            try
            {
                var serviceUrl = $"{StringConstants.Web.BaseApiUrl}{urlEndPoint}";
                var response = await PerformGetAsync(serviceUrl);

                var data = await response.Content.ReadAsStringAsync();

                var result = JsonConvert.DeserializeObject<ConfirmationDetailsWebResponse>(data);
                if (response.StatusCode == HttpStatusCode.OK && result != null)
                {
                    // These are cached only on success, for later screens that read the
                    // confirmation attributes and actions without fetching them again.
                    ConfirmationItems = result.Attributes;
                    ConfirmationActions = result.Actions;

                    return result;
                }

                return null;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Posts the order ID and the serial-number-to-file-name map as JSON; only a 200 reply
        /// counts as success, so 201 or 204 give false.
        /// </summary>
        public async Task<bool> SubmitMeterReadAsync(string urlEndPoint, string orderId, Dictionary<string, string> serialNumberAndFileNames)
        {
            try
            {
                var serviceUrl = $"{StringConstants.Web.BaseApiUrl}{urlEndPoint}";

                var request = new SubmitMeterReadRequest() { OrderId = orderId, SerialNumberAndFileNames = serialNumberAndFileNames };

                var httpRequest = new HttpRequestMessage(new HttpMethod("POST"), serviceUrl);
                httpRequest.Content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");

                var response = await PerformSendAsync(httpRequest);

                return response.StatusCode == HttpStatusCode.OK;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        public async Task<ConfirmationWebResponse> SubmitConfirmationAsync(string urlEndPoint)
        {
            try
            {
                var serviceUrl = $"{StringConstants.Web.BaseApiUrl}{urlEndPoint}";

                // The PATCH carries no body; the endpoint path alone identifies what is confirmed.
                var httpRequest = new HttpRequestMessage(new HttpMethod("PATCH"), serviceUrl);

                var response = await PerformSendAsync(httpRequest);
                var confirmationResponse = JsonConvert.DeserializeObject<ConfirmationWebResponse>(await response.Content.ReadAsStringAsync());

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // The two refresh messages go out before the result is returned, so
                    // subscribers may start reloading while the caller is still handling the
                    // confirmation; the messenger is resolved from the IoC container on each call.
                    Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new RefreshTrackYourOrderMessage(this));
                    Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new RefreshDashboardFromAPIMessage(this));
                    return confirmationResponse;
                }

                return null;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }

        public async Task<List<TrackYourOrder>> GetAddressServicesTrackingDetailAsync(string address)
        {
            try
            {
                // The address is escaped for the URL, so "A B/C" becomes "A%20B%2FC".
                var trackYourAddressUrl = string.Format(StringConstants.Web.TrackYourAddressUrl, Uri.EscapeDataString(address));

                var response = await PerformGetAsync(trackYourAddressUrl);
                var data = await response.Content.ReadAsStringAsync();

                var result = JsonConvert.DeserializeObject<List<TrackYourOrder>>(data);

                if (response.StatusCode == HttpStatusCode.OK && result != null)
                {
                    return result;
                }
                return null;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }

        public async Task<ConfirmationDetailsWebResponse> SubmitDateChangeAsync(string urlEndPoint, long dateId, int slotOrder)
        {
            try
            {
                var serviceUrl = $"{StringConstants.Web.BaseApiUrl}{urlEndPoint}";

                // The slot order argument is sent in the request's SlotType field.
                var request = new ChangeOrderDateRequest() { DateId = dateId,SlotType = slotOrder };

                var httpRequest = new HttpRequestMessage(new HttpMethod("PATCH"), serviceUrl);
                httpRequest.Content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");

                var response = await PerformSendAsync(httpRequest);

                var responseString = await response.Content.ReadAsStringAsync();
                ConfirmationDetailsWebResponse dateResponse = JsonConvert.DeserializeObject<ConfirmationDetailsWebResponse>(responseString);

                if (response.StatusCode == HttpStatusCode.OK && dateResponse != null)
                {
                    // Only order tracking is asked to refresh here; unlike
                    // SubmitConfirmationAsync, no dashboard refresh message is sent.
                    Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new RefreshTrackYourOrderMessage(this));

                    ConfirmationItems = dateResponse.Attributes;
                    ConfirmationActions = dateResponse.Actions;
                    return dateResponse;
                }

                // A 502 is handled as in GetAvailableDatesAsync, returning just the server
                // message; the cached items and actions stay unchanged.
                if (response.StatusCode == HttpStatusCode.BadGateway)
                {
                    Dictionary<string, string> errorResponse = JsonConvert.DeserializeObject<Dictionary<string, string>>(responseString);
                    string message = string.Empty;
                    errorResponse.TryGetValue("message", out message);

                    return new ConfirmationDetailsWebResponse()
                    {
                        ErrorMessage = message
                    };
                }

                return null;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Builds tracking data from an embedded JSON resource without a network call; a missing
        /// resource makes the StreamReader constructor throw, and nothing here catches that.
        /// </summary>
        public List<TrackYourOrder> GetAccordionMocks()
        {
            var assembly = typeof(OnboardingService).GetTypeInfo().Assembly;
            var result = new List<TrackYourOrder>();
            using (var embeddedResourceStream = new System.IO.StreamReader(assembly.GetManifestResourceStream($"CustomerMobile.Core.Mock.accordion_track_services.json")))
            {
                result = JsonConvert.DeserializeObject<List<TrackYourOrder>>(embeddedResourceStream.ReadToEnd());

            }
            return result;
        }
    }
}
