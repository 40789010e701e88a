/*
 * Runs the modal screen shown after a payment succeeds. The constructor fills every text with a
 * localized default. Prepare then replaces some of them from the navigation parameter and stores
 * the payment type, card payment id and link type. InitializeOnAppearing loads the payment
 * settings that SetupDirectDebitCommand checks later. The commands let the user save the card just
 * used, set up direct debit or follow a link. Whether to push or present modally depends on
 * IsRunningiOS, and the modal paths first run DismissModalViews, which refreshes the dashboard in
 * a way that depends on the payment type.
 */
using System;
using System.Threading.Tasks;
using System.Reflection;
using CustomerMobile.Core.Messages;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Base;
using CustomerMobile.Core.ViewModels.DirectDebit;
using CustomerMobile.Core.ViewModels.Settings;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using CustomerMobile.Core.Models.WebResponses.Settings;

namespace CustomerMobile.Core.ViewModels.Payment
{
    public class PaymentSuccessViewModel : BaseModalViewModel, IMvxViewModel<PaymentSuccessViewModelParameter>
    {
        #region Private Variables
        readonly IMvxMessenger _messenger;
        readonly IProductService _productService;
        readonly IPhoneService _phoneService;
        ILocalizableStringsService _localizableStringsService;
        ILoadingAnimationService _loadingAnimationService;
        ICreditCardService _creditCardService;
        IAlertService _alertService;
        /// <summary>
        /// Set by Prepare and passed to SaveCreditCard. A negative value means there is no card
        /// payment to save, and the save option stays hidden.
        /// </summary>
        int _creditCardPaymentId;
        readonly IMvxNavigationService _navigationService;
        /// <summary>
        /// Read by LinkAction each time that property is fetched, to decide which command it
        /// returns.
        /// </summary>
        AppLinkType _linkType;
        ISettingsService _settingsService;
        /// <summary>
        /// Stays null until LoadPaymentSettings completes. SetupDirectDebitCommand treats null the
        /// same as not authorised.
        /// </summary>
        PaymentSettings _paymentSettings;
        /// <summary>
        /// Chooses the refresh branch in DismissModalViews. Bill payments refresh later; every
        /// other type refreshes at once.
        /// </summary>
        PaymentType _paymentType;
        IAnalyticsService _analyticsService;
        #endregion

        #region Public Propeties
        public string HeadingText
        {
            get { return _headingText; }
            set { _headingText = value; RaisePropertyChanged(() => HeadingText); }
        }
        string _headingText;

        public string SubheadingText
        {
            get { return _subheadingText; }
            set { _subheadingText = value; RaisePropertyChanged(() => SubheadingText); }
        }
        string _subheadingText;

        public string SaveCreditCardActionText
        {
            get { return _saveCreditCardActionText; }
            set { _saveCreditCardActionText = value; RaisePropertyChanged(() => SaveCreditCardActionText); }
        }
        string _saveCreditCardActionText;

        public string SaveCreditCardButtonText
        {
            get { return _saveCreditCardButtonText; }
            set { _saveCreditCardButtonText = value; RaisePropertyChanged(() => SaveCreditCardButtonText); }
        }
        string _saveCreditCardButtonText;

        /// <summary>
        /// Starts true and is set to false only when a save returns "success", so a second save
        /// from this screen is blocked afterwards.
        /// </summary>
        public bool IsSavedCreditCardButtonEnabled
        {
            get { return _isSavedCreditCardButtonEnabled; }
            set { _isSavedCreditCardButtonEnabled = value; RaisePropertyChanged(() => IsSavedCreditCardButtonEnabled); }
        }
        bool _isSavedCreditCardButtonEnabled;

        public string LinkText
        {
            get { return _linkText; }
            set { _linkText = value; RaisePropertyChanged(() => LinkText); }
        }
        string _linkText;

        /// <summary>
        /// A new command is built on every get. The overlay covers only the save call. The returned
        /// string is both a status and a message: exactly "success" counts as saved, any other
        /// non-blank text is shown to the user as the error, and null or blank text falls back to
        /// the generic API error.
        /// </summary>
        public IMvxCommand SaveCreditCardCommand =>
             new MvxCommand(async () =>
             {
                 _loadingAnimationService.Start(_localizableStringsService.GetStringForKey("GenericLoadingTitle"), false, false);
                 string saveCardResult = await _creditCardService.SaveCreditCard(_creditCardPaymentId);
                 _loadingAnimationService.Stop();
                 if (!String.IsNullOrWhiteSpace(saveCardResult))
                 {
                     // string.Equals here is ordinal and case-sensitive, so a result such as
                     // "Success" goes down the error branch and is shown as the message.
                     if (saveCardResult.Equals("success"))
                     {
                         _analyticsService.TrackEvent("add_cc");
                         IsSavedCreditCardButtonEnabled = false;
                         _alertService.DisplayAlertWithNeutralButton(null,
                                            _localizableStringsService.GetStringForKey("PaymentConfirmationCreditCardSaved"),
                                            _localizableStringsService.GetStringForKey("AlertOkText"),
                                            _localizableStringsService.GetStringForKey("Settings"),
                                            null,
                                            null,
                                            new MvxCommand(() =>
                                            {
                                                // The Settings button pushes Settings onto the stack
                                                // on iOS. Elsewhere it first dismisses the modal
                                                // stack, which also triggers the dashboard refresh
                                                // logic, and then presents Settings modally.
                                                if (IsRunningiOS())
                                                { 
                                                    _navigationService.Navigate<SettingsViewModel>(MvxBundleCreator.GetNavigationBundle(NavigationType.Push));
                                                }
                                                else
                                                {
                                                    DismissModalViews.Execute();
                                                    _navigationService.Navigate<SettingsViewModel>(MvxBundleCreator.GetNavigationBundle(NavigationType.Modal));
                                                }

                                            }));
                     }
                     else
                     {
                         // The alert is shown only when the base maintenance check returns false,
                         // meaning it did not handle the failure itself.
                         if (!await CheckAndHandleDownForMaintenance())
                             _alertService.DisplayAlert(null, saveCardResult, _localizableStringsService.GetStringForKey("AlertOkText"));
                     }
                 }
                 else
                 {
                     if (!await CheckAndHandleDownForMaintenance())
                         _alertService.DisplayAlert(null, _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"), _localizableStringsService.GetStringForKey("AlertOkText"));
                 }
             });
              

        public string SetupDirectDebitActionText
        {
            get { return _setupDirectDebitActionText; }
            set { _setupDirectDebitActionText = value; RaisePropertyChanged(() => SetupDirectDebitActionText); }
        }
        string _setupDirectDebitActionText;

        public string SetupDirectDebitButtonText
        {
            get { return _setupDirectDebitButtonText; }
            set { _setupDirectDebitButtonText = value; RaisePropertyChanged(() => SetupDirectDebitButtonText); }
        }
        string _setupDirectDebitButtonText;

        public bool DisplaySaveCreditCard
        {
            get { return _displaySaveCreditCard; }
            set { _displaySaveCreditCard = value; RaisePropertyChanged(() => DisplaySaveCreditCard); }
        }
        bool _displaySaveCreditCard;
        #endregion

        #region Constructor
        public PaymentSuccessViewModel(ILocalizableStringsService localizableStringsService, ICreditCardService creditCardService, ILoadingAnimationService loadingAnimationService, IAlertService alertService, ISettingsService settingsService,
                                       IMvxMessenger messenger, IProductService productService, IPhoneService phoneService, IAnalyticsService analyticsService, IMvxNavigationService navigationService)
        {
            _localizableStringsService = localizableStringsService;
            _creditCardService = creditCardService;
            _loadingAnimationService = loadingAnimationService;
            _alertService = alertService;
            _settingsService = settingsService;
            _messenger = messenger;
            _productService = productService;
            _phoneService = phoneService;
            _analyticsService = analyticsService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));

            // Hidden until Prepare sees a card payment id of zero or more.
            DisplaySaveCreditCard = false;
            IsSavedCreditCardButtonEnabled = true;
            Title = _localizableStringsService.GetStringForKey("PaymentConfirmationTitle");
            HeadingText = _localizableStringsService.GetStringForKey("PaymentConfirmationHeading");
            SubheadingText = _localizableStringsService.GetStringForKey("PaymentConfirmationSubheading");
            SaveCreditCardActionText = _localizableStringsService.GetStringForKey("PaymentConfirmationSaveCreditCardActionText");
            SaveCreditCardButtonText = _localizableStringsService.GetStringForKey("PaymentConfirmationSaveCreditCardButtonText");
            SetupDirectDebitActionText = _localizableStringsService.GetStringForKey("PaymentConfirmationSetupDirectDebitActionText");
            SetupDirectDebitButtonText = _localizableStringsService.GetStringForKey("PaymentConfirmationSetupDirectDebitButtonText");
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// The order of the steps matters. Blank text values keep the constructor defaults.
        /// ConfirmationLink replaces the subheading, but HideSubtext is applied after it, so it
        /// clears the subheading even when a link was supplied.
        /// </summary>
        public void Prepare(PaymentSuccessViewModelParameter parameter)
        {
            _paymentType = parameter.PaymentType;
            _creditCardPaymentId = parameter.CreditCardPaymentId;
            // With the parameter's default of -1 the save option stays hidden. An id of 0 or more
            // shows it.
            DisplaySaveCreditCard = _creditCardPaymentId >= 0;

            if (!string.IsNullOrWhiteSpace(parameter.MessageText))
            {
                HeadingText = parameter.MessageText;
            }

            if (!string.IsNullOrWhiteSpace(parameter.ConfirmationLink))
            {
                SubheadingText = parameter.ConfirmationLink;
            }

            if (parameter.HideSubtext)
            {
                SubheadingText = string.Empty;
            }

            // LinkText has no default in the constructor, so it stays null unless the parameter
            // supplies text.
            if (!string.IsNullOrWhiteSpace(parameter.LinkText))
            {
                LinkText = parameter.LinkText;
            }

            _linkType = parameter.AppLinkType;
        }

        /// <summary>
        /// The base initialization runs first. Each call then reloads the payment settings and
        /// replaces any value loaded earlier.
        /// </summary>
        public override async Task InitializeOnAppearing()
        {
            await base.InitializeOnAppearing();
            await LoadPaymentSettings();
        }
        #endregion

        #region Private Methods
        async Task LoadPaymentSettings()
        {
            // The overlay covers only the settings fetch.
            _loadingAnimationService.Start(_localizableStringsService.GetStringForKey("GenericLoadingTitle"), false, false);
            _paymentSettings = await _settingsService.GetPaymentSettings();
            _loadingAnimationService.Stop();
        }

        /// <summary>
        /// Detects iOS by trying to load the iOS app assembly by name. Any exception from the load
        /// means "not iOS". The result is not cached, so every navigation repeats the attempt.
        /// </summary>
        private bool IsRunningiOS()
        {
            try
            {
                // The loaded assembly is never used. Only whether Load throws decides the result.
                var assembly = Assembly.Load(new AssemblyName("CustomerMobile.iOS"));

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region Navigation
        /// <summary>
        /// Built from _linkType when the property is read. Settings dismisses the modal stack and
        /// then opens Settings modally. Every other link type gets a command that does nothing.
        /// </summary>
        public IMvxCommand LinkAction
        {
            get
            {

                switch (_linkType)
                {
                    case AppLinkType.Settings:
                        return new MvxCommand(() =>
                        {
                            DismissModalViews.Execute();
                            _navigationService.Navigate<SettingsViewModel>(MvxBundleCreator.GetNavigationBundle(NavigationType.Modal));
                        });
                    default:
                        return new MvxCommand(() => { });
                }
            }
        }
        /// <summary>
        /// Allowed only once settings have loaded and IsBankingActionAuthorised is true. The user
        /// then confirms a warning before the bank account screen opens in direct-debit setup mode.
        /// If not allowed, and the maintenance check does not take over, the user gets a
        /// not-available alert that offers a phone call.
        /// </summary>
        public IMvxCommand SetupDirectDebitCommand =>
            new MvxCommand(async () =>
            {
                if (_paymentSettings != null && _paymentSettings.IsBankingActionAuthorised)
                {
                    _alertService.DisplayConfirmationWithCompletionBlock(null,
                                                                        _localizableStringsService.GetStringForKey("DirectDebitWarningPaymentSuccess"),
                                                                        _localizableStringsService.GetStringForKey("AlertConfirmButtonText"),
                                                                        _localizableStringsService.GetStringForKey("AlertCancelButtonText"),
                                                                        new MvxCommand(async () =>
                                                                        {
                                                                            // The same parameter is used on both platforms, and
                                                                            // in both cases it marks the screen as presented
                                                                            // modally.
                                                                            var parameter = new BankAccountDetailsViewModelParameter()
                                                                            {
                                                                                BankAccountViewType = BankAccountViewType.DirectDebitSetup,
                                                                                IsPresentedModally = true
                                                                            };
                                                                            if(IsRunningiOS())
                                                                            {
                                                                                await _navigationService.Navigate<BankAccountDetailsViewModel, BankAccountDetailsViewModelParameter>(parameter, MvxBundleCreator.GetNavigationBundle(NavigationType.Push));
                                                                            }
                                                                            else
                                                                            {
                                                                                // The dismissal is awaited here so the modal stack
                                                                                // is closed, and the dashboard refresh has been
                                                                                // triggered, before the new modal is presented.
                                                                                await DismissModalViews.ExecuteAsync();
                                                                                await _navigationService.Navigate<BankAccountDetailsViewModel, BankAccountDetailsViewModelParameter>(parameter, MvxBundleCreator.GetNavigationBundle(NavigationType.Modal));
                                                                            }
                                                                        }));
                }
                else if (!await CheckAndHandleDownForMaintenance())
                {
                    // The neutral button calls the number stored under the localized phone key.
                    _alertService.DisplayAlertWithNeutralButton(null,
                                                                _localizableStringsService.GetStringForKey("ManageBankAccountActionNotAvailableMessage"),
                                                                _localizableStringsService.GetStringForKey("AlertOkText"),
                                                                _localizableStringsService.GetStringForKey("PhoneCallButtonTitle"),
                                                                null,
                                                                null,
                                                                new MvxCommand(() => _phoneService.Call(_localizableStringsService.GetStringForKey("PhoneNumberPelbedor"))));
                }
            });

        /// <summary>
        /// Replaces the base dismissal. Bill payments only set a flag so the dashboard refreshes
        /// the next time it appears. Every other payment type clears the reinstated prompt-payment
        /// discount balance and publishes a message so the dashboard refreshes from cache at once.
        /// Both branches then run the base dismissal and return its task.
        /// </summary>
        public override IMvxAsyncCommand DismissModalViews
        {
            get
            {
                return new MvvmCross.Commands.MvxAsyncCommand(() =>
                {
                    if (_paymentType == PaymentType.Bill)
                    {
                        _productService.RefreshDashboardOnAppear = true;
                    }
                    else
                    {
                        _productService.ReinstatePromptPaymentDiscountBalance = null;
                        _messenger.Publish(new RefreshDashboardFromCacheMessage(this));
                    }

                    return base.DismissModalViews.ExecuteAsync();
                });
            }
        }
        #endregion
    }

    /// <summary>
    /// The navigation input for PaymentSuccessViewModel. Null or blank text values leave the
    /// screen's defaults in place.
    /// </summary>
    public class PaymentSuccessViewModelParameter
    {
        public string MessageText { get; set; }
        public string ConfirmationLink { get; set; }
        public string LinkText { get; set; }
        public AppLinkType AppLinkType { get; set; }
        public PaymentType PaymentType { get; set; }
        /// <summary>
        /// -1 stands for no card payment, which hides the save-card option.
        /// </summary>
        public int CreditCardPaymentId { get; set; } = -1;
        public bool HideSubtext { get; set; }
    }
}
