/*
 * Backs one selectable plan option in the change-plan list. The owner calls SetData with the plan
 * detail, the modal, processing and success texts and an expand command, and the cell starts
 * collapsed. Tapping purchase shows a confirmation alert. Confirming runs PurchasePlanAsync, which
 * sends the plan's ChangePlanUrl to the mobile service behind a loading animation and shows any
 * error message that comes back. Only a true result leads on to the success screen.
 */
using CustomerMobile.Core.Messages;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.General;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using System;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    public class ChangePlanViewOptionViewModel : BaseChangePlanItemViewModel
    {
        ILocalizableStringsService _localizableStringsService;
        ILoadingAnimationService _loadingAnimationService;
        IAlertService _alertService;
        IMobileService _mobileService;
        private readonly IMvxNavigationService _navigationService;
        ChangePlanDetail _changePlanDetail;
        string _modalText;
        string _processingText;
        string _successText;
        bool _isCellClosed;
        string _purchaseButtonTitle;
        IMvxCommand _expandCellButtonCommand;
        /// <summary>
        /// SetData sets this to true, so each option starts collapsed; nothing else in this class
        /// changes it.
        /// </summary>
        public bool IsCellClosed
        {
            get => _isCellClosed;
            set
            {
                _isCellClosed = value;
                RaisePropertyChanged(() => IsCellClosed);
            }
        }
        public string PurchaseButtonTitle
        {
            get => _purchaseButtonTitle;
            set
            {
                _purchaseButtonTitle = value;
                RaisePropertyChanged(() => PurchaseButtonTitle);
            }
        }
        /// <summary>
        /// Returns the command passed in through SetData, so the list's owner handles expanding. It
        /// is null until SetData runs.
        /// </summary>
        public IMvxCommand ExpandCellButtonCommand => _expandCellButtonCommand;
        /// <summary>
        /// A new command is built on each read. It reads _modalText and _successText, so SetData
        /// must have run first. The final null gives the cancel button no action.
        /// </summary>
        public IMvxCommand PurchaseButtonCommand => new MvxCommand(() =>
        {
            _alertService.DisplayConfirmationWithCompletionBlock(null,
                                                                 _modalText,
                                                                 _localizableStringsService.GetStringForKey("AlertConfirmButtonText"),
                                                                 _localizableStringsService.GetStringForKey("AlertCancelButtonText"),
                                                                 new MvxCommand(async () =>
                                                                 {
                                                                     // The purchase runs only after the user presses the
                                                                     // confirm button.
                                                                     bool success = await PurchasePlanAsync();
                                                                     if (success)
                                                                     {
                                                                         SuccessMessage successMessage = new SuccessMessage
                                                                         {
                                                                             Message = _successText,
                                                                             Type = SuccessMessageType.Addon,
                                                                             EntryPoint = FlowEntryPoint.MobileManagePlan
                                                                         };
                                                                         // The success message is tagged as an add-on flow
                                                                         // entered from mobile manage plan, and the success
                                                                         // screen is pushed onto the navigation stack.
                                                                         _navigationService.Navigate<SuccessMessageViewModel, SuccessMessage>(successMessage, MvxBundleCreator.GetNavigationBundle(NavigationType.Push));
                                                                     }
                                                                 }),
                                                                 null);

        });

        public ChangePlanViewOptionViewModel(ILocalizableStringsService localizableStringsService,
                                             IAlertService alertService,
                                             IMobileService mobileService,
                                             ILoadingAnimationService loadingAnimationService,
                                             IMvxNavigationService navigationService)
        {
            _localizableStringsService = localizableStringsService;
            _alertService = alertService;
            _mobileService = mobileService;
            _loadingAnimationService = loadingAnimationService;
            // Only the navigation service is checked for null; the other services are stored as
            // passed.
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
        }
        public void SetData(ChangePlanDetail changePlanDetail,
                            string modalText,
                            string processingText,
                            string successText,
                            IMvxCommand itemExpandedCommand)
        {
            // The base class gets the plan detail first; the same object is kept here so its
            // ChangePlanUrl can be read at purchase time.
            base.SetData(changePlanDetail);

            _changePlanDetail = changePlanDetail;
            _modalText = modalText;
            _processingText = processingText;
            _successText = successText;
            _expandCellButtonCommand = itemExpandedCommand;
            IsCellClosed = true;
            PurchaseButtonTitle = _localizableStringsService.GetStringForKey("PurchaseButtonTitle");
        }
        async System.Threading.Tasks.Task<bool> PurchasePlanAsync()
        {
            // The spinner shows the processing text the caller supplied while the request is in
            // flight.
            _loadingAnimationService.Start(_processingText, false);
            (bool result, ConflictApiResponse apiResponse) = await _mobileService.PurchasePlan(_changePlanDetail.ChangePlanUrl);
            // The animation is stopped before any error alert is raised.
            _loadingAnimationService.Stop();
            // A non-null conflict response carries an error message to show. The boolean result is
            // still returned unchanged, so the caller decides whether to navigate from result
            // alone.
            if (apiResponse != null)
            {
                _alertService.DisplayAlert(null, apiResponse.ErrorMessage, _localizableStringsService.GetStringForKey("Ok"));
            }
            return result;
        }
    }
}
