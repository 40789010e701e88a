/*
 * Presents an amount-entry field as one selectable payment option, so a payment options list can
 * treat it like a fixed option through IFormPaymentOption. Its amount comes from the base class's
 * entry: Value forwards to EntryValue and ValueDecimal reads EntryDecimal.
 */
using CustomerMobile.Core.ViewModels.Form.Interfaces;

namespace CustomerMobile.Core.ViewModels.Form
{
    public class FormPaymentOptionAmountEntryViewModel : BaseFormAmountEntryViewModel, IFormPaymentOption
    {
        private string _subText;
        private string _title;
        private bool _isSelected;
        private bool _entryIsVisible;

        public string SubText
        {
            get
            {
                return _subText;
            }
            set
            {
                _subText = value;
                RaisePropertyChanged(() => SubText);
            }
        }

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

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                RaisePropertyChanged(() => IsSelected);
            }
        }

        /// <summary>
        /// This is always true, so the options list shows this option's entry field whenever it is
        /// selected.
        /// </summary>
        public bool HasEntry => true;

        public bool EntryIsVisible
        {
            get => _entryIsVisible;
            set
            {
                _entryIsVisible = value;
                RaisePropertyChanged(() => EntryIsVisible);
            }
        }

        /// <summary>
        /// It has no setter; the number follows EntryDecimal from the base class.
        /// </summary>
        public decimal ValueDecimal => EntryDecimal;


        public string Value
        {
            get => EntryValue;
            set
            {
                EntryValue = value;
                // A change is raised for Value as well, since it only passes through to
                // EntryValue.
                RaisePropertyChanged(() => Value);
            }
        }
    }
}
