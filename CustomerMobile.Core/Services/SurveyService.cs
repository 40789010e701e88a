/*
 * Calls the survey endpoints through BaseWebService. ActivateSurvey activates a survey by id, and
 * PostSurvey posts the user's answers to a URL under the base API address. GetSurvey loads a
 * survey from a JSON file embedded in the assembly. The two network calls log any exception and
 * return false, and they report success only for HTTP 200.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using CustomerMobile.Core.Models.WebResponses.Survey;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Services.Interfaces;
using System.Net;
using System.Reflection;

namespace CustomerMobile.Core.Services
{
    public class SurveyService : BaseWebService, ISurveyService
    {
        private readonly IAnalyticsService _analyticsService;



        public SurveyService(IAnalyticsService analyticsService)
        {
            _analyticsService = analyticsService;
        }

        public async Task<bool> ActivateSurvey(string uuid)
        {
            try
            {
                // The id is inserted into the URL template from StringConstants before the URL is
                // posted.
                string url = string.Format(StringConstants.Web.SurvetURL, uuid);

                var result = await PerformPostAsync(url);

                if (result.StatusCode != HttpStatusCode.OK)
                {
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                LogException(e);
                return false;
            }

        }
        public async Task<bool> PostSurvey(string url, List<SurveyAnswer> surveyRequest)
        {
            try
            {
                // Trailing slashes are trimmed from the base so the join uses a single slash: a
                // base of api/ and a url of survey/5 give api/survey/5. A leading slash on url
                // still produces two slashes.
                url = string.Format("{0}/{1}", StringConstants.Web.BaseApiUrl.TrimEnd('/'), url);

                HttpRequestMessage httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, url);

                // The answers are sent as a JSON array of Id and Value objects.
                httpRequestMessage.Content = new StringContent(JsonConvert.SerializeObject(surveyRequest), System.Text.Encoding.UTF8, "application/json");

                var response = await PerformSendAsync(httpRequestMessage);

                var responseContent = await response.Content.ReadAsStringAsync();

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // Only a 200 response records the feedback_submit analytics event. Other
                    // statuses return false without recording it.
                    _analyticsService.TrackEvent("feedback_submit");
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                LogException(e);
                return false;
            }
        }

        public async Task<SurveyResponse> GetSurvey(string uuid)
        {
            var assembly = typeof(SurveyService).GetTypeInfo().Assembly;

            SurveyResponse surveyResponse = null;
            // The manifest name must match the embedded resource exactly. If the resource is
            // absent, the stream is null, the StreamReader constructor throws, and this method
            // does not catch the exception.
            using (Stream stream = assembly.GetManifestResourceStream("CustomerMobile.Core.survey_panel.json"))
            {
                using (StreamReader reader = new StreamReader(stream))
                {
                    var jsonString = reader.ReadToEnd();
                    surveyResponse = JsonConvert.DeserializeObject<SurveyResponse>(jsonString);
                }
            }

            return surveyResponse;
        }
    }
}
