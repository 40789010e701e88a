/*
 * Lists the user's stored credit cards and offers a way to add a new one. The constructor fetches
 * the cards right away and subscribes to RefreshCreditCardListMessage, which the details screen
 * publishes after a delete, so the list reloads through the same RetrieveAvailableCreditCards
 * path. Each fetch stores the cards in creditCardList and rebuilds Sections through
 * CreateSections. Tapping a card pushes ManageCreditCardDetailsViewModel with that card. The add
 * button asks for confirmation, requests a URL from the payment service and pushes a payment web
 * view for authorisation. CloseSelf removes the subscription before closing.
 */
using System.Collections.Generic;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using CustomerMobile.Core.Messages;
using CustomerMobile.Core.Models.WebResponses.CreditCard;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.ViewModels.Payment;
using CustomerMobile.Core.Services.Interfaces;

namespace CustomerMobile.Core.ViewModels.Settings.ManageCreditCards
{
	public class ManageCreditCardListViewModel : BaseModalFormViewModel
    {
        #region Services

        private ICreditCardService _creditCardService;
        private IPaymentService _paymentService;
        private ILocalizableStringsService _localizableStringsService;
        private IAlertService _alertService;
        private ILoadingAnimationService _loadingAnimationService;
        private IMvxMessenger _messenger;

        #endregion Services

        #region Variables

        /// <summary>
        /// Latest fetched cards, set to an empty array when the service returns null.
        /// CreateSections reads it for the card rows and for the add button's label.
        /// </summary>
        private CreditCard[] creditCardList;
        /// <summary>
        /// Held for the lifetime of the screen because MvvmCross messenger subscriptions are weak
        /// by default and stay active only while their token is referenced; CloseSelf also uses it
        /// to unsubscribe.
        /// </summary>
        private MvxSubscriptionToken _refreshCreditCardListToken;

        #endregion Variables

        #region Navigation

        private readonly IMvxNavigationService _navigationService;

        #endregion Navigation

        #region Constructor

        public ManageCreditCardListViewModel(ICreditCardService creditCardService, IPaymentService paymentService, 
                                             ILocalizableStringsService localizableStringsService,
                                             IAlertService alertService, ILoadingAnimationService loadingAnimationService,
                                             IMvxMessenger messenger, IMvxNavigationService navigationService)
		{
            _creditCardService = creditCardService;
            _paymentService = paymentService;
            _localizableStringsService = localizableStringsService;
            _alertService = alertService;
            _loadingAnimationService = loadingAnimationService;
            _messenger = messenger;
            _navigationService = navigationService ?? throw new System.ArgumentNullException(nameof(navigationService));

            Title = _localizableStringsService.GetStringForKey("ManageCreditCardTitle");
            // The method is async void, so the constructor returns before the cards arrive and
            // Sections is filled in later.
            RetrieveAvailableCreditCards();

            // A refresh message simply starts another full fetch and rebuild through the handler
            // below.
            _refreshCreditCardListToken = _messenger.Subscribe<RefreshCreditCardListMessage>(HandleRefreshCreditCardListMessage);
		}

        #endregion Constructor

        #region Helpers

        private void HandleRefreshCreditCardListMessage(RefreshCreditCardListMessage message)
        {
            RetrieveAvailableCreditCards();
        }

        /// <summary>
        /// Declared async void so that both the constructor and the message handler can start it
        /// without awaiting; callers cannot observe when it finishes.
        /// </summary>
        private async void RetrieveAvailableCreditCards()
        {
            if (_creditCardService.CheckConnection(CloseSelf))
            {
                // The loading animation is shown and stopped only while the view is not in the
                // background, so a refresh that runs in the background never shows it.
                if (!ViewEnteredBackground)
                {
                    _loadingAnimationService.Start(_localizableStringsService.GetStringForKey("GenericLoadingTitle"), true);
                }
                var response = await _creditCardService.GetAllCreditCards(true);
                if (!ViewEnteredBackground)
                {
                    _loadingAnimationService.Stop();
                }
                if (response != null)
                {
                    creditCardList = response;
                }
                else
                {
                    // A null response counts as no cards, so the add button still appears with its
                    // first-card label.
                    creditCardList = new CreditCard[0];
                }
                // Sections are rebuilt only when the maintenance check returns false; otherwise
                // the previous sections remain on screen.
                if (!await CheckAndHandleDownForMaintenance(false))
                {
                    Sections = CreateSections();
                }
            }
        }

        /// <summary>
        /// Builds one section holding a row for each card, in list order, with the add button
        /// always appended last.
        /// </summary>
        private FormSectionViewModel[] CreateSections()
        {
            var section = Mvx.IoCProvider.IoCConstruct<FormSectionViewModel>();
            section.HeaderText = _localizableStringsService.GetStringForKey("CreditCardSubTitle");
            var sections = new List<FormSectionViewModel>();
            var creditCards = new List<FormSectionItemViewModel>();
            if (creditCardList != null)
            {
                foreach (var creditCard in creditCardList)
                {
                    // The title joins name and number with a space, so a name "Personal" and a
                    // number "**** 1234" give "Personal **** 1234". Expired cards show the
                    // localized expired text; other cards get an empty string and a hidden label.
                    creditCards.Add(new ManageCreditCardItemViewModel
                    {
                        TitleText = string.Format("{0} {1}", creditCard.CardName, creditCard.CardNumber),
                        ExpiredText = creditCard.isExpired ? _localizableStringsService.GetStringForKey("CreditCardExpiredText") : "",
                        HideExpired = !creditCard.isExpired,
                        Action = new MvxCommand(() =>
                        {
                            // C# gives the foreach variable a fresh copy on each iteration, so
                            // each row's closure navigates with its own card rather than the last
                            // one.
                            _navigationService.Navigate<ManageCreditCardDetailsViewModel, CreditCard>(creditCard, MvxBundleCreator.GetNavigationBundle(NavigationType.Push, true));
                        })
                    });
                }
            }
            // With zero cards the label comes from CreditCardAddCardButton, and with one or more
            // from CreditCardAddAnotherCardButton. In both cases the row runs the confirmation
            // command rather than adding a card directly.
            creditCards.Add(new FormButtonLineItemViewModel
            {
                TitleText = creditCardList.Length < 1 ? _localizableStringsService.GetStringForKey("CreditCardAddCardButton") : _localizableStringsService.GetStringForKey("CreditCardAddAnotherCardButton"),
                Action = AddCreditCardInformationMessage
            });
            section.Items = creditCards.ToArray();
            sections.Add(section);
            return sections.ToArray();
        }

        #endregion Helpers

        #region Commands

        public IMvxCommand AddCreditCardInformationMessage
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // AddCreditCard is passed as the first completion and null as the second, so
                    // the payment URL is requested only from this confirmation.
                    _alertService.DisplayConfirmationWithCompletionBlock(null, _localizableStringsService.GetStringForKey("AddCreditCardConfirmMessage"), 
                        _localizableStringsService.GetStringForKey("AlertConfirmButtonText"), _localizableStringsService.GetStringForKey("AlertCancelButtonText"), AddCreditCard, null);
                });
            }
        }

        public IMvxCommand AddCreditCard
        {
            get
            {
                return new MvxCommand(async () =>
                {
                    // Unlike the card service's check, this connection check takes no close
                    // command.
                    if (_paymentService.CheckConnection())
                    {
                        _loadingAnimationService.Start(_localizableStringsService.GetStringForKey("GenericLoadingTitle"));
                        var resultUrl = await _paymentService.GetPaymentUrlAsync(0, true);
                        _loadingAnimationService.Stop();

                        // A null, empty or whitespace URL is treated as a failure.
                        if (!string.IsNullOrWhiteSpace(resultUrl))
                        {
                            var param = new PaymentWebViewModelParameter
                            {
                                UrlString = resultUrl,
                                Title = _localizableStringsService.GetStringForKey("CreditCardAddWebViewTitle"),
                                PaymentType = PaymentWebViewType.Authorisation
                            };

                            // The web view is pushed as an authorisation flow; this command does
                            // not reload the card list itself.
                            await _navigationService.Navigate<PaymentWebViewModel, PaymentWebViewModelParameter>(param, MvxBundleCreator.GetNavigationBundle(NavigationType.Push, true));
                        }
                        else
                        {
                            if (!await CheckAndHandleDownForMaintenance(false))
                            {
                                _alertService.DisplayAlert(null, _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"), _localizableStringsService.GetStringForKey("AlertOkText"));
                            }
                        }
                    }
                });
            }
        }
	    #endregion Commands

        #region BaseViewModel

        /// <summary>
        /// Each read builds a new command that unsubscribes the refresh handler before running the
        /// base close, so refresh messages no longer reach this screen once it is closed.
        /// </summary>
        public override IMvxAsyncCommand CloseSelf
        {
            get
            {
                return new MvxAsyncCommand(() => 
                {
                    _messenger.Unsubscribe<RefreshCreditCardListMessage>(_refreshCreditCardListToken);
                    return base.CloseSelf.ExecuteAsync();
                });
            }
        }

        #endregion BaseViewModel
    }
}
