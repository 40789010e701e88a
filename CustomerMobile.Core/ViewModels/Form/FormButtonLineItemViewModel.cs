/*
 * Holds the title and command for a form row shown as a button line. Each setter stores its value,
 * then raises a property change so bound views refresh.
 */
using MvvmCross.Commands;

namespace CustomerMobile.Core.ViewModels.Form
{
    public class FormButtonLineItemViewModel : FormSectionItemViewModel
    {
        private string _titleText;
        private IMvxCommand _action;

        public string TitleText
        {
            get
            {
                return _titleText;
            }
            set
            {
                _titleText = value;

                RaisePropertyChanged(() => TitleText);
            }
        }

        /// <summary>
        /// Replacing the command raises a change, so a bound view picks up the new one.
        /// </summary>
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
    }
}
