/*
 * HTTP message handler that wraps an inner handler and adds token refresh and retry around each
 * request. A request is sent once; on a 401 it refreshes tokens through a separate HttpClient,
 * sets a Bearer header from the authentication token then in secure storage, and sends the same
 * request again. When sending throws an exception classed as a network error, it sends once more
 * while a per-handler counter, starting at 3, is above zero. Refreshes are serialized across all
 * instances by a static semaphore, and a static timestamp compared with DefaultTokenRefreshGap can
 * let a refresh return true without contacting the server.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.WebResponses.Authentication;
using CustomerMobile.Core.Services.Interfaces;
using MvvmCross;

using Newtonsoft.Json;

namespace CustomerMobile.Core.Services
{
    public class RetryHandler : DelegatingHandler
    {
        protected ISecureStorageService _secureStorageService;
        protected IDiagnosticsService _diagnosticsService;
        protected IDeviceService _deviceService;
        protected IInfoService _infoService;
        protected IAccountInfoService _accountInfoService;

        /// <summary>
        /// Shared by every request through this handler instance and decremented without being
        /// reset by SendAsync, so the three network-error retries are spread over the handler's
        /// lifetime, not granted per request; only the setter changes it otherwise.
        /// </summary>
        private int _retryCounterCount = 3;
        public int RetryCounterCount { get => _retryCounterCount; set => _retryCounterCount = value; }

        public RetryHandler(HttpMessageHandler innerHandler) : base(innerHandler)
        {
            _secureStorageService = Mvx.IoCProvider.Resolve<ISecureStorageService>();
            _diagnosticsService = Mvx.IoCProvider.Resolve<IDiagnosticsService>();
            _deviceService = Mvx.IoCProvider.Resolve<IDeviceService>();
            _infoService = Mvx.IoCProvider.Resolve<IInfoService>();
            _accountInfoService = Mvx.IoCProvider.Resolve<IAccountInfoService>();
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var authorizationHeader = request.Headers.Authorization;
            authorizationHeader = new AuthenticationHeaderValue("Bearer", _secureStorageService.GetValue(StringConstants.Storage.AuthenticationTokenKey));
            HttpResponseMessage response;
            try
            {
                response = await base.SendAsync(request, cancellationToken);

                //Refresh Header
                if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    var refreshTokenHeader = request.Headers.Authorization;
                    refreshTokenHeader = new AuthenticationHeaderValue("Basic", _secureStorageService.GetValue(StringConstants.Storage.RefreshTokenKey));
                    // The current authentication token is also added as a Cookie header on the
                    // request before it is resent.
                    request.Headers.Add("Cookie", _secureStorageService.GetValue(StringConstants.Storage.AuthenticationTokenKey));
                    // The refresh result is not checked, so the retry below runs either way and
                    // uses whatever authentication token is in storage at that moment.
                    await RefreshToken(_secureStorageService.GetValue(StringConstants.Storage.RefreshTokenKey));

                    // Retry the same request but with new Authentication header
                    request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", _secureStorageService.GetValue(StringConstants.Storage.AuthenticationTokenKey));
                    // Only one refresh-and-retry happens per call; a second 401 is returned to the
                    // caller as is.
                    response = await base.SendAsync(request, cancellationToken);
                }
                return response;
            } catch (Exception ex)
            {
                // The retry after an exception is a single plain send with no 401 handling, and
                // any exception it throws propagates.
                if (IsNetworkError(ex) && _retryCounterCount > 0)
                {
                    _retryCounterCount--;
                    return await base.SendAsync(request, cancellationToken);
                }
                // A rethrow with no argument keeps the original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Walks the InnerException chain recursively, returning true at the first
        /// InvalidOperationException, OperationCanceledException (which includes
        /// TaskCanceledException from timeouts) or HttpRequestException. Example: an
        /// AggregateException wrapping an HttpRequestException is false at the top level and true
        /// one level down.
        /// </summary>
        private static bool IsNetworkError(Exception ex)
        {
            if (ex is InvalidOperationException
                || ex is OperationCanceledException
                || ex is HttpRequestException)
                return true;

            return ex.InnerException == null
                ? false
                : IsNetworkError(ex.InnerException);
        }

        /// <summary>
        /// Static, so only one refresh runs at a time across all RetryHandler instances; concurrent
        /// 401s queue here, and later ones can return early through the timestamp check.
        /// </summary>
        private static readonly SemaphoreSlim _syncLock = new SemaphoreSlim(1, 1);
        private static DateTime? _latestTokenRefreshed = null;

        private async Task<bool> RefreshToken(string refToken)
        {
            await _syncLock.WaitAsync();
            try
            {
                if (_latestTokenRefreshed.HasValue && _latestTokenRefreshed.Value > DateTime.Now.AddSeconds(NumberConstants.Storage.DefaultTokenRefreshGap))
                    return true;

                // A fresh HttpClient with the default handler, so the refresh call does not pass
                // through this handler and cannot trigger another refresh.
                var client = new HttpClient();
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", refToken);
                client.DefaultRequestHeaders.Add("Ocp-Apim-Subscription-Key", StringConstants.API.EnvironmentHeaderValue);
                client.DefaultRequestHeaders.Add("AppVersion", _infoService.AppVersionString);
                client.DefaultRequestHeaders.Add("ZUMO-API-VERSION", "2.0.0");
                client.DefaultRequestHeaders.Add("InstallationId", _deviceService.GetDeviceId());

                // POST with no body; the refresh token is sent as the Basic credential set on the
                // client above.
                HttpResponseMessage response = await client.PostAsync(string.Format(StringConstants.Web.RefreshTokenUrl), null);
                // The body is deserialized before the status check, so a non-JSON body throws, is
                // logged, and the method returns false.
                var refreshTokenResponse = JsonConvert.DeserializeObject<RefreshTokenResponse>(await response.Content.ReadAsStringAsync());

                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    // SendAsync reads the new authentication token back from secure storage after
                    // this returns, so the retry depends on StoreAccount writing it there.
                    _accountInfoService.StoreAccount(refreshTokenResponse.AccessToken, refreshTokenResponse.RefreshToken,
                        refreshTokenResponse.WebToken,  refreshTokenResponse.ChatToken, null);

                    _latestTokenRefreshed = DateTime.Now;
                    return true;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                _diagnosticsService.LogError(ex, DiagnosticsErrorType.Exception);
                return false;
            }
            finally
            {
                // Released in finally, so an early return or an exception cannot leave the
                // semaphore held and block later refreshes.
                _syncLock.Release();
            }
        }
    }
}
