using MvvmCross.Commands;

namespace CustomerMobile.Core.ViewModels.Form
{
    /// <summary>
    /// Text row whose placeholder floats above the entered value when raised. It can show a
    /// different label while lowered.
    /// </summary>
    public class FormFloatingPlaceholderTextFieldViewModel : FormSectionItemViewModel
    {
        private bool _isLastCellBeforeCheckboxCell;
        private bool _isEditable;
        private string _text;
        private string _floatingPlaceholder;
        private string _loweredPlaceholder;

        /// <summary>
        /// This flag is only stored and notified here. The view decides how the row before a
        /// checkbox cell differs.
        /// </summary>
        public bool IsLastCellBeforeCheckboxCell
        {
            get
            {
                return _isLastCellBeforeCheckboxCell;
            }
            set
            {
                _isLastCellBeforeCheckboxCell = value;

                RaisePropertyChanged(() => IsLastCellBeforeCheckboxCell);
            }
        }

        /// <summary>
        /// Set to true if this form is for entering a value
        /// that is used as input to another API call (such as name).
        /// False if the value is for display on the policy and not for editing.
        /// 
        /// If this is false, the accompanying is set to IsEnabled = false.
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

        public string Text
        {
            get { return _text; }
            set
            {
                // The text is stored before validating so the form's validation sees the new
                // value. The change notification follows afterwards.
                _text = value;

                // Validate all fields in the form
                ValidatingViewModel?.ValidateFields();
                RaisePropertyChanged(() => Text);
            }
        }

        /// <summary>
        /// The text above the user's entered value in the row when it is in the raised position,
        /// and a placeholder in the row's default position.
        /// </summary>
        public string FloatingPlaceholder
        {
            get { return _floatingPlaceholder; }

            set
            {
                _floatingPlaceholder = value;

                RaisePropertyChanged(() => FloatingPlaceholder);
            }
        }

        /// <summary>
        /// The displayed text when the user's entered value is in the lowered position.
        /// This is useful is alternative language needs to be presented in this state (for example, "Most locations" below
        /// "Current location").
        /// 
        /// If null, displays the same language as <see cref="FloatingPlaceholder"/>.
        /// </summary>
        public string LoweredPlaceholder
        {
            // Falls back only when the field is null, so an empty string still overrides
            // FloatingPlaceholder.
            get { return _loweredPlaceholder ?? FloatingPlaceholder; }

            set
            {
                // Setting null restores the fallback to FloatingPlaceholder.
                _loweredPlaceholder = value;

                RaisePropertyChanged(() => LoweredPlaceholder);
            }
        }
    }
}
