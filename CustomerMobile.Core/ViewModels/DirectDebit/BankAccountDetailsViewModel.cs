/*
 * Drives a form where the user enters or confirms bank account details, then pays by bank
 * transfer, adds or replaces a saved account, or sets up direct debit. Prepare runs first: it
 * picks the titles and messages for the chosen view type, can fetch saved payment settings to fill
 * the fields, and builds the form sections unless the service is down for maintenance. Form
 * components get this view model as their ValidatingViewModel, and ValidateFields re-raises
 * IsSubmitButtonEnabled. Submit validates the account number, checks for a pending payment on
 * one-off payments, calls the matching payment service method, navigates to a success screen and
 * refreshes the cached payment settings.
 */
using System;
using MvvmCross;
using MvvmCross.Navigation;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Commands;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Interfaces;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.ViewModels.General;
using MvvmCross.ViewModels;
using System.Threading.Tasks;
using CustomerMobile.Core.ViewModels.Payment;
using MvvmCross.Binding.Extensions;
using System.Globalization;
using CustomerMobile.Core.Models.WebResponses.DirectDebit;

namespace CustomerMobile.Core.ViewModels.DirectDebit
{
    /// <summary>
    /// Navigation parameter for BankAccountDetailsViewModel. BankAccountPrepopulated defaults to
    /// true, so a caller that leaves it unset makes Prepare fetch the saved payment settings.
    /// </summary>
    public class BankAccountDetailsViewModelParameter
    {
        /// <summary>
        /// Kept as text and parsed in Submit with the en-NZ currency format, so "$1,234.50" becomes
        /// 1234.50; it is also shown as-is in the read-only amount field.
        /// </summary>
        public string PaymentAmount { get; set; }
        public BankAccountViewType BankAccountViewType { get; set; }
        public bool BankAccountPrepopulated { get; set; } = true;
        public bool IsPresentedModally { get; set; }
    }

    public class BankAccountDetailsViewModel : BaseModalFormViewModel, IValidatingViewModel, IMvxViewModel<BankAccountDetailsViewModelParameter>
    {
        #region Private Services
        private readonly IProductService _productService;
        private readonly ILocalizableStringsService _localizableStringsService;
        private readonly IPaymentService _paymentService;
        private readonly ILoadingAnimationService _loadingAnimationService;
        private readonly IAlertService _alertService;
        private readonly ISettingsService _settingsService;
        private readonly IMvxNavigationService _navigationService;
        #endregion
        #region Private Variables
        private FormBankAccountEntryViewModel _accountNumberComponent;
        private FormFloatingPlaceholderTextFieldViewModel _bankNameComponent;
        private FormFloatingPlaceholderTextFieldViewModel _accountHolderComponent;
        private FormFloatingPlaceholderAmountEntryViewModel _amountEntryComponent;
        private FormCheckboxLabelViewModel _termsAndConditionsCheckboxComponent;
        /// <summary>
        /// Chooses titles, messages, which form rows exist, which fields can be edited, and which
        /// payment service call Submit makes.
        /// </summary>
        private BankAccountViewType _accountViewType;
        private bool _bankAccountPrepopulated;
        private string _paymentAmount;
        private string _confirmationText;
        /// <summary>
        /// This field, _linkText and _linkType are set only for OneOffPaymentNewAccount; for other
        /// view types they keep their null or default values when passed to the payment success
        /// screen.
        /// </summary>
        private string _confirmationLink;
        private string _linkText;
        private string _processingMessage;
        private AppLinkType _linkType;
        /// <summary>
        /// Holds a saved account only when all three settings values are non-blank, or the details
        /// just submitted successfully; otherwise it is null.
        /// </summary>
        private BankAccount _bankAccount;
        /// <summary>
        /// Set to true when the user confirms the pending-payment dialog, and nothing here resets
        /// it. Later checks in this view model's lifetime then skip the pending-payment warning.
        /// </summary>
        private bool _overrideFuturePaymentsPending;

        private bool _isPresentedModally;
        /// <summary>
        /// Prepare writes the backing field directly, so the value it sets raises no change
        /// notification; Submit passes this value on to the success message screen.
        /// </summary>
        public bool IsPresentedModally
        {
            get { return _isPresentedModally; }
            set { _isPresentedModally = value; RaisePropertyChanged(() => IsPresentedModally); }
        }

        #endregion

        /// <summary>
        /// Because this is async void, the caller does not wait for it: Sections is assigned only
        /// after the settings fetch and the maintenance check finish.
        /// </summary>
        public async void Prepare(BankAccountDetailsViewModelParameter parameter)
        {
            _accountViewType = parameter.BankAccountViewType;
            _paymentAmount = parameter.PaymentAmount;
            _isPresentedModally = parameter.IsPresentedModally;


            // SubmitButtonText is replaced only for AddAccount and ReplaceAccount; the other view
            // types keep the constructor's default text. A view type with no case leaves Title and
            // the messages unset.
            switch (_accountViewType)
            {
                case BankAccountViewType.OneOffPaymentNewAccount:
                    Title = _localizableStringsService.GetStringForKey("DirectDebitBankTransferTitle");
                    _confirmationText = _localizableStringsService.GetStringForKey("DirectDebitBankTransferNewAccountSuccess");
                    _confirmationLink = _localizableStringsService.GetStringForKey("DirectDebitBankTransferSettingsLink");
                    _linkText = _localizableStringsService.GetStringForKey("DirectDebitBankTransferSettingsLinkText");
                    _linkType = AppLinkType.Settings;
                    _processingMessage = _localizableStringsService.GetStringForKey("DirectDebitProcessingPayment");
                    break;
                case BankAccountViewType.OneOffPaymentSavedAccount:
                    Title = _localizableStringsService.GetStringForKey("DirectDebitBankTransferTitle");
                    _confirmationText = _localizableStringsService.GetStringForKey("DirectDebitBankTransferSavedAccountSuccess");
                    _processingMessage = _localizableStringsService.GetStringForKey("DirectDebitProcessingPayment");
                    break;
                case BankAccountViewType.AddAccount:
                    SubmitButtonText = _localizableStringsService.GetStringForKey("ManageBankAccountAddAccountButtonText");
                    Title = _localizableStringsService.GetStringForKey("ManageBankAccountAddAccountTitle");
                    _confirmationText = _localizableStringsService.GetStringForKey("ManageBankAccountAddedSuccessMessage");
                    _processingMessage = _localizableStringsService.GetStringForKey("DirectDebitAddingBankAccount");
                    break;
                case BankAccountViewType.ReplaceAccount:
                    SubmitButtonText = _localizableStringsService.GetStringForKey("ManageBankAccountReplaceAccountButtonText");
                    Title = _localizableStringsService.GetStringForKey("ManageBankAccountReplaceAccountTitle");
                    _confirmationText = _localizableStringsService.GetStringForKey("ManageBankAccountReplacedSuccessMessage");
                    _processingMessage = _localizableStringsService.GetStringForKey("DirectDebitReplacingBankAccount");
                    break;

                case BankAccountViewType.DirectDebitSetup:
                    Title = _localizableStringsService.GetStringForKey("SettingsScreenPaymentSectionSetupDirectDebitTitle");
                    _confirmationText = _localizableStringsService.GetStringForKey("ManageBankAccountDirectDebitSetupSuccessMessage");
                    _processingMessage = _localizableStringsService.GetStringForKey("ManageBankAccountSettingUpDirectDebit");
                    break;
            }

            // When this flag is false, the settings are not fetched and _bankAccountPrepopulated
            // keeps its default of false, so CreateSections leaves every field empty.
            if (parameter.BankAccountPrepopulated)
            {
                _bankAccountPrepopulated = parameter.BankAccountPrepopulated;

                //Retrieve data
                _loadingAnimationService.Start(_localizableStringsService.GetStringForKey("GenericLoadingTitle"), false);
                // The loading animation covers only this fetch; it is stopped before the form
                // sections are built.
                var response = await _settingsService.GetPaymentSettings();
                _loadingAnimationService.Stop();

                //Populate bank account
                if (response != null && (response.BankAccountNumber?.Trim() ?? "") != "" && (response.AccountHolder?.Trim() ?? "") != "" && (response.BankName?.Trim() ?? "") != "")
                {
                    // The saved account is kept only when the response has a non-blank account
                    // number, holder and bank name after trimming. For example, a blank bank name
                    // leaves _bankAccount null, so prepopulated fields receive null text.
                    _bankAccount = new BankAccount { AccountNumber = response.BankAccountNumber, AccountHolder = response.AccountHolder, BankName = response.BankName };
                }
            }

            // While the service is down for maintenance, no sections are built and Sections keeps
            // its previous value.
            if (!await CheckAndHandleDownForMaintenance())
            {
                Sections = CreateSections();
            }
        }

        #region Initializations
        /// <summary>
        /// Only navigationService is null-checked. The other services are stored as given, and the
        /// localized strings service is used at once for the default submit button text.
        /// </summary>
        public BankAccountDetailsViewModel(ILocalizableStringsService localizableStringsService,
                                           IPaymentService paymentService,
                                           ILoadingAnimationService loadingAnimationService,
                                           IAlertService alertService,
                                           IProductService productService,
                                           ISettingsService settingsService,
                                           IMvxNavigationService navigationService) : base()
        {
            _productService = productService;
            _paymentService = paymentService;
            _localizableStringsService = localizableStringsService;
            _loadingAnimationService = loadingAnimationService;
            _alertService = alertService;
            _settingsService = settingsService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));

            SubmitButtonText = _localizableStringsService.GetStringForKey("SubmitButtonTitle");
        }

        /// <summary>
        /// Builds a single section with rows in this order: account number, bank name, account
        /// holder, then the amount for one-off payments, then the terms checkbox for every view
        /// type except OneOffPaymentSavedAccount. Example: OneOffPaymentNewAccount gives five rows,
        /// and AddAccount gives four.
        /// </summary>
        private FormSectionViewModel[] CreateSections()
        {
            // Fields are filled only for saved-account payments and direct debit setup, and only
            // when settings were fetched. For example, AddAccount with the flag set still fetches
            // the settings but shows empty fields.
            bool isPrepopulated = (_accountViewType == BankAccountViewType.OneOffPaymentSavedAccount || _accountViewType == BankAccountViewType.DirectDebitSetup) && _bankAccountPrepopulated;

            // Built through the IoC container, not with new, so the container supplies the
            // component's constructor dependencies.
            _accountNumberComponent = Mvx.IoCProvider.IoCConstruct<FormBankAccountEntryViewModel>();
            _accountNumberComponent.ValidatingViewModel = this;
            // For a saved-account payment all three account fields are read-only, so the user can
            // only confirm the stored details.
            _accountNumberComponent.IsEditable = _accountViewType != BankAccountViewType.OneOffPaymentSavedAccount;
            _accountNumberComponent.AccountValueText = isPrepopulated ? _bankAccount?.AccountNumber : string.Empty;

            _bankNameComponent = new FormFloatingPlaceholderTextFieldViewModel
            {
                FloatingPlaceholder = _localizableStringsService.GetStringForKey("DirectDebitBankPlaceholderShort"),
                LoweredPlaceholder = _localizableStringsService.GetStringForKey("DirectDebitBankPlaceholderFull"),
                ValidatingViewModel = this,
                IsEditable = _accountViewType != BankAccountViewType.OneOffPaymentSavedAccount,
                IsLastCellBeforeCheckboxCell = false,
                Text = isPrepopulated ? _bankAccount?.BankName : string.Empty
            };

            _accountHolderComponent = new FormFloatingPlaceholderTextFieldViewModel
            {
                FloatingPlaceholder = _localizableStringsService.GetStringForKey("DirectDebitAccountHolderPlaceholder"),
                ValidatingViewModel = this,
                IsEditable = _accountViewType != BankAccountViewType.OneOffPaymentSavedAccount,
                IsLastCellBeforeCheckboxCell = false,
                Text = isPrepopulated ? _bankAccount?.AccountHolder : string.Empty
            };

            // Only one-off payments show the read-only amount row. Otherwise the account holder is
            // the last row before the checkbox and gets that flag; for one-off new-account
            // payments the amount row sits between them.
            if (_accountViewType == BankAccountViewType.OneOffPaymentNewAccount || _accountViewType == BankAccountViewType.OneOffPaymentSavedAccount)
            {
                _amountEntryComponent = new FormFloatingPlaceholderAmountEntryViewModel
                {
                    Placeholder = _localizableStringsService.GetStringForKey("DirectDebitAmountPlaceholder"),
                    EntryValue = _paymentAmount,
                    IsEditable = false,
                    ValidatingViewModel = this
                };
            }
            else
            {
                _accountHolderComponent.IsLastCellBeforeCheckboxCell = true;
            }

            // The terms URL is chosen when the form is built: direct debit terms for
            // DirectDebitSetup, banking terms for every other view type shown here. The link
            // action captures that value.
            if (_accountViewType != BankAccountViewType.OneOffPaymentSavedAccount)
            {
                var termsAndConditionsUrl = _accountViewType == BankAccountViewType.DirectDebitSetup ? _productService.DirectDebitTermsAndConditionsUrl : _productService.BankingTermsAndConditionsUrl;

                _termsAndConditionsCheckboxComponent = new FormCheckboxLabelViewModel
                {
                    IsChecked = false,
                    Text = _localizableStringsService.GetStringForKey("DirectDebitTermsAndConditions"),
                    ValidatingViewModel = this,
                    LinkText = _localizableStringsService.GetStringForKey("DirectDebitTermsAndConditionsLinkText"),
                    LinkAction = new MvxCommand(() =>
                    {
                        var param = new AuthenticatedWebViewModelParameter { UrlString = termsAndConditionsUrl, Title = _localizableStringsService.GetStringForKey("TermsAndConditions"), WebViewType = WebViewType.Website, RefreshOnExit = false };
                        // Opens the terms page modally, so the form stays underneath with its
                        // entered values.
                        _navigationService.Navigate<AuthenticatedWebViewModel, AuthenticatedWebViewModelParameter>(param, MvxBundleCreator.GetNavigationBundle(NavigationType.Modal));
                    })
                };
            }

            var formSectionItems = new List<FormSectionItemViewModel>();
            formSectionItems.Add(_accountNumberComponent);
            formSectionItems.Add(_bankNameComponent);
            formSectionItems.Add(_accountHolderComponent);

            // These two conditions must match the ones that created _amountEntryComponent and
            // _termsAndConditionsCheckboxComponent; otherwise a null row would be added.
            if (_accountViewType == BankAccountViewType.OneOffPaymentNewAccount || _accountViewType == BankAccountViewType.OneOffPaymentSavedAccount)
            {
                formSectionItems.Add(_amountEntryComponent);
            }

            if (_accountViewType != BankAccountViewType.OneOffPaymentSavedAccount)
            {
                formSectionItems.Add(_termsAndConditionsCheckboxComponent);
            }

            return new FormSectionViewModel[]
            {
                new FormSectionViewModel
                {
                    HeaderText = _localizableStringsService.GetStringForKey("DirectDebitAccountDetails"),
                    Items = formSectionItems.ToArray()
                },
            };
        }
        #endregion
        #region Commands
        /// <summary>
        /// The expression body creates a new command each time Submit is read. When CheckConnection
        /// returns false, this method does nothing.
        /// </summary>
        public override IMvxCommand Submit => new MvxCommand(async () =>
        {
            if (_paymentService.CheckConnection())
            {
                // Values are read from the components before the loader starts; these same values
                // are sent to the service and, on success, stored as the new bank account.
                var accountNumber = _accountNumberComponent.BankAccountNumber;
                var bankName = _bankNameComponent.Text;
                var accountHolder = _accountHolderComponent.Text;

                // Every branch below stops this loader, whether validation fails, the
                // pending-payment check fails, or a service call finishes.
                _loadingAnimationService.Start(_processingMessage, false);

                // ValidateBankAccount shows its own error alert when it returns false, so this
                // branch only needs to stop the loader.
                if (await ValidateBankAccount(accountNumber))
                {
                    //Then check that user does not already have a bank transfer payment pending in the last 24 hours, unless they have overriden this message.
                    if (await CheckNotBankTransferWithBankPaymentInLast24Hours())
                    {
                        bool serviceCallSuccess = false;

                        if (_accountViewType == BankAccountViewType.OneOffPaymentNewAccount || _accountViewType == BankAccountViewType.OneOffPaymentSavedAccount)
                        {
                            // Parses the amount with the en-NZ currency style, so a currency
                            // symbol and thousands separators are accepted. Text that doesn't
                            // parse makes decimal.Parse throw a FormatException.
                            serviceCallSuccess = await _paymentService.BankTransfer(decimal.Parse(_paymentAmount, NumberStyles.Currency, new CultureInfo("en-NZ").NumberFormat), accountNumber, accountHolder, bankName);

                            //Remove cache if a new One off payment
                            if (_accountViewType == BankAccountViewType.OneOffPaymentNewAccount)
                            {
                                // After a payment from a new account, the cached settings are
                                // cleared and fetched again while the loader is still showing.
                                _settingsService.ClearPaymentSettings();
                                await _settingsService.GetPaymentSettings();
                            }

                            _loadingAnimationService.Stop();

                            if (serviceCallSuccess)
                            {
                                // HideSubtext is true only for saved-account payments. The link
                                // fields are non-null only for new-account payments, as set in
                                // Prepare.
                                var param = new PaymentSuccessViewModelParameter { MessageText = _confirmationText, ConfirmationLink = _confirmationLink, LinkText = _linkText, AppLinkType = _linkType, HideSubtext = _accountViewType == BankAccountViewType.OneOffPaymentSavedAccount, PaymentType = PaymentType.BankTransfer };
                                await _navigationService.Navigate<PaymentSuccessViewModel, PaymentSuccessViewModelParameter>(param, MvxBundleCreator.GetNavigationBundle(NavigationType.Push));
                            }
                        }
                        else
                        {
                            // Only DirectDebitSetup, AddAccount and ReplaceAccount reach a service
                            // call here; any other view type leaves serviceCallSuccess false, so
                            // the error alert appears.
                            if (_accountViewType == BankAccountViewType.DirectDebitSetup)
                            {
                                serviceCallSuccess = await _paymentService.SetupDirectDebit(accountNumber, accountHolder, bankName);
                            }
                            else if (_accountViewType == BankAccountViewType.AddAccount)
                            {
                                serviceCallSuccess = await _paymentService.AddAccount(accountNumber, accountHolder, bankName);
                            }
                            else if (_accountViewType == BankAccountViewType.ReplaceAccount)
                            {
                                serviceCallSuccess = await _paymentService.UpdateAccountInfo(accountNumber, accountHolder, bankName);
                            }

                            _loadingAnimationService.Stop();

                            if (serviceCallSuccess)
                            {
                                var successParam = new SuccessMessage { Message = _confirmationText, Type = SuccessMessageType.DirectDebit, IsPresentedModally = IsPresentedModally };
                                await _navigationService.Navigate<SuccessMessageViewModel, SuccessMessage>(successParam, MvxBundleCreator.GetNavigationBundle(NavigationType.Push));

                                // The success screen is pushed first and this form closes after
                                // that navigation call completes.
                                CloseSelf.Execute();
                            }
                        }

                        // This runs after the success navigation. Direct debit setup clears the
                        // cached settings, and every other successful call writes the submitted
                        // details into them.
                        if (serviceCallSuccess)
                        {
                            _bankAccount = new BankAccount { AccountNumber = accountNumber, AccountHolder = accountHolder, BankName = bankName };

                            if (_accountViewType == BankAccountViewType.DirectDebitSetup)
                            {
                                _settingsService.ClearPaymentSettings();
                            }
                            else
                            {
                                _settingsService.UpdateBankDetails(_bankAccount);
                            }
                        }
                        else if (!await CheckAndHandleDownForMaintenance())
                        {
                            // A failed call shows the generic error only when the maintenance
                            // check does not already handle it.
                            _alertService.DisplayAlert(null, _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"), _localizableStringsService.GetStringForKey("AlertOkText"));
                        }
                    }
                    else
                    {
                        //Stop loader
                        _loadingAnimationService.Stop();

                        //Else ask the user if they definitely want to proceed with the payment
                        _alertService.DisplayConfirmationWithCompletionBlock(null,
                                                                             _localizableStringsService.GetStringForKey("PaymentWithPaymentPendingConfirmation"),
                                                                             _localizableStringsService.GetStringForKey("AlertOkText"),
                                                                             _localizableStringsService.GetStringForKey("AlertCancelButtonText"),
                                                                             new MvxCommand(() => { _overrideFuturePaymentsPending = true; Submit.Execute(); }),
                                                                             CloseSelf);
                    }
                }
                else
                {
                    _loadingAnimationService.Stop();
                }
            }            
        });

        /// <summary>
        /// Always clears and refetches the payment settings, even for view types that skip the
        /// check, so the pending flag is current. Returns true when the user has already overridden
        /// the warning, or the view type is not a one-off payment, or FuturePaymentsPending is
        /// present and false. A null response or a null flag on a one-off payment returns false,
        /// which leads to the confirmation dialog.
        /// </summary>
        private async Task<bool> CheckNotBankTransferWithBankPaymentInLast24Hours()
        {
            _settingsService.ClearPaymentSettings();
            var response = await _settingsService.GetPaymentSettings();

            // When the user confirms that dialog, Submit sets _overrideFuturePaymentsPending and
            // runs again, so this returns true and the payment goes ahead; when the user cancels,
            // the form closes.
            return (_overrideFuturePaymentsPending ||
                    (_accountViewType != BankAccountViewType.OneOffPaymentNewAccount &&
                     _accountViewType != BankAccountViewType.OneOffPaymentSavedAccount) ||
                    (response != null && response.FuturePaymentsPending.HasValue && !response.FuturePaymentsPending.Value));
        }

        /// <summary>
        /// Returns true only when the response exists and IsValid is true. A null response, a null
        /// IsValid or false all show the invalid-account alert, unless the maintenance check
        /// handles them, and then return false.
        /// </summary>
        private async Task<bool> ValidateBankAccount(string accountNumber)
        {
            var validateBankAccountResponse = await _paymentService.ValidateBankAccountNumber(accountNumber);

            if (validateBankAccountResponse != null)
            {
                if (validateBankAccountResponse.IsValid.HasValue)
                {
                    if (validateBankAccountResponse.IsValid.Value)
                    {
                        return true;
                    }
                }
            }

            if (!await CheckAndHandleDownForMaintenance())
            {
                _alertService.DisplayAlert(null, _localizableStringsService.GetStringForKey("DirectDebitValidBankAccountError"), _localizableStringsService.GetStringForKey("AlertOkText"));
            }

            return false;
        }
        #endregion
        #region Presentation logic
        /// <summary>
        /// Reads the components directly, so CreateSections must already have run. Bank, branch and
        /// account parts must be exactly their configured lengths, and the suffix must be at least
        /// two characters. The terms checkbox must be ticked, except for saved-account payments,
        /// where that checkbox is null and is not required.
        /// </summary>
        public override bool IsSubmitButtonEnabled =>
            !string.IsNullOrWhiteSpace(_bankNameComponent.Text)
            && !string.IsNullOrWhiteSpace(_accountHolderComponent.Text)
            && _accountNumberComponent.BankValueText.Count() == NumberConstants.BankAccountConstants.BankValueMaxCharacterCount
            && _accountNumberComponent.BranchValueText.Count() == NumberConstants.BankAccountConstants.BranchValueMaxCharacterCount
            && _accountNumberComponent.AccountValueText.Count() == NumberConstants.BankAccountConstants.AccountValueMaxCharacterCount
            && _accountNumberComponent.SuffixValueText.Count() >= 2
            && ((_termsAndConditionsCheckboxComponent != null && _termsAndConditionsCheckboxComponent.IsChecked) || _accountViewType == BankAccountViewType.OneOffPaymentSavedAccount);

        /// <summary>
        /// Raises the change so bound views read IsSubmitButtonEnabled again; the enabled state is
        /// worked out on each read, not stored.
        /// </summary>
        public void ValidateFields()
        {
            RaisePropertyChanged(() => IsSubmitButtonEnabled);
        }
        #endregion

    }
}
