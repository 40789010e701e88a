/*
 * Handles login, token renewal and logout against the web API, and records the logged-in state in
 * secure storage. LogIn sends Basic credentials, checks for maintenance, and on a 200 response
 * clears cached account data and hands the returned tokens to the account info service, which
 * stores them; failures map status codes to localized alerts and analytics events. RenewToken
 * replaces the stored tokens when the server returns 200. DestroyTokenAndForceLogOut ends the
 * session: it starts the server logout, deletes stored keys and cached accounts, cleans push
 * storage, and publishes an UnauthenticatedMessage so the UI can return to login.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Messages;
using CustomerMobile.Core.Models.WebResponses.Authentication;
using CustomerMobile.Core.Services.Interfaces;
using MvvmCross;
using Newtonsoft.Json;

namespace CustomerMobile.Core.Services
{
	public class AuthenticationService : BaseWebService, IAuthenticationService
    {
         IPushNotificationService _pushNotificationService;
        IPushNotificationDeviceService _pushNotificationDeviceService;
        IAnalyticsService _analyticsService;
        IAppPreferencesService _preferencesService;
        
        public AuthenticationService(IPushNotificationService pushNotificationService, IPushNotificationDeviceService pushNotificationDeviceService, IAnalyticsService analyticsService, IAppPreferencesService preferencesService)
        {
            _pushNotificationService = pushNotificationService;
            _pushNotificationDeviceService = pushNotificationDeviceService;
            _analyticsService = analyticsService;
            _preferencesService = preferencesService;
        }

        public bool IsLoggedIn()
        {
            string isLoggedInString = _secureStorageService.GetValue("Storage.IsUserLoggedInKey");
            // Only the exact string "true" counts; a missing, blank or other value means logged
            // out.
            return !string.IsNullOrWhiteSpace(isLoggedInString) && isLoggedInString == "true";
        }

        public bool HasUserRegistered()
        {
            // Read from app preferences rather than secure storage, so it is not among the keys
            // DeleteStoredValues removes.
            string hasUserRegisteredString = _preferencesService.Get("Storage.HasUserRegisteredKey");
            return !string.IsNullOrWhiteSpace(hasUserRegisteredString) && hasUserRegisteredString == "true";
        }

        /// <summary>
        /// Call the API
        /// </summary>
        public async Task<bool> LogIn(string username, string password, bool isShowErrorAlert = true)
        {
            bool success = false;
            try
            {
                // Identifies the diagnostics user by username before any request, with no customer
                // number yet.
                _diagnosticsService.SetUser(username, null, null);
                // Unlike CreateAuthenticatedHttpClient, this client carries Basic credentials
                // instead of a bearer token, has no RetryHandler and keeps the default timeout.
                HttpInterceptor httpInterceptor = new HttpInterceptor(Mvx.IoCProvider.Resolve<ISurveyManagerService>(), Mvx.IoCProvider.Resolve<ITokenManagerService>(), Mvx.IoCProvider.Resolve<IDiagnosticsService>());

                var client = new HttpClient(httpInterceptor);
                // Credentials are joined as "username:password", UTF-8 encoded and then Base64
                // encoded for the Basic scheme.
                var authenticationString = $"{username}:{password}";
                var base64EncodedAuthenticationString = Convert.ToBase64String(Encoding.UTF8.GetBytes(authenticationString));

                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", base64EncodedAuthenticationString);
                client.DefaultRequestHeaders.Add("Ocp-Apim-Subscription-Key", StringConstants.API.EnvironmentHeaderValue);
                client.DefaultRequestHeaders.Add("AppVersion", _infoService.AppVersionString);
                client.DefaultRequestHeaders.Add("ZUMO-API-VERSION", "2.0.0");
                client.DefaultRequestHeaders.Add("InstallationId", _deviceService.GetDeviceId());

                var response = await PerformPostAsync(client, StringConstants.Web.LogInUrl);

                // PerformPostAsync already ran this check without an alert; this second call shows
                // the maintenance alert and, with forLogin true, continues even when the token
                // manager reports an expired token.
                if(await CheckNotDownForMaintenance(response, true, true))
                {
                    var content = await response.Content.ReadAsStringAsync();
                    // The body is parsed before the status is checked, but responseObject is only
                    // read on the 200 path.
                    Auth2LoginResponse responseObject = JsonConvert.DeserializeObject<Auth2LoginResponse>(content);
                    if (response.StatusCode == HttpStatusCode.OK) // 200 - all the fields we need for the app are returned
                    {
                        success = true;

                        var accountInfoService = Mvx.IoCProvider.Resolve<IAccountInfoService>();

                        // Clears any previous user's cached state before StoreAccount writes the
                        // new tokens.
                        RemoveDetails();
                        accountInfoService.StoreAccount(responseObject.AccessToken, responseObject.RefreshToken, responseObject.WebToken, responseObject.ChatToken, username);

                        // Request remote push notification permissions
                        Mvx.IoCProvider.Resolve<IPushNotificationDeviceService>().RequestRemotePushNotificationPermissions();
                    }
                    else
                    {
                        // Status codes map to messages: 401 wrong credentials, 403 no authority,
                        // 406 account locked, anything else a general login error.
                        if (isShowErrorAlert)
                        {
                            string message = "";

                            if (response.StatusCode == HttpStatusCode.Unauthorized)
                            {
                                message = _localizableStringsService.GetStringForKey("UsernameOrPasswordIncorrect");
                            }
                            else if (response.StatusCode == HttpStatusCode.Forbidden)
                            {
                                message = _localizableStringsService.GetStringForKey("DoNotHaveAuthority");
                            }
                            else if (response.StatusCode == HttpStatusCode.NotAcceptable)
                            {
                                message = _localizableStringsService.GetStringForKey("AccountLocked");
                            }
                            else
                            {
                                message = _localizableStringsService.GetStringForKey("ErrorLoggingIn");
                            }

                            _alertService.DisplayAlert(null, message,
                                _localizableStringsService.GetStringForKey("Ok"));
                        }
                        else
                        {
                            // With alerts off the method returns here, so no analytics event is
                            // tracked for this failure.
                            return success;
                        }
                    }
                }


                // Reached on success, after a shown error alert, and when the maintenance check
                // fails, which leaves success false.
                string eventName = success ? "login_success" : "login_failure";
                _analyticsService.TrackEvent(eventName);
                return success;

            }
            catch (Exception e)
            {
                // Any exception, including network failures and JSON parsing errors, counts as a
                // failed login and returns false.
                _analyticsService.TrackEvent("login_failure");
                if (isShowErrorAlert)
                {
                    _alertService.DisplayAlert(null,
                        _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"),
                        _localizableStringsService.GetStringForKey("Ok"));
                }
                LogException(e);
                return false;
            }
        }

        public async Task<bool> RenewToken(string v1Token)
        {
            bool success = false;
            try
            {
                var client = new HttpClient();
                // The token is sent as given as the Basic credential; this client has no
                // interceptor and skips the timing, status reporting and maintenance check done by
                // the Perform helpers.
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", v1Token);
                client.DefaultRequestHeaders.Add("Ocp-Apim-Subscription-Key", StringConstants.API.EnvironmentHeaderValue);
                client.DefaultRequestHeaders.Add("AppVersion", _infoService.AppVersionString);
                client.DefaultRequestHeaders.Add("ZUMO-API-VERSION", "2.0.0");
                client.DefaultRequestHeaders.Add("InstallationId", _deviceService.GetDeviceId());
                var response = await client.PostAsync(string.Format(StringConstants.Web.RefreshTokenUrl), null);
                var content = await response.Content.ReadAsStringAsync();
                RefreshTokenResponse responseObject = JsonConvert.DeserializeObject<RefreshTokenResponse>(content);
                // Any other status leaves the stored tokens unchanged and returns false.
                if (response.StatusCode == HttpStatusCode.OK) // 200 - all the fields we need for the app are returned
                {
                    success = true;
                    /* Store Stuff Out */
                    _secureStorageService.Store("Storage.AuthenticationToken", responseObject.AccessToken);
                    _secureStorageService.Store("Storage.ClientToken", responseObject.WebToken);
                    _secureStorageService.Store("Storage.RefreshToken", responseObject.RefreshToken);
                    _secureStorageService.Store("Storage.ChatToken", responseObject.ChatToken);

                }
                return success;
            }
            catch (Exception e)
            {
                LogException(e);
                return false;
            }
        }

        /// <summary>
        /// Async, fire and forget.
        /// </summary>
        private async Task LogOutAsync()
        {
            // Exceptions are logged and swallowed, since the caller does not await this task.
            try
            {
                await PerformPostAsync(StringConstants.Web.LogOutUrl);
            }
            catch (Exception e)
            {
                LogException(e);
            }
        }

        private void RemoveDetails()
        {
            Mvx.IoCProvider.Resolve<IAccountInfoService>().ClearCachedAccount();
        }

        public void DeleteStoredValues()
        {
            // Removes every session key from secure storage; LastLoggedInUser is not in this list,
            // so it survives logout.
            _pushNotificationService.DeleteNotificationToken();

            _secureStorageService.Delete("Storage.IsUserLoggedInKey");
            _secureStorageService.Delete("Storage.AuthenticationToken");
            _secureStorageService.Delete("Storage.RefreshToken");
            _secureStorageService.Delete("Storage.ClientToken");
            _secureStorageService.Delete("Storage.ChatToken");
            _secureStorageService.Delete("Storage.SelectedAccountNumber");
            _secureStorageService.Delete("Storage.CustomerName");
            _secureStorageService.Delete("Storage.AndroidFirebaseToken");
            _secureStorageService.Delete("Storage.IOSInstallationID");
            _secureStorageService.Delete("true");
            _secureStorageService.Delete("LoadingAnimationDelayTimeKey");
        }

        /// <summary>
        /// displayMessage is only forwarded in the UnauthenticatedMessage published at the end.
        /// </summary>
        public void DestroyTokenAndForceLogOut(bool displayMessage = false)
        {

            // This method should be the one that is responsible for logging out the user

            _pushNotificationService.DeleteNotificationToken();

            // Not awaited: the POST is built with the current bearer token synchronously, before
            // DeleteStoredValues removes it, and local cleanup continues without waiting for the
            // reply.
            LogOutAsync();

            DeleteStoredValues();

            RemoveDetails();

            _pushNotificationDeviceService.CleanUpPushNotificationsStorageOnLogout();

            // Use messenger to reset to login - decouple authentication from user service.
            _messenger.Publish(new UnauthenticatedMessage(this, displayMessage));
        }
    }
}
