/*
 * Runs a modal form where the customer picks one of their saved credit cards, accepts the terms
 * and conditions, and submits the card to set up a direct debit. Prepare stores the navigation
 * parameter and builds a single form section of card radio items followed by the terms checkbox.
 * Selecting a card through ItemSelectedCommand keeps at most one card selected and re-raises
 * IsSubmitButtonEnabled, which needs the checkbox ticked and a card chosen. Submit calls
 * AddCreditCard, which posts the chosen card id and then either tracks analytics and pushes a
 * success page or shows an error alert.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.WebResponses.DirectDebit;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.ViewModels.General;
using MvvmCross;
using CustomerMobile.Core.ViewModels.Interfaces;

namespace CustomerMobile.Core.ViewModels.DirectDebit
{
    public class DirectDebitChooseExistingTCViewModel : BaseModalFormViewModel, IValidatingViewModel, IMvxViewModel<DirectDebitCreditExistingCardContent>
    {
        private readonly ILocalizableStringsService _localizableStringsService;
        private readonly IProductService _productService;
        private readonly ISetupDirectDebitService _directDebitService;
        private readonly IAnalyticsService _analyticsService;
        private readonly ILoadingAnimationService _loadingAnimationService;
        private readonly IAlertService _alertService;
        /// <summary>
        /// Holds the parameter from Prepare; PopulateModel and CreateSections read it, so they must
        /// run after Prepare.
        /// </summary>
        private DirectDebitCreditExistingCardContent _content;
        private readonly IMvxNavigationService _navigationService;
        private FormCheckboxLabelViewModel _termsAndConditionsCheckboxComponent;
        /// <summary>
        /// Holds the single card row currently chosen, or null until one is picked;
        /// ItemSelectedCommand is the only code that sets it.
        /// </summary>
        private ChooseCreditCardRadioViewModel _selectedCreditCard;
        private string _subTitle;
        public string SubTitle
        {
            get => _subTitle;
            set
            {
                _subTitle = value;
                RaisePropertyChanged(() => SubTitle);
            }
        }

        public DirectDebitChooseExistingTCViewModel(
            ILocalizableStringsService localizableStringsService,
            ILoadingAnimationService loadingAnimationService,
            IAlertService alertService,
            IProductService productService,
            ISetupDirectDebitService directDebitService,
            IAnalyticsService analyticsService,
            IMvxNavigationService navigationService)
        {
            _productService = productService;
            _localizableStringsService = localizableStringsService;
            _loadingAnimationService = loadingAnimationService;
            _alertService = alertService;
            _directDebitService = directDebitService;
            _analyticsService = analyticsService;
            // Only the navigation service is null-checked; the other services are stored as given.
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
        }

        /// <summary>
        /// MvvmCross passes the navigation parameter here before the view appears, so the form is
        /// fully built by that point.
        /// </summary>
        public void Prepare(DirectDebitCreditExistingCardContent parameter)
        {
            _content = parameter;
            PopulateModel();
        }

        private void PopulateModel()
        {
            Title = _content.Title;
            SubTitle = _content.SubTitle;
            SubmitButtonText = _content.ButtonText;
            // SubTitle is set before the sections are built because CreateSections copies it into
            // the section header.
            Sections = CreateSections();
        }

        private FormSectionViewModel[] CreateSections()
        {
            // Terms and Conditions
            var termsAndConditionsUrl = _productService.CreditCardDirectDebitTermsAndConditionsUrl;
            // The checkbox is kept in a field because IsSubmitButtonEnabled reads its IsChecked,
            // and it receives this view model as its ValidatingViewModel.
            _termsAndConditionsCheckboxComponent = new FormCheckboxLabelViewModel()
            {
                IsChecked = false,
                Text = _localizableStringsService.GetStringForKey("DirectDebitExtendedTermsAndConditions"),
                ValidatingViewModel = this,
                LinkText = _localizableStringsService.GetStringForKey("DirectDebitTermsAndConditionsLinkText"),
                LinkAction = new MvxCommand(() =>
                {
                    // The terms URL was read from the product service when the sections were
                    // built, not when the link is tapped.
                    var param = new AuthenticatedWebViewModelParameter()
                    {
                        UrlString = termsAndConditionsUrl,
                        Title = _localizableStringsService.GetStringForKey("TermsAndConditions"),
                        WebViewType = WebViewType.Website,
                        RefreshOnExit = false
                    };
                    // Opens the terms page modally over this form.
                    _navigationService.Navigate<AuthenticatedWebViewModel, AuthenticatedWebViewModelParameter>(param, MvxBundleCreator.GetNavigationBundle(NavigationType.Modal));
                })
            };

            var items = new List<FormSectionItemViewModel>();
            foreach (var creditCard in _content.CreditCards)
            {
                var viewModel = Mvx.IoCProvider.IoCConstruct<ChooseCreditCardRadioViewModel>();
                viewModel.SetData(creditCard);
                items.Add(viewModel);
            }
            // The checkbox goes after every card row, so it is the last item in the single
            // section.
            items.Add(_termsAndConditionsCheckboxComponent);

            return new FormSectionViewModel[]
            {
                new FormSectionViewModel()
                {
                    HeaderText = SubTitle,
                    Items = items.ToArray()
                }
            };
        }

        /// <summary>
        /// Each read returns a new command that calls AddCreditCard.
        /// </summary>
        public override IMvxCommand Submit
        {
            get
            {
                return new MvxCommand(AddCreditCard);
            }
        }

        /// <summary>
        /// The value is computed on each read and not stored, so bindings only see a change when
        /// ValidateFields raises its notification.
        /// </summary>
        public override bool IsSubmitButtonEnabled
        {
            get
            {
                return _termsAndConditionsCheckboxComponent != null && _termsAndConditionsCheckboxComponent.IsChecked && _selectedCreditCard != null;
            }
        }

        public void ValidateFields()
        {
            RaisePropertyChanged(() => IsSubmitButtonEnabled);
        }

        public override IMvxCommand ItemSelectedCommand
        {
            get
            {
                return new MvxCommand<object>(viewmodel =>
                {
                    if (viewmodel is ChooseCreditCardRadioViewModel chooseCredit)
                    {
                        // Taps on expired cards are ignored and change neither the selection nor
                        // the button state.
                        if (chooseCredit.CreditCard.isExpired)
                        {
                            return;
                        }

                        // Clears the previous card's flag so that only one row shows as selected;
                        // tapping the same row again leaves it selected.
                        if (_selectedCreditCard != null && _selectedCreditCard != viewmodel)
                        {
                            _selectedCreditCard.IsSelected = false;
                        }

                        _selectedCreditCard = chooseCredit;
                        _selectedCreditCard.IsSelected = true;

                        ValidateFields();
                    }
                });
            }
        }

        /// <summary>
        /// This runs as async void from the Submit command, so callers cannot await it.
        /// </summary>
        public async void AddCreditCard()
        {
            if (_directDebitService.CheckConnection())
            {
                _loadingAnimationService.Start(_localizableStringsService.GetStringForKey("GenericLoadingTitle"));
                var addCreditResult = await _directDebitService.SubmitExistingSetupDirectDebitAsync(_selectedCreditCard.CreditCard.UserCreditCardId);
                // The loading animation is stopped before the result is inspected, so it
                // disappears whether or not the call returned success.
                _loadingAnimationService.Stop();
                // A null result counts as a failure and gets the generic error alert.
                if (addCreditResult != null && addCreditResult.Success)
                {
                    // The analytics event is tracked only on success, before navigating.
                    _analyticsService.TrackEvent("setup_dd");
                    // Redirect to Success DD page with good message
                    await _navigationService.Navigate<SuccessMessageViewModel, SuccessMessage>(
                        new SuccessMessage()
                        {
                            Message = addCreditResult.Message,
                            Type = SuccessMessageType.DirectDebit
                        },
                        MvxBundleCreator.GetNavigationBundle(NavigationType.Push)
                    );
                }
                else
                {
                    _alertService.DisplayAlert(null, _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"), _localizableStringsService.GetStringForKey("AlertOkText"));
                }
            }
            else
            {
                // With no connection, the down-for-maintenance check runs first, and the generic
                // error alert shows only when that check reports false.
                var isDFM = await CheckAndHandleDownForMaintenance(false);
                if (!isDFM)
                {
                    _alertService.DisplayAlert(null, _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"), _localizableStringsService.GetStringForKey("AlertOkText"));
                }
            }
        }
    }
}
