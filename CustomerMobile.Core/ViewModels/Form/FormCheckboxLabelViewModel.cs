/*
 * Backs a form row with a checkbox, its label text and an optional link that has its own command.
 * IsChecked is the only setter here that also asks the owning form to revalidate. The text, link
 * text and link command setters only store the value and raise a change.
 */
using MvvmCross.Commands;

namespace CustomerMobile.Core.ViewModels.Form
{
    public class FormCheckboxLabelViewModel : FormSectionItemViewModel
    {
        private bool _isChecked;
        private string _text;
        private string _linkText;
        private IMvxCommand _linkAction;

        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                _isChecked = value;

                // The change is raised first and validation runs after it. Because the call is
                // null-conditional, nothing is validated when no form has been attached.
                RaisePropertyChanged(() => IsChecked);

                // Validate all fields in the form. Changing this checkbox doesn't raise 
                // text changed events, so we must explicitly force validation.
                ValidatingViewModel?.ValidateFields();
            }
        }

        public string Text
        {
            get { return _text;}
            set
            {
                _text = value;
                RaisePropertyChanged(() => Text);
            }   
        }

        /// <summary>
        /// LinkText and LinkAction are set separately, and nothing here ties them together.
        /// </summary>
        public string LinkText
        {
            get { return _linkText; }
            set
            {
                _linkText = value;
                RaisePropertyChanged(() => LinkText);
            }
        }

        public IMvxCommand LinkAction
        {
            get { return _linkAction; }
            set
            {
                _linkAction = value;
                RaisePropertyChanged(() => LinkAction);
            }
        }
    }
}
