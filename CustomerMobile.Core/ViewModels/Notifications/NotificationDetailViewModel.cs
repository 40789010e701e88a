/*
 * Shows one message-centre notification in a modal. The constructor records a "message_read"
 * analytics event and sets the localized title. Prepare then receives the notification id from
 * navigation and copies heading, paragraph, link text and date from the matching entry in the
 * message-centre service's MessageViewModels. The matched Message is kept in _message, so
 * LinkTapped can publish it on the messenger for whatever handles message actions.
 */
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Messages;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Base;
using CustomerMobile.Core.Utilities;
using MvvmCross.Commands;
using MvvmCross.Logging;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using System.Linq;
using CustomerMobile.Core.Models.WebResponses.MessageCentre;

namespace CustomerMobile.Core.ViewModels.Notifications
{
    public class NotificationDetailViewModel : BaseModalViewModel
        , IMvxViewModel<long>
    {
        private MvvmCross.Plugin.Messenger.IMvxMessenger _messenger;
        private ILocalizableStringsService _localizableStringsService;
        private IMessageCentreService _messageCentreService;
        private IExternalBrowserService _externalBrowserService;
        private IAccountInfoService _accountInfoService;
        /// <summary>
        /// Set only by Prepare. It stays null when no entry matches the id, and LinkTapped then
        /// publishes a message whose Message is null.
        /// </summary>
        private Message _message;

        private string _headingText;
        public string HeadingText
        {
            get
            {
                return _headingText;
            }
            set
            {
                _headingText = value;
                RaisePropertyChanged(() => HeadingText);
            }
        }

        private string _dateText;
        public string DateText
        {
            get
            {
                return _dateText;
            }
            set
            {
                _dateText = value;
                RaisePropertyChanged(() => DateText);
            }
        }

        private string _paragraphText;
        public string ParagraphText
        {
            get
            {
                return _paragraphText;
            }
            set
            {
                _paragraphText = value;
                RaisePropertyChanged(() => ParagraphText);
            }
        }

        private string _linkText;
        public string LinkText
        {
            get
            {
                return _linkText;
            }
            set
            {
                _linkText = value;
                RaisePropertyChanged(() => LinkText);
            }
        }

        /// <summary>
        /// Builds a new command on each read. Executing it publishes a MessageCentreActionMessage
        /// with this view model as sender and the current _message, without checking that _message
        /// is set.
        /// </summary>
        public IMvxCommand LinkTapped
        {
            get
            {
                return new MvxCommand(() =>
                {
                    _messenger.Publish(new MessageCentreActionMessage(this)
                    {
                        Message = _message
                    });
                });
            }
        }

        #region IMVXViewModel Implementation

        /// <summary>
        /// MvvmCross passes the navigation parameter here. The first entry with an equal Id wins;
        /// with no match, every text property keeps its previous value.
        /// </summary>
        public void Prepare(long notificationId)
        {
            var selectedItem = _messageCentreService.MessageViewModels.Where(x => x.Id == notificationId).FirstOrDefault();

            if (selectedItem != null)
            {
                HeadingText = selectedItem.HeadingText;
                ParagraphText = selectedItem.ParagraphText;
                LinkText = selectedItem.LinkText;

                // Formats the date as a two-digit day, full month name and four-digit year, using
                // the current culture; a null DateSent gives a null DateText.
                DateText = (selectedItem.DateSent != null ? selectedItem.DateSent.GetValueOrDefault().ToString("dd MMMM yyyy") : null);

                _message = selectedItem.Message;
            }
        }

        #endregion

        public NotificationDetailViewModel(ILocalizableStringsService localisableStringsService
                                           , IMessageCentreService messageCentreService
                                           , IExternalBrowserService externalBrowserService
                                           , IAccountInfoService accountInfoService
                                           , IMvxMessenger messenger
                                           , IAnalyticsService analyticsService)
        {
            _accountInfoService = accountInfoService;
            _messageCentreService = messageCentreService;
            _localizableStringsService = localisableStringsService;
            _externalBrowserService = externalBrowserService;
            _messenger = messenger;
            // Runs in the constructor, so the event is recorded once per view model created, even
            // if Prepare later finds no matching notification.
            analyticsService.TrackEvent("message_read");

            Title = _localizableStringsService.GetStringForKey("NotificationsMessage");
        }
    }
}
