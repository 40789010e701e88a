/*
 * Runs the main dashboard screen. It turns the product service's cached products into paged
 * service view models, and keeps the account switcher list and the unread-message badge in step
 * with them. The constructor subscribes to six messenger messages and renders at once from cache;
 * UnsubscribeMessages releases them when the dashboard closes or its view is destroyed. An API
 * refresh fetches the account summary and products, then ReloadView commits the selected account
 * and rebuilds from cache, while failures go through HandleError. Account switches, message centre
 * actions and push notifications all reuse that refresh, and each modal navigation is preceded by
 * PrepareToLeave.
 */
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CustomerMobile.Core.Messages;
using CustomerMobile.Core.Models.WebResponses.Account;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Tracking;
using CustomerMobile.Core.Models.WebResponses.MessageCentre;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.Utilities;
using CustomerMobile.Core.ViewModels.Base;
using CustomerMobile.Core.ViewModels.Dashboard.CardViewModels;
using CustomerMobile.Core.ViewModels.MaintenanceAndFaults;
using CustomerMobile.Core.ViewModels.Notifications;
using CustomerMobile.Core.ViewModels.Onboarding;
using CustomerMobile.Core.ViewModels.Payment;
using CustomerMobile.Core.ViewModels.WhatsNew;

namespace CustomerMobile.Core.ViewModels.Dashboard
{
    /// <summary>
    /// The string navigation parameter is the What's New content, which MvvmCross hands to Prepare
    /// before the screen is shown.
    /// </summary>
    public class DashboardViewModel : BaseViewModel, IMvxViewModel<string>
    {
        IAlertService _alertService;
        ILocalizableStringsService _localizableStringService;
        IAccountInfoService _accountInfoService;
        IRaisableScrollViewItemService _raisableScrollViewItemService;
        IProductService _productService;
        ILoadingAnimationService _loadingAnimationService;
        IExternalBrowserService _externalBrowserService;
        ISecureStorageService _secureStorageService;
        ISettingsService _settingsService;
        IPushNotificationDeviceService _pushNotificationDeviceService;
        IMessageCentreService _messageCentreService;
        IMaintenanceModeService _maintenanceModeService;
        IBackStackService _backStackService;
        IAnalyticsService _analyticsService;
        IWhatsNewService _whatsNewService;
        /// <summary>
        /// Only the navigation and chat services are null-checked in the constructor; the other
        /// services are stored as given.
        /// </summary>
        private IChatNavigatorService _chatNavigatorService;
        private readonly IMvxNavigationService _navigationService;
        private readonly IChatService _chatService;
        IMvxMessenger _messenger;

        /// <summary>
        /// Account that the next API refresh fetches products for. When it is null,
        /// RefreshDashboardFromAPI falls back to the current account. After a switch attempt it
        /// keeps the requested account even if that refresh failed.
        /// </summary>
        AccountV2 _selectedAccount;
        /// <summary>
        /// Tokens are kept in fields so UnsubscribeMessages can release each subscription later.
        /// </summary>
        MvxSubscriptionToken _unauthenticatedToken;
        MvxSubscriptionToken _refreshDashboardFromCacheToken;
        MvxSubscriptionToken _refreshDashboardFromAPIToken;
        MvxSubscriptionToken _refreshMessageCentreSummaryAPIToken;
        MvxSubscriptionToken _messageCentreActionToken;
        MvxSubscriptionToken _pushNotificationNavigationToken;

        /// <summary>
        /// Replaced on every API refresh, so CancelRefreshDashboardFromAPI only affects the most
        /// recently started refresh.
        /// </summary>
        private CancellationTokenSource _networkCancelTokenSource;
        /// <summary>
        /// Set by CreateAccountSwitcherItems to the item matching the current account.
        /// ChangeAccountCommand clears its highlight before highlighting the newly tapped item.
        /// </summary>
        AccountSwitcherItemViewModel _lastSelectedAccountSwitcherItem;

        /// <summary>
        /// Forwards only a true value to the current page. The RefreshDashboardOnAppear check runs
        /// on every assignment, including the false set by PrepareToLeave. That refresh is started
        /// without being awaited, so the setter returns before it completes.
        /// </summary>
        public bool ViewDidBecomeVisible { get { return _viewDidBecomeVisible; } set { _viewDidBecomeVisible = value; if (ViewDidBecomeVisible && CurrentPage != null) { CurrentPage.DidBecomeVisible = true; } RaisePropertyChanged(() => ViewDidBecomeVisible); if (_productService.RefreshDashboardOnAppear) { RefreshDashboardFromAPI(true, true); } } }
        /// <summary>
        /// Only a true value is forwarded to the page; setting false leaves the page's own flag
        /// untouched.
        /// </summary>
        public bool ViewWillBecomeVisible { get { return _viewWillBecomeVisible; } set { _viewWillBecomeVisible = value; if (ViewWillBecomeVisible && CurrentPage != null) { CurrentPage.WillBecomeVisible = true; } RaisePropertyChanged(() => ViewWillBecomeVisible); } }

        bool _viewDidBecomeVisible;
        bool _viewWillBecomeVisible;

        /// <summary>
        /// When the dashboard is already visible, a newly assigned page would miss the visibility
        /// transitions. It is therefore marked both will-become and did-become visible on
        /// assignment.
        /// </summary>
        public BasePagedViewModel CurrentPage { get { return _currentPage; } set { _currentPage = value; if (ViewDidBecomeVisible && CurrentPage != null) { CurrentPage.WillBecomeVisible = true; CurrentPage.DidBecomeVisible = true; } RaisePropertyChanged(() => CurrentPage); } }
        public IRaisableScrollViewItem[] RaisableScrollViewItems { get { return _raisableScrollViewItems; } set { _raisableScrollViewItems = value; RaisePropertyChanged(() => RaisableScrollViewItems); } }
        public BasePagedViewModel[] PagedViewModels { get { return _pagedViewModels; } set { _pagedViewModels = value; RaisePropertyChanged(() => PagedViewModels); } }

        BasePagedViewModel _currentPage;
        IRaisableScrollViewItem[] _raisableScrollViewItems;
        BasePagedViewModel[] _pagedViewModels;

        /// <summary>
        /// Assigned from outside this class; the push-notification fallback invokes it
        /// null-conditionally, so it may be left unset.
        /// </summary>
        public IMvxCommand ResetDashboardCommand { get; set; }

        /// <summary>
        /// Computed from onboarding state, so ReloadView raises its change notification explicitly
        /// after each successful refresh.
        /// </summary>
        public bool CanDisplayAccountSwitcher { get { return !_accountInfoService.IsCustomerOnboarding; } }
        public bool DisplayAccountSwitcher { get { return _displayAccountSwitcher; } set { _displayAccountSwitcher = value; RaisePropertyChanged(() => DisplayAccountSwitcher); } }
        public AccountSwitcherItemViewModel[] AccountSwitcherItems { get { return _accountSwitcherItems; } set { _accountSwitcherItems = value; RaisePropertyChanged(() => AccountSwitcherItems); } }
        public bool IsRefreshing { get { return _isRefreshing; } set { _isRefreshing = value; RaisePropertyChanged(() => IsRefreshing); } }
        public string UnreadMessageCount { get { return _unreadMessageCount; } set { _unreadMessageCount = value; RaisePropertyChanged(() => UnreadMessageCount); } }
        public bool HasImportantMessages { get { return _hasImportantMessages; } set { _hasImportantMessages = value; RaisePropertyChanged(() => HasImportantMessages); } }

        /// <summary>
        /// True when no tutorial build number is stored, or when the stored one is below the
        /// localized minimum. TryParse leaves unparseable text as 0. For example, stored "41" with
        /// minimum "42" gives 41 &lt; 42, so true, while stored "42" gives false. If the minimum
        /// cannot be parsed, only a missing stored value triggers the tutorial.
        /// </summary>
        public bool ShouldPresentTutorial
        {
            get
            {
                var lastDisplayedTutorialBuildNumberValueKey = _secureStorageService.GetValue("Storage.LastDisplayedTutorialBuildNumber");

                int shownTutorialBuildNumber = 0;
                int minimumBuildNumber = 0;
                int.TryParse(lastDisplayedTutorialBuildNumberValueKey, out shownTutorialBuildNumber);
                int.TryParse(_localizableStringService.GetStringForKey("TutorialDisplayMinimumBuildNumber"), out minimumBuildNumber);

                return string.IsNullOrWhiteSpace(lastDisplayedTutorialBuildNumberValueKey) || shownTutorialBuildNumber < minimumBuildNumber;
            }
        }

        bool _displayAccountSwitcher;
        AccountSwitcherItemViewModel[] _accountSwitcherItems;
        bool _isRefreshing;
        string _unreadMessageCount;
        bool _hasImportantMessages;
        /// <summary>
        /// Set by ReloadView when the committed account differs from the previous one.
        /// RefreshDashboardFromCache reads it once and clears it, so the next rebuild starts at the
        /// first service.
        /// </summary>
        bool _shouldResetToFirstServiceOnRefreshFromCache;

        /// <summary>
        /// Tracking data from the latest cache rebuild; FindAddressForOrderId searches it for
        /// message centre order actions.
        /// </summary>
        private IList<TrackingAddress> _trackingAddresses;

        /// <summary>
        /// Set by Prepare when content was passed, and cleared by DisplayWhatsNew so the screen is
        /// shown at most once.
        /// </summary>
        private bool _isShowWhatsNew;
        private string _whatsNewContent;

        public DashboardViewModel(IMvxMessenger messenger,
                                  IAlertService alertService,
                                  ILocalizableStringsService localizableStringsService,
                                  IAccountInfoService accountInfoService,
                                  IRaisableScrollViewItemService raisableScrollViewItemService,
                                  IProductService productService,
                                  ILoadingAnimationService loadingAnimationService,
                                  IExternalBrowserService externalBrowserService,
                                  ISecureStorageService secureStorageService,
                                  ISettingsService settingsService,
                                  IPushNotificationDeviceService pushNotificationDeviceService,
                                  IMessageCentreService messageCentreService,
                                  IMaintenanceModeService maintenanceModeService,
                                  IBackStackService backStackService,
                                  IAnalyticsService analyticsService,
                                  IChatNavigatorService chatNavigatorService,
                                  IWhatsNewService whatsNewService,
                                  IMvxNavigationService navigationService,
                                  IChatService chatService,
                                  IAppPreferencesService preferencesService)
        {
            _accountInfoService = accountInfoService;
            _localizableStringService = localizableStringsService;
            _alertService = alertService;
            _messenger = messenger;
            _raisableScrollViewItemService = raisableScrollViewItemService;
            _productService = productService;
            _loadingAnimationService = loadingAnimationService;
            _externalBrowserService = externalBrowserService;
            _secureStorageService = secureStorageService;
            _settingsService = settingsService;
            _pushNotificationDeviceService = pushNotificationDeviceService;
            _messageCentreService = messageCentreService;
            _maintenanceModeService = maintenanceModeService;
            _backStackService = backStackService;
            _analyticsService = analyticsService;
            _whatsNewService = whatsNewService;
            _chatNavigatorService = chatNavigatorService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
            _chatService = chatService ?? throw new ArgumentNullException(nameof(chatService));

            // Each handler stays active until UnsubscribeMessages runs, either from CloseDashboard
            // or from a finishing ViewDestroy.
            _unauthenticatedToken = messenger.Subscribe<UnauthenticatedMessage>(ForceLogOut);
            _refreshDashboardFromCacheToken = _messenger.Subscribe<RefreshDashboardFromCacheMessage>(HandleRefreshDashboardFromCacheMessage);
            _refreshDashboardFromAPIToken = _messenger.Subscribe<RefreshDashboardFromAPIMessage>(HandleRefreshDashboardFromAPIMessage);
            _refreshMessageCentreSummaryAPIToken = _messenger.Subscribe<RefreshMessageCentreSummaryFromAPIMessage>(HandleRefreshMessageCentreSummaryFromAPIMessage);
            _messageCentreActionToken = _messenger.Subscribe<MessageCentreActionMessage>(HandleMessageCentreActionMessage);
            _pushNotificationNavigationToken = _messenger.Subscribe<NavigateFromPushNotificationMessage>(HandlePushNotificationNavigation);

            // Keep the selected-service position on the first cache render; only an account change
            // resets it.
            _shouldResetToFirstServiceOnRefreshFromCache = false;

            // The load delay is applied before any loading animation can start. The first render
            // uses whatever products the product service already holds, without a network call.
            SetLoadDelay();
            RefreshDashboardFromCache();

            Title = _accountInfoService.CurrentAccountNickName;
            AccountSwitcherItems = CreateAccountSwitcherItems();

            // Written on every dashboard construction, so reaching this screen marks the user as
            // registered in preferences.
            preferencesService.Set("Storage.HasUserRegisteredKey", "true");
        }

        /// <summary>
        /// A null or empty string leaves What's New switched off; otherwise the content waits for
        /// DisplayWhatsNew.
        /// </summary>
        public void Prepare(string whatsNewContent)
        {
            if (!string.IsNullOrEmpty(whatsNewContent))
            {
                _isShowWhatsNew = true;
                _whatsNewContent = whatsNewContent;
            }
        }

        /// <summary>
        /// Only overrides the animation service's delay when the product service supplies one;
        /// otherwise the previous delay stays.
        /// </summary>
        private void SetLoadDelay()
        {
            if (_productService.LoadDelay.HasValue) _loadingAnimationService.SetLoadDelay(_productService.LoadDelay.Value);
        }

        /// <summary>
        /// Resolves the authentication service from the IoC container at call time and asks it to
        /// destroy the token and force a log-out.
        /// </summary>
        void ForceLogOutUser()
        {
            Mvx.IoCProvider.Resolve<IAuthenticationService>().DestroyTokenAndForceLogOut(true);
        }

        /// <summary>
        /// When the message asks for it, the dashboard closes only after the user confirms the
        /// localized alert; otherwise it closes straight away.
        /// </summary>
        void ForceLogOut(UnauthenticatedMessage message)
        {
            if (message.DisplayMessage)
                _alertService.DisplayAlertWithCompletionBlock(_localizableStringService.GetStringForKey("LoggedOut"),
                                                              _localizableStringService.GetStringForKey("LogInAgain"),
                                                              _localizableStringService.GetStringForKey("Ok"),
                                                              new MvxCommand(() => CloseDashboard()));
            else
                CloseDashboard();
        }

        void HandleRefreshDashboardFromCacheMessage(RefreshDashboardFromCacheMessage message)
        {
            RefreshDashboardFromCache();
        }

        /// <summary>
        /// Messenger handlers return void, so this is async void and the publisher does not wait
        /// for the refresh to finish.
        /// </summary>
        async void HandleRefreshDashboardFromAPIMessage(RefreshDashboardFromAPIMessage message)
        {
            await RefreshDashboardFromAPI(message.ShowLoading);
        }

        /// <summary>
        /// A null summary leaves the stored summary and the badge as they were.
        /// </summary>
        async void HandleRefreshMessageCentreSummaryFromAPIMessage(RefreshMessageCentreSummaryFromAPIMessage message)
        {
            var summary = await _messageCentreService.GetMessageSummaryAsync();
            if (summary != null)
            {
                _productService.MessageSummary = summary;
                UpdateMessageBadge();
            }
        }

        public void ShouldDisplayFloatChat(bool shouldDisplay)
        {
            _chatNavigatorService.ShouldDisplayFloatChat(shouldDisplay);
        }

        /// <summary>
        /// Any non-blank stored value means the chat pane is pending. ShowChatPane deletes the key,
        /// so the pane is shown once per flag.
        /// </summary>
        public bool ShouldShowChatPane()
        {
            return !string.IsNullOrWhiteSpace(_secureStorageService.GetValue("Storage.ShouldDisplayChat"));
        }

        public void ShowChatPane()
        {
            _secureStorageService.Delete("Storage.ShouldDisplayChat");
            _chatNavigatorService.Show();
        }

        /// <summary>
        /// Does nothing at all when CheckConnection fails: no loading animation, no error handling
        /// and no cancellation source. With showLoading the pull-to-refresh flag and the localized
        /// loading animation start together. ReloadView or HandleError stops them.
        /// </summary>
        public async Task RefreshDashboardFromAPI(bool showLoading, bool withDelay = false)
        {
            if (_productService.CheckConnection())
            {
                if (showLoading)
                {
                    IsRefreshing = true;
                    _loadingAnimationService.Start(_localizableStringService.GetStringForKey("LoadingLatestInfo"), withDelay);
                }
                if (_selectedAccount == null)
                {
                    _selectedAccount = _accountInfoService.CurrentAccount;
                }
                // A fresh source for each call; both network requests below share its token.
                _networkCancelTokenSource = new CancellationTokenSource();
                // During onboarding the steps run in sequence. Products are fetched only after the
                // account summary succeeds, and a successful reload also publishes a menu refresh.
                if (_accountInfoService.IsCustomerOnboarding)
                {
                    if (_accountInfoService.GetAccountsSummary(false, _networkCancelTokenSource.Token))
                    {
                        if (await _productService.GetProducts(_selectedAccount, false, _networkCancelTokenSource.Token))
                        {
                            await ReloadView(showLoading);						
                            _messenger.Publish(new RefreshMenuFromAPIMessages(this));
                        }
                        else
                        {
                            HandleError();
                        }
                    }
                    else
                    {
                        HandleError();
                    }
                }
                else
                {
                    // GetAccountsSummary returns its bool directly, so only the products fetch is
                    // awaited. WhenAll over that single task simply waits for it.
                    bool isAccountSummaryRetrieved = _accountInfoService.GetAccountsSummary(false, _networkCancelTokenSource.Token);
                    Task<bool> retrieveGetProductsTask = _productService.GetProducts(_selectedAccount, false, _networkCancelTokenSource.Token);

                    await Task.WhenAll(retrieveGetProductsTask);

                    // Only this branch checks for cancellation. A refresh cancelled while the
                    // products were loading takes the error path even if both calls returned true.
                    if (!_networkCancelTokenSource.IsCancellationRequested && isAccountSummaryRetrieved && retrieveGetProductsTask.Result)
                    {
                        await ReloadView(showLoading);
                    }
                    else
                    {
                        HandleError();
                    }
                }
            }
        }

        /// <summary>
        /// Commits the selected account and rebuilds every account-dependent part of the screen
        /// from the freshly cached data.
        /// </summary>
        private async Task ReloadView(bool showLoading)
        {
            if (showLoading)
            {
                // The animation is stopped only when the view is visible; PrepareToLeave already
                // stops it when leaving.
                if (ViewDidBecomeVisible)
                    _loadingAnimationService.Stop();
                IsRefreshing = false;
            }

            // Comparing with the previous current account before SetCurrentAccount decides whether
            // the next cache rebuild keeps the page index or jumps to the first service.
            if (_selectedAccount?.AccountNumber != null)
            {
                if (_selectedAccount.AccountNumber != _accountInfoService.CurrentAccount.AccountNumber)
                {
                    _shouldResetToFirstServiceOnRefreshFromCache = true;
                }

                _accountInfoService.SetCurrentAccount(_selectedAccount);
            }

            // Title and switcher items are rebuilt after SetCurrentAccount, so they reflect the
            // newly committed account.
            Title = _accountInfoService.CurrentAccountNickName;
            AccountSwitcherItems = CreateAccountSwitcherItems();
            SetLoadDelay();
            RefreshDashboardFromCache();
            _settingsService.ClearPaymentSettings();
            await _backStackService.CloseMaintenanceScreenIfOpen();
            // CanDisplayAccountSwitcher has no backing field, so bindings learn of onboarding
            // changes only through this explicit notification.
            await RaisePropertyChanged(() => CanDisplayAccountSwitcher);
        }

        /// <summary>
        /// Rebuilding the switcher items discards the highlight ChangeAccountCommand put on the
        /// requested account. The fresh items again mark only the account that is still current.
        /// </summary>
        private void HandleError()
        {
            if (ViewDidBecomeVisible)
                _loadingAnimationService.Stop();
            IsRefreshing = false;
            AccountSwitcherItems = CreateAccountSwitcherItems();
            CheckAndHandleDownForMaintenance(false);
        }

        /// <summary>
        /// Null-conditional, so calling it before any API refresh has started does nothing.
        /// </summary>
        public void CancelRefreshDashboardFromAPI()
        {
            _networkCancelTokenSource?.Cancel();
        }

        /// <summary>
        /// Rebuilds the pages from the product service's cached products and tries to keep the user
        /// on the same position. For example, if the third page (index 2) was current and the
        /// rebuilt list has four pages, index 2 is selected again. If it has only two, the first
        /// page is selected.
        /// </summary>
        public void RefreshDashboardFromCache()
        {
            int selectedServiceIndex = 0;
            if (PagedViewModels != null && !_shouldResetToFirstServiceOnRefreshFromCache)
                selectedServiceIndex = Array.FindIndex(PagedViewModels, obj => (obj == CurrentPage));

            // The reset flag is consumed here, so it affects exactly one rebuild.
            _shouldResetToFirstServiceOnRefreshFromCache = false;

            var viewModelsData = ProductsToViewModelsConverter.GetViewModels(_productService.Products);
            _trackingAddresses = viewModelsData.TrackingAddresses;
            PagedViewModels = viewModelsData.BasePagedViewModels;
            // A null or empty result clears both the pages and the current page, so the view never
            // holds an empty array.
            if (PagedViewModels?.Count() > 0)
            {
                if (selectedServiceIndex < PagedViewModels.Length)
                    CurrentPage = PagedViewModels[selectedServiceIndex];
                else
                    CurrentPage = PagedViewModels.FirstOrDefault();
            }
            else
            {
                PagedViewModels = null;
                CurrentPage = null;
            }
            RaisableScrollViewItems = _raisableScrollViewItemService.GetItems();
            // The badge is only recalculated when a message summary has already been fetched.
            if (_productService.MessageSummary != null)
                UpdateMessageBadge();
        }

        /// <summary>
        /// Unsubscribing first stops further refresh or navigation messages from reaching the
        /// dashboard during log-out. The chat session, its callbacks and the floating chat are shut
        /// down before the login screen replaces the stack.
        /// </summary>
        Task CloseDashboard()
        {
            UnsubscribeMessages();
            _chatService.CloseSession();
            _chatService.Callbacks.Clear();
            _chatNavigatorService.Close();
            return DisplayLoginScreen();
        }

        /// <summary>
        /// Subscriptions are kept when the view is destroyed without finishing, so the view model
        /// still reacts to messages.
        /// </summary>
        public override void ViewDestroy(bool viewFinishing = true)
        {
            if (viewFinishing)
            {
                UnsubscribeMessages();
            }
            base.ViewDestroy(viewFinishing);
        }

        void UnsubscribeMessages()
        {
            _messenger.Unsubscribe<UnauthenticatedMessage>(_unauthenticatedToken);
            _messenger.Unsubscribe<RefreshDashboardFromCacheMessage>(_refreshDashboardFromCacheToken);
            _messenger.Unsubscribe<RefreshDashboardFromAPIMessage>(_refreshDashboardFromAPIToken);
            _messenger.Unsubscribe<RefreshMessageCentreSummaryFromAPIMessage>(_refreshMessageCentreSummaryAPIToken);
            _messenger.Unsubscribe<MessageCentreActionMessage>(_messageCentreActionToken);
            _messenger.Unsubscribe<NavigateFromPushNotificationMessage>(_pushNotificationNavigationToken);
        }

        /// <summary>
        /// Root navigation makes the login screen the new root instead of pushing it over the
        /// dashboard.
        /// </summary>
        Task DisplayLoginScreen()
        {
                return _navigationService.Navigate<LoginViewModel>(MvxBundleCreator.GetNavigationBundle(NavigationType.Root));
        }

        /// <summary>
        /// The tutorial navigation is not awaited. SubmitTutorial is called as soon as navigation
        /// has started.
        /// </summary>
        public void DisplayTutorial()
        {
            if (ShouldPresentTutorial)
            {
                PrepareToLeave();
                _navigationService.Navigate<TutorialViewModel>(MvxBundleCreator.GetNavigationBundle(Navigation.NavigationType.Modal));
                _whatsNewService.SubmitTutorial();
            }
        }

        /// <summary>
        /// Returns true only on the first call after Prepare received content; the flag is cleared
        /// so later calls return false.
        /// </summary>
        public bool DisplayWhatsNew()
        {
            if (_isShowWhatsNew)
            {
                PrepareToLeave();
                _navigationService.Navigate<WhatsNewViewModel, string>(_whatsNewContent, MvxBundleCreator.GetNavigationBundle(NavigationType.Modal), CancellationToken.None);
                _isShowWhatsNew = false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each access builds a new command; the push-notification handler also executes it to open
        /// the message centre.
        /// </summary>
        public IMvxCommand NotificationsButtonPressed => new MvxCommand(() =>
        {
            PrepareToLeave();
                _navigationService.Navigate<NotificationsViewModel>(MvxBundleCreator.GetNavigationBundle(NavigationType.Modal));
        });

        /// <summary>
        /// Opening the switcher is ignored while the customer is onboarding.
        /// </summary>
        public IMvxCommand AccountSwitcherSelectedCommand => new MvxCommand(() =>
        {
            if (CanDisplayAccountSwitcher)
                DisplayAccountSwitcher = true;
        });

        /// <summary>
        /// Tapping the current account only closes the switcher. Offline, the switcher closes
        /// without touching the highlights. Online, the highlight moves to the tapped item before
        /// the switch, and a failed switch rebuilds the items through HandleError.
        /// </summary>
        public IMvxCommand ChangeAccountCommand => new MvxCommand<AccountSwitcherItemViewModel>(async (selectedAccountSwitcherItem) =>
        {
            if (selectedAccountSwitcherItem.Account.AccountNumber == _accountInfoService.CurrentAccount.AccountNumber)
            {
                DisplayAccountSwitcher = false;
                return;
            }

            if (_productService.CheckConnection())
            {
                _lastSelectedAccountSwitcherItem.IsSelected = false;
                selectedAccountSwitcherItem.IsSelected = true;
                DisplayAccountSwitcher = false;
                await TrySwitchAccount(selectedAccountSwitcherItem.Account);
            }
            else
            {
                DisplayAccountSwitcher = false;
            }
        });

        /// <summary>
        /// Builds fresh items through the IoC container on every call. The item matching the
        /// current account is marked selected and remembered. A null account list yields an empty
        /// array.
        /// </summary>
        private AccountSwitcherItemViewModel[] CreateAccountSwitcherItems()
        {
            List<AccountSwitcherItemViewModel> accountSwitcherItemsList = new List<AccountSwitcherItemViewModel>();

            if (_accountInfoService.Accounts != null)
            {
                foreach (var account in _accountInfoService.Accounts)
                {
                    AccountSwitcherItemViewModel accountSwitcherItem = Mvx.IoCProvider.IoCConstruct<AccountSwitcherItemViewModel>();
                    accountSwitcherItem.SetData(account);
                    if (account.AccountNumber == _accountInfoService.CurrentAccount.AccountNumber)
                    {
                        accountSwitcherItem.IsSelected = true;
                        _lastSelectedAccountSwitcherItem = accountSwitcherItem;
                    }
                    accountSwitcherItemsList.Add(accountSwitcherItem);
                }
            }
            return accountSwitcherItemsList.ToArray();
        }

        /// <summary>
        /// Runs only when MessagesUnread is present; otherwise the badge and important flag keep
        /// their previous values. The displayed count is unreceived high plus low priority
        /// messages. For example, 80 + 30 = 110 shows "..." while the app icon gets 110, and 3 + 0
        /// shows "3". A missing high or low value clears the badge and sets the icon to 0.
        /// </summary>
        private void UpdateMessageBadge()
        {
            if (_productService.MessageSummary.MessagesUnread != null)
            {
                if (_productService.MessageSummary.UnreceivedHighPriorityMessages != null)
                {
                    if (_productService.MessageSummary.UnreceivedLowPriorityMessages != null)
                    {
                        var count = _productService.MessageSummary.UnreceivedHighPriorityMessages.Value + _productService.MessageSummary.UnreceivedLowPriorityMessages.Value;
                        if (count > 99)
                        {
                            UnreadMessageCount = "...";
                            _pushNotificationDeviceService.SetAppIconBadgeNumber(count);
                        }
                        else if (count > 0)
                        {
                            UnreadMessageCount = count.ToString();
                            _pushNotificationDeviceService.SetAppIconBadgeNumber(count);
                        }
                        else
                        {
                            UnreadMessageCount = string.Empty;
                            _pushNotificationDeviceService.SetAppIconBadgeNumber(0);
                        }
                    }
                    else
                    {
                        UnreadMessageCount = string.Empty;
                        _pushNotificationDeviceService.SetAppIconBadgeNumber(0);
                    }
                }
                else
                {
                    UnreadMessageCount = string.Empty;
                    _pushNotificationDeviceService.SetAppIconBadgeNumber(0);
                }
                // Important messages mean at least one unreceived high-priority message.
                HasImportantMessages = _productService.MessageSummary.UnreceivedHighPriorityMessages != null && _productService.MessageSummary?.UnreceivedHighPriorityMessages.Value > 0;
            }
        }

        /// <summary>
        /// Success is judged after the refresh by comparing the requested account with
        /// CurrentAccount. ReloadView only commits _selectedAccount when the refresh succeeds, so
        /// offline or failed refreshes return false.
        /// </summary>
        private async Task<bool> TrySwitchAccount(AccountV2 account)
        {
            _selectedAccount = account;
            
            // if err, no account switch
            await RefreshDashboardFromAPI(true);
            Title = _accountInfoService.CurrentAccountNickName;
            var switchAccountSuccessful = account == _accountInfoService.CurrentAccount;
            if (switchAccountSuccessful)
            {
                // The page view is re-tracked because the rebuilt dashboard shows the new
                // account's current page.
                _analyticsService.TrackEvent("switch_account");
                if (CurrentPage != null)
                {
                    _analyticsService.TrackPageView(CurrentPage.Title, CurrentPage.GetType().Name);
                }
            }
            return switchAccountSuccessful;
        }

        /// <summary>
        /// Only the first action of the message is used. When the message names a positive account
        /// number that differs from the current one, the dashboard switches first. If that number
        /// is not among the user's accounts, nothing happens. When the switch fails, a generic
        /// error is shown unless the app is down for maintenance. That case is left to
        /// HandleError's maintenance check.
        /// </summary>
        async void HandleMessageCentreActionMessage(MessageCentreActionMessage message)
        {
            MessageAction actionWithoutType = null;
            try
            {
                actionWithoutType = message.Message.Actions?.FirstOrDefault();
                if (actionWithoutType != null)
                {
                    var accountNumber = message.Message.AccountNumber;
                    if (accountNumber != null && accountNumber > 0 && _accountInfoService.CurrentAccount?.AccountNumber != null
                        && accountNumber != _accountInfoService.CurrentAccount.AccountNumber)
                    {
                        var account = _accountInfoService.Accounts.Where(x => x.AccountNumber == accountNumber)?.FirstOrDefault();
                        if (account != null)
                        {
                            var switchAccountSuccessful = await TrySwitchAccount(account);
                            if (switchAccountSuccessful)
                            {
                                HandleMessageCentreAction(actionWithoutType);
                            }
                            else if (!_maintenanceModeService.IsDownForMaintenance)
                            {
                                _alertService.DisplayAlert(null, _localizableStringService.GetStringForKey("GeneralAPIErrorMessage"), _localizableStringService.GetStringForKey("Ok"));
                            }
                        }
                    }
                    else
                    {
                        HandleMessageCentreAction(actionWithoutType);
                    }
                }
            }
            catch
            {
                // catch silently the exception, open just the screen without any talk to the WS
                if (actionWithoutType != null)
                {
                    HandleMessageCentreAction(actionWithoutType);
                }
            }
        }

        /// <summary>
        /// Account numbers are compared as strings against the message value. An unknown or
        /// unchanged account leaves the current one in place. The switch is awaited, but the
        /// navigation below happens whether or not it succeeded.
        /// </summary>
        private async void HandlePushNotificationNavigation(NavigateFromPushNotificationMessage message)
        {
            if(!string.IsNullOrWhiteSpace(message.AccountNumber))
            {
                if (!_accountInfoService.CurrentAccount.AccountNumber.ToString().Equals(message.AccountNumber))
                {
                    var account = _accountInfoService.Accounts.Where(x => x.AccountNumber.ToString().Equals(message.AccountNumber))?.FirstOrDefault();
                    if (account != null)
                    {
                        await TrySwitchAccount(account);
                    }
                }
            }
            // Screen names are matched exactly; any other name falls back to ResetDashboardCommand
            // when one is set.
            switch (message.ScreenName)
            {
                case "PushNotificationNavigationManintenanceAndFaults":
                    PrepareToLeave();
                    await _navigationService.Navigate<MaintenanceAndFaultsViewModel>(MvxBundleCreator.GetNavigationBundle(NavigationType.Modal));
                    break;
                case "PushNotificationNavigationPaymentSummary":
                    NavigateToPaymentSummary(false);
                    break;
                case "PushNotificationNavigationPaymentSummaryPpd":
                    NavigateToPaymentSummary(true);
                    break;
                case "PushNotificationNavigationMessageCentre":
                    NotificationsButtonPressed.Execute();
                    break;
                default:
                    ResetDashboardCommand?.Execute();
                    break;
            }
        }

        /// <summary>
        /// True marks the payment summary as opened from a prompt-payment-discount path: the Ppd
        /// push notification or the PayNowAndSave action.
        /// </summary>
        private void NavigateToPaymentSummary(bool isOriginPromptPaymentDiscountButton)
        {
            PrepareToLeave();
            _navigationService.Navigate<PaymentSummaryViewModel, bool>(isOriginPromptPaymentDiscountButton, MvxBundleCreator.GetNavigationBundle(NavigationType.Modal), CancellationToken.None);
        }

        /// <summary>
        /// Action types and names are matched case-sensitively, and unknown types or names do
        /// nothing. "Hyper" needs a non-blank URL. "TrackYourOrder" needs an OrderId payload whose
        /// order appears in the cached tracking data; otherwise no screen opens.
        /// </summary>
        private void HandleMessageCentreAction(MessageAction action)
        {
            if (action.Type.Equals("Hyper") && !string.IsNullOrWhiteSpace(action.Action))
            {
                _externalBrowserService.OpenUrl(action.Action);
            }
            else if (action.Type.Equals("Application"))
            {
                if (action.Action.Equals("Pay"))
                {
                    NavigateToPaymentSummary(false);
                }
                else if (action.Action.Equals("PayNowAndSave"))
                {
                    NavigateToPaymentSummary(true);
                }
                else if (action.Action.Equals("ManintenanceAndFaults"))
                {
                    PrepareToLeave();
                    _navigationService.Navigate<MaintenanceAndFaultsViewModel>(MvxBundleCreator.GetNavigationBundle(NavigationType.Modal));
                }
                else if (action.Action.Equals("TrackYourOrder") && action.ActionPayload?.Length > 0)
                {
                    ActionPayload orderIdActionPayload = action.ActionPayload.FirstOrDefault(x => x.Key.Equals("OrderId"));
                    if (!string.IsNullOrEmpty(orderIdActionPayload?.Value))
                    {
                        string trackingItemLocationId = FindAddressForOrderId(orderIdActionPayload.Value);
                        if (!string.IsNullOrEmpty(trackingItemLocationId))
                        {
                            PrepareToLeave();
                            var viewModelParameter = new TrackAddressServicesViewModelParameter
                            {
                                Address = trackingItemLocationId,
                                OrderId = orderIdActionPayload.Value
                            };
                            _navigationService.Navigate<TrackAddressServicesViewModel, TrackAddressServicesViewModelParameter>(viewModelParameter, MvxBundleCreator.GetNavigationBundle(NavigationType.Modal), CancellationToken.None);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Setting ViewDidBecomeVisible to false runs its full setter, including the
        /// refresh-on-appear check, before the loading animation is stopped.
        /// </summary>
        private void PrepareToLeave()
        {
            ViewDidBecomeVisible = false;
            _loadingAnimationService?.Stop();
        }

        /// <summary>
        /// Returns the location of the first cached tracking address holding an item with this
        /// order id, or null when none matches.
        /// </summary>
        private string FindAddressForOrderId(string OrderId)
        {
            foreach (var address in _trackingAddresses)
            {
                var trackingItem = address.TrackingItems?.FirstOrDefault(m => m.OrderId == OrderId);
                if (trackingItem != null)
                {
                    return address.LocationId;
                }
            }
            return null;
        }
    }
}
