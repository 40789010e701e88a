/*
 * Backs a modal screen that lets the user pick which kind of bill to explore. The constructor
 * loads the screen title, heading, two section headings and two button titles from the localized
 * strings service once. Each explore command opens UnderstandingYourBillViewModel modally and
 * passes UnderstandingYourBillType.FirstBill or RegularBill as its navigation parameter, so one
 * view model type serves both kinds of bill.
 */
using CustomerMobile.Core.Models.UnderstandingYourBill;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Base;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace CustomerMobile.Core.ViewModels.UnderstandingYourBill
{
    public class UnderstandingYourBillSelectorViewModel : BaseModalViewModel
    {
        #region Services

        private readonly ILocalizableStringsService _localizableStringsService;
        private readonly IMvxNavigationService _navigationService;

        #endregion

        #region Backing fields

        /// <summary>
        /// Display strings only; each is set once in the constructor and raises a change
        /// notification on every assignment.
        /// </summary>
        private string _heading;
        private string _firstBillHeading;
        private string _regularBillHeading;
        private string _exploreFirstBillButtonTitle;
        private string _exploreRegularBillButtonTitle;
        
        #endregion

        #region View Properties

        public string Heading
        {
            get => _heading;
            set
            {
                _heading = value;
                RaisePropertyChanged(() => Heading);
            }
        }

        public string FirstBillHeading
        {
            get => _firstBillHeading;
            set
            {
                _firstBillHeading = value;
                RaisePropertyChanged(() => FirstBillHeading);
            }
        }

        public string RegularBillHeading
        {
            get => _regularBillHeading;
            set
            {
                _regularBillHeading = value;
                RaisePropertyChanged(() => RegularBillHeading);
            }
        }


        public string ExploreFirstBillButtonTitle
        {
            get => _exploreFirstBillButtonTitle;
            set
            {
                _exploreFirstBillButtonTitle = value;
                RaisePropertyChanged(() => ExploreFirstBillButtonTitle);
            }
        }

        public string ExploreRegularBillButtonTitle
        {
            get => _exploreRegularBillButtonTitle;
            set
            {
                _exploreRegularBillButtonTitle = value;
                RaisePropertyChanged(() => ExploreRegularBillButtonTitle);
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each read of the property builds a new command; executing it starts the modal navigation
        /// and does not wait for it to finish.
        /// </summary>
        public IMvxCommand ExploreFirstBillCommand => new MvxCommand(() => _navigationService.Navigate<UnderstandingYourBillViewModel, UnderstandingYourBillType>(UnderstandingYourBillType.FirstBill, NavigationType.Modal.GetNavigationBundle()));
        public IMvxCommand ExploreRegularBillCommand => new MvxCommand(() => _navigationService.Navigate<UnderstandingYourBillViewModel, UnderstandingYourBillType>(UnderstandingYourBillType.RegularBill, NavigationType.Modal.GetNavigationBundle()));

        public UnderstandingYourBillSelectorViewModel(ILocalizableStringsService localizableStringsService, IMvxNavigationService navigationService)
        {
            _localizableStringsService = localizableStringsService;
            // A null navigation service fails here, at construction, rather than later when a
            // command runs.
            _navigationService = navigationService ?? throw new System.ArgumentNullException(nameof(navigationService));

            // Title is not declared in this class; its key is the same one bill markers use for
            // the web view title.
            Title = _localizableStringsService.GetStringForKey("UnderstandingYourBillTitle");
            Heading = _localizableStringsService.GetStringForKey("UnderstandingYourBillHeading");
            FirstBillHeading = _localizableStringsService.GetStringForKey("ExploreFirstBillButtonHeading");
            RegularBillHeading = _localizableStringsService.GetStringForKey("ExploreRegularBillButtonHeading");
            ExploreFirstBillButtonTitle = _localizableStringsService.GetStringForKey("ExploreFirstBillButtonTitle");
            ExploreRegularBillButtonTitle = _localizableStringsService.GetStringForKey("ExploreRegularBillButtonTitle");
        }

        #endregion
    }
}
