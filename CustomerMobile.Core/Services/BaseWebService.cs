/*
 * Base class for the app's web services: it resolves shared services from the MvvmCross container
 * and wraps HTTP calls with authentication headers, timing, error reporting and maintenance
 * detection. Each Perform helper builds a fresh authenticated client, times the request, logs the
 * duration, reports unexpected status codes, and updates the shared maintenance flag before
 * handing the raw response back, so callers still check the status themselves.
 * CheckNotDownForMaintenance reads a 503 body into the maintenance mode service and can show an
 * alert, optionally with a store link. Smaller helpers check connectivity, log exceptions, read
 * streams and parse 409 conflict bodies.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Messages;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.Models.WebResponses.Maintenance;
using CustomerMobile.Core.Services.Interfaces;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using Newtonsoft.Json;

namespace CustomerMobile.Core.Services
{
    public class BaseWebService : IBaseWebService
    {
        /// <summary>
        /// Protected fields are shared with derived services; the last two fields are private and
        /// used only inside this class.
        /// </summary>
        protected IReachabilityService _reachabilityService;
        protected IAlertService _alertService;
        protected ILocalizableStringsService _localizableStringsService;
        protected IMvxMessenger _messenger;
        protected ISecureStorageService _secureStorageService;
        protected IDeviceService _deviceService;
        protected IDiagnosticsService _diagnosticsService;
        protected IMaintenanceModeService _maintenanceModeService;
        protected IInfoService _infoService;
        IExternalBrowserService _externalBrowserService;
        ILoadingAnimationService _loadingAnimationService;
        /// <summary>
        /// Every dependency comes from the IoC container at construction, so all these services
        /// must be registered before any derived service is created.
        /// </summary>
        public BaseWebService()
        {
            _reachabilityService = Mvx.IoCProvider.Resolve<IReachabilityService>();
            _alertService = Mvx.IoCProvider.Resolve<IAlertService>();
            _localizableStringsService = Mvx.IoCProvider.Resolve<ILocalizableStringsService>();
            _messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();
            _secureStorageService = Mvx.IoCProvider.Resolve<ISecureStorageService>();
            _deviceService = Mvx.IoCProvider.Resolve<IDeviceService>();
            _diagnosticsService = Mvx.IoCProvider.Resolve<IDiagnosticsService>();
            _maintenanceModeService = Mvx.IoCProvider.Resolve<IMaintenanceModeService>();
            _infoService = Mvx.IoCProvider.Resolve<IInfoService>();
            _externalBrowserService = Mvx.IoCProvider.Resolve<IExternalBrowserService>();
            _loadingAnimationService = Mvx.IoCProvider.Resolve<ILoadingAnimationService>();
        }

        /// <summary>
        /// Checks Internet connection and displays alert if no connection
        /// </summary>
        /// <returns>If there was Internet connection</returns>
        public bool CheckConnection(IMvxCommand onNoInternetConnection = null)
        {
            // The alert shows only when offline; onNoInternetConnection is its completion command
            // and may be null.
            bool isConnected = _reachabilityService.IsInternetReachable();
            if (!isConnected)
            {
                _alertService.DisplayAlertWithCompletionBlock(
                    _localizableStringsService.GetStringForKey("NoInternet"),
                    _localizableStringsService.GetStringForKey("PleaseConnect"),
                    _localizableStringsService.GetStringForKey("Ok"), onNoInternetConnection);
            }

            return isConnected;
        }

        protected HttpClient CreateAuthenticatedHttpClient()
        {
            // The token is read once here, so a client created before a token renewal keeps
            // sending the old one.
            string authenticationToken = _secureStorageService.GetValue("Storage.AuthenticationToken");

            var httpInterceptor = new HttpInterceptor(Mvx.IoCProvider.Resolve<ISurveyManagerService>(), Mvx.IoCProvider.Resolve<ITokenManagerService>(), Mvx.IoCProvider.Resolve<IDiagnosticsService>());

            // RetryHandler is the outer handler with the interceptor inside it; a new client and
            // handler chain is built for every request.
            HttpClient client = new HttpClient(new RetryHandler(httpInterceptor));
            // HttpClient cancels requests taking longer than two minutes with a
            // TaskCanceledException.
            client.Timeout = TimeSpan.FromMinutes(2);

            client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", authenticationToken);
            client.DefaultRequestHeaders.Add("ZUMO-API-VERSION", "2.0.0");
            client.DefaultRequestHeaders.Add("InstallationId", _deviceService.GetDeviceId());
            client.DefaultRequestHeaders.Add("Ocp-Apim-Subscription-Key", StringConstants.API.EnvironmentHeaderValue);
            client.DefaultRequestHeaders.Add("AppVersion", _infoService.AppVersionString);

            return client;
        }

        /// <summary>
        /// Exceptions go to diagnostics under the Exception error type, separate from the API type
        /// used for status reports.
        /// </summary>
        protected void LogException(Exception e)
        {
            _diagnosticsService.LogError(e, DiagnosticsErrorType.Exception);
        }
        protected static T DeserializeJsonFromStream<T>(Stream stream)
        {
            // Null or unreadable streams yield default(T) instead of throwing; otherwise the
            // reader disposes the stream when done.
            if (stream == null || stream.CanRead == false)
                return default(T);

            using (var sr = new StreamReader(stream))
            using (var jtr = new JsonTextReader(sr))
            {
                var jr = new JsonSerializer();
                return jr.Deserialize<T>(jtr);
            }
        }
        protected static async Task<string> StreamToStringAsync(Stream stream)
        {
            string content = null;

            // Returns null, not an empty string, for a null stream; the stream is disposed after
            // reading.
            if (stream != null)
            {
                using (var sr = new StreamReader(stream))
                {
                    content = await sr.ReadToEndAsync();
                }
            }

            return content;
        }

        protected async Task<ConflictApiResponse> CheckIfConflict(HttpResponseMessage response)
        {
            // Only a 409 response produces a parsed ConflictApiResponse; 200 and every other
            // status give null, so null does not imply success.
            if (response.StatusCode == HttpStatusCode.OK)
            {
                return null;
            }
            else if (response.StatusCode == HttpStatusCode.Conflict) // Stale
            {
                string responseString = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<ConflictApiResponse>(responseString);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Checks the response to see if the app is not down for maintenance
        /// </summary>
        /// <param name="response"> The <see cref="HttpResponseMessage"/> from a request</param>
        /// <param name="displayAlert">Whether to show an alert if the app is down for maintenance</param>
        /// <returns>Whether the app is not down for maintenance</returns>
        protected async Task<bool> CheckNotDownForMaintenance(HttpResponseMessage response, bool displayAlert = false, bool forLogin = false)
        {
            // The flag is set from the status code first, so it is updated even when the token
            // branch below returns early.
            _maintenanceModeService.IsDownForMaintenance = response.StatusCode == HttpStatusCode.ServiceUnavailable;

            if (Mvx.IoCProvider.Resolve<ITokenManagerService>().IsTokenExpired)
            {
                // With an expired token no alert is shown; login calls pass forLogin true and
                // carry on, other calls get false.
                return forLogin;
            }
            else if (_maintenanceModeService.IsDownForMaintenance)
            {
                // The 503 body is parsed as a maintenance response; a body that is not valid JSON
                // throws from here to the caller.
                var responseContent = await response.Content.ReadAsStringAsync();
                ServerMaintenanceWebResponse responseObject = JsonConvert.DeserializeObject<ServerMaintenanceWebResponse>(responseContent);

                // Stops the loading animation on every 503, whether or not an alert follows.
                _loadingAnimationService.Stop();

                // Offline is nullable; only an explicit true copies the server's title, message
                // and store links into the maintenance service.
                if (responseObject != null && responseObject.Offline != null && (bool)responseObject.Offline)
                {
                    _maintenanceModeService.MaintenanceTitle = responseObject.Title;
                    _maintenanceModeService.MaintenanceMessage = responseObject.Message;
                    _maintenanceModeService.IsStoreLink = responseObject.IsStoreLink;
                    _maintenanceModeService.iOSAppStorelURL = responseObject.iOSAppStorelURL;
                    _maintenanceModeService.AndroidPlayStorelURL = responseObject.AndroidPlayStorelURL;

                    if (displayAlert)
                    {
                        // With IsStoreLink true the alert gets a neutral button that opens the App
                        // Store URL when the platform is "ios" and the Play Store URL otherwise.
                        if (_maintenanceModeService.IsStoreLink != null && (bool)_maintenanceModeService.IsStoreLink)
                        {
                            _alertService.DisplayAlertWithNeutralButton(
                                responseObject.Title, 
                                responseObject.Message, 
                                neutralButtonTitle: _localizableStringsService.GetStringForKey("UpdateToStoreButtonTitle"),
                                confirmButtonTitle: _localizableStringsService.GetStringForKey("AlertOkText"),
                                cancelButtonTitle: null,
                                completion: new MvxCommand(() => { }),
                                neutralButtonCommand: new MvxCommand(() => _externalBrowserService.OpenUrl(_deviceService.GetPlatform() == "ios" ? responseObject.iOSAppStorelURL : responseObject.AndroidPlayStorelURL)));
                        }
                        else
                        {
                            _alertService.DisplayAlert(responseObject.Title, responseObject.Message, _localizableStringsService.GetStringForKey("AlertOkText"));
                        }
                    }
                }
                else
                {
                    // A 503 whose body is missing or lacks an Offline value of true shows the
                    // general error alert even when displayAlert is false.
                    _alertService.DisplayAlert(null, _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"), _localizableStringsService.GetStringForKey("AlertOkText"));
                }
            }

            // Example: a 503 gives false whether or not it carried maintenance details; any other
            // status gives true.
            return !_maintenanceModeService.IsDownForMaintenance;
        }

        protected void LogNetworkCallTime(string callDescription, long responseTime)
        {
            _diagnosticsService.LogNetworkCall(callDescription, responseTime);
        }

        protected async Task<HttpResponseMessage> PerformPostAsync(HttpClient client, string url)
        {
            Stopwatch stopWatch = Stopwatch.StartNew();
            var response = await client.PostAsync(url, null);
            stopWatch.Stop();
            // Time is measured around the network call only, in milliseconds, and logged as "POST"
            // followed by the URL.
            LogNetworkCallTime($"POST {url}", stopWatch.ElapsedMilliseconds);

            ReportIfNon200Status(response, url);
            // The result is discarded, but the call still updates the maintenance flag; no alert
            // is shown except the general error on a 503 without maintenance details.
            await CheckNotDownForMaintenance(response, false);

            return response;
        }

        protected async Task<HttpResponseMessage> PerformPostAsync(string url)
        {
            // Uses a fresh authenticated client, so the bearer token stored at call time is sent.
            return await PerformPostAsync(CreateAuthenticatedHttpClient(), url);
        }

        protected async Task<HttpResponseMessage> PerformPutAsync(string url)
        {
            var client = CreateAuthenticatedHttpClient();
            Stopwatch stopWatch = Stopwatch.StartNew();
            // Sends no body, like the POST helper.
            var response = await client.PutAsync(url, null);
            stopWatch.Stop();
            LogNetworkCallTime($"PUT {url}", stopWatch.ElapsedMilliseconds);

            ReportIfNon200Status(response, url);
            await CheckNotDownForMaintenance(response, false);

            return response;
        }


        protected async Task<HttpResponseMessage> PerformGetAsync(string url)
        {
            var client = CreateAuthenticatedHttpClient();
            Stopwatch stopWatch = Stopwatch.StartNew();
            var response = await client.GetAsync(url);
            stopWatch.Stop();
            LogNetworkCallTime($"GET {url}", stopWatch.ElapsedMilliseconds);

            ReportIfNon200Status(response, url);
            await CheckNotDownForMaintenance(response, false);

            return response;
        }

        protected async Task<HttpResponseMessage> PerformSendAsync(HttpRequestMessage message)
        {
            var client = CreateAuthenticatedHttpClient();
            Stopwatch stopWatch = Stopwatch.StartNew();
            // The caller supplies the message, and HttpClient allows a given request message to be
            // sent only once.
            var response = await client.SendAsync(message);
            stopWatch.Stop();
            // Logged under the request's own method and full URI.
            LogNetworkCallTime($"{message.Method.Method} {message.RequestUri.ToString()}", stopWatch.ElapsedMilliseconds);

            ReportIfNon200Status(response, message.RequestUri.ToString());
            await CheckNotDownForMaintenance(response, false);

            return response;
        }

        protected async Task<HttpResponseMessage> PerformDeleteAsync(string url)
        {
            var client = CreateAuthenticatedHttpClient();
            Stopwatch stopWatch = Stopwatch.StartNew();
            var response = await client.DeleteAsync(url);
            stopWatch.Stop();
            LogNetworkCallTime($"DELETE {url}", stopWatch.ElapsedMilliseconds);

            ReportIfNon200Status(response, url);
            await CheckNotDownForMaintenance(response, false);

            return response;
        }

        void ReportIfNon200Status(HttpResponseMessage response, string url)
        {
            // 200, 204 and 401 are treated as expected; for example a 404 or 500 is logged as an
            // API error with the response text and URL.
            if (response.StatusCode != HttpStatusCode.OK && response.StatusCode != HttpStatusCode.NoContent && response.StatusCode != HttpStatusCode.Unauthorized)
            {
                _diagnosticsService.LogError(new Exception($"Status Code: {response.ToString()}, For URL: {url}"), DiagnosticsErrorType.API);
            }
        }
    }
}
