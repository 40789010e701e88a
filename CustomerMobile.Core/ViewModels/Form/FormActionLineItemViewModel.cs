/*
 * Extends the button line item with a subtitle text; each assignment raises a change notification
 * so bound views update.
 */
using System.Linq.Expressions;

namespace CustomerMobile.Core.ViewModels.Form
{
    public class FormActionLineItemViewModel : FormButtonLineItemViewModel
    {
        private string _subtitleText;

        public string SubtitleText
        {
            get => _subtitleText;
            set
            {
                _subtitleText = value;
                RaisePropertyChanged(() => SubtitleText);
            }
        }
    }
}
