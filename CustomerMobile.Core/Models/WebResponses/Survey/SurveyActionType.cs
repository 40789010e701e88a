/*
 * Survey actions, named in lower case: submit is 0, nothanks is 1 and later is 2.
 */
namespace CustomerMobile.Core.Models.WebResponses.Survey
{
    public enum SurveyActionType
    {
        submit,
        nothanks,
        later
    }
}
