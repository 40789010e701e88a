/*
 * Represents one row in the notifications list, filled from a Message by SetData together with a
 * reference to the owning NotificationsViewModel. Tapping the row acts on the message: it
 * publishes a MessageCentreActionMessage and, for an unread message, starts a read call on the
 * message-centre service and clears IsUnread. While the delete button is showing, a tap only hides
 * it. Deleting happens in the parent: DeleteCommand passes this row's Id to the parent's
 * DeleteNotificationCommand, so SetData must run before that command is used.
 */
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Messages;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.Utilities;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using System;
using System.Linq;
using System.Threading.Tasks;
using CustomerMobile.Core.Models.WebResponses.MessageCentre;

namespace CustomerMobile.Core.ViewModels.Notifications
{
    public class NotificationLineItemViewModel : MvxViewModel
    {
        private IMvxMessenger _messenger;
        private IMessageCentreService _messageCentreService;
        /// <summary>
        /// Set by SetData and dereferenced by DeleteCommand, so it is null until SetData runs.
        /// </summary>
        private NotificationsViewModel _notificationsViewModel;

        private long _id;
        private string _headingText;
        private string _paragraphText;
        private string _linkText;
        private bool _isUnread;
        private bool _isImportant;
        /// <summary>
        /// IsDeleting and IsDeleteButtonVisible are read by LinkTapped to decide whether a tap
        /// opens the message or only dismisses the delete button.
        /// </summary>
        private bool _isDeleting;
        private bool _isDeleteButtonVisible;
        private bool _isDeleteButtonVisibleWithAnimation;

        public DateTime? DateSent { get; set; }
        public Message Message { get; set; }
        public MessageAction Action { get; set; }
        private IExternalBrowserService _externalBrowserService { get; set; }

        public long Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
                RaisePropertyChanged(() => Id);
            }
        }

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

        public bool IsUnread
        {
            get
            {
                return _isUnread;
            }
            set
            {
                _isUnread = value;
                RaisePropertyChanged(() => IsUnread);
            }
        }


        public bool IsImportant
        {
            get
            {
                return _isImportant;
            }
            set
            {
                _isImportant = value;
                RaisePropertyChanged(() => IsImportant);
            }
        }

        public bool IsDeleting
        {
            get
            {
                return _isDeleting;
            }
            set
            {
                _isDeleting = value;
                RaisePropertyChanged(() => IsDeleting);
            }
        }

        public bool IsDeleteButtonVisible
        {
            get
            {
                return _isDeleteButtonVisible;
            }
            set
            {
                _isDeleteButtonVisible = value;
                RaisePropertyChanged(() => IsDeleteButtonVisible);
            }
        }

        public IMvxCommand LinkTapped
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // A tap acts on the message only when the row is in no delete state and has a
                    // Message. Otherwise, unless a delete is in progress, the tap just hides the
                    // delete button, so the first tap after the button appears dismisses it rather
                    // than opening the message.
                    if (!IsDeleteButtonVisible &&
                        !IsDeleting &&
                        Message != null)
                    {

                        _messenger.Publish(new MessageCentreActionMessage(this)
                        {
                            Message = Message
                        });

                        if (IsUnread)
                        {
                            // The read call starts on the thread pool and is not awaited. IsUnread
                            // therefore becomes false at once, whatever the call returns, and the
                            // command does not wait on the network.
                            Task.Run(async () =>
                            {
                                return await _messageCentreService.ReadMessageAsync(Id);
                            });

                            IsUnread = false;
                        }
                    }

                    else
                        if (!IsDeleting)
                    {
                        IsDeleteButtonVisible = false;
                    }
                });
            }
        }

        public IMvxCommand DeleteCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // Forwards only the Id; removing the row is left to the parent's command.
                    _notificationsViewModel.DeleteNotificationCommand.Execute(Id);
                });
            }
        }

        /// <summary>
        /// Starts true, so the row accepts interaction until something sets it false.
        /// </summary>
        private bool _isUserInteractionEnabled = true;

        public NotificationLineItemViewModel(IExternalBrowserService externalBrowserService
                                             , IMessageCentreService messageCentreService
                                             , IMvxMessenger messenger)
        {
            _messenger = messenger;
            _externalBrowserService = externalBrowserService;
            _messageCentreService = messageCentreService;
        }

        /// <summary>
        /// Precondition: message.Id must have a value, since Value throws otherwise, and
        /// message.Actions must be non-null. An empty Actions list gives a null LinkText.
        /// </summary>
        public void SetData(Message message, NotificationsViewModel notificationsViewModel)
        {
            Id = message.Id.Value;
            HeadingText = message.Subject;
            ParagraphText = message.Body;
            IsUnread = !message.Read;
            // Exact, case-sensitive match: only the string "High" marks the row important, while
            // "high" or null does not.
            IsImportant = message.Priority == "High";
            // A null DateSent stays null; otherwise the time is converted with
            // ToNewZealandStandardTime before being stored.
            DateSent = message.DateSent?.ToNewZealandStandardTime();
            LinkText = message.Actions.FirstOrDefault()?.ActionText;
            Message = message;
            _notificationsViewModel = notificationsViewModel;
        }

        public bool IsUserInteractionEnabled
        {
            get
            {
                return _isUserInteractionEnabled;
            }
            set
            {
                _isUserInteractionEnabled = value;
                RaisePropertyChanged(() => IsUserInteractionEnabled);
            }
        }

        public bool IsDeleteButtonVisibleWithAnimation
        {
            get
            {
                return _isDeleteButtonVisibleWithAnimation;
            }
            set
            {
                _isDeleteButtonVisibleWithAnimation = value;
                RaisePropertyChanged(() => IsDeleteButtonVisibleWithAnimation);
            }
        }
    }
}
