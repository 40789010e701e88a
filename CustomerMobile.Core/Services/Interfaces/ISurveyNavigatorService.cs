/*
 * Shows a given SurveyPanel and closes the survey.
 */
using MvvmCross.Commands;
using CustomerMobile.Core.Models.WebResponses.Survey;

namespace CustomerMobile.Core.Services.Interfaces
{
    public interface ISurveyNavigatorService {
        void ShowSurvey(SurveyPanel panel);
        void CloseSurvey();
    }
}
