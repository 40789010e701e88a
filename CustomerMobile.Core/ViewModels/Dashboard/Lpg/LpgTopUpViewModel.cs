/*
 * Runs the modal form for ordering LPG bottles for one bottled gas product. Navigation hands the
 * product to Prepare. When the view appears, the view model fetches the top-up options and shows
 * them as one section of LpgTopUpPackViewModel rows, with a footer that includes the delivery
 * cancel fee. Selecting a row through PackSelected enables Submit, and Submit asks for
 * confirmation. The confirm command posts the order, then either pushes a success screen or shows
 * an error alert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products;
using CustomerMobile.Core.Models.WebResponses.LpgTopUp;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.Utilities;
using CustomerMobile.Core.ViewModels.Form;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Dashboard.Lpg
{
    public class LpgTopUpViewModel : BaseModalFormViewModel, IMvxViewModel<BottledGas>
    {
        private readonly ILocalizableStringsService _localizableStringsService;
        private readonly IProductService _productService;
        private readonly IMvxNavigationService _navigationService;
        private readonly ILoadingAnimationService _loadingAnimationService;
        private readonly IAlertService _alertService;
        private BottledGas _selectedBottledGas;
        private LpgTopUpPackViewModel _selectedTopUpPackViewModel;
        public override string ProcessingMessage => _localizableStringsService.GetStringForKey("LpgTopUpProcessing");

        /// <summary>
        /// Reads through the selected row, so it has a value only after PackSelected has stored
        /// one.
        /// </summary>
        private GetLpgOptionsResponse _selectedTopUpPack => _selectedTopUpPackViewModel.TopUpPack;

        public override IMvxCommand ItemSelectedCommand => new MvxCommand<object>(PackSelected);

        public override IMvxCommand Submit => new MvxCommand(PopulateModal);

        /// <summary>
        /// ProcessTopUp sets and clears IsProcessing itself, so this command only awaits it.
        /// </summary>
        protected IMvxCommand ConfirmSubmitTopUp => new MvxCommand(async () => await ProcessTopUp());
        public override bool IsSubmitButtonEnabled => _selectedTopUpPackViewModel != null;

        public LpgTopUpViewModel(ILocalizableStringsService localizableStringsService, IProductService productService, ILoadingAnimationService loadingAnimationService, IAlertService alertService, IMvxNavigationService navigationService)
        {
            _localizableStringsService = localizableStringsService;
            _productService = productService;
            _loadingAnimationService = loadingAnimationService;
            _alertService = alertService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
            Title = _localizableStringsService.GetStringForKey("LpgTopUpTitle");
        }

        /// <summary>
        /// Stores the product passed in by LpgPagedViewModel's navigation. Both the option fetch
        /// and the order post use it.
        /// </summary>
        public void Prepare(BottledGas bottledGas)
        {
            _selectedBottledGas = bottledGas;
        }

        public override async System.Threading.Tasks.Task InitializeOnAppearing()
        {
            await base.InitializeOnAppearing();
            await RetrieveAvailableTopUpPacks();
        }

        private async System.Threading.Tasks.Task RetrieveAvailableTopUpPacks()
        {
            IsLoading = true;
            // Nothing is fetched unless CheckConnection returns true; it is handed CloseSelf. The
            // error alert below dismisses with DismissModalViews instead.
            if (_productService.CheckConnection(CloseSelf))
            {
                GetLpgOptionsResponse[] topUpPacks = await _productService.GetLpgOptions(_selectedBottledGas);
                // A null result leads to the generic error alert, unless the maintenance check
                // returns true. An empty array still builds the section, with no rows and no
                // alert.
                if (topUpPacks != null)
                {
                    // Each option becomes its own row, constructed directly rather than through
                    // the container.
                    Sections = CreateSections(topUpPacks.Select((GetLpgOptionsResponse topUpPack) => new LpgTopUpPackViewModel(topUpPack)));
                }
                else
                {
                    if (!await CheckAndHandleDownForMaintenance(false))
                    {
                        _alertService.DisplayAlertWithCompletionBlock(null, _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"), _localizableStringsService.GetStringForKey("Ok"), DismissModalViews);
                    }
                }
            }
            IsLoading = false;
        }

        private FormSectionViewModel[] CreateSections(IEnumerable<FormSectionItemViewModel> viewModels)
        {
            var packs = Mvx.IoCProvider.IoCConstruct<FormSectionViewModel>();
            packs.Items = viewModels.ToArray();
            packs.HeaderText = _localizableStringsService.GetStringForKey("LpgTopUpDataPackSizeLabelText");
            // Fills the footer template with the delivery cancel fee. When the service has no fee,
            // GetValueOrDefault gives 0, and that is what gets formatted.
            packs.FooterText = string.Format(_localizableStringsService.GetStringForKey("LpgTopUpDisclaimerFooter"), _productService.LPGDeliveryCancelFee.GetValueOrDefault().ToCurrencyString(false));
            return new[] { packs };
        }

        /// <summary>
        /// Follows the same single-selection rule as the internet change form. A different earlier
        /// row is cleared, the new row is marked, and IsSubmitButtonEnabled is re-announced.
        /// Objects of any other type are ignored.
        /// </summary>
        private void PackSelected(object topUpPackViewModel)
        {
            if (topUpPackViewModel is LpgTopUpPackViewModel)
            {
                if (_selectedTopUpPackViewModel != null && _selectedTopUpPackViewModel != topUpPackViewModel)
                {
                    _selectedTopUpPackViewModel.IsSelected = false;
                }
                _selectedTopUpPackViewModel = topUpPackViewModel as LpgTopUpPackViewModel;
                _selectedTopUpPackViewModel.IsSelected = true;
                RaisePropertyChanged(() => IsSubmitButtonEnabled);
            }
        }

        async System.Threading.Tasks.Task ProcessTopUp()
        {
            IsProcessing = true;
            if (_productService.CheckConnection(CloseSelf))
            {
                var statusCode = await _productService.PostLpgOrder(_selectedTopUpPack, _selectedBottledGas);
                // 200 OK and 202 Accepted both count as success.
                if (statusCode == System.Net.HttpStatusCode.Accepted || statusCode == System.Net.HttpStatusCode.OK)
                {
                    var successMessage = new SuccessMessage();
                    successMessage.Message = _localizableStringsService.GetStringForKey("LpgTopUpSuccessfullMessage");
                    successMessage.Type = SuccessMessageType.General;
                    await _navigationService.Navigate<ViewModels.General.SuccessMessageViewModel, SuccessMessage>(successMessage, MvxBundleCreator.GetNavigationBundle(NavigationType.Push, true)); 
                }
                else
                {
                    // The error alert is skipped when the maintenance check returns true.
                    if (!await CheckAndHandleDownForMaintenance(false))
                    {
                        _alertService.DisplayAlertWithCompletionBlock(null, _localizableStringsService.GetStringForKey("LpgTopUpErrorMessage"), _localizableStringsService.GetStringForKey("AlertOkText"), DismissModalViews);
                    }
                }
            }
            // Reset on every path, including when the connection check fails.
            IsProcessing = false;
        }

        private void PopulateModal()
        {
            if (_selectedTopUpPack != null)
            {
                // The message template gets a quantity phrase and an optional cost phrase. A
                // quantity of 1 gives "1 LPG bottle" and 3 gives "3 LPG bottles". The cost phrase
                // starts with a space and is added only when Cost has a value; otherwise an empty
                // string is passed. Confirming runs ConfirmSubmitTopUp.
                _alertService.DisplayConfirmationWithCompletionBlock(null, string.Format(_localizableStringsService.GetStringForKey("LpgTopUpConfirmationMessage"),
                _selectedTopUpPack.Quantity == 1 ? string.Format("{0} {1}", _selectedTopUpPack.Quantity, "LPG bottle") : string.Format("{0} {1}", _selectedTopUpPack.Quantity, "LPG bottles"),
                _selectedTopUpPack.Cost.HasValue ? string.Format(" {0} {1}", "at a cost of", _selectedTopUpPack.Cost.Value.ToCurrencyString()) : ""),
                _localizableStringsService.GetStringForKey("AlertConfirmButtonText"), _localizableStringsService.GetStringForKey("AlertCancelButtonText"), ConfirmSubmitTopUp);
            }
        }
    }
}
