/*
 * Shows either a down-for-maintenance screen or a store-update prompt. The constructor reads the
 * maintenance service's IsStoreLink flag to choose the title and the update-button state. Prepare
 * fills in the message text and the two store URLs from MaintenanceModeViewModelParameter. The
 * update command opens the URL for the current platform in an external browser.
 */
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Base;
using MvvmCross.Commands;

namespace CustomerMobile.Core.ViewModels
{
    public class MaintenanceModeViewModel : BaseModalViewModel, MvvmCross.ViewModels.IMvxViewModel<MaintenanceModeViewModelParameter>
    {
        IMaintenanceModeService _maintenanceModeService;
        IExternalBrowserService _externalBrowserService;
        IDeviceService _deviceService;

        /// <summary>
        /// Both URLs stay null until Prepare stores them from the parameter.
        /// </summary>
        string _iOSAppStorelURL;
        string _androidPlayStorelURL;

        string _messageTitle;
        public string MessageTitle
        {
            get
            {
                return _messageTitle;
            }
            set
            {
                _messageTitle = value;
                RaisePropertyChanged(() => MessageTitle);
            }
        }

        string _message;
        public string Message
        {
            get
            {
                return _message;
            }
            set
            {
                _message = value;
                RaisePropertyChanged(() => Message);
            }
        }

        bool _isStoreLink;
        public bool IsStoreLink
        {
            get
            {
                return _isStoreLink;
            }
            set
            {
                _isStoreLink = value;
                RaisePropertyChanged(() => IsStoreLink);
            }
        }

        string _updateButtonTitle;
        public string UpdateButtonTitle
        {
            get
            {
                return _updateButtonTitle;
            }
            set
            {
                _updateButtonTitle = value;
                RaisePropertyChanged(() => UpdateButtonTitle);
            }
        }

        /// <summary>
        /// Each read returns a new command that calls Update.
        /// </summary>
        public IMvxCommand UpdateButtonTappedCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    Update();
                });
            }
        }

        public void Prepare(MaintenanceModeViewModelParameter parameter)
        {
            MessageTitle = parameter.Title;
            Message = parameter.Message;
            _iOSAppStorelURL = parameter.iOSAppStorelURL;
            _androidPlayStorelURL = parameter.AndroidPlayStorelURL;
        }

        public MaintenanceModeViewModel(
            ILocalizableStringsService localizableStringsService,
            IMaintenanceModeService maintenanceModeService,
            IExternalBrowserService externalBrowserService,
            IDeviceService deviceService)
        {
            _maintenanceModeService = maintenanceModeService;
            _externalBrowserService = externalBrowserService;
            _deviceService = deviceService;

            UpdateButtonTitle = localizableStringsService.GetStringForKey("UpdateToStoreButtonTitle");

            // A null flag counts as false, so the screen falls back to the maintenance variant.
            IsStoreLink = _maintenanceModeService.IsStoreLink.HasValue && _maintenanceModeService.IsStoreLink.Value;

            // The title is chosen once, at construction. A later change in the service's flag does
            // not update it.
            Title = IsStoreLink ? localizableStringsService.GetStringForKey("UpdateToStoreTitle") : localizableStringsService.GetStringForKey("DownForMaintenanceTitle");
        }

        void Update()
        {
            // Only the exact platform string "ios" picks the App Store URL; any other value,
            // including a different casing, opens the Play Store URL.
            _externalBrowserService.OpenUrl(_deviceService.GetPlatform() == "ios" ? _iOSAppStorelURL : _androidPlayStorelURL);
        }
    }

    /// <summary>
    /// Carries the texts and store URLs that Prepare copies into the screen.
    /// </summary>
    public class MaintenanceModeViewModelParameter
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string iOSAppStorelURL { get; set; }
        public string AndroidPlayStorelURL { get; set; }
    }
}
