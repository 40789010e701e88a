/*
 * Describes a form button through its title, the command it runs and a ButtonType value. Each
 * setter stores the new value, then raises a property change, so a view bound to it updates when
 * any of the three is replaced. None of the setters revalidates the form.
 */
using CustomerMobile.Core.Models;
using MvvmCross.Commands;

namespace CustomerMobile.Core.ViewModels.Form
{
    public class FormButtonViewModel : FormSectionItemViewModel
    {
        private string _title;
        private IMvxCommand _action;
        private ButtonType _buttonType;

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;

                RaisePropertyChanged(() => Title);
            }
        }

        public IMvxCommand Action
        {
            get
            {
                return _action;
            }
            set
            {
                _action = value;

                RaisePropertyChanged(() => Action);
            }
        }

        /// <summary>
        /// Until it is set, the field holds the enum's default zero value.
        /// </summary>
        public ButtonType ButtonType
        {
            get
            {
                return _buttonType;
            }
            set
            {
                _buttonType = value;

                RaisePropertyChanged(() => ButtonType);
            }
        }
    }
}
