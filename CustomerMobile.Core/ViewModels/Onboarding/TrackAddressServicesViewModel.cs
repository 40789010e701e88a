/*
 * Shows the tracked orders for one address, one TrackYourOrderViewModel per tab. Prepare stores
 * the address and order id. InitializeOnAppearing checks that both are present, then calls
 * GetData. GetData fetches every order for the address, drops orders without items, builds a child
 * view model per order and selects the tab of the requested order. The constructor subscribes to
 * RefreshTrackYourOrderMessage. Each such message refetches the orders and reuses existing
 * children by OrderId. CloseSelf releases that subscription.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CustomerMobile.Core.Messages;
using CustomerMobile.Core.Models.WebResponses.Onboarding;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Base;
using CustomerMobile.Core.ViewModels.Onboarding.TrackYourOrder;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Onboarding
{
    public class TrackAddressServicesViewModel : BaseModalViewModel, IMvxViewModel<TrackAddressServicesViewModelParameter>
    {
        private TrackAddressServicesViewModelParameter _parameter;
        private int _defaultSelectedTab;
        private bool _tabBarVisible;
        private ILocalizableStringsService LocalizableStringsService;
        /// <summary>
        /// Kept so that CloseSelf can unsubscribe from refresh messages.
        /// </summary>
        private MvxSubscriptionToken RefreshToken;
        private IMvxMessenger Messenger;
        private IAlertService AlertService;
        private IOnboardingService OnboardingService;
        private ILoadingAnimationService LoadingAnimationService;

        public int DefaultSelectedTab
        {
            get => _defaultSelectedTab;
            set
            {
                _defaultSelectedTab = value;
                RaisePropertyChanged(() => DefaultSelectedTab);
            }
        }

        public bool TabBarVisible
        {
            get => _tabBarVisible;
            set
            {
                _tabBarVisible = value;
                RaisePropertyChanged(() => TabBarVisible);
            }
        }

        private MvxObservableCollection<TrackYourOrderViewModel> _orderViewModels;
        public MvxObservableCollection<TrackYourOrderViewModel> OrderViewModels
        {
            get => _orderViewModels;
            set
            {
                _orderViewModels = value;
                RaisePropertyChanged(() => OrderViewModels);
            }
        }

        public TrackAddressServicesViewModel(ILocalizableStringsService localizableStringsService,
                                             ILoadingAnimationService loadingAnimationService,
                                             IAlertService alertService,
                                             IOnboardingService onboardingService,
                                             IMvxMessenger messenger)
        {
            LocalizableStringsService = localizableStringsService;
            LoadingAnimationService = loadingAnimationService;
            AlertService = alertService;
            OnboardingService = onboardingService;
            Messenger = messenger;
            Title = LocalizableStringsService.GetStringForKey("TrackYourOrderTitle");
            // The subscription is created at construction, before Prepare has supplied the
            // address.
            RefreshToken = Messenger.Subscribe<RefreshTrackYourOrderMessage>(OnRefreshMessageReceived);
            _orderViewModels = new MvxObservableCollection<TrackYourOrderViewModel>();
        }

        public void Prepare(TrackAddressServicesViewModelParameter parameter)
        {
            _parameter = parameter;
        }

        public override async Task InitializeOnAppearing()
        {
            await base.InitializeOnAppearing();

            // Both OrderId and Address must be non-null. Otherwise the user sees the generic
            // error, and tapping OK dismisses the modal.
            if (_parameter?.OrderId == null || _parameter?.Address == null)
            {
                var errorMsg = LocalizableStringsService.GetStringForKey("GeneralAPIErrorMessage");
                AlertService.DisplayAlertWithCompletionBlock(null, errorMsg,
                    LocalizableStringsService.GetStringForKey("Ok"),
                    DismissModalViews);
            }
            else
            {
                await GetData(_parameter.OrderId);
            }
        }

        /// <summary>
        /// Unsubscribes from refresh messages before the base close runs, so this instance stops
        /// receiving them once closed.
        /// </summary>
        public override IMvxAsyncCommand CloseSelf => new MvxAsyncCommand(() =>
        {
            Messenger.Unsubscribe<RefreshTrackYourOrderMessage>(RefreshToken);
            return base.CloseSelf.ExecuteAsync();
        });

        /// <summary>
        /// The fetch is by Address alone. OrderId only picks which tab starts selected. When
        /// offline, nothing is loaded and no alert is shown.
        /// </summary>
        private async Task GetData(string OrderId)
        {
            if (OnboardingService.CheckConnection())
            {
                if (!ViewEnteredBackground)
                {
                    LoadingAnimationService.Start(LocalizableStringsService.GetStringForKey("GenericLoadingTitle"));
                }

                var orders = await OnboardingService.GetAddressServicesTrackingDetailAsync(_parameter.Address);

                if (!ViewEnteredBackground)
                {
                    LoadingAnimationService.Stop();
                }

                if (orders != null)
                {
                    // Drops orders whose Items is null or empty, so only orders with something to
                    // show become tabs.
                    orders = orders.Where(m => m.Items != null && m.Items.Length > 0).ToList();
                }

                // A null or empty result (after filtering) goes to the maintenance check, and the
                // generic error alert is shown if that check returns false.
                if (orders != null && orders.Count > 0)
                {
                    var viewModels = new MvxObservableCollection<TrackYourOrderViewModel>();
                    foreach (var order in orders)
                    {
                        // Children are built through the IoC container so their dependencies are
                        // injected. They are then filled with the address and their order.
                        var trackYourOrderViewModel = Mvx.IoCProvider.IoCConstruct<TrackYourOrderViewModel>();
                        viewModels.Add(trackYourOrderViewModel);
                        trackYourOrderViewModel.SetData(_parameter.Address, order);
                    }

                    OrderViewModels = viewModels;
                    // The tab bar is shown only when more than one order remains.
                    TabBarVisible = viewModels.Count > 1;
                    // For example, orders [A, B, C] with OrderId matching B gives idx 1. No match
                    // gives -1, which falls back to tab 0.
                    var idx = orders.FindIndex(m => m.OrderId == OrderId);
                    if (idx >= 0 && idx < orders.Count)
                    {
                        DefaultSelectedTab = idx;
                    }
                    else
                    {
                        DefaultSelectedTab = 0;
                    }
                }
                else if (!await CheckAndHandleDownForMaintenance(false))
                {
                    var errorMsg = LocalizableStringsService.GetStringForKey("GeneralAPIErrorMessage");
                    AlertService.DisplayAlertWithCompletionBlock(null, errorMsg,
                        LocalizableStringsService.GetStringForKey("Ok"),
                        DismissModalViews);
                }
            }
        }

        /// <summary>
        /// An async void handler, so callers cannot await it. When offline or when no orders come
        /// back, the current tabs stay as they are. DefaultSelectedTab is never changed here.
        /// </summary>
        private async void OnRefreshMessageReceived(RefreshTrackYourOrderMessage message)
        {
            if (OnboardingService.CheckConnection())
            {
                if (!ViewEnteredBackground)
                {
                    LoadingAnimationService.Start(LocalizableStringsService.GetStringForKey("GenericLoadingTitle"));
                }

                var orders = await OnboardingService.GetAddressServicesTrackingDetailAsync(_parameter.Address);

                if (!ViewEnteredBackground)
                {
                    LoadingAnimationService.Stop();
                }

                if (orders != null)
                {
                    orders = orders.Where(m => m.Items != null && m.Items.Length > 0).ToList();
                }

                if (orders != null && orders.Count > 0)
                {
                    var viewModels = new MvxObservableCollection<TrackYourOrderViewModel>();
                    foreach (var order in orders)
                    {
                        // A child whose OrderId is still returned is kept and refreshed in place.
                        // New orders get new children. Children for orders no longer returned are
                        // dropped. The resulting tab order follows the server's list.
                        var existingVm = OrderViewModels.Where(x => x.OrderId == order.OrderId).FirstOrDefault();
                        if (existingVm == null)
                        {
                            existingVm = Mvx.IoCProvider.IoCConstruct<TrackYourOrderViewModel>();
                            viewModels.Add(existingVm);
                            existingVm.SetData(_parameter.Address, order);
                            continue;
                        }
                        viewModels.Add(existingVm);
                        existingVm.Refresh(order);
                    }

                    OrderViewModels = viewModels;
                    TabBarVisible = orders.Count > 1;
                }
            }
        }

    }

    /// <summary>
    /// Both values are required by InitializeOnAppearing. Address selects what to fetch, and
    /// OrderId only selects the first tab.
    /// </summary>
    public class TrackAddressServicesViewModelParameter
    {
        public string Address { get; set; }
        public string OrderId { get; set; }
    }
}
