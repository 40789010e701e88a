/*
 * Runs the modal form for buying an internet data top-up. Prepare receives the selected internet
 * product, and InitializeOnAppearing then loads the available packs and shows them as one
 * radio-button section. ItemSelectedCommand keeps a single pack selected and enables Submit, and
 * Submit asks for confirmation. The confirmation command posts the top-up, then either pushes a
 * success message or shows an error alert that closes the form. IsLoading covers the pack download
 * and IsProcessing covers the purchase.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products;
using CustomerMobile.Core.Models.WebResponses.TopUp;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.Utilities;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.ViewModels.General;

namespace CustomerMobile.Core.ViewModels.Dashboard.Internet
{
    public class InternetTopUpViewModel : BaseModalFormViewModel, IMvxViewModel<Models.WebResponses.Dashboard.Products.Internet>
    {
        private ILocalizableStringsService _localizableStringsService;
        private IProductService _productService;
        private IAlertService _alertService;
        private readonly IMvxNavigationService _navigationService;
        private Models.WebResponses.Dashboard.Products.Internet _selectedInternet;
        private InternetTopUpPackViewModel _selectedTopUpPackViewModel;
        /// <summary>
        /// Reads through the selected row view model, so a selection must exist; Submit is enabled
        /// only once one does.
        /// </summary>
        private TopUpPack _selectedTopUpPack
        {
            get
            {
                return _selectedTopUpPackViewModel.TopUpPack;
            }
        }

        public override string ProcessingMessage
        {
            get {
                return _localizableStringsService.GetStringForKey("InternetTopUpProcessing");
            }
        }

        /// <summary>
        /// Accepts any object and ignores anything that is not a pack row. Picking a different row
        /// clears the old row's IsSelected first, and picking the same row again keeps it selected.
        /// The notification re-evaluates IsSubmitButtonEnabled, which turns true after the first
        /// pick and stays true.
        /// </summary>
        public override IMvxCommand ItemSelectedCommand
        {
            get
            {
                return new MvxCommand<object>((topUpPackViewModel) =>
                {
                    if (topUpPackViewModel is InternetTopUpPackViewModel)
                    {
                        if (_selectedTopUpPackViewModel != null && _selectedTopUpPackViewModel != topUpPackViewModel)
                        {
                            _selectedTopUpPackViewModel.IsSelected = false;
                        }

                        _selectedTopUpPackViewModel = topUpPackViewModel as InternetTopUpPackViewModel;
                        _selectedTopUpPackViewModel.IsSelected = true;
                        RaisePropertyChanged(() => IsSubmitButtonEnabled);
                    }
                });
            }
        }

        public override IMvxCommand Submit
        {
            get
            {
                return new MvxCommand(() =>
                {
                    if (_selectedTopUpPack != null)
                    {
                        // The confirmation text receives the pack size and its cost.
                        // ConfirmSubmitTopUp is handed to the alert as its completion command, so
                        // nothing is posted from this command itself.
                        _alertService.DisplayConfirmationWithCompletionBlock(null, string.Format(_localizableStringsService.GetStringForKey("InternetTopUpConfirmationMessage"), _selectedTopUpPack.PackSize, _selectedTopUpPack.Cost.Value.ToCurrencyString(true)), _localizableStringsService.GetStringForKey("AlertConfirmButtonText"), _localizableStringsService.GetStringForKey("AlertCancelButtonText"), ConfirmSubmitTopUp);
                    }
                });
            }
        }

        protected IMvxCommand ConfirmSubmitTopUp
        {
            get
            {
                return new MvxCommand(async () =>
                {
                    // Set before the connection check so the processing message shows at once. It
                    // is cleared at the end on every path that finishes normally, including a
                    // failed connection check.
                    IsProcessing = true;

                    if (_productService.CheckConnection(DismissModalViews))
                    {
                        // Sends the chosen pack together with the internet product received in
                        // Prepare. A null status is handled as a failure below.
                        HttpStatusCode? response = await _productService.PostInternetTopUp(_selectedTopUpPack, _selectedInternet);

                        if (response.HasValue)
                        {
                            // Both 202 and 200 count as success, and each gets its own localized
                            // message. The success screen is pushed rather than shown modally.
                            if (response == HttpStatusCode.Accepted
                                || response == HttpStatusCode.OK)
                            {
                                var successMessage = new SuccessMessage
                                {
                                    Message = response == HttpStatusCode.Accepted
                                                ? _localizableStringsService.GetStringForKey("InternetTopUpSuccessfull202")
                                                : _localizableStringsService.GetStringForKey("InternetTopUpSuccessfull200"),
                                    Type = SuccessMessageType.General
                                };

                                await _navigationService.Navigate<SuccessMessageViewModel, SuccessMessage>(
                                    successMessage,
                                    MvxBundleCreator.GetNavigationBundle(NavigationType.Push));
                            }
                            else
                            {
                                // If the maintenance check handles the situation, the generic
                                // error alert is skipped. Otherwise the alert's OK button closes
                                // this form through CloseSelf.
                                if (!await CheckAndHandleDownForMaintenance())
                                {
                                    _alertService.DisplayAlertWithCompletionBlock(null, _localizableStringsService.GetStringForKey("InternetTopUpErrorMessage"), _localizableStringsService.GetStringForKey("AlertOkText"), CloseSelf);
                                }                                
                            }
                        }
                        else if (!await CheckAndHandleDownForMaintenance())
                        {
                            // The same handling applies when no status came back at all.
                            _alertService.DisplayAlertWithCompletionBlock(null, _localizableStringsService.GetStringForKey("InternetTopUpErrorMessage"), _localizableStringsService.GetStringForKey("AlertOkText"), CloseSelf);
                        }
                    }

                    IsProcessing = false;
                });
            }
        }

        public override bool IsSubmitButtonEnabled
        {
            get
            {
                return _selectedTopUpPackViewModel != null;
            }
        }

        public InternetTopUpViewModel(ILocalizableStringsService localizableStringsService, IProductService productService, IAlertService alertService, IMvxNavigationService navigationService)
        {
            _localizableStringsService = localizableStringsService;
            _productService = productService;
            _alertService = alertService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
            Title = _localizableStringsService.GetStringForKey("InternetTopUpTitle");
        }

        public void Prepare(Models.WebResponses.Dashboard.Products.Internet selectedInternet)
        {
            _selectedInternet = selectedInternet;
        }

        /// <summary>
        /// Packs are reloaded on every call after the base initialization, and each reload replaces
        /// Sections with fresh rows.
        /// </summary>
        public async override Task InitializeOnAppearing()
        {
            await base.InitializeOnAppearing();
            await RetrieveAvailableTopUpPacks();
        }

        private async Task RetrieveAvailableTopUpPacks()
        {
            // The loading flag brackets the request. If the connection check fails, nothing is
            // requested and the flag is cleared again.
            IsLoading = true;

            if (_productService.CheckConnection(DismissModalViews))
            {
                GetTopUpPacksResponse getTopUpPacksResponse = await _productService.GetInternetTopUpPacks(_selectedInternet);
            
                if (getTopUpPacksResponse != null)
                {
                    // Each available pack becomes its own row view model, and all rows go into one
                    // section.
                    Sections = CreateSections(getTopUpPacksResponse.AvailablePacks.Select(topUpPack =>
                    {
                        return new InternetTopUpPackViewModel(topUpPack);    
                    }));
                }
                else if (!await CheckAndHandleDownForMaintenance())
                {
                    // A failed pack load uses the general API error text and closes the form on
                    // OK, unless maintenance handling took over.
                    _alertService.DisplayAlertWithCompletionBlock(null, _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"), _localizableStringsService.GetStringForKey("Ok"), CloseSelf);
                }
            }

            IsLoading = false;
        }

        /// <summary>
        /// Returns an array holding exactly one section, built through the container, with all the
        /// given rows under the data pack size header.
        /// </summary>
        private FormSectionViewModel[] CreateSections(System.Collections.Generic.IEnumerable<FormSectionItemViewModel> viewModels)
        {
            var formSectionViewModel = Mvx.IoCProvider.IoCConstruct<FormSectionViewModel>();
            formSectionViewModel.Items = viewModels.ToArray();
            formSectionViewModel.HeaderText = _localizableStringsService.GetStringForKey("InternetTopUpDataPackSizeLabelText");

            return new FormSectionViewModel[]
            {
                formSectionViewModel
            };
        }
    }
}
