/*
 * Backs a dashboard card that explains the bill and links to more detail. All four display texts
 * are looked up from the localized strings service once, in the constructor, and are not refreshed
 * later. A card therefore shows the strings that were available when it was constructed. The only
 * behaviour is the find-out-more command, which opens the bill explanation selector modally.
 */
using System;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.General;
using CustomerMobile.Core.ViewModels.UnderstandingYourBill;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Dashboard.CardViewModels
{
    public class UnderstandingYourBillCardViewModel : MvxViewModel, IRaisableScrollViewItem
    {
        private ILocalizableStringsService _localizableStringsService;
        private IProductService _productService;
        private readonly IMvxNavigationService _navigationService;

        /// <summary>
        /// The strings service is used straight away below, so it must be non-null here. Only the
        /// navigation service gets an explicit null check.
        /// </summary>
        public UnderstandingYourBillCardViewModel(ILocalizableStringsService localizableStringsService,
          IProductService productService,
          IMvxNavigationService navigationService)
        {
            _localizableStringsService = localizableStringsService;
            _productService = productService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));

            BackgroundHeadingText = _localizableStringsService.GetStringForKey(@"CurrentBalance");
            ForegroundHeadingText = _localizableStringsService.GetStringForKey(@"UnderstandingYourBillTitle");
            Description = _localizableStringsService.GetStringForKey(@"UnderstandingYourBillDescription");
            FindOutMoreButtonTitle = _localizableStringsService.GetStringForKey("FindOutMoreButtonTitle");
        }

        string _backgroundHeadingText;
        public string BackgroundHeadingText
        {
            get => _backgroundHeadingText;
            set
            {
                _backgroundHeadingText = value;
                RaisePropertyChanged(() => BackgroundHeadingText);
            }
        }

        string _foregroundHeadingText;
        public string ForegroundHeadingText
        {
            get => _foregroundHeadingText;
            set
            {
                _foregroundHeadingText = value;
                RaisePropertyChanged(() => ForegroundHeadingText);
            }
        }

        string _description;
        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                RaisePropertyChanged(() => Description);
            }
        }

        string _findOutMoreButtonTitle;
        public string FindOutMoreButtonTitle
        {
            get => _findOutMoreButtonTitle;
            set
            {
                _findOutMoreButtonTitle = value;
                RaisePropertyChanged(() => FindOutMoreButtonTitle);
            }
        }

        /// <summary>
        /// Each read builds a new command. Running it navigates modally to
        /// UnderstandingYourBillSelectorViewModel without a parameter.
        /// </summary>
        public IMvxCommand FindOutMoreButtonTappedCommand => new MvxCommand(() => _navigationService.Navigate<UnderstandingYourBillSelectorViewModel>(MvxBundleCreator.GetNavigationBundle(NavigationType.Modal)));
    }
}
