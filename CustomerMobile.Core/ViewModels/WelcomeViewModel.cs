/*
 * Backs a screen that offers three ways onward: entering a code, signing in and registering. The
 * constructor checks both services and fills eight display strings from localization keys. Each
 * command pushes a different view model through the navigation service. No state is kept beyond
 * those strings, so the commands depend only on the navigation service.
 */
using System;
using System.Threading.Tasks;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Base;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using MvvmCross.Commands;
using CustomerMobile.Core.ViewModels.Register;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.ViewModels.WhatsNew;

namespace CustomerMobile.Core.ViewModels
{
    public class WelcomeViewModel : BaseViewModel
    {
        /// <summary>
        /// Both services are required; the constructor throws ArgumentNullException if either is
        /// null.
        /// </summary>
        private readonly ILocalizableStringsService _localizableStringsService;
        private readonly IMvxNavigationService _navigationService;

        #region Backing Fields

        /// <summary>
        /// Backing stores for display text; each is assigned once from a localization key and
        /// changes afterwards only if something writes to the property.
        /// </summary>
        private string _smallTitle;
        private string _largeTitle;
        private string _receivedCodeText;
        private string _receivedCodeButtonText;
        private string _alreadyRegisteredText;
        private string _alreadyRegisteredButtonText;
        private string _bottomDescriptionText;
        private string _bottomLinkText;

        #endregion

        #region View Properties

        public string SmallTitle
        {
            get { return _smallTitle; }
            set
            {
                _smallTitle = value;
                RaisePropertyChanged(() => SmallTitle);
            }
        }

        public string LargeTitle
        {
            get { return _largeTitle; }
            set
            {
                _largeTitle = value;
                RaisePropertyChanged(() => LargeTitle);
            }
        }

        public string ReceivedCodeText
        {
            get { return _receivedCodeText; }
            set
            {
                _receivedCodeText = value;
                RaisePropertyChanged(() => ReceivedCodeText);
            }
        }

        public string ReceivedCodeButtonText
        {
            get { return _receivedCodeButtonText; }
            set
            {
                _receivedCodeButtonText = value;
                RaisePropertyChanged(() => ReceivedCodeButtonText);
            }
        }

        public string AlreadyRegisteredText
        {
            get { return _alreadyRegisteredText; }
            set
            {
                _alreadyRegisteredText = value;
                RaisePropertyChanged(() => AlreadyRegisteredText);
            }
        }

        public string AlreadyRegisteredButtonText
        {
            get { return _alreadyRegisteredButtonText; }
            set
            {
                _alreadyRegisteredButtonText = value;
                RaisePropertyChanged(() => AlreadyRegisteredButtonText);
            }
        }

        public string BottomDescriptionText
        {
            get { return _bottomDescriptionText; }
            set
            {
                _bottomDescriptionText = value;
                RaisePropertyChanged(() => BottomDescriptionText);
            }
        }
        
        public string BottomLinkText
        {
            get { return _bottomLinkText; }
            set
            {
                _bottomLinkText = value;
                RaisePropertyChanged(() => BottomLinkText);
            }
        }
        
        #endregion

        #region Constructor

        public WelcomeViewModel(ILocalizableStringsService localizableStringsService, IMvxNavigationService navigationService)
        {
            // The checks run before any lookup, so a missing strings service fails with an
            // argument error instead of a null reference on the lookups below.
            _localizableStringsService = localizableStringsService ?? throw new ArgumentNullException(nameof(localizableStringsService));
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));

            // Keys and property names do not always match: ReceivedCodeText reads
            // WelcomeReceiveCodeText and AlreadyRegisteredButtonText reads
            // WelcomeSignInButtonText, so follow the keys when editing strings.
            SmallTitle = _localizableStringsService.GetStringForKey("WelcomeSmallTitle");
            LargeTitle = _localizableStringsService.GetStringForKey("WelcomeLargeTitle");
            ReceivedCodeText = _localizableStringsService.GetStringForKey("WelcomeReceiveCodeText");
            ReceivedCodeButtonText = _localizableStringsService.GetStringForKey("WelcomeEnterCodeButtonText");
            AlreadyRegisteredText = _localizableStringsService.GetStringForKey("WelcomeAlreadyRegisteredText");
            AlreadyRegisteredButtonText = _localizableStringsService.GetStringForKey("WelcomeSignInButtonText");
            BottomDescriptionText = _localizableStringsService.GetStringForKey("WelcomeBottomDescriptionText");
            BottomLinkText = _localizableStringsService.GetStringForKey("WelcomeBottomLinkText");
        }

        #endregion

        #region Navigation and Commands

        /// <summary>
        /// Pushes LoginViewModel with true as its bool navigation parameter and returns the
        /// navigation task, so a caller can wait on it if it chooses.
        /// </summary>
        private Task ShowLoginScreen()
        {
            return _navigationService.Navigate<LoginViewModel, bool>(true, NavigationType.Push.GetNavigationBundle());
        }

        /// <summary>
        /// Each command property builds a fresh MvxCommand on every read. EnterCodeCommand and
        /// RegisterCommand await their navigation inside an async lambda, while SignInCommand drops
        /// the task from ShowLoginScreen and returns at once.
        /// </summary>
        public IMvxCommand EnterCodeCommand => new MvxCommand(async () => await _navigationService.Navigate<EnterCodeViewModel>(NavigationType.Push.GetNavigationBundle()));
        public IMvxCommand SignInCommand => new MvxCommand(() => ShowLoginScreen());
        public IMvxCommand RegisterCommand => new MvxCommand(async () => await _navigationService.Navigate<RegistrationViewModel>(NavigationType.Push.GetNavigationBundle()));

        #endregion
    }
}
