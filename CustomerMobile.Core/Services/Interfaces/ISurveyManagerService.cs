/*
 * Checks an HttpResponseMessage for a survey and shows the survey when it applies.
 */
using System.Net.Http;
using MvvmCross.Plugin;

namespace CustomerMobile.Core.Services.Interfaces
{
    public interface ISurveyManagerService {
        bool hasSurvey(HttpResponseMessage response);
        void ShowSurveyIfApplicable(HttpResponseMessage response);
    }
}
