/*
 * Holds free-text feedback capped at 2500 characters, truncating longer input and revalidating the
 * form on each change.
 */
namespace CustomerMobile.Core.ViewModels.Form
{
    public class FormFeedbackInputViewModel : FormSectionItemViewModel
    {
        private const int _maxCharacterCount = 2500;

        private string _feedbackText;
        
        public string FeedbackText
        {
            get { return _feedbackText; }
            set
            {
                if (value.Length <=  _maxCharacterCount)
                {
                    _feedbackText = value;
                }
                else
                {
                    // For example, a 2600-character paste keeps only its first 2500 characters.
                    _feedbackText = value.Substring(0, _maxCharacterCount);
                }

                RaisePropertyChanged(() => FeedbackText);
                ValidatingViewModel?.ValidateFields();
            }
        }
    }
}
