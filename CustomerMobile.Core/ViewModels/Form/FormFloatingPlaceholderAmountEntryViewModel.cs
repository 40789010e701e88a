namespace CustomerMobile.Core.ViewModels.Form
{
    /// <summary>
    /// Amount entry with a floating placeholder. IsEditable separates amounts that feed other
    /// requests from values that are only displayed.
    /// </summary>
    public class FormFloatingPlaceholderAmountEntryViewModel : BaseFormAmountEntryViewModel
    {
        private string _placeholder;
        private bool _isEditable;

        public string Placeholder
        {
            get { return _placeholder; }
            set
            {
                _placeholder = value;
                RaisePropertyChanged(() => Placeholder);
            }
        }

        /// <summary>
        /// Set to true if this form is for entering an amount
        /// that is used as input to another API call (such as base premium or contribution).
        /// False if the value is for display on the policy only.
        /// </summary>
        public bool IsEditable
        {
            get { return _isEditable; }
            set
            {
                _isEditable = value;

                RaisePropertyChanged(() => IsEditable);
            }
        }
    }
}
