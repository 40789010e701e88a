/*
 * Drives the chat screen by registering itself as a callback on IChatService and turning session
 * events into bindable state. Prepare adds the callback and opens the session, after which the
 * service reports availability, connection, loading, and minimise or close events. Closing removes
 * the callback, ends the session and dismisses the chat UI through IChatNavigatorService, whereas
 * minimising removes the callback but leaves the session open. When chat is unavailable, localized
 * text and a button offer to leave a message instead.
 */
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Base;
using CustomerMobile.Core.ViewModels.General;
using CustomerMobile.Core.Models;

namespace CustomerMobile.Core.ViewModels.Chat
{
    public class ChatViewModel : MvxViewModel , IChatServiceCallBack
    {
        readonly ILocalizableStringsService _localizableStringsService;
        readonly ILoadingAnimationService _loadingAnimationService;
        readonly IChatNavigatorService _chatNavigatorService;
        readonly IExternalBrowserService _externalBrowserService;
        readonly IProductService _productService;
        readonly IAccountInfoService _accountInfoService;
        readonly ISecureStorageService _secureStorageService;
        readonly IMvxNavigationService _navigationService;

        public ChatViewModel(IChatService chatService
            , ILocalizableStringsService localizableStringsService
            , ILoadingAnimationService loadingAnimationService
            , IChatNavigatorService chatNavigatorService
            , IExternalBrowserService externalBrowserService
            , IProductService productService
            , ISecureStorageService secureStorageService
            , IAccountInfoService accountInfoService
            , IMvxNavigationService navigationService)
        {
            ChatService = chatService;
            _localizableStringsService = localizableStringsService;
            _loadingAnimationService = loadingAnimationService;
            _chatNavigatorService = chatNavigatorService;
            _externalBrowserService = externalBrowserService;
            _productService = productService;
            _secureStorageService = secureStorageService;
            _accountInfoService = accountInfoService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));

            // The pre-chat values are captured once at construction, so later changes to the
            // account or storage values are not reflected here.
            PrechatName = _accountInfoService.CustomerName;
            PrechatEmail = _secureStorageService.GetValue("Storage.CustomerName");
            PrechatToken = _secureStorageService.GetValue("Storage.ChatToken");
        }

        public override void Prepare()
        {
            base.Prepare();

            // IsLoading stays true until the service reports OnChatLoaded.
            IsLoading = true;
            // The callback is added before OpenSession is called.
            ChatService.Callbacks.Add(this);
            ChatService.OpenSession();
            // Seeds availability from the session's current state; the setter also fills or clears
            // the unavailable-message texts through ProcessAvailable.
            IsChatAvailable = ChatService.ChatSession.isAvailable;
        }

        public void OnChatAvilable(bool available)
        {
            IsChatAvailable = available;
        }

        public void OnChatClosed()
        {
            Close();
        }

        public void OnChatConnected()
        {
            IsChatDisconnected = false;
            IsChatConnected = true;
        }

        public void OnChatDisconnected()
        {
            IsChatDisconnected = true;
            // The disconnected flag is raised to bindings before the session is closed and the
            // chat UI is dismissed.
            Close();
        }

        public void OnChatMessage(string message)
        {
        }

        public void OnChatMinimised()
        {
            // Minimising stops callbacks to this view model but does not call CloseSession.
            Minimise();
        }

        public void OnChatLoaded()
        {
            IsLoading = false;
        }

        public void OnUnreadCountUpdate(int unread)
        {
        }

        public bool IsChatAvailable
        {
            get => _isChatAvailable;
            set
            {
                _isChatAvailable = value;
                // The message texts are updated before the IsChatAvailable change is raised, so
                // bindings reacting to it already see the matching text.
                ProcessAvailable(value);
                RaisePropertyChanged(() => IsChatAvailable);
            }
        }

        public bool IsChatConnected
        {
            get => _isChatConnected;
            set
            {
                _isChatConnected = value;
                RaisePropertyChanged(() => IsChatConnected);
            }
        }

        public bool IsChatDisconnected
        {
            get => _isChatDisconnected;
            set
            {
                _isChatDisconnected = value;
                RaisePropertyChanged(() => IsChatDisconnected);
            }
        }

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                _isLoading = value;
                RaisePropertyChanged(() => IsLoading);
            }
        }

        public string MessageText
        {
            get => _messageText;
            set
            {
                _messageText = value;
                RaisePropertyChanged(() => MessageText);
            }
        }

        public string MessageBtnText
        {
            get => _messageBtnText;
            set
            {
                _messageBtnText = value;
                RaisePropertyChanged(() => MessageBtnText);
            }
        }

        public string PrechatName
        {
            get { return _prechatName; }
            set
            {
                _prechatName = value;
                RaisePropertyChanged(() => PrechatName);
            }
        }

        public string PrechatEmail
        {
            get { return _prechatEmail; }
            set
            {
                _prechatEmail = value;
                RaisePropertyChanged(() => PrechatEmail);
            }
        }

        public string PrechatToken
        {
            get { return _prechatToken; }
            set
            {
                _prechatToken = value;
                RaisePropertyChanged(() => PrechatToken);
            }
        }

        public IMvxCommand MessageViewCloseCommand => new MvxCommand(() =>
        {
            Close();
        });

        /// <summary>
        /// Ends the chat first, then opens the contact-us URL through IExternalBrowserService. It
        /// passes along a command that opens the same URL modally in an authenticated web view,
        /// titled with the leave-a-message string.
        /// </summary>
        public IMvxCommand LeaveUsCommand => new MvxCommand(() =>
        {
            Close();
            _externalBrowserService.OpenFileUploadingUrl(_productService.ContactUsUrl, new MvxCommand(() =>
            {
                var parameter = new AuthenticatedWebViewModelParameter
                {
                    UrlString = _productService.ContactUsUrl,
                    Title = _localizableStringsService.GetStringForKey("HelpLeaveUsAMessageTitle"),
                    WebViewType = WebViewType.Website
                };

                var bundle = MvxBundleCreator.GetNavigationBundle(NavigationType.Modal);

                _navigationService.Navigate<AuthenticatedWebViewModel, AuthenticatedWebViewModelParameter>(
                    parameter, bundle);
            }));
        });

        public IChatService ChatService { get; private set; }

        /// <summary>
        /// Shared by the closed, disconnected, message-view-close and leave-a-message paths; unlike
        /// Minimise, it also ends the session.
        /// </summary>
        void Close()
        {
            ChatService.Callbacks.Remove(this);
            ChatService.CloseSession();
            _chatNavigatorService.Close();
        }

        void Minimise()
        {
            ChatService.Callbacks.Remove(this);
            _chatNavigatorService.Minimise();
        }

        /// <summary>
        /// When chat is available, both texts are cleared to empty. When it is unavailable, the
        /// text shows the localized unavailable title and the button shows the leave-a-message
        /// label in upper case.
        /// </summary>
        void ProcessAvailable(bool value)
        {
            if (value)
            {
                MessageText = "";
                MessageBtnText = "";
            }
            else
            {
                MessageText = _localizableStringsService.GetStringForKey("HelpChatUnavailableTitle");
                MessageBtnText = _localizableStringsService.GetStringForKey("HelpLeaveUsAMessageTitle").ToUpper();
            }
        }

        bool _isChatAvailable;
        bool _isChatConnected;
        bool _isChatDisconnected;
        bool _isLoading;
        string _messageText;
        string _messageBtnText;

        string _prechatName;
        string _prechatEmail;
        string _prechatToken;

        public void OnChatBotStateChange(bool isChatBot)
        {
            
        }
    }
}
