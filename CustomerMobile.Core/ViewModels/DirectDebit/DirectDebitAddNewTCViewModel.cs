/*
 * Shows the terms-and-conditions screen for adding a credit card for direct debit. Prepare copies
 * the title, subtitle and button text from the content parameter and builds one section with a
 * single terms checkbox; submit is enabled only while it is ticked. Submit shows a confirmation
 * dialog, and AddCreditCard, its completion command, fetches a payment URL. It pushes a payment
 * web view for that URL or shows an error when the maintenance check doesn't handle the failure.
 */
using System;
using MvvmCross.Navigation;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Commands;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Interfaces;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.Models;
using MvvmCross.ViewModels;
using CustomerMobile.Core.ViewModels.Payment;
using CustomerMobile.Core.Models.WebResponses.DirectDebit;
using CustomerMobile.Core.ViewModels.General;
using CustomerMobile.Core.Navigation;

namespace CustomerMobile.Core.ViewModels.DirectDebit
{
    public class DirectDebitAddNewTCViewModel : BaseModalFormViewModel, IValidatingViewModel, IMvxViewModel<DirectDebitCreditNewCardContent>
    {
        #region Private Services 
        private readonly ILocalizableStringsService _localizableStringsService;
        private readonly IProductService _productService;
        private readonly IPaymentService _paymentService;
        private readonly ILoadingAnimationService _loadingAnimationService;
        private readonly IAlertService _alertService;
        /// <summary>
        /// Not readonly: it is replaced on each Prepare call and read only by PopulateModel.
        /// </summary>
        private DirectDebitCreditNewCardContent _content;
        private readonly IMvxNavigationService _navigationService;
        #endregion
        #region Private Variables

        private FormCheckboxLabelViewModel _termsAndConditionsCheckboxComponent;
        #endregion

        private string _subTitle;

        public string SubTitle
        {
             get { return _subTitle; }
            set
            {
                _subTitle = value;
                RaisePropertyChanged(() => SubTitle);
            }
        }


        /// <summary>
        /// Synchronous, unlike some other Prepare methods, so Sections is ready by the time this
        /// returns.
        /// </summary>
        public void Prepare(DirectDebitCreditNewCardContent parameter)
        {
            _content = parameter;
            PopulateModel();
        }

        /// <summary>
        /// SubTitle must be set before CreateSections, because the section header is read from
        /// SubTitle when the sections are built.
        /// </summary>
        private void PopulateModel()
        {
            Title = _content.Title;
            SubTitle = _content.SubTitle;
            SubmitButtonText = _content.ButtonText;

            Sections = CreateSections();
        }

        #region Initializations
        public DirectDebitAddNewTCViewModel(ILocalizableStringsService localizableStringsService,
                                ILoadingAnimationService loadingAnimationService,
                                IAlertService alertService,
                                IProductService productService,
                                IPaymentService paymentService,
                                IMvxNavigationService navigationService) : base()
        {
            _productService = productService;
            _localizableStringsService = localizableStringsService;
            _loadingAnimationService = loadingAnimationService;
            _alertService = alertService;
            _paymentService = paymentService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
        }

        private FormSectionViewModel[] CreateSections()
        {

            // The URL is read once when the section is built, and the link action below captures
            // it.
            var termsAndConditionsUrl = _productService.CreditCardDirectDebitTermsAndConditionsUrl;

                // Starts unchecked, so the submit button is disabled until the user ticks it.
                _termsAndConditionsCheckboxComponent = new FormCheckboxLabelViewModel
                {
                    IsChecked = false,
                    Text = _localizableStringsService.GetStringForKey("DirectDebitExtendedTermsAndConditions"),
                    ValidatingViewModel = this,
                    LinkText = _localizableStringsService.GetStringForKey("DirectDebitTermsAndConditionsLinkText"),
                    LinkAction = new MvxCommand(() =>
                    {
                        var param = new AuthenticatedWebViewModelParameter { UrlString = termsAndConditionsUrl, Title = _localizableStringsService.GetStringForKey("TermsAndConditions"), WebViewType = WebViewType.Website, RefreshOnExit = false };
                        // Opens the terms page modally over this screen, so the checkbox state is
                        // kept.
                        _navigationService.Navigate<AuthenticatedWebViewModel, AuthenticatedWebViewModelParameter>(param, MvxBundleCreator.GetNavigationBundle(NavigationType.Modal));
                    })
                };
            

            var termsAndConditionsSectionItem = new List<FormSectionItemViewModel>();
            termsAndConditionsSectionItem.Add(_termsAndConditionsCheckboxComponent);

            return new FormSectionViewModel[]
                {
                    new FormSectionViewModel
                    {
                        // Uses the subtitle from the content parameter, copied from SubTitle at
                        // build time; a later SubTitle change does not update this header.
                        HeaderText = SubTitle,
                        Items = termsAndConditionsSectionItem.ToArray()
                    }
                };
        }
        #endregion
        #region Commands
        /// <summary>
        /// Submit doesn't call the service itself; it only runs the confirmation step, and the card
        /// is added only through that dialog.
        /// </summary>
        public override IMvxCommand Submit => new MvxCommand(() =>
        {
            AddCreditCardInformationMessage.Execute();
        });

        #endregion
        #region Presentation logic
        /// <summary>
        /// The null check makes the button disabled if this is read before Prepare has built the
        /// checkbox.
        /// </summary>
        public override bool IsSubmitButtonEnabled =>
            _termsAndConditionsCheckboxComponent != null && _termsAndConditionsCheckboxComponent.IsChecked;

        public void ValidateFields()
        {
            RaisePropertyChanged(() => IsSubmitButtonEnabled);
        }
        #endregion

        /// <summary>
        /// Passes AddCreditCard as the dialog's completion command; no cancel command is given
        /// here.
        /// </summary>
        public IMvxCommand AddCreditCardInformationMessage => new MvxCommand(() =>
        {
            _alertService.DisplayConfirmationWithCompletionBlock(null, _localizableStringsService.GetStringForKey("AddCreditCardConfirmMessage"),
                                                        _localizableStringsService.GetStringForKey("AlertConfirmButtonText"),
                                                        _localizableStringsService.GetStringForKey("AlertCancelButtonText"), AddCreditCard);
        });

        /// <summary>
        /// A new command is created each time this is read. Without a connection, nothing happens
        /// in this method.
        /// </summary>
        public IMvxCommand AddCreditCard => new MvxCommand(async () =>
        {
            if (_paymentService.CheckConnection())
            {
                _loadingAnimationService.Start(_localizableStringsService.GetStringForKey("GenericLoadingTitle"), false);

                // The loader covers only this URL request and is stopped before the URL is
                // checked.
                var url = await _paymentService.GetPaymentUrlAsync(0, true);

                _loadingAnimationService.Stop();

                // A null, empty or whitespace URL counts as a failure and shows the generic error
                // alert, unless the maintenance check handles it.
                if (!string.IsNullOrWhiteSpace(url))
                {
                    // Pushes the payment web view marked as DirectDebitSetup with the URL the
                    // service returned.
                    var parameter = new PaymentWebViewModelParameter { UrlString = url, Title = _localizableStringsService.GetStringForKey("CreditCardAddWebViewTitle"), PaymentType = PaymentWebViewType.DirectDebitSetup };
                    await _navigationService.Navigate<PaymentWebViewModel, PaymentWebViewModelParameter>(parameter, MvxBundleCreator.GetNavigationBundle(NavigationType.Push));
                }
                else if (!await CheckAndHandleDownForMaintenance())
                {
                    _alertService.DisplayAlert(null, _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"), _localizableStringsService.GetStringForKey("AlertOkText"));
                }
            }
        });

    }
}
