/*
 * Adds a selected flag to a title-and-value row. The virtual property and protected field let
 * subclasses change how selection behaves.
 */
namespace CustomerMobile.Core.ViewModels.Form
{
    public class FormRadioButtonLineItemViewModel : FormLineItemViewModel
    {
        protected bool _isSelected;

        public virtual bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;

                RaisePropertyChanged(() => IsSelected);
            }
        }
    }
}
