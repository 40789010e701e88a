/*
 * Drives a hotspot add-on row with an expandable description and an auto-renew switch. SetData
 * must run first: it stores the pack and the service, consumer, phone and sort-order identifiers
 * that the cancel request and the refresh message use later. CancelRecurringHotspotCommand asks
 * for confirmation. It then calls the mobile service to cancel the recurring pack behind a loading
 * animation. On success it publishes a RefreshMobileManagePlanMessage; if the user cancels or the
 * request fails, the switch is put back.
 */
using CustomerMobile.Core.Messages;
using CustomerMobile.Core.Models;
using System.Threading.Tasks;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.Services;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Form;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using System;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    public class ManagePlanAddonHotspotPackViewModel : FormSectionItemViewModel
    {
        protected ILocalizableStringsService _localizableStringsService;
        IMobileService _mobileService;
        ILoadingAnimationService _loadingAnimationService;
        IAlertService _alertService;
        /// <summary>
        /// Set by SetData. The confirmation reads its ModelCancelText and the cancel request reads
        /// its PackCode, so both commands would throw while it is still null.
        /// </summary>
        AddonHotspotPack _hotspotPack;
        /// <summary>
        /// _serviceID, _consumerNumber and _phoneNumber go into the cancel request; _consumerNumber
        /// and _sortOrder go into the refresh message.
        /// </summary>
        string _serviceID;
        string _consumerNumber;
        string _sortOrder;
        string _phoneNumber;
        string _activeText;
        string _packCode;
        string _packTitle;
        string _packSubTitle;
        string _description;
        string _autoRenewText;
        bool _isAutoRenewOn;
        string _dropDownText;
        bool _isExpanded;
        public string ActiveText
        {
            get => _activeText;
            set
            {
                _activeText = value;
                RaisePropertyChanged(() => ActiveText);
            }
        }
        public string PackCode
        {
            get => _packCode;
            set
            {
                _packCode = value;
                RaisePropertyChanged(() => PackCode);
            }
        }
        public string PackTitle
        {
            get => _packTitle;
            set
            {
                _packTitle = value;
                RaisePropertyChanged(() => PackTitle);
            }
        }
        public string PackSubTitle
        {
            get => _packSubTitle;
            set
            {
                _packSubTitle = value;
                RaisePropertyChanged(() => PackSubTitle);
            }
        }
        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                RaisePropertyChanged(() => Description);
            }
        }
        public string AutoRenewText
        {
            get => _autoRenewText;
            set
            {
                _autoRenewText = value;
                RaisePropertyChanged(() => AutoRenewText);
            }
        }
        public bool IsAutoRenewOn
        {
            get => _isAutoRenewOn;
            set
            {
                _isAutoRenewOn = value;
                RaisePropertyChanged(() => IsAutoRenewOn);
            }
        }
        public string DropDownText
        {
            get => _dropDownText;
            set
            {
                _dropDownText = value;
                RaisePropertyChanged(() => DropDownText);
            }
        }
        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                _isExpanded = value;
                RaisePropertyChanged(() => IsExpanded);
            }
        }
        /// <summary>
        /// Flips the expanded state; a new command object is built on each read.
        /// </summary>
        public IMvxCommand ExpandViewCommand => new MvxCommand(() =>
        {
            IsExpanded = !_isExpanded;
        });
        /// <summary>
        /// Example: with IsAutoRenewOn true, the first step sets it to false. Pressing cancel, or a
        /// failed request, flips it back to true. A successful cancel leaves it false and sends the
        /// refresh message.
        /// </summary>
        public IMvxCommand CancelRecurringHotspotCommand => new MvxCommand(() =>
        {
            IsAutoRenewOn = !_isAutoRenewOn; // MUST switch back until confirmed or not
            _alertService.DisplayConfirmationWithCompletionBlock(null,
                                                                 _hotspotPack.ModelCancelText,
                                                                 _localizableStringsService.GetStringForKey("AlertConfirmButtonText"),
                                                                 _localizableStringsService.GetStringForKey("AlertCancelButtonText"),
                                                                 new MvxCommand(async () =>
                                                                 {
                                                                     // Runs only after confirmation. The request's
                                                                     // boolean result alone decides between publishing
                                                                     // the refresh and reverting.
                                                                     if (await CancelRecurringHotspotAsync())
                                                                     {
                                                                         var refreshMessage = new RefreshMobileManagePlanMessage(this)
                                                                         {
                                                                             ConsumerNumber = _consumerNumber,
                                                                             SortOrder = _sortOrder
                                                                         };
                                                                         // The messenger is resolved from the IoC container
                                                                         // at publish time rather than injected. The message
                                                                         // names this view model as its sender.
                                                                         Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(refreshMessage);
                                                                     }
                                                                     else
                                                                     {
                                                                         // On failure, undo the flip made at the start of the
                                                                         // command.
                                                                         IsAutoRenewOn = !_isAutoRenewOn;
                                                                     }
                                                                 }),
                                                                 new MvxCommand(() => { IsAutoRenewOn = !_isAutoRenewOn; }));
        });

        public ManagePlanAddonHotspotPackViewModel(ILocalizableStringsService localizableStringsService,
                                                   IMobileService mobileService,
                                                   ILoadingAnimationService loadingAnimationService,
                                                   IAlertService alertService)
        {
            _localizableStringsService = localizableStringsService;
            _mobileService = mobileService;
            _loadingAnimationService = loadingAnimationService;
            _alertService = alertService;
        }
        /// <summary>
        /// PackTitle is always the localized "Hotspot" label, while the pack's own title goes to
        /// PackSubTitle.
        /// </summary>
        public void SetData(AddonHotspotPack pack, string serviceID, string consumerNumber, string phoneNumber, string sortOrder)
        {
            _hotspotPack = pack;

            ActiveText = _localizableStringsService.GetStringForKey("Active");
            
            PackTitle = _localizableStringsService.GetStringForKey("Hotspot");
            PackSubTitle = _hotspotPack.PackTitle;          
            DropDownText = _hotspotPack.DropDownTitle;
            Description = _hotspotPack.Description;
            AutoRenewText = _hotspotPack.AutoRenewText;
            // The switch starts from the pack's server value, and the command's flips are relative
            // to it.
            IsAutoRenewOn = _hotspotPack.IsAutoRenewOn;

            _serviceID = serviceID;
            _consumerNumber = consumerNumber;
            _phoneNumber = phoneNumber;
            _sortOrder = sortOrder;
        }
        async Task<bool> CancelRecurringHotspotAsync()
        {
            // Shows the localized payment-processing text while the request runs.
            _loadingAnimationService.Start(_localizableStringsService.GetStringForKey("PaymentProcessing"), false);
            
            (bool result, ConflictApiResponse apiResponse) = await _mobileService.CancelRecurringHotspot(_hotspotPack.PackCode, _serviceID, _consumerNumber, _phoneNumber);
            // An error response stops the animation before its message is shown.
            if (apiResponse != null)
            {
                _loadingAnimationService.Stop();
                _alertService.DisplayAlert(null, apiResponse.ErrorMessage, _localizableStringsService.GetStringForKey("Ok"));
            }
            // A false result also stops the animation, which covers failures that arrive without
            // an error response.
            if (!result)
            {
                _loadingAnimationService.Stop();
            }
            return result;
        }
    }
}
