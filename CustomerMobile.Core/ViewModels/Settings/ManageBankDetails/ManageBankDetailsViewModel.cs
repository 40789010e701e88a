/*
 * Shows the customer's linked bank account in a modal form and lets them add, replace or delete
 * it. Each time the screen appears, and whenever a RefreshBankDetailsMessage arrives,
 * RefreshBankAccount reads payment settings into _bankAccount and _futurePaymentsPending.
 * CreateSections then rebuilds the single form section from those two fields. Deletion goes
 * through a confirmation and the payment service, and publishes a settings refresh message before
 * showing the result. Adding or replacing shows a warning and then opens
 * BankAccountDetailsViewModel modally. The message subscription made in the constructor is removed
 * in CloseSelf.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Messages;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.DirectDebit;
using CustomerMobile.Core.ViewModels.Form;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using CustomerMobile.Core.Models.WebResponses.DirectDebit;
using CustomerMobile.Core.ViewModels.Settings;


namespace CustomerMobile.Core.ViewModels.Settings.ManageBankDetails
{
    public class ManageBankDetailsViewModel : BaseModalFormViewModel
    {
        private ILoadingAnimationService _loadingAnimationService;
        private ILocalizableStringsService _localizableStringsService;
        private IPaymentService _paymentService;
        private IAlertService _alertService;
        /// <summary>
        /// Null until a load finds number, holder and bank name all non-blank; when it is set,
        /// CreateSections shows the account rows and the delete button.
        /// </summary>
        private BankAccount _bankAccount;
        private readonly ISettingsService _settingsService;
        private readonly IMvxMessenger _messenger;
        /// <summary>
        /// Held so CloseSelf can unsubscribe with it.
        /// </summary>
        private MvxSubscriptionToken _refreshViewToken;
        /// <summary>
        /// When true, CreateSections leaves the replace button out of the form; the delete button
        /// is still shown.
        /// </summary>
        private bool _futurePaymentsPending;
        private readonly IMvxNavigationService _navigationService;

        /// <summary>
        /// CreateSections must follow the awaited load, since it reads the fields the load sets.
        /// </summary>
        public override async Task InitializeOnAppearing()
        {
            await base.InitializeOnAppearing();

            await RefreshBankAccount();
            CreateSections();
        }
        
        private async Task RefreshBankAccount()
        {
            // The loading overlay is started and stopped only while the view is not in the
            // background.
            if (!ViewEnteredBackground)
            {
                _loadingAnimationService.Start(_localizableStringsService.GetStringForKey("GenericLoadingTitle"), true, false);
            }

            var paymentSettings = await _settingsService.GetPaymentSettings();

            if (!ViewEnteredBackground)
            {
                _loadingAnimationService.Stop();
            }
            
            // An account is recorded only when all three fields are non-blank. For example, a
            // blank bank name leaves the account unset even when a number is present.
            if (paymentSettings != null && !string.IsNullOrWhiteSpace(paymentSettings.BankAccountNumber) &&
                !string.IsNullOrWhiteSpace(paymentSettings.AccountHolder) && !string.IsNullOrWhiteSpace(paymentSettings.BankName))
            {
                _bankAccount = new BankAccount
                {
                    AccountNumber = paymentSettings.BankAccountNumber,
                    AccountHolder = paymentSettings.AccountHolder,
                    BankName = paymentSettings.BankName,
                };

                // A null FuturePaymentsPending counts as false.
                _futurePaymentsPending = paymentSettings.FuturePaymentsPending.HasValue && paymentSettings.FuturePaymentsPending.Value;
            }
            else 
            {
                // Its result is not awaited here, and neither field is cleared, so any previously
                // loaded account and pending flag remain for CreateSections.
                CheckAndHandleDownForMaintenance(false);
            }
        }

        public ManageBankDetailsViewModel(ILocalizableStringsService localizableStringsService,
            IAlertService alertService,
            IPaymentService paymentService,
            ILoadingAnimationService loadingAnimationService,
            ISettingsService settingsService,
            IMvxMessenger messenger,
            IMvxNavigationService navigationService)
        {
            _settingsService = settingsService;
            _paymentService = paymentService;
            _localizableStringsService = localizableStringsService;
            _alertService = alertService;
            _loadingAnimationService = loadingAnimationService;
            _messenger = messenger;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
            // The handler reloads the account and rebuilds the form whenever this message is
            // published.
            _refreshViewToken = _messenger.Subscribe<RefreshBankDetailsMessage>(HandleRefreshBankDetailsMessage);
            
            Title = _localizableStringsService.GetStringForKey("ManageBankAccountTitle");
        }

        /// <summary>
        /// With an account and no pending payments, the section holds five items: three value rows
        /// plus replace and delete. With pending payments it holds four, and with no account it
        /// holds one item, the add button.
        /// </summary>
        void CreateSections()
        {
            List<FormSectionItemViewModel> itemViewModels;

            if (_bankAccount != null)
            {
                itemViewModels = new List<FormSectionItemViewModel>
                {
                    new FormTextSubTextLineItemViewModel
                    {
                        TitleText = _localizableStringsService.GetStringForKey("ManageBankAccountAccountNumberHeading"),
                        ValueText = _bankAccount.AccountNumber
                    },
                    
                    new FormTextSubTextLineItemViewModel
                    {
                        TitleText = _localizableStringsService.GetStringForKey("ManageBankAccountBankHeading"),
                        ValueText = _bankAccount.BankName
                    },
                    
                    new FormTextSubTextLineItemViewModel
                    {
                        TitleText = _localizableStringsService.GetStringForKey("ManageBankAccountAccountHolderHeading"),
                        ValueText = _bankAccount.AccountHolder
                    }
                };

                // Replacing is not offered while future payments are pending.
                if (!_futurePaymentsPending)
                {
                    itemViewModels.Add(new FormButtonLineItemViewModel
                    {
                        TitleText = _localizableStringsService.GetStringForKey("ManageBankReplaceBankAccountButtonText"),
                        Action = GoToReplaceBankDetailsScreen(BankAccountViewType.ReplaceAccount)
                    });
                }
                
                // Delete is offered whether or not payments are pending.
                itemViewModels.Add(new FormButtonLineItemViewModel
                {
                    TitleText = _localizableStringsService.GetStringForKey("ManageBankDeleteBankAccountButtonText"),
                    Action = DeleteAccountCommand
                });
            }
            else
            {
                // Without a loaded account, the only entry is the add button.
                itemViewModels = new List<FormSectionItemViewModel>
                {
                    new FormButtonLineItemViewModel
                    {
                        TitleText = _localizableStringsService.GetStringForKey("ManageBankAccountAddAccountButtonTitle"),
                        Action = GoToBankDetailsScreen(BankAccountViewType.AddAccount)
                    }
                };
            }

            // Assigning a new array replaces all earlier sections on each rebuild.
            Sections = new FormSectionViewModel[]
            {
                new FormSectionViewModel
                {
                    HeaderText = _localizableStringsService.GetStringForKey("ManageBankAccountSectionHeader"),
                    Items = itemViewModels.ToArray()
                }
            };
        }
        
        /// <summary>
        /// DeleteBankAccount runs only after the user confirms.
        /// </summary>
        public IMvxCommand DeleteAccountCommand => new MvxCommand(() =>
                {
                    _alertService.DisplayConfirmationWithCompletionBlock(null,
                        _localizableStringsService.GetStringForKey("ManageBankAccountDeleteAccountConfirmMessage"),
                        _localizableStringsService.GetStringForKey("AlertConfirmButtonText"),
                        _localizableStringsService.GetStringForKey("AlertCancelButtonText"), DeleteBankAccount);
                }
        );

        public IMvxCommand DeleteBankAccount =>
            new MvxCommand(async () =>
                    {
                        // Nothing is deleted when the connection check returns false.
                        if (_paymentService.CheckConnection(null))
                        {
                            _loadingAnimationService.Start(_localizableStringsService.GetStringForKey("DirectDebitDeletingBankAccount"));
                            // Relies on _bankAccount being set, as it is whenever CreateSections
                            // adds the delete button.
                            var response = await _paymentService.DeleteBankAccount(_bankAccount.AccountNumber);

                            //refresh cached settings.
                            var cachedSettings = await _settingsService.GetSettings();
                            // Settings are refreshed whether or not the delete succeeded. They
                            // come from the cache when cached settings exist; otherwise a full
                            // refresh is requested.
                            if (cachedSettings != null)
                            {
                                _messenger.Publish(new RefreshSettingsFromCacheMessage(this));
                            }
                            else
                            {
                                //no cached settings, refresh everything
                                _messenger.Publish(new RefreshSettingsMessage(this));
                            }

                            // Stopped before either alert is shown.
                            _loadingAnimationService.Stop();

                            if (response)
                            {
                                // On success, dismissing the alert closes the form.
                                _alertService.DisplayAlertWithCompletionBlock(null,
                                    _localizableStringsService.GetStringForKey("ManageBankAccountDeleteAccountSuccess"),
                                    _localizableStringsService.GetStringForKey("AlertOkText"), CloseSelf);
                            }
                            else if (!await CheckAndHandleDownForMaintenance(false))
                            {
                                // On failure the form stays open, and no alert is shown when the
                                // maintenance check handled the failure.
                                _alertService.DisplayAlert(null,
                                    _localizableStringsService.GetStringForKey("ManageBankAccountDeleteAccountFail"),
                                    _localizableStringsService.GetStringForKey("AlertOkText"));
                            }
                        }                        
                    }
            );

        /// <summary>
        /// Offered by CreateSections only when an account is loaded and no future payments are
        /// pending; the warning must be accepted before navigating.
        /// </summary>
        IMvxCommand GoToReplaceBankDetailsScreen(BankAccountViewType viewType) => new MvxCommand(() =>
                {
                    _alertService.DisplayConfirmationWithCompletionBlock(null,
                        _localizableStringsService.GetStringForKey("ManageBankAccountReplaceBankAccountWarning"),
                        _localizableStringsService.GetStringForKey("AlertContinueButtonText"),
                        _localizableStringsService.GetStringForKey("AlertCancelButtonText"), new MvxCommand(() => 
                        {
                            var parameters = new BankAccountDetailsViewModelParameter()
                            {
                                BankAccountViewType = viewType,
                                IsPresentedModally = true
                            };
             
                            // The navigation task is not awaited.
                            _navigationService.Navigate<BankAccountDetailsViewModel, BankAccountDetailsViewModelParameter>(parameters, MvxBundleCreator.GetNavigationBundle(NavigationType.Modal, true));  
                        }));
                }
            );

        /// <summary>
        /// Same flow as GoToReplaceBankDetailsScreen, but with the add-account warning and a
        /// confirm button; it is offered when no account is loaded.
        /// </summary>
        IMvxCommand GoToBankDetailsScreen(BankAccountViewType viewType) => new MvxCommand(() =>
                {
                    _alertService.DisplayConfirmationWithCompletionBlock(null,
                        _localizableStringsService.GetStringForKey("DirectDebitWarningManageBankDetails"),
                        _localizableStringsService.GetStringForKey("AlertConfirmButtonText"),
                        _localizableStringsService.GetStringForKey("AlertCancelButtonText"), new MvxCommand(() =>
                        {
                            var parameters = new BankAccountDetailsViewModelParameter()
                            {
                                BankAccountViewType = viewType,
                                IsPresentedModally = true
                            };
             
                            _navigationService.Navigate<BankAccountDetailsViewModel, BankAccountDetailsViewModelParameter>(parameters, MvxBundleCreator.GetNavigationBundle(NavigationType.Modal, true));  
                        }));
                }
            );

        /// <summary>
        /// Reloads and then rebuilds, in the same order as InitializeOnAppearing.
        /// </summary>
        private async void HandleRefreshBankDetailsMessage(RefreshBankDetailsMessage message)
        {
            await RefreshBankAccount();
            CreateSections();
        }

        public override IMvxAsyncCommand CloseSelf => new MvxAsyncCommand(()=>
        {
            // Removes the refresh subscription before closing, so a later message no longer
            // reloads this form.
            _messenger.Unsubscribe<RefreshBankDetailsMessage>(_refreshViewToken);
            return base.CloseSelf.ExecuteAsync();
        });
    }
}
