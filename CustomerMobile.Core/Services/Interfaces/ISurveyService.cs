/*
 * Survey contract: fetch and activate a survey by uuid, then post a list of SurveyAnswer items to
 * a URL; each call reports success as a bool.
 */
using CustomerMobile.Core.Models.WebResponses.Survey;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CustomerMobile.Core.Services.Interfaces
{
    public interface ISurveyService : IBaseWebService {
        Task<SurveyResponse> GetSurvey(string uuid);
        Task<bool> ActivateSurvey(string uuid);
        Task<bool> PostSurvey(string url, List<SurveyAnswer> surveyRequest);
    }
}
