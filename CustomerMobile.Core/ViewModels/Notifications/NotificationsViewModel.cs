/*
 * Lists message-centre notifications and handles tapping, deleting and refreshing them. On
 * appearing it loads the messages and builds one NotificationLineItemViewModel per message,
 * storing the array on the message centre service as well. It then marks the messages as received:
 * it clears the unreceived counters, zeroes the app icon badge, publishes a dashboard refresh and
 * reports the highest message id. A messenger subscription made in the constructor reloads the
 * list whenever RefreshMessageCentreListMessage arrives, and CloseSelf removes that subscription
 * before closing. A row is removed only after the service confirms the delete.
 */
using CustomerMobile.Core.Models.WebResponses.MessageCentre;
using CustomerMobile.Core.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CustomerMobile.Core.Navigation;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using CustomerMobile.Core.Messages;
using MvvmCross;
using CustomerMobile.Core.ViewModels.Base;

namespace CustomerMobile.Core.ViewModels.Notifications
{
    public class NotificationsViewModel : BaseModalViewModel
	{
        ILocalizableStringsService _localizableStringService;
        ILoadingAnimationService _loadingAnimationService;
        IMessageCentreService _messageCentreService;
        IAlertService _alertService;
        IPushNotificationDeviceService _pushNotificationDeviceService;
        /// <summary>
        /// Used to publish the dashboard refresh and to remove the refresh subscription on close.
        /// </summary>
        readonly IMvxMessenger _messenger;
        readonly IProductService _productService;
        /// <summary>
        /// Assigned once in the constructor and needed later by CloseSelf to unsubscribe.
        /// </summary>
        readonly MvxSubscriptionToken _refreshNotificationsListToken;
        private readonly IMvxNavigationService _navigationService;

        private string _noNotificationsMessageText;
        public string NoNotificationsMessageText
        {
            get { return _noNotificationsMessageText; }
            set
            {
                _noNotificationsMessageText = value;
                RaisePropertyChanged(() => NoNotificationsMessageText);
            }
        }

        private NotificationLineItemViewModel[] _notificationModels;

        /// <summary>
        /// Returns false while NotificationModels is null, so the empty message stays hidden until
        /// the first load, and true for an empty array. The NotificationModels setter does not
        /// raise a change for this property, so code that changes the list raises it explicitly.
        /// </summary>
        public bool IsNoNotificationsMessageVisible
        {
            get
            {
                if (NotificationModels == null)
                {
                    return false;
                }
                return NotificationModels.Count() < 1;
            }
        }

        public NotificationLineItemViewModel[] NotificationModels
        {
            get { return _notificationModels; }
            set
            {
                _notificationModels = value;
                RaisePropertyChanged(() => NotificationModels);
            }
        }

        /// <summary>
        /// The parameter is the tapped row's view model.
        /// </summary>
        public IMvxCommand NotificationSelectedCommand
        {
            get
            {
                return new MvxCommand<NotificationLineItemViewModel>((notificationLineItemViewModel) =>
                {
                    // When a row's delete button is showing and no delete is running, the tap only
                    // hides the button and goes no further. Rows that are being deleted ignore
                    // taps completely.
                    if (notificationLineItemViewModel.IsDeleteButtonVisible && !notificationLineItemViewModel.IsDeleting) { notificationLineItemViewModel.IsDeleteButtonVisible = false; return; }

                    if (!notificationLineItemViewModel.IsDeleting)
                    {
                        if (notificationLineItemViewModel.IsUnread)
                        {
                            // ReadMessageAsync starts on the thread pool and is not awaited, and
                            // the row is marked read locally straight away, whatever the service
                            // call returns.
                            var task = Task.Run(async () =>
                            {
                                return await _messageCentreService.ReadMessageAsync(notificationLineItemViewModel.Id);
                            });

                            notificationLineItemViewModel.IsUnread = false;
                        }

                        _loadingAnimationService?.Stop();

                        // Opens the detail view as a push navigation and passes the message Id as
                        // its parameter.
                        _navigationService.Navigate<NotificationDetailViewModel, long>(notificationLineItemViewModel.Id, MvxBundleCreator.GetNavigationBundle(NavigationType.Push));
                    }
                });
            }
        }

        public IMvxCommand DeleteNotificationCommand
        {
            get
            {
                return new MvxCommand<long>(async (notificationId) =>
                {
                    // Finds the row by Id; the id is expected to match a row in the current list.
                    var item = NotificationModels.Where(x => x.Id == notificationId).FirstOrDefault();

                    // The IsDeleting flag blocks a second delete of the same row while its first
                    // request is still pending.
                    if (!item.IsDeleting)
                    {
                        if (_messageCentreService.CheckConnection())
                        {
                            item.IsDeleting = true;

                            var successfulDelete = await _messageCentreService.DeleteMessageAsync(item.Id);

                            item.IsDeleting = false;

                            if (successfulDelete)
                            {
                                // A new array is built so that the setter raises a change. For
                                // example, deleting one of five rows leaves an array of four.
                                var list = NotificationModels.ToList();
                                list.Remove(item);
                                NotificationModels = list.ToArray();
                            }
                            else if (!await CheckAndHandleDownForMaintenance())
                            {
                                _alertService.DisplayAlert(null, _localizableStringService.GetStringForKey("GeneralAPIErrorMessage"), _localizableStringService.GetStringForKey("Ok"));
                            }
                        }

                        // Raised on every pass through this branch, including when there is no
                        // connection, so the empty message follows the current list.
                        RaisePropertyChanged(() => IsNoNotificationsMessageVisible);
                    }
                });
            }
        }

        public override async Task InitializeOnAppearing()
        {
            await base.InitializeOnAppearing();

            // The messages must load first, because MarkMessagesReceived does nothing while
            // NotificationModels is null or empty.
            await GetMessageListAsync();

            MarkMessagesReceived();
        }

        public NotificationsViewModel(ILocalizableStringsService localizableStringService,
                                      ILoadingAnimationService loadingAnimationService,
                                      IMessageCentreService messageCentreService,
                                      IAlertService alertService,
                                      IPushNotificationDeviceService pushNotificationService,
                                      IMvxMessenger messenger,
                                      IProductService productService,
                                      IMvxNavigationService navigationService)
        {
            _localizableStringService = localizableStringService;
            _loadingAnimationService = loadingAnimationService;
            _messageCentreService = messageCentreService;
            _alertService = alertService;
            _pushNotificationDeviceService = pushNotificationService;
            _messenger = messenger;
            _productService = productService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));

            Title = _localizableStringService.GetStringForKey("Notifications");

            NoNotificationsMessageText = _localizableStringService.GetStringForKey("MessageCentreNoNotificationsMessage");

            // The subscription lives until CloseSelf unsubscribes it with this token.
            _refreshNotificationsListToken = messenger.Subscribe<RefreshMessageCentreListMessage>(HandleRefreshNotificationsListMessage);
        }

        void HandleRefreshNotificationsListMessage(RefreshMessageCentreListMessage message)
        {
            //Refreshes page every time this message is received
            GetMessageListAsync();
        }

        async Task GetMessageListAsync()
        {
            if (_messageCentreService.CheckConnection())
            {
                // When the view has entered the background, for example during a messenger-driven
                // refresh, the loading animation is not started or stopped.
                if (!ViewEnteredBackground)
                {
                    _loadingAnimationService.Start(_localizableStringService.GetStringForKey("GenericLoadingTitle"));
                }

                var messages = await _messageCentreService.GetMessageListAsync();

                if (!ViewEnteredBackground)
                {
                    _loadingAnimationService.Stop();
                }

                if (messages != null)
                {
                    NotificationModels = CreateViewModels(messages);

                    RaisePropertyChanged(() => IsNoNotificationsMessageVisible);
                }
                else if (!await CheckAndHandleDownForMaintenance())
                {
                    // The error alert closes the view through CloseSelf, which also removes the
                    // refresh subscription.
                    _alertService.DisplayAlertWithCompletionBlock(null, _localizableStringService.GetStringForKey("GeneralAPIErrorMessage"), _localizableStringService.GetStringForKey("Ok"), CloseSelf);
                }
            }
        }

        NotificationLineItemViewModel[] CreateViewModels(Message[] messages)
        {
            var list = new List<NotificationLineItemViewModel>();

            foreach (var item in messages)
            {
                var viewModel = Mvx.IoCProvider.IoCConstruct<NotificationLineItemViewModel>();

                viewModel.SetData(item, this);

                list.Add(viewModel);
            }

            // The service keeps the same array that is returned and assigned to
            // NotificationModels.
            _messageCentreService.MessageViewModels = list.ToArray();

            return _messageCentreService.MessageViewModels;
        }

        async void MarkMessagesReceived()
        {
            // Runs only when at least one notification exists, so an empty list leaves the
            // counters and the badge unchanged.
            if (NotificationModels != null && NotificationModels.Count() > 0)
            {
                // as baseViewModel._messages isn't refreshed regarding the server
                // so clean match msgSummay within baseViewModel
                // otherwise the working badge number/alert would't disappear while tapped the message cell view.
                if (_productService.MessageSummary != null)
                {
                    _productService.MessageSummary.UnreceivedLowPriorityMessages = 0;
                    _productService.MessageSummary.UnreceivedHighPriorityMessages = 0;
                }

                _pushNotificationDeviceService.SetAppIconBadgeNumber(0);

                _messenger.Publish(new RefreshDashboardFromCacheMessage(this)); // must after _productService.MessageSummary = 0

                // The highest Id is reported as the received marker; for ids 12, 40 and 7, the
                // value 40 is sent.
                await _messageCentreService.MessagesReceived(messageId: NotificationModels.Max(x => x.Id));
            }
        }

        public override IMvxAsyncCommand CloseSelf => new MvxAsyncCommand(() =>
        {
            // Unsubscribing first stops a refresh message from reloading a view that is closing.
            _messenger.Unsubscribe<RefreshMessageCentreListMessage>(_refreshNotificationsListToken);

            return base.CloseSelf.ExecuteAsync();
        });
    }
}
