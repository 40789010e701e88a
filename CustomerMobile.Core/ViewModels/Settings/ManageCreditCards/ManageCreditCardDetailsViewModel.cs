/*
 * Shows one stored credit card as a read-only form and lets the user delete it. Prepare receives
 * the card, keeps it in _creditCard and builds a single section with the number, the expiry date
 * and a delete button. The delete button asks for confirmation first, and only the confirmed path
 * calls the credit card service with the card's UserCreditCardId. On success a
 * RefreshCreditCardListMessage is published so subscribers such as the list screen reload, and
 * acknowledging the success alert closes this screen. On failure the failure alert closes it,
 * unless the maintenance check has already handled the error.
 */
using System.Linq;
using System.Collections.Generic;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using CustomerMobile.Core.Messages;
using CustomerMobile.Core.Models.WebResponses;
using CustomerMobile.Core.Models.WebResponses.CreditCard;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.Services.Interfaces;

namespace CustomerMobile.Core.ViewModels.Settings.ManageCreditCards
{
    public class ManageCreditCardDetailsViewModel : BaseModalFormViewModel, IMvxViewModel<CreditCard>
    {
        #region Services

        private ICreditCardService _creditCardService;
        private ILocalizableStringsService _localizableStringsService;
        private ILoadingAnimationService _loadingAnimationService;
        private IAlertService _alertService;
        private IMvxMessenger _messenger;

        #endregion Services

        #region Variables

        /// <summary>
        /// Card passed in through Prepare. DeleteCreditCard reads its UserCreditCardId later, so
        /// Prepare must run before the delete command executes.
        /// </summary>
        private CreditCard _creditCard;

        #endregion Variables

        #region Constructor

        public ManageCreditCardDetailsViewModel(IMvxMessenger messenger, ICreditCardService creditCardService, ILocalizableStringsService localizableStringsService, ILoadingAnimationService loadingAnimationService, IAlertService alertService)
        {
            _creditCardService = creditCardService;
            _localizableStringsService = localizableStringsService;
            _loadingAnimationService = loadingAnimationService;
            _alertService = alertService;
            _messenger = messenger;
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// MvvmCross navigation calls this with the card tapped on the list screen; it stores the
        /// card and builds the form straight away.
        /// </summary>
        public void Prepare(CreditCard creditCard)
        {
            _creditCard = creditCard;
            RefreshForm(_creditCard);
        }

        #endregion Methods

        #region Helpers

        /// <summary>
        /// Replaces Sections with one section of three rows in a fixed order: card number, expiry
        /// date, delete button. The screen title becomes the card's name, and the number and expiry
        /// are shown exactly as the card holds them, without formatting.
        /// </summary>
        private void RefreshForm(CreditCard creditCard)
        {
            Title = creditCard.CardName;
            var section = Mvx.IoCProvider.IoCConstruct<FormSectionViewModel>();
            section.HeaderText = _localizableStringsService.GetStringForKey("CCDetailsCardTitle");
            var sections = new List<FormSectionViewModel>();
            var cardDetailItems = new List<FormSectionItemViewModel>();

            cardDetailItems.Add(new FormTextSubTextLineItemViewModel
            {
                TitleText = _localizableStringsService.GetStringForKey("CCDetailsCardNumber"),
                ValueText = creditCard.CardNumber
            });

            cardDetailItems.Add(new FormTextSubTextLineItemViewModel
            {
                TitleText = _localizableStringsService.GetStringForKey("CCDetailsExpiryDate"),
                ValueText = creditCard.DateExpiry
            });

            // Delete is read once here, so the button keeps the command instance created at this
            // moment; each later read of the property builds a new MvxCommand.
            cardDetailItems.Add(new FormButtonLineItemViewModel
            {
                TitleText = _localizableStringsService.GetStringForKey("CreditCardDeleteButton"),
                Action = Delete
            });

            section.Items = cardDetailItems.ToArray();

            sections.Add(section);
            Sections = sections.ToArray();
        }
        #endregion Helpers

        #region Commands

        public IMvxCommand Delete
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // DeleteCreditCard is passed as the first completion and null as the second,
                    // so the other button runs nothing and deletion is reached only through this
                    // confirmation.
                    _alertService.DisplayConfirmationWithCompletionBlock(null, _localizableStringsService.GetStringForKey("DeleteCreditCardConfirmMessage"), _localizableStringsService.GetStringForKey("AlertConfirmButtonText"), _localizableStringsService.GetStringForKey("AlertCancelButtonText"), DeleteCreditCard, null);
                });
            }
        }

        private IMvxCommand DeleteCreditCard
        {
            get
            {
                return new MvxCommand(async () =>
                {
                    // Nothing happens unless the connection check returns true; CloseSelf is
                    // handed to the check.
                    if (_creditCardService.CheckConnection(CloseSelf))
                    {
                        _loadingAnimationService.Start(_localizableStringsService.GetStringForKey("GenericLoadingTitle"));
                        var deleteResponse = await _creditCardService.DeleteCreditCard(_creditCard.UserCreditCardId);
                        // The animation is stopped before branching, so it is gone whether the
                        // delete succeeded or not.
                        _loadingAnimationService.Stop();
                        if (deleteResponse)
                        {
                            _alertService.DisplayAlertWithCompletionBlock(null, _localizableStringsService.GetStringForKey("DeleteCreditCardSucess"), _localizableStringsService.GetStringForKey("AlertOkText"), CloseSelf);
                            // Published right after the success alert is shown, not after it is
                            // dismissed; the list view model reloads its cards when it receives
                            // this message.
                            _messenger.Publish(new RefreshCreditCardListMessage(this));
                        }
                        else
                        {
                            // A false result means the maintenance check did not take over, so the
                            // generic failure alert is shown and closes this screen once
                            // acknowledged.
                            if (!await CheckAndHandleDownForMaintenance(false))
                            {
                                _alertService.DisplayAlertWithCompletionBlock(null, _localizableStringsService.GetStringForKey("DeleteCreditCardFail"), _localizableStringsService.GetStringForKey("AlertOkText"), CloseSelf);
                            }
                        }
                    }
                });
            }
        }

        #endregion commands
    }

    #region Classes
    /// <summary>
    /// Row that the list screen creates for each card, adding an expiry label to the action row.
    /// The list sets HideExpired to the inverse of the card's isExpired, and sets ExpiredText to a
    /// localized string for expired cards and to an empty string otherwise.
    /// </summary>
    public class ManageCreditCardItemViewModel : FormActionLineItemViewModel
    {
        public ManageCreditCardItemViewModel()
        {
        }

        private bool _hideExpired;
        public bool HideExpired
        {
            get { return _hideExpired; }
            set
            {
                _hideExpired = value;
                RaisePropertyChanged(() => HideExpired);
            }
        }

        private string _expiredText;
        public string ExpiredText
        {
            get { return _expiredText; }
            set
            {
                _expiredText = value;
                RaisePropertyChanged(() => ExpiredText);
            }
        }
    }
    #endregion Classes
}
