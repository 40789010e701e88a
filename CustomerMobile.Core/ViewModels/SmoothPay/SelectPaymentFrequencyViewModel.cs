/*
 * Drives the step of a multi-step form where the user picks one payment option from a frequency's
 * list. SetData wraps each option in a SelectableViewModel. Each row's selection handler keeps
 * only one row selected by clearing the previously chosen row, then sets SelectedFrequency. That
 * setter marks the step complete and reports the option to a weakly held callback. SetData must
 * run before any selection, because the setter writes to the step view model it creates.
 */
using System;
using System.Collections.Generic;
using CustomerMobile.Core.Models.WebResponses.SmoothPay;
using CustomerMobile.Core.ViewModels.Controls;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.SmoothPay
{
    public class SelectPaymentFrequencyViewModel : MvxViewModel
    {
        PaymentFrequency _paymentFrequency;
        /// <summary>
        /// The row currently chosen, kept so that choosing another can clear it. It stays null
        /// until the first choice.
        /// </summary>
        SelectableViewModel _selectedViewModel;

        StepViewModel _stepViewModel;
        public StepViewModel StepViewModel
        {
            get => _stepViewModel;
            set
            {
                _stepViewModel = value;
                RaisePropertyChanged(() => StepViewModel);
            }
        }

        SelectableViewModel[] _paymentOptionsViewModels;
        public SelectableViewModel[] SelectableViewModels
        {
            get => _paymentOptionsViewModels;
            set
            {
                _paymentOptionsViewModels = value;
                RaisePropertyChanged(() => SelectableViewModels);
            }
        }

        PaymentOption _selectedFrequency;
        public PaymentOption SelectedFrequency
        {
            get => _selectedFrequency;
            set
            {
                _selectedFrequency = value;
                // Needs _stepViewModel from SetData first. Unlike the date step, the callback is
                // notified even when the new value is null.
                _stepViewModel.HasValue = _selectedFrequency != null;

                if (CallBack != null)
                {
                    CallBack.DidSelectFrequency(value);
                }
                RaisePropertyChanged(() => SelectedFrequency);
            }
        }

        /// <summary>
        /// Weak so the owner is not kept alive. The owner must hold its own reference, or the
        /// getter returns null and notifications stop without error.
        /// </summary>
        WeakReference<ISelectPaymentFrequencyViewModelCallback> _callback;
        public ISelectPaymentFrequencyViewModelCallback CallBack
        {
            get
            {
                ISelectPaymentFrequencyViewModelCallback callback;
                if (_callback != null && _callback.TryGetTarget(out callback))
                {
                    return callback;
                }
                return null;
            }
            set
            {
                _callback = new WeakReference<ISelectPaymentFrequencyViewModelCallback>(value);
            }
        }

        /// <summary>
        /// frequency and its PaymentOptions must be non-null. The step title comes from
        /// frequency.Description.
        /// </summary>
        public void SetData(string step, PaymentFrequency frequency)
        {
            _paymentFrequency = frequency;

            _stepViewModel = new StepViewModel
            {
                Title = frequency.Description,
                Step = step,
                HasValue = false
            };
            var viewModels = new List<SelectableViewModel>();

            foreach (var option in frequency.PaymentOptions)
            {
                var viewModel = new SelectableViewModel();
                viewModels.Add(viewModel);
                viewModel.Description = option.Description;
                viewModel.Amount = option.Amount;

                // The handler captures this iteration's viewModel and option. It acts only when
                // its row becomes selected. A row cleared through IsSelected = false fails that
                // test, so running the handler for it changes nothing.
                viewModel.OnSelectionStateChange = new MvvmCross.Commands.MvxCommand(() =>
                {
                    if (viewModel.IsSelected)
                    {
                        if (_selectedViewModel != null)
                        {
                            _selectedViewModel.IsSelected = false;
                        }
                        _selectedViewModel = viewModel;
                        SelectedFrequency = option;
                    }
                });
            }
            // Rows keep the order of frequency.PaymentOptions.
            _paymentOptionsViewModels = viewModels.ToArray();
        }
    }
}
