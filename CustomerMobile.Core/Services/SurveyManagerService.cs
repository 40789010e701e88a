/*
 * Decides, after an HTTP response, whether to show a survey. A survey id header marks the
 * response, and the response body is then parsed as a survey. After the panel's delay, the survey
 * navigator shows it unless a chat session is valid. The chat check runs both before parsing and
 * after the delay, so a chat that becomes valid during the wait stops the survey. A private path
 * instead loads the embedded survey through SurveyService for certain payment and top-up requests.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models.WebResponses.Survey;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.Utilities;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace CustomerMobile.Core.Services
{
    public class SurveyManagerService : ISurveyManagerService
    {
        private readonly ISurveyService _surveyService;
        private readonly ILocalizableStringsService _localizableStringsService;
        private readonly ILoadingAnimationService _loadingAnimationService;
        private readonly ISurveyNavigatorService _surveyNavigatorService;
        private readonly IChatService _chatService;
        protected readonly IDiagnosticsService _diagnosticsService;

        public SurveyManagerService(
            ILocalizableStringsService localizableStringsService,
            ILoadingAnimationService loadingAnimationService,
            ISurveyService surveyService,
            ISurveyNavigatorService surveyNavigatorService, 
            IChatService chatService,
            IDiagnosticsService diagnosticsService)
        {
            _localizableStringsService = localizableStringsService;
            _loadingAnimationService = loadingAnimationService;
            _surveyService = surveyService;
            _surveyNavigatorService = surveyNavigatorService;
            _chatService = chatService;
            _diagnosticsService = diagnosticsService;

        }

        private string GetSurveyHeaderValue(System.Net.Http.Headers.HttpResponseHeaders headers)
        {
            // When the header appears more than once, the first value is used. When it is absent,
            // the method returns null, which is what hasSurvey tests for.
            if(headers.TryGetValues(StringConstants.Web.SurveyResponseHeaderUUID, out var values))
            {
                return values.First();
            }

            return null;
        }

        public bool hasSurvey(HttpResponseMessage response)
        {
            return GetSurveyHeaderValue(response.Headers) != null;
        }

        /// <summary>
        /// Failures raised here, such as unreadable JSON, end in the empty catch. Errors inside
        /// ShowSurvey are not caught here, because that method is async void and reports them on
        /// its own.
        /// </summary>
        public async void ShowSurveyIfApplicable(HttpResponseMessage response)
        {
            try
            {
                if (hasSurvey(response) && !_chatService.ChatSession.isValid)
                {
                    var uuid = GetSurveyHeaderValue(response.Headers);

                    // The body is read only after the header test passes, so responses without a
                    // survey are left unread.
                    var json = await response.Content.ReadAsStringAsync();
                    SurveyResponse surveyResponse = JsonConvert.DeserializeObject<SurveyResponse>(json);

                    ShowSurvey(surveyResponse);
                }
            }
            catch(Exception)
            { 
            
            }
        }

        private async void ShowSurvey(SurveyResponse surveyResponse)
        {
            // A missing wrapper, survey or panel ends quietly with nothing shown.
            if (surveyResponse!=null && surveyResponse.survey != null && surveyResponse.survey.panel != null)
            {
                var panel = surveyResponse.survey.panel;
                // The delay is in milliseconds, so a panel delay of 3000 waits three seconds. A
                // value below -1 makes Task.Delay throw.
                await Task.Delay(panel.Delay);
                // Checked again because a chat session may have become valid during the delay.
                if (!_chatService.ChatSession.isValid)
                {
                    _surveyNavigatorService.ShowSurvey(panel);
                }
            }
        }
        private async void ShowSurveyMockIfApplicable(HttpResponseMessage response)
        {
            if (isSurveyResponse(response))
            {
                var uuid = "1234";
                var surveyResponse = await _surveyService.GetSurvey(uuid);
                ShowSurvey(surveyResponse);
            }
        }

        /// <summary>
        /// Matches only on the lower-cased path, so the host and query string are ignored. For
        /// example, POST /product/internet/5/topup matches, but a GET to the same path does not.
        /// </summary>
        private bool isSurveyResponse(HttpResponseMessage response)
        {
            HttpRequestMessage request = response.RequestMessage;
            string path = request.RequestUri.AbsolutePath.ToLower();
            if (request.Method == HttpMethod.Post)
            {
                // These are substring tests, so any path containing payment/bank/transfer matches,
                // including the register path.
                if (( path.Contains("product/internet") && path.Contains("/topup") ) || path.Contains("product/lpg/order") || path.Contains("payment/bank/directdebit") || path.Contains("payment/bank/transfer/register") || path.Contains("payment/bank/transfer") || path.Contains("payment/paywithtoken"))
                {
                    return true;
                }
            }else if(request.Method == HttpMethod.Get)
            {
                // For GET, any path containing both "payment" and "/response" matches, for example
                // /payment/card/response.
                if (path.Contains("payment") && path.Contains("/response"))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
