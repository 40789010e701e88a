/*
 * Backs a form line with a title and a value text as two bindable strings; each setter raises a
 * change notification so the view refreshes.
 */
namespace CustomerMobile.Core.ViewModels.Form
{
    public class FormTextSubTextLineItemViewModel : FormSectionItemViewModel
    {
        string _titleText;
        string _valueText;

        public string TitleText
        {
            get { return _titleText; }
            set { _titleText = value; RaisePropertyChanged(() => TitleText); }
        }

        public string ValueText
        {
            get { return _valueText; }
            set { _valueText = value; RaisePropertyChanged(() => ValueText); }
        }
    }
}
