/*
 * Drives a modal screen where the user picks whether direct debit is paid from a bank account or
 * from a credit card, and then routes to the matching setup screen. GetSetupDirectDebit fetches a
 * direct debit response from the setup service, copies its texts into bindable properties and
 * keeps the response in a field. The continue command and the follow-up commands read that field
 * later. Picking an option records the payment type and enables continue. Continue then either
 * navigates straight on or shows an add-new or choose-existing confirmation, depending on flags in
 * the response. Closing the screen cancels any request still running, so a late response is not
 * applied.
 */
using System;
using System.Threading;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.WebResponses.DirectDebit;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Base;
using CustomerMobile.Core.ViewModels.DirectDebit;
using System.Threading.Tasks;

namespace CustomerMobile.Core.ViewModels.Settings.SetupDirectDebit
{
	public class DirectDebitOptionsViewModel : BaseModalViewModel
    {
        ILocalizableStringsService _localizableStringsService;
        ILoadingAnimationService _loadingAnimationService;
        IAlertService _alertService;
        /// <summary>
        /// Holds the last loaded response and is replaced on every fetch, including by null when
        /// the service returns nothing. ContinueCommand checks it for null before any follow-up
        /// command reads it.
        /// </summary>
        DirectDebitWebResponse _directDebitWebResponse;
        /// <summary>
        /// Recreated on each fetch. The close commands cancel it, which is how a response arriving
        /// after the user has left gets ignored.
        /// </summary>
        CancellationTokenSource _cancellationTokenSource;
        ISetupDirectDebitService _setupDirectDebitService;
        readonly IMvxNavigationService _navigationService;
        /// <summary>
        /// Set only by the bank account and credit card commands. ContinueCommand switches on it.
        /// </summary>
        DirectDebitPaymentOptionsType _paymentOptionType;
        string _subTitle;
        string _continueButtonText;
        string _fromBankAccountButtonText;
        string _fromCreditCardButtonText;
        /// <summary>
        /// Set to true in Prepare. Decides whether error alerts finish with DismissModalViews or
        /// with CloseSelf.
        /// </summary>
        bool _isPresentedModally;
        bool _isContinueButtonEnabled;
        bool _isBankAccountButtonSelected;
        bool _isCreditCardButtonSelected;

        public string SubTitle
        {
            get => _subTitle;
            set
            {
                _subTitle = value;
                RaisePropertyChanged(() => SubTitle);
            }
        }

        public string ContinueButtonText
        {
            get => _continueButtonText;
            set
            {
                _continueButtonText = value;
                RaisePropertyChanged(() => ContinueButtonText);
            }
        }

        public string FromBankAccountButtonText
        {
            get => _fromBankAccountButtonText;
            set
            {
                _fromBankAccountButtonText = value;
                RaisePropertyChanged(() => FromBankAccountButtonText);
            }
        }

        public string FromCreditCardButtonText
        {
            get => _fromCreditCardButtonText;
            set
            {
                _fromCreditCardButtonText = value;
                RaisePropertyChanged(() => FromCreditCardButtonText);
            }
        }

        public bool IsPresentedModally
        {
            get => _isPresentedModally;
            set
            {
                _isPresentedModally = value;
                RaisePropertyChanged(() => IsPresentedModally);
            }
        }

        public bool IsContinueButtonEnabled
        {
            get => _isContinueButtonEnabled;
            set
            {
                _isContinueButtonEnabled = value;
                RaisePropertyChanged(() => IsContinueButtonEnabled);
            }
        }

        public bool IsBankAccountButtonSelected
        {
            get => _isBankAccountButtonSelected;
            set
            {
                _isBankAccountButtonSelected = value;
                RaisePropertyChanged(() => IsBankAccountButtonSelected);
            }
        }

        public bool IsCreditCardButtonSelected
        {
            get => _isCreditCardButtonSelected;
            set
            {
                _isCreditCardButtonSelected = value;
                RaisePropertyChanged(() => IsCreditCardButtonSelected);
            }
        }

        /// <summary>
        /// Each read of the property builds a new command. Picking an option clears the other
        /// option's highlight, so at most one is selected, and it enables continue, which starts
        /// disabled.
        /// </summary>
        public IMvxCommand BankAccountCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    _paymentOptionType = DirectDebitPaymentOptionsType.BankAccount;
                    IsBankAccountButtonSelected = true;
                    IsCreditCardButtonSelected = false;
                    IsContinueButtonEnabled = true;
                });
            }
        }

        /// <summary>
        /// Mirrors BankAccountCommand for the credit card option.
        /// </summary>
        public IMvxCommand CreditCardCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    _paymentOptionType = DirectDebitPaymentOptionsType.CreditCard;
                    IsBankAccountButtonSelected = false;
                    IsCreditCardButtonSelected = true;
                    IsContinueButtonEnabled = true;
                });
            }
        }

        public IMvxCommand ContinueCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // A null response means no fetch has filled the field yet, or the last one
                    // returned nothing, so continuing does nothing.
                    if (_directDebitWebResponse == null)
                        return;
                    switch (_paymentOptionType)
                    {
                        case DirectDebitPaymentOptionsType.BankAccount:
                            // With a saved bank account, the user chooses in a confirmation
                            // between adding a new account and using the saved one. The two
                            // commands are passed in the same order as the add-new and
                            // choose-existing button texts.
                            if (_directDebitWebResponse.HasBankAccountSaved)
                                _alertService.DisplayConfirmationWithCompletionBlock(null, _directDebitWebResponse.DirectDebitPopupTitle, _directDebitWebResponse.AddNewButtonText, _directDebitWebResponse.ChooseExistingButtonText, CreateNewBankAccount, ChooseExistingBankAccount);
                            else
                                CreateNewBankAccount.Execute();
                            break;
                        case DirectDebitPaymentOptionsType.CreditCard:
                            // Without an existing option, the add-new flow opens directly with the
                            // same navigation as AddNewCreditCard.
                            if (_directDebitWebResponse.ShowExistingOption)
                                _alertService.DisplayConfirmationWithCompletionBlock(null, _directDebitWebResponse.CreditCardPopupTitle, _directDebitWebResponse.AddNewButtonText, _directDebitWebResponse.ChooseExistingButtonText, AddNewCreditCard, ChooseExitingCreditCard);
                            else
                                _navigationService.Navigate<DirectDebitAddNewTCViewModel, DirectDebitCreditNewCardContent>(_directDebitWebResponse.NewContent, presentationBundle: MvxBundleCreator.GetNavigationBundle(NavigationType.Push));
                            break;
                    }
                });
            }
        }

        public IMvxCommand CreateNewBankAccount
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // Both bank account commands push the same details screen with
                    // IsPresentedModally false. They differ only in BankAccountPrepopulated: false
                    // here for an empty form, true in ChooseExistingBankAccount.
                    BankAccountDetailsViewModelParameter bankInfo = new BankAccountDetailsViewModelParameter
                    {
                        BankAccountViewType = BankAccountViewType.DirectDebitSetup,
                        IsPresentedModally = false,
                        BankAccountPrepopulated = false
                    };
                    _navigationService.Navigate<BankAccountDetailsViewModel, BankAccountDetailsViewModelParameter>(bankInfo, presentationBundle: MvxBundleCreator.GetNavigationBundle(NavigationType.Push));
                });
            }
        }

        public IMvxCommand ChooseExistingBankAccount
        {
            get
            {
                return new MvxCommand(() =>
                {
                    var bankInfo = new BankAccountDetailsViewModelParameter
                    {
                        BankAccountViewType = BankAccountViewType.DirectDebitSetup,
                        IsPresentedModally = false,
                        BankAccountPrepopulated = true
                    };
                    _navigationService.Navigate<BankAccountDetailsViewModel, BankAccountDetailsViewModelParameter>(bankInfo, presentationBundle: MvxBundleCreator.GetNavigationBundle(NavigationType.Push));
                });
            }
        }

        public IMvxCommand AddNewCreditCard
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // Needs a loaded response because it dereferences the stored field. It is
                    // offered only from ContinueCommand, which has already returned on a null
                    // response.
                    _navigationService.Navigate<DirectDebitAddNewTCViewModel, DirectDebitCreditNewCardContent>(_directDebitWebResponse.NewContent, presentationBundle: MvxBundleCreator.GetNavigationBundle(NavigationType.Push));
                });
            }
        }

        public IMvxCommand ChooseExitingCreditCard
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // Like AddNewCreditCard, depends on a loaded response, here for its
                    // ExistingContent.
                    _navigationService.Navigate<DirectDebitChooseExistingTCViewModel, DirectDebitCreditExistingCardContent>(_directDebitWebResponse.ExistingContent, presentationBundle: MvxBundleCreator.GetNavigationBundle(NavigationType.Push));
                });
            }
        }

        public override void Prepare()
        {
            base.Prepare();
            // Marks the screen as modal, so a failed load closes it through DismissModalViews
            // rather than CloseSelf.
            IsPresentedModally = true;
        }

        public override async Task InitializeOnAppearing()
        {
            await base.InitializeOnAppearing();
            // Runs the fetch after the base setup completes. Each call replaces the stored
            // response and the texts.
            await GetSetupDirectDebit();
        }

        public DirectDebitOptionsViewModel(ILocalizableStringsService localizableStringsService, ISetupDirectDebitService setupDirectDebitService, IAlertService alertService, ILoadingAnimationService loadingAnimationService, IMvxNavigationService navigationService)
        {
            _localizableStringsService = localizableStringsService;
            _alertService = alertService;
            _setupDirectDebitService = setupDirectDebitService;
            _loadingAnimationService = loadingAnimationService;
            // Only the navigation service is checked for null here.
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));

            // Nothing is selected and continue is disabled until one of the option commands runs.
            IsBankAccountButtonSelected = false;
            IsCreditCardButtonSelected = false;
            IsContinueButtonEnabled = false;
        }

        public async Task GetSetupDirectDebit()
        {
            // With no connection the method returns quietly: no request, no alert, and the
            // previous response stays in place.
            if (_setupDirectDebitService.CheckConnection())
            {
                // A fresh source on each call, so a cancel aimed at an earlier request does not
                // affect this one.
                _cancellationTokenSource = new CancellationTokenSource();
                _loadingAnimationService.Start(_localizableStringsService.GetStringForKey("GenericLoadingTitle"));
                _directDebitWebResponse = await _setupDirectDebitService.GetDirectDebitAsync(_cancellationTokenSource.Token);
                _loadingAnimationService.Stop();

                // If the user closed the screen during the await, CancelWebRequest has set this
                // flag and the result is ignored: no texts change and no alert appears. The field
                // still holds the response.
                if (!_cancellationTokenSource.IsCancellationRequested)
                {
                    if (_directDebitWebResponse != null)
                    {
                        // A non-blank server error message is shown, and closing the alert leaves
                        // the screen in the way that matches IsPresentedModally.
                        if (!string.IsNullOrWhiteSpace(_directDebitWebResponse.ErrorMessage))
                            _alertService.DisplayAlertWithCompletionBlock(null, _directDebitWebResponse.ErrorMessage, _localizableStringsService.GetStringForKey("Ok"), IsPresentedModally ? DismissModalViews : CloseSelf);
                        else
                        {
                            // Title is inherited from the base class. The others are the bindable
                            // properties declared above.
                            Title = _directDebitWebResponse.Title;
                            SubTitle = _directDebitWebResponse.SubTitle;
                            ContinueButtonText = _directDebitWebResponse.NextButtonText;
                            FromCreditCardButtonText = _directDebitWebResponse.FromCreditCardOptionText;
                            FromBankAccountButtonText = _directDebitWebResponse.FromBankAccountOptionText;
                        }
                    }
                    else
                    {
                        // A null response is first checked against maintenance. The generic error,
                        // whose dismissal closes the screen, appears only when that check returns
                        // false.
                        var isDownForMaintance = await CheckAndHandleDownForMaintenance();

                        if (!isDownForMaintance)
                            _alertService.DisplayAlertWithCompletionBlock(null, _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"), _localizableStringsService.GetStringForKey("Ok"), IsPresentedModally ? DismissModalViews : CloseSelf);
                    }
                }
            }
        }

        public override IMvxAsyncCommand CloseSelf => new MvxAsyncCommand(() =>
        {
            // Cancels before closing, so a GetSetupDirectDebit call still awaiting skips its
            // updates and alerts once the await returns.
            CancelWebRequest();
            return base.CloseSelf.ExecuteAsync();
        });

        public override IMvxAsyncCommand DismissModalViews => new MvxAsyncCommand(() =>
        {
            // Same cancellation as CloseSelf, so leaving through either path stops pending results
            // from being applied.
            CancelWebRequest();
            return base.DismissModalViews.ExecuteAsync();
        });

        void CancelWebRequest()
        {
            // The null-conditional covers closing before any fetch has started, for example when
            // there was no connection.
            _cancellationTokenSource?.Cancel();
        }
    }
}
