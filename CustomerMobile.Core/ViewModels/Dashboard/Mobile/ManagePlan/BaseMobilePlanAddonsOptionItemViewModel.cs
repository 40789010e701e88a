/*
 * Radio-button form row for one purchasable add-on pack. SetData copies the pack's title, price
 * and description into bindable properties and keeps the pack itself for the purchase call.
 * PerformHtmlAction routes links tapped in the row's HTML either to an in-app web view or to the
 * external browser.
 */
using System;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.ViewModels.General;
using MvvmCross.Navigation;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    /// <summary>
    /// Used as the generic row type for the buy-add-on summary screen. Its PackOption.PackCode and
    /// Price are read when buying.
    /// </summary>
    public class BaseMobilePlanAddonsOptionItemViewModel : FormRadioButtonLineItemViewModel
    {
        protected ILocalizableStringsService _localizableStringsService;
        protected IExternalBrowserService _externalBrowserService;
        /// <summary>
        /// Required at construction. It is used only by PerformHtmlAction to push the in-app web
        /// view.
        /// </summary>
        private readonly IMvxNavigationService _navigationService;

        private BuyAddonPack _packOption;
        /// <summary>
        /// Keeps the whole pack so the parent can read its code, title and price at confirmation
        /// time.
        /// </summary>
        public BuyAddonPack PackOption
        {
            get => _packOption;
            set
            {
                _packOption = value;
                RaisePropertyChanged(() => PackOption);
            }
        }

        private string _packTitle;
        public string PackTitle
        {
            get => _packTitle;
            set
            {
                _packTitle = value;
                RaisePropertyChanged(() => PackTitle);
            }
        }

        private string _priceText;
        public string PriceText
        {
            get => _priceText;
            set
            {
                _priceText = value;
                RaisePropertyChanged(() => PriceText);
            }
        }

        private string _description;
        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                RaisePropertyChanged(() => Description);
            }
        }

        /// <summary>
        /// Virtual so subclasses can extend it. Each display field is a direct copy of the pack,
        /// and PriceText is the pack's Price string unchanged.
        /// </summary>
        public virtual void SetData(BuyAddonPack packOption)
        {
            PackOption = packOption;
            PackTitle = packOption.PackTitle;
            PriceText = packOption.Price;
            Description = packOption.Description;
        }

        public void PerformHtmlAction(string link)
        {
            if (link.StartsWith("https://"))
            {
                // The page is pushed rather than shown modally, and nothing is refreshed when the
                // user leaves it.
                var webViewParameter = new AuthenticatedWebViewModelParameter
                {
                    UrlString = link,
                    Title = PackTitle,
                    WebViewType = WebViewType.Website,
                    RefreshOnExit = false,
                    IsPresentedModally = false
                };
                _navigationService.Navigate<AuthenticatedWebViewModel, AuthenticatedWebViewModelParameter>(webViewParameter);
            }
            else
            {
                _externalBrowserService.OpenUrl(link);
            }
        }
        
        /// <summary>
        /// The strings and browser services are stored without checks. A null navigation service
        /// throws ArgumentNullException.
        /// </summary>
        public BaseMobilePlanAddonsOptionItemViewModel(ILocalizableStringsService localizableStringsService, 
                                                       IExternalBrowserService externalBrowserService, 
                                                       IMvxNavigationService navigationService)
        {
            _localizableStringsService = localizableStringsService;
            _externalBrowserService = externalBrowserService;
            
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
        }
    }
}
