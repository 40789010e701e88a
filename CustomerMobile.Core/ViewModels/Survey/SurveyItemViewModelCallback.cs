/*
 * Callback contract passing a selected rating, as a string, to its implementer.
 */
namespace CustomerMobile.Core.ViewModels.Survey
{
    public interface SurveyItemViewModelCallback
    {
        void DidSelectRating(string value);
    }
}
