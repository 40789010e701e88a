/*
 * Backs a modal help screen that offers four support routes: a FAQ page, chat, an enquiry page and
 * a phone call. The constructor fills every title from the localized strings service and starts
 * with the content hidden. When the view reports it is visible, GetWebChatStatus asks the chat
 * service whether chat is available, picks the chat row's title from the answer, and only then
 * sets IsContentVisible. The FAQ tap and the enquiry command's fallback both go through
 * OpenWebView, which opens an in-app web view modally when the settings service reports a
 * connection. Both chat commands end by dismissing the modal views.
 */
namespace CustomerMobile.Core.ViewModels.Settings
{
    using System;
    using MvvmCross.Commands;
    using MvvmCross.Navigation;
    using CustomerMobile.Core.Services;
    using CustomerMobile.Core.ViewModels.General;
    using CustomerMobile.Core.ViewModels.Base;
    using CustomerMobile.Core.Models;
    using CustomerMobile.Core.Services.Interfaces;
    using CustomerMobile.Core.Navigation;

    public class HelpAndSupportViewModel : BaseModalViewModel
    {
        private readonly ISettingsService _settingsService;
        private readonly ILocalizableStringsService _localizableStringsService;
        private readonly IProductService _productService;
        private readonly IAlertService _alertService;
        private readonly IPhoneService _phoneService;
        private readonly IChatService _chatService;
        private readonly ILoadingAnimationService _loadingAnimationService;
        /// <summary>
        /// Holds the last answer from the chat availability check; it stays false until the await
        /// in GetWebChatStatus completes.
        /// </summary>
        private Boolean _isWebChatAvailable;
        private readonly ISecureStorageService _secureStorageService;
        private readonly IAccountInfoService _accountInfoService;
        private readonly IAnalyticsService _analyticsService;
        private readonly IExternalBrowserService _externalBrowserService;
        private readonly IChatNavigatorService _chatNavigatorService;
        private readonly IMvxNavigationService _navigationService;

        private String _faqsTitle;
        private String _chatToUsTitle;
        private String _enquiryTitle;
        private String _callUsTitle;
        private Boolean _isContentVisible;

        /// <summary>
        /// Optional hook assigned from outside; ChatToUsTappedCommand runs it after showing chat,
        /// and a null value is skipped by the null-conditional call.
        /// </summary>
        public IMvxCommand ChatItemClickedCommand { get; set; }

        /// <summary>
        /// Each read of this property builds a new MvxCommand; the "faq_launch" event is tracked
        /// before the page is opened.
        /// </summary>
        public IMvxCommand FaqsTappedCommand
        {
            get
            {
                return new MvxCommand(() => {
                    _analyticsService.TrackEvent("faq_launch");
                    OpenWebView(_productService.FaqUrl, _localizableStringsService.GetStringForKey("Faq"));
                });
            }
        }

        public IMvxCommand ChatToUsTappedCommand
        {
            get
            {
                return new MvxCommand(() => {
                    // Chat is shown first, then the hook runs, and only then is the modal stack
                    // dismissed.
                    _chatNavigatorService.Show();

                     ChatItemClickedCommand?.Execute();
                    DismissModalViews.Execute();
                });
            }
        }

        /// <summary>
        /// Does not call the chat navigator; it stores the string "true" under
        /// "Storage.ShouldDisplayChat" in secure storage and then dismisses the modal views.
        /// </summary>
        public IMvxCommand ChatToUsTappedCommandAndroid
        {
            get
            {
                return new MvxCommand(() => {
                    _secureStorageService.Store("Storage.ShouldDisplayChat", "true");
                    DismissModalViews.Execute();
                });
            }
        }

        public IMvxCommand EnquiryTappedCommand
        {
            get
            {
                return new MvxCommand(() => {
                    // The second argument is a command that opens the same contact URL in the
                    // in-app web view, titled with the "ContactUs" string, handed to the browser
                    // service alongside the URL.
                    _externalBrowserService.OpenFileUploadingUrl(_productService.ContactUsUrl, new MvxCommand(() =>
                    {
                        OpenWebView(_productService.ContactUsUrl, _localizableStringsService.GetStringForKey("ContactUs"));
                    }));
                });
            }
        }

        public IMvxCommand CallUsTappedCommand
        {
            get
            {
                // Dials whatever number the localized strings hold under the "PhoneNumberPelbedor"
                // key.
                return new MvxCommand(() => _phoneService.Call(_localizableStringsService.GetStringForKey("PhoneNumberPelbedor")));
            }
        }

        /// <summary>
        /// Each title setter stores the value and raises PropertyChanged without comparing, so
        /// assigning the same text still notifies bindings.
        /// </summary>
        public String FaqsTitle
        {
            get
            {
                return _faqsTitle;
            }

            set
            {
                _faqsTitle = value;
                RaisePropertyChanged(() => FaqsTitle);
            }
        }

        public String ChatToUsTitle
        {
            get
            {
                return _chatToUsTitle;
            }

            set
            {
                _chatToUsTitle = value;
                RaisePropertyChanged(() => ChatToUsTitle);
            }
        }

        public String EnquiryTitle
        {
            get
            {
                return _enquiryTitle;
            }

            set
            {
                _enquiryTitle = value;
                RaisePropertyChanged(() => EnquiryTitle);
            }
        }

        public String CallUsTitle
        {
            get
            {
                return _callUsTitle;
            }

            set
            {
                _callUsTitle = value;
                RaisePropertyChanged(() => CallUsTitle);
            }
        }

        /// <summary>
        /// False from construction until the first chat status check finishes, so the view can keep
        /// the options hidden until the chat title has been settled.
        /// </summary>
        public Boolean IsContentVisible
        {
            get
            {
                return _isContentVisible;
            }

            set
            {
                _isContentVisible = value;
                RaisePropertyChanged(() => IsContentVisible);
            }
        }

        public HelpAndSupportViewModel(ISettingsService settingsService, 
            ILocalizableStringsService localizableStringsService,
            IProductService productService,
            IAlertService alertService, 
            IPhoneService phoneService,
            IChatService webChatService, 
            ILoadingAnimationService loadingAnimationService,
            ISecureStorageService secureStorageService,
            IAccountInfoService accountInfoService,
            IAnalyticsService analyticsService,
            IChatNavigatorService chatNavigatorService,
            IExternalBrowserService externalBrowserService,
            IMvxNavigationService navigationService)
        {
            _settingsService = settingsService;
            _localizableStringsService = localizableStringsService;
            _productService = productService;
            _alertService = alertService;
            _phoneService = phoneService;
            _chatService = webChatService;
            _loadingAnimationService = loadingAnimationService;
            _secureStorageService = secureStorageService;
            _accountInfoService = accountInfoService;
            _analyticsService = analyticsService;
            _externalBrowserService = externalBrowserService;
            _chatNavigatorService = chatNavigatorService;
            // Navigation fails fast with ArgumentNullException when missing; the other services
            // are stored without checks.
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
            IsContentVisible = false;

            Title = _localizableStringsService.GetStringForKey("HelpAndSupport");
            FaqsTitle = _localizableStringsService.GetStringForKey("HelpFaqsTitle");
            // Starts with the chat title; GetWebChatStatus may replace it with the leave-a-message
            // title.
            ChatToUsTitle = _localizableStringsService.GetStringForKey("HelpChatToUsTitle");
            EnquiryTitle = _localizableStringsService.GetStringForKey("HelpEnquiryTitle");
            CallUsTitle = _localizableStringsService.GetStringForKey("HelpCallUsTitle");
            _isWebChatAvailable = false;
        }

        /// <summary>
        /// Runs as async void, so ViewDidBecomeVisible does not wait for it. The loading overlay
        /// starts before the await; a true result keeps HelpChatToUsTitle and false switches to
        /// HelpLeaveUsAMessageTitle.
        /// </summary>
        private async void GetWebChatStatus()
        {
            _loadingAnimationService.Start(_localizableStringsService.GetStringForKey("GenericLoadingTitle"), true, false);
            _isWebChatAvailable = await this._chatService.isChatAvailable();

            ChatToUsTitle = _isWebChatAvailable ? _localizableStringsService.GetStringForKey("HelpChatToUsTitle") : _localizableStringsService.GetStringForKey("HelpLeaveUsAMessageTitle");
            
            // The overlay is stopped only while the view is not in the background, but the content
            // is revealed in either case.
            if (!ViewEnteredBackground)
            {
                _loadingAnimationService.Stop();
            }
            IsContentVisible = true;
        }

        /// <summary>
        /// When CheckConnection returns false, the method does nothing and shows no message.
        /// </summary>
        private void OpenWebView(String url, String title)
        {
            if (_settingsService.CheckConnection())
            {
                var parameter = new AuthenticatedWebViewModelParameter { UrlString = url, Title = title, WebViewType = WebViewType.Website };
                _navigationService.Navigate<AuthenticatedWebViewModel, AuthenticatedWebViewModelParameter>(
                    parameter,
                    MvxBundleCreator.GetNavigationBundle(NavigationType.Modal));
            }
        }

        /// <summary>
        /// Every call starts a fresh availability check, so each time the view becomes visible the
        /// overlay runs and the chat title is decided again.
        /// </summary>
        public void ViewDidBecomeVisible()
        {
            GetWebChatStatus();
        }
    }
}
