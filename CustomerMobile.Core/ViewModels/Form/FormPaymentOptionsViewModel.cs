/*
 * Owns the list of payment options and moves the selection between them. The selection command
 * marks one option by index and shows an entry field only for a selected option that has one.
 * GetSelectedAmount then reads that option's number.
 */
using System;
using System.Linq;
using CustomerMobile.Core.ViewModels.Form.Interfaces;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Form
{
    public class FormPaymentOptionsViewModel : FormSectionItemViewModel
    {
        private MvxObservableCollection<IFormPaymentOption> _paymentOptions;

        public MvxObservableCollection<IFormPaymentOption> PaymentOptions
        {
            get
            {
                return _paymentOptions;
            }
            set
            {
                _paymentOptions = value;
                RaisePropertyChanged(()=>PaymentOptions);
            }
        }

        public MvxCommand<int> PaymentOptionSelected => new MvxCommand<int>((index) =>
        {
            var currentSelectedPaymentOption = PaymentOptions.FirstOrDefault(x => x.IsSelected);
            // Picking the index that is already selected does nothing, so its entry field state
            // stays unchanged.
            if ((currentSelectedPaymentOption != null) && (PaymentOptions.IndexOf(currentSelectedPaymentOption) == index)) return;

            // For example, with options [fixed, amount entry], index 1 selects the amount entry
            // and shows its field while the fixed option is cleared. An index outside the list
            // leaves nothing selected.
            for (var i = 0; i < PaymentOptions.Count; i++)
            {
                PaymentOptions[i].IsSelected = i == index;
                PaymentOptions[i].EntryIsVisible = (PaymentOptions[i].IsSelected && PaymentOptions[i].HasEntry);
            }
        });

        public decimal GetSelectedAmount()
        {
            // First throws when no option is selected, so call this only after a selection has
            // been made.
            return PaymentOptions.First(p => p.IsSelected)
                .ValueDecimal;
        }
    }
}
