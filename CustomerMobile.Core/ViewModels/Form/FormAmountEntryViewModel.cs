/*
 * Adds a bindable heading to the shared amount-entry base; each HeadingText set stores the value
 * and notifies bound views.
 */
namespace CustomerMobile.Core.ViewModels.Form
{
    public class FormAmountEntryViewModel : BaseFormAmountEntryViewModel
    {
        private string _headingText;

        public string HeadingText
        {
            get { return _headingText; }
            set
            {
                _headingText = value;

                RaisePropertyChanged(() => HeadingText);
            }
        }
    }
}
