/*
 * Builds and maintains the side menu: a fixed list of menu entries, the signed-in user's name, the
 * background gradient and a log-out command. The constructor subscribes to menu-refresh messages,
 * registers itself as the single menu callback on the chat service, builds every entry once, and
 * then starts an asynchronous chat-availability check that swaps the chat entry in place. Later
 * changes never rebuild the whole list: RefreshMenu and UpdateChatMenuItemTitle copy MenuItems,
 * replace specific entries at their old positions, and assign a new array so the setter raises a
 * property change for the bound view.
 */
using System.Collections.Generic;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using System;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.Models;
using System.Linq;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models.Menu;
using MvvmCross.ViewModels;
using CustomerMobile.Core.Messages;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.ViewModels.Settings;
using CustomerMobile.Core.ViewModels.Settings.Feedback;
using CustomerMobile.Core.ViewModels.MaintenanceAndFaults;
using CustomerMobile.Core.ViewModels.General;

namespace CustomerMobile.Core.ViewModels
{
    public class MenuViewModel : MvxViewModel, IChatServiceCallBack
    {
        readonly ILocalizableStringsService _localizableStringsService;
        readonly IAuthenticationService _authenticationService;
        readonly IAccountInfoService _accountInfoService;
        readonly ILoadingAnimationService _loadingAnimationService;
        readonly IAlertService _alertService;
        readonly IPushNotificationDeviceService _pushNotificationDeviceService;
        readonly IProductService _productService;
        readonly IChatNavigatorService _chatNavigatorService;
        readonly IChatService _chatService;
        readonly IExternalBrowserService _externalBrowserService;
        readonly IMvxNavigationService _navigationService;

        /// <summary>
        /// References to the replaceable entries are kept so that RefreshMenu and
        /// UpdateChatMenuItemTitle can find each entry's current position with IndexOf and put its
        /// replacement back there.
        /// </summary>
        MenuItem ChatMenuItem;
        /// <summary>
        /// The token is held in a field because MvvmCross messenger subscriptions are weak by
        /// default, so the subscription lasts only as long as the token is referenced.
        /// </summary>
        private MvxSubscriptionToken _refreshMenuFromAPIMessages;
        private IMvxMessenger _messenger;
        MenuItem SettingsMenuItem;
        MenuItem PersonalSettingsMenuItem;
        MenuItem ManageAccountsMenuItem;

        /// <summary>
        /// Entries are only ever changed by assigning a whole new array, because the setter is what
        /// raises the change notification for the view.
        /// </summary>
        public BaseMenuItem [] MenuItems
        {
            get => _menuItems;
            set
            {
                _menuItems = value;
                RaisePropertyChanged(() => MenuItems);
            }
        }
        
        private string _userName;
        public string UserName
        {
            get => _userName;
            set
            {
                _userName = value;
                RaisePropertyChanged(() => UserName);
            }
        }

        public string LogOutButtonText { get => _localizableStringsService.GetStringForKey("LogOut"); }

        public IMvxCommand ChatItemClickedCommand { get; set; }

        private BaseMenuItem [] _menuItems;

        /// <summary>
        /// A new command is built on each read; it shows a confirmation alert, and only the confirm
        /// action ends the session through the authentication service.
        /// </summary>
        public IMvxCommand LogOut
        {
            get
            {
                return new MvxCommand(() =>
                    {
                        _alertService.DisplayConfirmationWithCompletionBlock(null, _localizableStringsService.GetStringForKey("LogOutConfirmMessage"), _localizableStringsService.GetStringForKey("LogOut"), _localizableStringsService.GetStringForKey("Cancel"), new MvxCommand(() =>
                    {
                        _authenticationService.DestroyTokenAndForceLogOut(false);
                    }), null);                             
                });
            }
        }

        private CoreColor [] _backgroundGradientColours;
        public CoreColor [] BackgroundGradientColors
        {
            get => _backgroundGradientColours;
            set
            {
                _backgroundGradientColours = value;
                RaisePropertyChanged(() => BackgroundGradientColors);
            }
        }

        /// <summary>
        /// All dependencies are injected. Subscription, callback registration, building entries and
        /// the first chat check happen here, so the menu is usable as soon as it is constructed.
        /// </summary>
        public MenuViewModel(IMvxMessenger messenger, IAuthenticationService authenticationService, ILocalizableStringsService localizableStringsService, IAccountInfoService accountInfoService, ILoadingAnimationService loadingAnimationService, IAlertService alertService, IPushNotificationDeviceService pushNotificationDeviceService, IProductService productService, IChatNavigatorService chatNavigatorService, IChatService chatService, IExternalBrowserService externalBrowserService, IMvxNavigationService navigationService)
        {
            _messenger = messenger;
            _productService = productService;
            _localizableStringsService = localizableStringsService;
            _authenticationService = authenticationService;
            _accountInfoService = accountInfoService;
            _loadingAnimationService = loadingAnimationService;
            _alertService = alertService;
            _pushNotificationDeviceService = pushNotificationDeviceService;
            _chatNavigatorService = chatNavigatorService;
            _externalBrowserService = externalBrowserService;
            _chatService = chatService;
            // Only the navigation service is null-checked; the other services are stored as given.
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
            _refreshMenuFromAPIMessages = _messenger.Subscribe<RefreshMenuFromAPIMessages>(HandleRefreshMenuFromAPIMessage);
            // The onboarding flag is read once here, and the closures below capture this snapshot.
            // A later change is picked up only when RefreshMenu rebuilds those entries.
            var isCustomerPending = _accountInfoService.IsCustomerOnboarding;
            // Registering before the first availability check means later chat availability and
            // visibility events reach this instance.
            AddChatCallBack();
            // This first chat entry assumes chat is available; UpdateChatMenuItemTitle replaces it
            // once the real availability is known.
            ChatMenuItem = new MenuItem
            {
                Title = _localizableStringsService.GetStringForKey("HelpChatToUsTitle"),
                Image = "menu_chat_icon",
                Action = new MvxCommand(() => {
                    // The null-conditional call lets the entry work even when no view has set
                    // ChatItemClickedCommand.
                    ChatItemClickedCommand?.Execute();
                    _chatNavigatorService.Show();
                })
            };

            SettingsMenuItem = new MenuItem
            {
                IsEnabled = !isCustomerPending,
                Title = _localizableStringsService.GetStringForKey("Settings"),
                Action = new MvxCommand(() =>
                {
                    // The action checks the flag as well as IsEnabled, so a pending customer
                    // cannot navigate even if a view ignores IsEnabled.
                    if(!isCustomerPending){
                        _navigationService.Navigate<SettingsViewModel>(MvxBundleCreator.GetNavigationBundle(NavigationType.Modal));
                    }
                })
            };

            PersonalSettingsMenuItem = new MenuItem
            {
                IsEnabled = !isCustomerPending,
                Title = _localizableStringsService.GetStringForKey("MySettings"),
                Action = new MvxCommand(() =>
                {
                    if(!isCustomerPending){
                        OpenWebView(_productService.PersonalSettingsUrl, _localizableStringsService.GetStringForKey("MySettings"), true);
                    }
                })
            };


            ManageAccountsMenuItem = new MenuItem
            {
                IsEnabled = !isCustomerPending,
                Title = _localizableStringsService.GetStringForKey("ManageAccounts"),
                Action = new MvxCommand(() =>
                {
                    if(!isCustomerPending){
                        OpenWebView(_productService.ManageAccountsUrl, _localizableStringsService.GetStringForKey("ManageAccounts"), true);
                    }
                })
            };

            // Order decides position: with this list, Settings is at index 0, MySettings 1,
            // ManageAccounts 2, and the chat entry 6, which is where the replace-in-place methods
            // later put their new entries.
            var itemList = new List<BaseMenuItem>
            {
                SettingsMenuItem,
                PersonalSettingsMenuItem,
                ManageAccountsMenuItem,
                new MenuItem
                {
                    Title = _localizableStringsService.GetStringForKey("MaintenanceAndFaults"),
                    Action = new MvxCommand(() =>
                    {
                        _navigationService.Navigate<MaintenanceAndFaultsViewModel>(MvxBundleCreator.GetNavigationBundle(NavigationType.Modal));
                    })
                },
                 new MenuItem
                {
                    Title = _localizableStringsService.GetStringForKey("HelpAndSupport"),
                    Action = new MvxCommand(() =>
                    {
                        _navigationService.Navigate<HelpAndSupportViewModel>(MvxBundleCreator.GetNavigationBundle(NavigationType.Modal));
                    })
                },
                new MenuItem
                {
                    Title = _localizableStringsService.GetStringForKey("Feedback"),
                    Action = new MvxCommand(() =>
                    {
                        _navigationService.Navigate<FeedbackViewModel>(MvxBundleCreator.GetNavigationBundle(NavigationType.Modal));
                    })
                },
                ChatMenuItem,
                new MenuLink
                {
                    Title = _localizableStringsService.GetStringForKey("PrivacyPolicy"),
                    Action = new MvxCommand(() =>
                    {
                        // Privacy policy and terms open without refresh on exit, unlike the two
                        // account pages above, which pass true.
                        OpenWebView(_productService.PrivacyPolicyUrl,
                        _localizableStringsService.GetStringForKey("PrivacyPolicy"));
                    })
                },
                new MenuLink
                {
                    Title = _localizableStringsService.GetStringForKey("TermsAndConditions"),
                    Action = new MvxCommand(() =>
                    {
                        OpenWebView(_productService.TermsAndConditionsUrl, _localizableStringsService.GetStringForKey("TermsAndConditions"));
                    })
                }
            };

            MenuItems = itemList.ToArray();
            // Not awaited, so the constructor returns with the default chat entry, and the list is
            // replaced again when the availability check completes.
            UpdateChatMenuItemTitle();

            BackgroundGradientColors = new [] { ColorConstants.TopLeftGradientOne, ColorConstants.BottomRightGradientOne };
            UserName = _accountInfoService.CustomerName;
        }

        public void ShouldDisplayFloatChat(bool shouldDisplay){
            _chatNavigatorService.ShouldDisplayFloatChat(shouldDisplay);
        }

        /// <summary>
        /// Navigation happens only when the product service reports a connection; otherwise the tap
        /// does nothing here. The page is shown modally in the authenticated web view.
        /// </summary>
        void OpenWebView(string url, string title, bool refreshOnExit = false)
        {
            if (_productService.CheckConnection())
            {
                var info = new AuthenticatedWebViewModelParameter
                {
                    UrlString = url,
                    Title = title,
                    WebViewType = WebViewType.Website,
                    RefreshOnExit = refreshOnExit
                };
                _navigationService.Navigate<AuthenticatedWebViewModel, AuthenticatedWebViewModelParameter>(info, MvxBundleCreator.GetNavigationBundle(NavigationType.Modal));
            }
        }

        /// <summary>
        /// Runs as async void, so callers cannot await it and exceptions are not returned to them.
        /// Each call re-queries availability and builds a new chat entry rather than changing the
        /// old one.
        /// </summary>
        private async void UpdateChatMenuItemTitle()
        {
            bool _isWebChatAvailable = await _chatService.isChatAvailable();
            // Works on a copy so the bound array is not changed until the final assignment.
            List<BaseMenuItem> menuItems = new List<BaseMenuItem>(MenuItems);
            // The index is taken before removal so the new entry goes back into the same slot; for
            // example, the chat entry at index 6 is removed, leaving 8 items, and the insert at
            // index 6 restores the original order.
            var index = menuItems.IndexOf(ChatMenuItem);
            if(ChatMenuItem !=null){
                menuItems.Remove(ChatMenuItem);
            }
            string title;
            // Available chat keeps the chat title; otherwise the entry becomes a leave-a-message
            // link.
            title = _isWebChatAvailable ? _localizableStringsService.GetStringForKey("HelpChatToUsTitle") : _localizableStringsService.GetStringForKey("HelpLeaveUsAMessageTitle");
            
            ChatMenuItem = new MenuItem
            {
                Title = title,
                Image = "menu_chat_icon",
                Action = new MvxCommand(() => {
                    // The availability result is captured by the closure, so the action follows
                    // the state at the time this entry was built until the next update replaces
                    // it.
                    if(_isWebChatAvailable){
                        ChatItemClickedCommand?.Execute();
                        _chatNavigatorService.Show();
                    }else{
                        // The external browser service receives the contact URL together with a
                        // command that, when run, opens that same URL in the in-app authenticated
                        // web view with the leave-a-message title.
                        _externalBrowserService.OpenFileUploadingUrl(_productService.ContactUsUrl, new MvxCommand(() =>
                        {
                            _navigationService.Navigate<AuthenticatedWebViewModel, AuthenticatedWebViewModelParameter>(new AuthenticatedWebViewModelParameter
                            {
                                UrlString = _productService.ContactUsUrl,
                                Title = _localizableStringsService.GetStringForKey("HelpLeaveUsAMessageTitle"),
                                WebViewType = WebViewType.Website
                            }, MvxBundleCreator.GetNavigationBundle(NavigationType.Modal));
                        }));
                    }
                })
            };
            menuItems.Insert(index, ChatMenuItem);
            MenuItems = menuItems.ToArray();
        }

        /// <summary>
        /// Earlier menu view models are removed from the shared callback collection, so only this
        /// instance stays registered even if the menu is created more than once.
        /// </summary>
        private void AddChatCallBack(){
            var callBacksToRemove = new List<IChatServiceCallBack>();
            // Matches are collected first and removed in a second loop, so the collection is not
            // changed while it is being enumerated.
            foreach (IChatServiceCallBack callback in _chatService.Callbacks)
            {
                if(callback is MenuViewModel){
                    callBacksToRemove.Add(callback);
                }
            }
            foreach (IChatServiceCallBack callback in callBacksToRemove)
            {
                _chatService.Callbacks.Remove(callback);
            }
            _chatService.Callbacks.Add(this);
        }

        #region IChatCallBack Implementation
        /// <summary>
        /// Most callbacks have empty bodies to satisfy the interface; this view model only reacts
        /// to availability and to the view becoming invisible.
        /// </summary>
        public void OnChatLoaded()
        {
        }

        public void OnChatMinimised()
        {
        }

        public void OnChatClosed()
        {
        }

        public void OnChatConnected()
        {
        }

        public void OnChatDisconnected()
        {
        }

        /// <summary>
        /// The argument is not used; the method re-queries the chat service through
        /// UpdateChatMenuItemTitle.
        /// </summary>
        public void OnChatAvilable(bool available)
        {
            UpdateChatMenuItemTitle();
        }

        public void OnChatMessage(string message)
        {
        }

        public void OnUnreadCountUpdate(int unread)
        {
        }

        public void OnChatBotStateChange(bool isChatBot)
        {
        }

        public void ViewDidBecomVisible()
        {
        }

        /// <summary>
        /// Availability is checked again when the view becomes invisible, so the entry is current
        /// the next time the menu is shown.
        /// </summary>
        public void ViewDidBecomInVisible()
        {
            UpdateChatMenuItemTitle();
        }
        #endregion

        /// <summary>
        /// Any refresh message triggers a full re-read of the onboarding flag and the customer
        /// name.
        /// </summary>
        private void HandleRefreshMenuFromAPIMessage(RefreshMenuFromAPIMessages message)
        {
            RefreshMenu();
        }

        /// <summary>
        /// Rebuilds the three onboarding-dependent entries with a fresh flag, so their enabled
        /// state and captured flag match the account again. Each entry is looked up, removed and
        /// reinserted at the same index, one after another, so positions 0, 1 and 2 are kept.
        /// </summary>
        private void RefreshMenu()
        {
            List<BaseMenuItem> menuItems = new List<BaseMenuItem>(MenuItems);
            var index = menuItems.IndexOf(SettingsMenuItem);
            if(SettingsMenuItem != null){
                menuItems.Remove(SettingsMenuItem);
            }
            // The flag is read once here and shared by all three new entries, so they always agree
            // with each other.
            bool isCustomerPending = _accountInfoService.IsCustomerOnboarding;
            SettingsMenuItem = new MenuItem
            {
                IsEnabled = !isCustomerPending,
                Title = _localizableStringsService.GetStringForKey("Settings"),
                Action = new MvxCommand(() =>
                {
                    if(!isCustomerPending){
                        _navigationService.Navigate<SettingsViewModel>(MvxBundleCreator.GetNavigationBundle(NavigationType.Modal));
                    }
                })
            };
            
            menuItems.Insert(index, SettingsMenuItem);

            // The index is looked up again after the previous insert; because that insert restored
            // the old order, this index matches the original position.
            index = menuItems.IndexOf(PersonalSettingsMenuItem);
            if(PersonalSettingsMenuItem != null){
                menuItems.Remove(PersonalSettingsMenuItem);
            }

            PersonalSettingsMenuItem = new MenuItem
            {
                IsEnabled = !isCustomerPending,
                Title = _localizableStringsService.GetStringForKey("MySettings"),
                Action = new MvxCommand(() =>
                {
                    if(!isCustomerPending){
                        OpenWebView(_productService.PersonalSettingsUrl, _localizableStringsService.GetStringForKey("MySettings"), true);
                    }
                })
            };
            menuItems.Insert(index, PersonalSettingsMenuItem);

            index = menuItems.IndexOf(ManageAccountsMenuItem);
            if(ManageAccountsMenuItem != null){
                menuItems.Remove(ManageAccountsMenuItem);
            }
            ManageAccountsMenuItem = new MenuItem
            {
                IsEnabled = !isCustomerPending,
                Title = _localizableStringsService.GetStringForKey("ManageAccounts"),
                Action = new MvxCommand(() =>
                {
                    if(!isCustomerPending){
                        OpenWebView(_productService.ManageAccountsUrl, _localizableStringsService.GetStringForKey("ManageAccounts"), true);
                    }
                })
            };
            menuItems.Insert(index, ManageAccountsMenuItem);

            // Assigning the new array raises the change notification once for all three replaced
            // entries.
            MenuItems = menuItems.ToArray();

            // The name is refreshed together with the entries, so an account change from the API
            // also updates the header.
            UserName = _accountInfoService.CustomerName;
        }
    }
}
