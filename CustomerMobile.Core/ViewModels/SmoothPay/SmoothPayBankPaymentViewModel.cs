/*
 * Collects bank account details to set up SmoothPay payments. Prepare stores the navigation
 * parameter. InitializeOnAppearing may load saved payment settings to prefill the fields, then
 * builds a single form section unless the maintenance check intervenes. Each field points back
 * here as its validating view model, so ValidateFields re-announces IsSubmitButtonEnabled after
 * edits. Submit first validates the account number remotely, then posts the setup and either
 * pushes a success screen or shows an error alert. Submit and IsSubmitButtonEnabled read the field
 * components, so they depend on InitializeOnAppearing having built the sections.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.WebResponses.DirectDebit;
using CustomerMobile.Core.Models.WebResponses.Settings;
using CustomerMobile.Core.Models.WebResponses.SmoothPay;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.Utilities;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.ViewModels.General;
using CustomerMobile.Core.ViewModels.Interfaces;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.SmoothPay
{
    /// <summary>
    /// Navigation parameter passed to Prepare. Prepopulate asks for the saved bank details to be
    /// loaded into the form.
    /// </summary>
    public class SmoothPayBankPaymentViewModelParameter
    {
        public string PaymentFrequency { get; set; }
        public string Amount { get; set; }
        public DateTime Date { get; set; }
        public bool Prepopulate { get; set; }
    }

    public class SmoothPayBankPaymentViewModel : BaseModalFormViewModel, IValidatingViewModel, IMvxViewModel<SmoothPayBankPaymentViewModelParameter>
    {
        private readonly ISmoothPayService _smoothPayService;
        private readonly IProductService _productService;
        private readonly ILocalizableStringsService _localizableStringsService;
        private readonly IMvxNavigationService _navigationService;
        private readonly IPaymentService _paymentService;
        private readonly ILoadingAnimationService _loadingAnimationService;
        private readonly IAlertService _alertService;
        private readonly ISettingsService _settingsService;

        private FormBankAccountEntryViewModel _accountNumberComponent;
        private FormFloatingPlaceholderTextFieldViewModel _bankNameComponent;
        private FormFloatingPlaceholderTextFieldViewModel _accountHolderComponent;
        private FormFloatingPlaceholderAmountEntryViewModel _amountEntryComponent;
        private FormCheckboxLabelViewModel _termsAndConditionsCheckboxComponent;

        private BankAccount _bankAccount;
        private string _paymentFrequency;
        private DateTime _date;
        private string _amount;
        private bool _prepopulate;
        private bool _isPresentedModally;
        
        /// <summary>
        /// Selects the completion action of the failure alert in Submit: DismissModalViews when
        /// true, CloseSelf otherwise.
        /// </summary>
        public bool IsPresentedModally
        {
            get { return _isPresentedModally; }
            set
            {
                _isPresentedModally = value;
                RaisePropertyChanged(() => IsPresentedModally);
            }
        }

        public void Prepare(SmoothPayBankPaymentViewModelParameter parameter)
        {
            // Prepare resets the backing field directly, so this reset raises no change
            // notification.
            _isPresentedModally = false;
            _amount = parameter.Amount;
            _date = parameter.Date;
            _paymentFrequency = parameter.PaymentFrequency;
            _prepopulate = parameter.Prepopulate;

            Title = _localizableStringsService.GetStringForKey("SmoothPayBankTitleAccountDetails");
        }

        public override async Task InitializeOnAppearing()
        {
            await base.InitializeOnAppearing();

            // The loading animation wraps only the settings request. The account is kept only when
            // the number, holder and bank name are all non-blank. Otherwise _bankAccount stays
            // null and the prefilled fields receive null text through the ?. accesses.
            if (_prepopulate)
            {
                _loadingAnimationService.Start(_localizableStringsService.GetStringForKey("GenericLoadingTitle"));

                PaymentSettings settings = await _settingsService.GetPaymentSettings();

                _loadingAnimationService.Stop();

                if (settings != null && !string.IsNullOrWhiteSpace(settings.BankAccountNumber) && !string.IsNullOrWhiteSpace(settings.AccountHolder) && !string.IsNullOrWhiteSpace(settings.BankName))
                {
                    _bankAccount = new BankAccount()
                    {
                        AccountNumber = settings.BankAccountNumber,
                        AccountHolder = settings.AccountHolder,
                        BankName = settings.BankName
                    };
                }
            }

            // Sections are created only when CheckAndHandleDownForMaintenance returns false.
            if (!await CheckAndHandleDownForMaintenance())
            {
                Sections = CreateSections();
            }
        }

        public SmoothPayBankPaymentViewModel(ILocalizableStringsService localizableStringsService,
            IPaymentService paymentService,
            ILoadingAnimationService loadingAnimationService,
            IAlertService alertService,
            IProductService productService,
            ISettingsService settingsService,
            ISmoothPayService smoothPayService,
            IMvxNavigationService navigationService)
        {
            _productService = productService;
            _smoothPayService = smoothPayService;
            _paymentService = paymentService;
            _localizableStringsService = localizableStringsService;
            _loadingAnimationService = loadingAnimationService;
            _alertService = alertService;
            _settingsService = settingsService;
            // Only the navigation service is null-checked. A null navigation service throws
            // ArgumentNullException here.
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));

            SubmitButtonText = _localizableStringsService.GetStringForKey("SubmitButtonTitle");
        }

        private FormSectionViewModel[] CreateSections()
        {
            var shouldPrepopulate = _prepopulate;

            _accountNumberComponent = Mvx.IoCProvider.IoCConstruct<FormBankAccountEntryViewModel>();
            _accountNumberComponent.ValidatingViewModel = this;
            _accountNumberComponent.IsEditable = true;
            // With prepopulation, the whole saved account number goes into AccountValueText.
            _accountNumberComponent.AccountValueText = shouldPrepopulate ? _bankAccount?.AccountNumber : string.Empty;

            _bankNameComponent = new FormFloatingPlaceholderTextFieldViewModel()
            {
                FloatingPlaceholder = _localizableStringsService.GetStringForKey("DirectDebitBankPlaceholderShort"),
                LoweredPlaceholder = _localizableStringsService.GetStringForKey("DirectDebitBankPlaceholderFull"),
                ValidatingViewModel = this,
                IsLastCellBeforeCheckboxCell = false,
                IsEditable = true,
                Text = shouldPrepopulate ? _bankAccount?.BankName : string.Empty
            };

            _accountHolderComponent = new FormFloatingPlaceholderTextFieldViewModel()
            {
                FloatingPlaceholder = _localizableStringsService.GetStringForKey("DirectDebitAccountHolderPlaceholder"),
                ValidatingViewModel = this,
                Text = shouldPrepopulate ? _bankAccount?.AccountHolder : string.Empty,
                IsEditable = true,
                IsLastCellBeforeCheckboxCell = true
            };

            // The URL is read once, when the sections are built, and captured by the link action.
            var termsAndConditionsUrl = _productService.SmoothPayTermsAndConditionsUrl;

            _termsAndConditionsCheckboxComponent = new FormCheckboxLabelViewModel()
            {
                IsChecked = false,
                Text = _localizableStringsService.GetStringForKey("DirectDebitTermsAndConditions"),
                ValidatingViewModel = this,
                LinkText = _localizableStringsService.GetStringForKey("DirectDebitTermsAndConditionsLinkText"),
                LinkAction = new MvxCommand(() =>
                {
                    var parameter = new AuthenticatedWebViewModelParameter
                    {
                        UrlString = termsAndConditionsUrl,
                        Title = _localizableStringsService.GetStringForKey("TermsAndConditions"),
                        WebViewType = WebViewType.Website,
                        RefreshOnExit = false
                    };

                    // Opens the terms page modally without awaiting the navigation.
                    _navigationService.Navigate<AuthenticatedWebViewModel, AuthenticatedWebViewModelParameter>(parameter, MvxBundleCreator.GetNavigationBundle(NavigationType.Modal));
                })
            };

            return new[]
            {
                new FormSectionViewModel()
                {
                    HeaderText = _localizableStringsService.GetStringForKey("DirectDebitAccountDetails"),

                    Items = new FormSectionItemViewModel[] { _accountNumberComponent, _bankNameComponent, _accountHolderComponent, _termsAndConditionsCheckboxComponent }
                }
            };
        }

        public override IMvxCommand Submit => new MvxCommand(async () =>
        {
            // Without a connection, the tap does nothing here.
            if (_paymentService.CheckConnection())
            {
                var accountNumber = _accountNumberComponent.BankAccountNumber;
                var bankName = _bankNameComponent.Text;
                var accountHolder = _accountHolderComponent.Text;

                // The loading animation is stopped on both branches below: after the setup call
                // returns, or after a failed validation.
                _loadingAnimationService.Start(_localizableStringsService.GetStringForKey("GenericLoadingTitle"));

                if (await ValidateBankAccount(accountNumber))
                {
                    // Sends the frequency and date stored in Prepare together with the three field
                    // values.
                    var response = await _smoothPayService.SubmitSetupSmoothPay(_paymentFrequency, _date, accountNumber, bankName, accountHolder);

                    _loadingAnimationService.Stop();

                    if (response.Success)
                    {
                        // On success, the server's message is shown on a pushed success screen.
                        await _navigationService.Navigate<SuccessMessageViewModel, SuccessMessage>(new SuccessMessage
                        {
                            Message = response.Message,
                            Type = SuccessMessageType.General
                        }, MvxBundleCreator.GetNavigationBundle(NavigationType.Push));
                    }
                    else
                    {
                        // On failure, a generic error alert is shown. Its completion either
                        // dismisses the modal views or closes this screen, depending on
                        // IsPresentedModally.
                        _alertService.DisplayAlertWithCompletionBlock(null, _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"), _localizableStringsService.GetStringForKey("Ok"), IsPresentedModally ? DismissModalViews : CloseSelf);
                    }
                }
                else
                {
                    _loadingAnimationService.Stop();
                }
            }
        });

        /// <summary>
        /// The number counts as valid only when IsValid is present and true. A null response or a
        /// null IsValid is treated as invalid. The error alert is shown only when the maintenance
        /// check returns false.
        /// </summary>
        private async Task<bool> ValidateBankAccount(string accountNumber)
        {
            var response = await _paymentService.ValidateBankAccountNumber(accountNumber);

            if (response != null && response.IsValid.HasValue && response.IsValid.Value)
            {
                return true;
            }

            if (!await CheckAndHandleDownForMaintenance())
            {
                _alertService.DisplayAlert(null, _localizableStringsService.GetStringForKey("DirectDebitValidBankAccountError"), _localizableStringsService.GetStringForKey("AlertOkText"));
            }
            return false;
        }

        /// <summary>
        /// Requires non-blank bank and holder names, and bank, branch and account segments whose
        /// lengths exactly match their constants. The suffix needs at least 2 characters, and the
        /// terms checkbox must exist and be checked.
        /// </summary>
        public override bool IsSubmitButtonEnabled => !string.IsNullOrWhiteSpace(_bankNameComponent.Text) &&
            !string.IsNullOrWhiteSpace(_accountHolderComponent.Text) &&
            _accountNumberComponent.BankValueText.Count() == NumberConstants.BankAccountConstants.BankValueMaxCharacterCount &&
            _accountNumberComponent.BranchValueText.Count() == NumberConstants.BankAccountConstants.BranchValueMaxCharacterCount &&
            _accountNumberComponent.AccountValueText.Count() == NumberConstants.BankAccountConstants.AccountValueMaxCharacterCount &&
            _accountNumberComponent.SuffixValueText.Count() >= 2 &&
            _termsAndConditionsCheckboxComponent != null &&
            _termsAndConditionsCheckboxComponent.IsChecked;

        /// <summary>
        /// Called by the form components through ValidatingViewModel. It only raises a change so
        /// bindings re-read IsSubmitButtonEnabled.
        /// </summary>
        public void ValidateFields()
        {
            RaisePropertyChanged(() => IsSubmitButtonEnabled);
        }
    }
}
