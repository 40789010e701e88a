/*
 * Presents one roaming auto-allowance pack as a form row and lets the user switch it on or off.
 * SetData copies a RoamingAutoAllowance into bindable properties and keeps the pack, service ID,
 * consumer number and phone number for later calls. The switch command asks for confirmation, then
 * calls the mobile service with the current IsActive value. It inverts IsActive when the user
 * cancels or the service reports failure, and every IsActive change refreshes the On/Off label.
 * Links tapped in the footer HTML open in an in-app web view for https URLs and in the external
 * browser otherwise.
 */
using System;
using System.Threading.Tasks;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.ViewModels.General;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    public class ManagePlanAutoAllowanceRoamingViewModel : FormSectionItemViewModel
    {
        ILocalizableStringsService _localizableStringsService;
        IMobileService _mobileService;
        ILoadingAnimationService _loadingAnimationService;
        IAlertService _alertService;
        protected IExternalBrowserService _externalBrowserService;
        readonly IMvxNavigationService _navigationService;

        /// <summary>
        /// Pack received in SetData. CallEnableAutoAllowance and EnableAutoAllowanceAsync read its
        /// modal texts and PackCode, so SetData must run before the switch command is used.
        /// </summary>
        RoamingAutoAllowance _roamingAutoAllowance;
        /// <summary>
        /// Identifiers stored by SetData and passed unchanged to EnableAutoAllowance.
        /// </summary>
        string _serviceID;
        string _consumerNumber;
        string _phoneNumber;

        string _title;
        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        string _subTitle;
        public string SubTitle
        {
            get => _subTitle;
            set
            {
                _subTitle = value;
                RaisePropertyChanged(() => SubTitle);
            }
        }

        string _price;
        public string Price
        {
            get => _price;
            set
            {
                _price = value;
                RaisePropertyChanged(() => Price);
            }
        }

        string _packCode;
        public string PackCode
        {
            get => _packCode;
            set
            {
                _packCode = value;
                RaisePropertyChanged(() => PackCode);
            }
        }

        string _isActiveLabel;
        public string IsActiveLabel
        {
            get => _isActiveLabel;
            set
            {
                _isActiveLabel = value;
                RaisePropertyChanged(() => IsActiveLabel);
            }
        }

        bool _isActive;
        public bool IsActive
        {
            get => _isActive;
            set
            {
                _isActive = value;
                RaisePropertyChanged(() => IsActive);
                // The change for IsActive is raised before IsActiveLabel is recomputed, so every
                // assignment, including the reverts in CallEnableAutoAllowance, keeps the label in
                // step.
                SetActiveLabel();
            }
        }

        bool _isExpanded;
        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                _isExpanded = value;
                RaisePropertyChanged(() => IsExpanded);
            }
        }

        string _dataLabel;
        public string DataLabel
        {
            get => _dataLabel;
            set
            {
                _dataLabel = value;
                RaisePropertyChanged(() => DataLabel);
            }
        }

        string _inboundMinutesLabel;
        public string InboundMinutesLabel
        {
            get => _inboundMinutesLabel;
            set
            {
                _inboundMinutesLabel = value;
                RaisePropertyChanged(() => InboundMinutesLabel);
            }
        }

        string _outboundMinutesLabel;
        public string OutboundMinutesLabel
        {
            get => _outboundMinutesLabel;
            set
            {
                _outboundMinutesLabel = value;
                RaisePropertyChanged(() => OutboundMinutesLabel);
            }
        }

        string _textLabel;
        public string TextLabel
        {
            get => _textLabel;
            set
            {
                _textLabel = value;
                RaisePropertyChanged(() => TextLabel);
            }
        }

        string _footerHtml;
        public string FooterHtml
        {
            get => _footerHtml;
            set
            {
                _footerHtml = value;
                RaisePropertyChanged(() => FooterHtml);
            }
        }

        string _packInfoLabel;
        public string PackInfoLabel
        {
            get => _packInfoLabel;
            set
            {
                _packInfoLabel = value;
                RaisePropertyChanged(() => PackInfoLabel);
            }
        }

        string _packTitle;
        public string PackTitle
        {
            get => _packTitle;
            set
            {
                _packTitle = value;
                RaisePropertyChanged(() => PackTitle);
            }
        }

        /// <summary>
        /// Expression-bodied, so each read of the property builds a new MvxCommand; the command
        /// only flips IsExpanded and calls no service.
        /// </summary>
        public IMvxCommand ExpandViewCommand => new MvxCommand(() =>
        {
            IsExpanded = !_isExpanded;
        });

        /// <summary>
        /// Starts the confirm-then-update flow in CallEnableAutoAllowance; the command does not
        /// change IsActive itself.
        /// </summary>
        public IMvxCommand ActiveSwitchCommand => new MvxCommand(() =>
        {
            CallEnableAutoAllowance();
        });

        public ManagePlanAutoAllowanceRoamingViewModel(ILocalizableStringsService localizableStringsService, IMobileService mobileService, ILoadingAnimationService loadingAnimationService, IAlertService alertService, IExternalBrowserService externalBrowserService, IMvxNavigationService navigationService)
        {
            _localizableStringsService = localizableStringsService;
            _alertService = alertService;
            _mobileService = mobileService;
            _loadingAnimationService = loadingAnimationService;
            _externalBrowserService = externalBrowserService;
            // Only the navigation service is null-checked; the other services are stored as given.
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
        }

        public void SetData(RoamingAutoAllowance roamingAutoAllowance, string serviceId, string consumerNumber, string phoneNumber)
        {
            _roamingAutoAllowance = roamingAutoAllowance;

            // The section title comes from localized strings, not from the pack, and is
            // upper-cased with the current culture's rules.
            Title = _localizableStringsService.GetStringForKey("MobileRoamingText").ToUpper();
            SubTitle = roamingAutoAllowance.SubTitle;
            Price = roamingAutoAllowance.Price;
            // PackCode is shown from the pack here, but EnableAutoAllowanceAsync sends
            // _roamingAutoAllowance.PackCode, so later changes to this property do not alter the
            // request.
            PackCode = roamingAutoAllowance.PackCode;
            // Assigning IsActive also sets IsActiveLabel through the setter, so no separate label
            // assignment is needed.
            IsActive = roamingAutoAllowance.IsActive;
            PackTitle = roamingAutoAllowance.PackTitle;
            DataLabel = roamingAutoAllowance.DataLabel;
            InboundMinutesLabel = roamingAutoAllowance.InboundMinutesLabel;
            OutboundMinutesLabel = roamingAutoAllowance.OutboundMinutesLabel;
            TextLabel = roamingAutoAllowance.TextLabel;
            FooterHtml = roamingAutoAllowance.FooterHtml;
            PackInfoLabel = _localizableStringsService.GetStringForKey("RoamingPackInformation");

            _serviceID = serviceId;
            _consumerNumber = consumerNumber;
            _phoneNumber = phoneNumber;
        }

        void SetActiveLabel()
        {
            // Chooses the localized "On" or "Off" string from the backing field _isActive.
            IsActiveLabel = _isActive ? _localizableStringsService.GetStringForKey("On") : _localizableStringsService.GetStringForKey("Off");
        }

        void CallEnableAutoAllowance()
        {
            // The message follows the current state: with IsActive true the pack's
            // ModalSwitchTextOn is shown, and with false ModalSwitchTextOff. The first command
            // runs on confirm and the second on cancel, where cancel simply inverts IsActive.
            _alertService.DisplayConfirmationWithCompletionBlock(null, _isActive ? _roamingAutoAllowance.ModalSwitchTextOn : _roamingAutoAllowance.ModalSwitchTextOff,
                _localizableStringsService.GetStringForKey("AlertConfirmButtonText"), _localizableStringsService.GetStringForKey("AlertCancelButtonText"),
                new MvxCommand(async () =>
                                {
                                    // Sends the current _isActive, and when the call reports
                                    // failure the state is inverted back. Example: IsActive is
                                    // true, the user confirms and the service returns false, so
                                    // IsActive becomes false and the label shows the "Off" string.
                                    var result = await EnableAutoAllowanceAsync();
                                    if (!result)
                                    {
                                        IsActive = !_isActive;
                                    }
                                }),
                new MvxCommand(() => { IsActive = !_isActive; }));
        }

        async Task<bool> EnableAutoAllowanceAsync()
        {
            // The overlay is started with an empty message and stopped once the service call
            // returns, before any error alert is shown.
            _loadingAnimationService.Start(string.Empty);

            // The service answers with a success flag and an optional error; the flag alone
            // decides the return value.
            var (isSucess, errorResult) = await _mobileService.EnableAutoAllowance(_roamingAutoAllowance.PackCode, _serviceID, _consumerNumber, _phoneNumber, _isActive);
            
            _loadingAnimationService.Stop();

            // An error alert appears whenever an error object is returned, whatever the success
            // flag says.
            if (errorResult != null){
                _alertService.DisplayAlert(null, errorResult.ErrorMessage,
                                            _localizableStringsService.GetStringForKey("Ok"));
            }
            
            return isSucess;
        }

        public void PerformHtmlAction(string link)
        {
            if (link.StartsWith("https://"))
            {
                // The in-app page is titled with the localized "ManageMyPlanPageTitle" string and
                // opened with RefreshOnExit and IsPresentedModally both false.
                var navigationParameter = new AuthenticatedWebViewModelParameter()
                {
                    UrlString = link,
                    Title = _localizableStringsService.GetStringForKey("ManageMyPlanPageTitle"),
                    WebViewType = WebViewType.Website,
                    RefreshOnExit = false,
                    IsPresentedModally = false
                };

                _navigationService.Navigate<AuthenticatedWebViewModel, AuthenticatedWebViewModelParameter>(navigationParameter);
            }
            else
            {
                _externalBrowserService.OpenUrl(link);
            }
        }
    }
}
