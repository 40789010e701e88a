/*
 * Turns a purchasable add-on offer into a modal form where the user picks one pack and confirms
 * the purchase. Prepare stores the offer and plan, then SetData builds one option row per pack and
 * puts them in a single section with an HTML footer. ItemSelectedCommand tracks the chosen row and
 * ItemExpandedCommand keeps at most one expandable row open. Submit shows a confirmation prompt
 * whose confirm action, ConfirmSubmitBuyAddon, calls the mobile service and then opens the success
 * screen or shows an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.ViewModels.General;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    /// <summary>
    /// T is the kind of row built for each pack. Expandable subtypes also get wired to this view
    /// model's accordion command.
    /// </summary>
    public class BaseManagePlanBuyAddonSummaryViewModel<T> : BaseModalFormViewModel, IMvxViewModel<ManagePlanBuyAddOnSummaryViewModelParameter> where T : BaseMobilePlanAddonsOptionItemViewModel
    {
        protected ILocalizableStringsService _localizableStringsService;
        protected IMobileService _mobileService;
        protected IAlertService _alertService;
        protected IExternalBrowserService _externalBrowserService;

        protected IMvxNavigationService _navigationService;

        protected BuyAddOnItem _addonItem;

        protected ManagePlanResponse _managePlanResponse;
        /// <summary>
        /// Holds the pack that will be bought. It is set by a tap, or by SetData when the offer has
        /// exactly one pack, and it gates IsSubmitButtonEnabled.
        /// </summary>
        private T _mobilePlanAddonsOptionItemViewModel;

        protected string _headerText;
        protected string _successMessage;
        protected string _errorMessage;
        /// <summary>
        /// Set only when the offer has other than exactly one pack. In that case CreateSections
        /// shows _headerText above the rows.
        /// </summary>
        private bool _showHeaderText;
        /// <summary>
        /// Holds the row most recently opened through ItemExpandedCommand, so it can be collapsed
        /// when another row opens.
        /// </summary>
        private BaseMobilePlanAddonsExpandableOptionItemViewModel _expandedOptionItemViewModel;
        private string _htmlFooterText;

        public string HtmlFooterText
        {
            get => _htmlFooterText;
            set
            {
                _htmlFooterText = value;
                RaisePropertyChanged(() => HtmlFooterText);
            }
        }

        /// <summary>
        /// Submit is disabled until a pack is known. With a single-pack offer it is enabled as soon
        /// as SetData runs.
        /// </summary>
        public override bool IsSubmitButtonEnabled => _mobilePlanAddonsOptionItemViewModel != null;
        public override string ProcessingMessage => _localizableStringsService.GetStringForKey("PaymentProcessing");

        /// <summary>
        /// Single-choice selection. Arguments that are not a T are ignored. Choosing a different
        /// row clears the old row's IsSelected before marking the new one.
        /// </summary>
        public override IMvxCommand ItemSelectedCommand => new MvxCommand<object>(mobilePlanAddonsOptionItemViewModel =>
        {
            if (mobilePlanAddonsOptionItemViewModel is T mobileViewModel)
            {
                if (this._mobilePlanAddonsOptionItemViewModel != null && this._mobilePlanAddonsOptionItemViewModel != mobilePlanAddonsOptionItemViewModel)
                {
                    this._mobilePlanAddonsOptionItemViewModel.IsSelected = false;
                }

                this._mobilePlanAddonsOptionItemViewModel = mobileViewModel;
                this._mobilePlanAddonsOptionItemViewModel.IsSelected = true;
                // The first pick changes IsSubmitButtonEnabled from false to true, so bindings
                // must be told.
                RaisePropertyChanged(() => IsSubmitButtonEnabled);
            }
        });

        /// <summary>
        /// Does nothing when no offer was supplied. Otherwise it asks for confirmation and runs
        /// ConfirmSubmitBuyAddon only if the user confirms.
        /// </summary>
        public override IMvxCommand Submit => new MvxCommand(() =>
        {
            if (_addonItem != null)
            {
                var message = _localizableStringsService.GetStringForKey("BuyAddonConfirmationMessage");

                // A non-blank offer template replaces the generic confirmation text. For example,
                // "Buy {packname} for {price}?" with pack "Data 5GB" and price "$10" becomes "Buy
                // Data 5GB for $10?". The placeholders must match exactly, including case.
                if (!string.IsNullOrWhiteSpace(_addonItem.ModalSwitchTextOn))
                {
                    var packName = _mobilePlanAddonsOptionItemViewModel.PackOption.PackTitle;
                    var price = _mobilePlanAddonsOptionItemViewModel.PackOption.Price;

                    message = _addonItem.ModalSwitchTextOn.Replace("{packname}", packName)
                                           .Replace("{price}", price);
                }

                _alertService.DisplayConfirmationWithCompletionBlock(null, message,
                    _localizableStringsService.GetStringForKey("AlertConfirmButtonText"),
                    _localizableStringsService.GetStringForKey("AlertCancelButtonText"),
                    ConfirmSubmitBuyAddon,
                    null);
            }
        });

        /// <summary>
        /// Performs the purchase with the chosen pack's code. IsProcessing is true for the whole
        /// call, and the ids are passed as strings.
        /// </summary>
        public IMvxCommand ConfirmSubmitBuyAddon => new MvxCommand(async () =>
        {
            IsProcessing = true;

            // When there is no connection, the service receives DismissModalViews. Nothing is
            // bought and IsProcessing is cleared straight away.
            if (_mobileService.CheckConnection(DismissModalViews))
            {
                var (success, errorResult) = await _mobileService.BuyMobilePlanAddon($"{_managePlanResponse.ServiceID}", $"{_managePlanResponse.ConsumerNumber}",
                                                                                    _managePlanResponse.PhoneNumber, _mobilePlanAddonsOptionItemViewModel.PackOption.PackCode);

                // There are three outcomes. Success pushes the success screen with the stored
                // message. A service error shows its own text. Otherwise, if the service is not
                // down for maintenance, the generic _errorMessage from Prepare is shown.
                if (success)
                {
                    var parameter = new SuccessMessage
                    {
                        Message = _successMessage,
                        Type = SuccessMessageType.Addon,
                        EntryPoint = FlowEntryPoint.MobileManagePlan,
                    };

                    await _navigationService.Navigate<SuccessMessageViewModel, SuccessMessage>(parameter, MvxBundleCreator.GetNavigationBundle(NavigationType.Push, true));
                }
                else if (errorResult != null)
                {
                    _alertService.DisplayAlert(null, errorResult.ErrorMessage, _localizableStringsService.GetStringForKey("Ok"));
                }
                else
                {
                    var isDown = await CheckAndHandleDownForMaintenance(false);

                    if (!isDown)
                    {
                        _alertService.DisplayAlert(null, _errorMessage, _localizableStringsService.GetStringForKey("AlertOkText"));
                    }
                }
            }

            // Reached after every branch above, so the processing state is always cleared once the
            // call has finished.
            IsProcessing = false;
        });

        /// <summary>
        /// Accordion behaviour for expandable rows. Opening a closed row first collapses the
        /// previously opened one. Tapping an open row only closes it and leaves the stored
        /// reference in place. For example: open A, then tap B, and A closes while B opens; tap B
        /// again and nothing is left open.
        /// </summary>
        public IMvxCommand ItemExpandedCommand => new MvxCommand<BaseMobilePlanAddonsExpandableOptionItemViewModel>(
               new Action<BaseMobilePlanAddonsExpandableOptionItemViewModel>
               ((BaseMobilePlanAddonsExpandableOptionItemViewModel viewModel) =>
               {
                   if (!viewModel.IsExpanded)
                   {
                       if (_expandedOptionItemViewModel != null && _expandedOptionItemViewModel != viewModel)
                       {
                           _expandedOptionItemViewModel.IsExpanded = false;
                       }

                       _expandedOptionItemViewModel = viewModel;
                   }

                   viewModel.IsExpanded = !viewModel.IsExpanded;
               }));

        /// <summary>
        /// The navigation service is required. The other services are stored without checks. The
        /// submit caption is localised once, here.
        /// </summary>
        public BaseManagePlanBuyAddonSummaryViewModel(ILocalizableStringsService localizableStringsService, IMobileService mobileService, IAlertService alertService, IExternalBrowserService externalBrowserService, IMvxNavigationService navigationService)
        {
            _localizableStringsService = localizableStringsService;
            _mobileService = mobileService;
            _alertService = alertService;
            _externalBrowserService = externalBrowserService;

            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));

            SubmitButtonText = _localizableStringsService.GetStringForKey("BuyAddOn");
            ButtonContainerBackgroundColor = ColorConstants.ClearColor;
        }

        /// <summary>
        /// _addonItem has to be assigned before SetData runs, because SetData reads it to build the
        /// rows and the footer.
        /// </summary>
        public void Prepare(ManagePlanBuyAddOnSummaryViewModelParameter parameter)
        {
            _addonItem = parameter.AddOnData;
            _managePlanResponse = parameter.ManagePlanResponse;
            SetData(parameter.ErrorMessage, parameter.SuccessMessage);
        }

        /// <summary>
        /// Builds one T per pack through the IoC container, so each row gets its constructor
        /// dependencies resolved. Without an offer, only the two messages are stored and Sections
        /// is left unchanged.
        /// </summary>
        public void SetData(string errorMessage, string successMessage)
        {
            _errorMessage = errorMessage;
            _successMessage = successMessage;

            var viewModels = new List<T>();

            if (_addonItem != null)
            {
                // Set before CreateSections runs, because the footer row copies HtmlFooterText
                // when it is created.
                HtmlFooterText = _addonItem.FooterHtml;

                foreach (var pack in _addonItem.Packs)
                {
                    var vm = Mvx.IoCProvider.IoCConstruct<T>();
                    
                    // The expandable subtype has its own two-argument SetData overload. Calling
                    // the one-argument version on it would skip its pack information and its
                    // expand command.
                    if(vm is BaseMobilePlanAddonsExpandableOptionItemViewModel)
                    {
                        (vm as BaseMobilePlanAddonsExpandableOptionItemViewModel).SetData(pack, ItemExpandedCommand);
                    }
                    else
                    {
                        vm.SetData(pack);
                    }
                    
                    viewModels.Add(vm);
                }
                
                // With exactly one pack, that pack becomes the purchase target without a tap and
                // no header is shown. With zero or several packs, a header is shown and Submit
                // waits for a selection.
                if (viewModels.Count() == 1)
                {
                    _mobilePlanAddonsOptionItemViewModel = viewModels[0];
                }
                else
                {
                    _showHeaderText = true;
                }

                Sections = CreateSections(viewModels);
            }
        }

        /// <summary>
        /// Produces exactly one section. The pack rows come first, in pack order, and the footer
        /// row is always last, even when there are no packs.
        /// </summary>
        private FormSectionViewModel[] CreateSections(IEnumerable<FormSectionItemViewModel> viewModels)
        {
            var sectionOne = Mvx.IoCProvider.IoCConstruct<FormSectionViewModel>();
             var totalViewModels = viewModels.ToList();

            if (_showHeaderText)
            {
                sectionOne.HeaderText = _headerText;
            }

            // The footer gets the external browser and navigation services so it can open links.
            // Its web view is titled with this screen's Title.
            totalViewModels.Add(new ManagePlanBuyAddonSummaryFooterViewModel(_externalBrowserService, _navigationService)
            {
                HtmlText = HtmlFooterText,
                WebViewTitle = Title
            });

            sectionOne.Items = totalViewModels.ToArray();

            return new[] { sectionOne };
        }
    }
}
