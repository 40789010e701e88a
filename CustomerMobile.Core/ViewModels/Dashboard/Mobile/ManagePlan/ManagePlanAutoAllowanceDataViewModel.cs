/*
 * Drives the data auto-allowance row. SetData copies the allowance's texts, price, footer HTML and
 * usage breakdown into bindable properties and stores the service, consumer and phone identifiers.
 * The IsActive setter keeps IsActiveLabel in step with the localized On/Off text.
 * ActiveSwitchCommand asks for confirmation using a message chosen by the current IsActive, then
 * passes that same value to the mobile service's EnableAutoAllowance behind a loading animation.
 * Any error response is shown in an alert, and a cancel or a false result flips IsActive back.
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
using System.Collections.Generic;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    public class ManagePlanAutoAllowanceDataViewModel : FormSectionItemViewModel
    {
        protected ILocalizableStringsService _localizableStringsService;
        IMobileService _mobileService;
        ILoadingAnimationService _loadingAnimationService;
        IAlertService _alertService;
        /// <summary>
        /// Set by SetData. Its modal texts and PackCode are read when the switch is used, so
        /// SetData must run before ActiveSwitchCommand.
        /// </summary>
        DataAutoAllowance _dataAutoAllowance;
        string _serviceID;
        string _consumerNumber;
        string _phoneNumber;
        string _title;
        string _description;
        string _usedDataTitle;
        string _isActiveLabel;
        /// <summary>
        /// Read as the state to apply: it selects the confirmation text and is sent to the service
        /// as it stands.
        /// </summary>
        bool _isActive;
        bool _isAutoAllowanceInUse;
        bool _isExpanded;
        List<ProductBreakdownItem> _productBreakdownList;
        string _price;
        string _footerHtml;
        string _dataLabel;
        string _packTitle;
        string _dataDropdownTitle;
        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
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
        public string UsedDataTitle
        {
            get => _usedDataTitle;
            set
            {
                _usedDataTitle = value;
                RaisePropertyChanged(() => UsedDataTitle);
            }
        }
        public string IsActiveLabel
        {
            get => _isActiveLabel;
            set
            {
                _isActiveLabel = value;
                RaisePropertyChanged(() => IsActiveLabel);
            }
        }
        /// <summary>
        /// Every set, including the ones from SetData and the revert paths, also recomputes
        /// IsActiveLabel.
        /// </summary>
        public bool IsActive
        {
            get => _isActive;
            set
            {
                _isActive = value;
                RaisePropertyChanged(() => IsActive);
                SetActiveLabel();
            }
        }
        public bool IsAutoAllowanceInUse
        {
            get => _isAutoAllowanceInUse;
            set
            {
                _isAutoAllowanceInUse = value;
                RaisePropertyChanged(() => IsAutoAllowanceInUse);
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
        public List<ProductBreakdownItem> ProductBreakdownList
        {
            get => _productBreakdownList;
            set
            {
                _productBreakdownList = value;
                RaisePropertyChanged(() => ProductBreakdownList);
            }
        }
        public string Price
        {
            get => _price;
            set
            {
                _price = value;
                RaisePropertyChanged(() => Price);
            }
        }
        public string FooterHtml
        {
            get => _footerHtml;
            set
            {
                _footerHtml = value;
                RaisePropertyChanged(() => FooterHtml);
            }
        }
        public string DataLabel
        {
            get => _dataLabel;
            set
            {
                _dataLabel = value;
                RaisePropertyChanged(() => DataLabel);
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
        public string DataDropdownTitle
        {
            get => _dataDropdownTitle;
            set
            {
                _dataDropdownTitle = value;
                RaisePropertyChanged(() => DataDropdownTitle);
            }
        }
        /// <summary>
        /// Flips expansion; a new command object is built each time the property is read.
        /// </summary>
        public IMvxCommand ExpandViewCommand => new MvxCommand(() =>
        {
            IsExpanded = !_isExpanded;
        });
        /// <summary>
        /// Hands off to CallEnableAutoAllowance, which acts on whatever IsActive holds when the
        /// command runs.
        /// </summary>
        public IMvxCommand ActiveSwitchCommand => new MvxCommand(() => { CallEnableAutoAllowance(); });

        public ManagePlanAutoAllowanceDataViewModel(ILocalizableStringsService localizableStringsService,
                                                   IMobileService mobileService,
                                                   ILoadingAnimationService loadingAnimationService,
                                                   IAlertService alertService)
        {
            _localizableStringsService = localizableStringsService;
            _mobileService = mobileService;
            _loadingAnimationService = loadingAnimationService;
            _alertService = alertService;
        }
        public void SetData(DataAutoAllowance dataAutoAllowance, string serviceID, string consumerNumber, string phoneNumber)
        {
            _dataAutoAllowance = dataAutoAllowance;
            Title = _localizableStringsService.GetStringForKey("Data");
            Description = dataAutoAllowance.Subtitle;
            // Assigning through the property also sets IsActiveLabel, which needs the strings
            // service the constructor already stored.
            IsActive = dataAutoAllowance.IsActive;
            IsAutoAllowanceInUse = dataAutoAllowance.IsAutoAllowanceInUse;
            // Copies the breakdown into a new list, or leaves it null when the allowance has none.
            ProductBreakdownList = dataAutoAllowance.ProductBreakdownList == null ? null : new List<ProductBreakdownItem>(dataAutoAllowance.ProductBreakdownList);
            UsedDataTitle = dataAutoAllowance.UsedText;
            Price = dataAutoAllowance.Price;
            FooterHtml = dataAutoAllowance.FooterHtml;
            DataLabel = dataAutoAllowance.DataLabel;
            PackTitle = dataAutoAllowance.PackTitle;
            DataDropdownTitle = dataAutoAllowance.DataDropdownTitle;
            // These identifiers are kept for the EnableAutoAllowance request.
            _serviceID = serviceID;
            _consumerNumber = consumerNumber;
            _phoneNumber = phoneNumber;

        }
        void SetActiveLabel()
        {
            // When _isActive is true this gives the localized On string; when it is false, Off.
            IsActiveLabel = _isActive ? _localizableStringsService.GetStringForKey("On") : _localizableStringsService.GetStringForKey("Off");
        }
        /// <summary>
        /// Example: IsActive goes from false to true, so the confirmation shows ModalSwitchTextOn.
        /// Confirming sends true to the service, and a false result sets IsActive back to false.
        /// Pressing cancel also sets it back to false.
        /// </summary>
        void CallEnableAutoAllowance()
        {
            _alertService.DisplayConfirmationWithCompletionBlock(null,
                                                                _isActive ? _dataAutoAllowance.ModalSwitchTextOn : _dataAutoAllowance.ModalSwitchTextOff,
                                                                 _localizableStringsService.GetStringForKey("AlertConfirmButtonText"),
                                                                 _localizableStringsService.GetStringForKey("AlertCancelButtonText"),
                                                                 new MvxCommand(async () =>
                                                                 {
                                                                     // Runs only after confirmation, and reverts only
                                                                     // when the request reports failure.
                                                                     if (!await EnableAutoAllowanceAsync())
                                                                     {
                                                                         IsActive = !_isActive;
                                                                     }
                                                                 }),
                                                                 new MvxCommand(() =>
                                                                 {
                                                                     IsActive = !_isActive;
                                                                 }));
        }
        async Task<bool> EnableAutoAllowanceAsync()
        {
            // The animation starts before the request and is stopped as soon as the request
            // returns, before any error alert.
            _loadingAnimationService.Start("", false);

            (bool result, ConflictApiResponse apiResponse) = await _mobileService.EnableAutoAllowance(_dataAutoAllowance.PackCode, _serviceID, _consumerNumber, _phoneNumber, _isActive);
            _loadingAnimationService.Stop();
            // An error response is shown to the user, but the return value still comes only from
            // result.
            if (apiResponse != null)
            {
                _alertService.DisplayAlert(null, apiResponse.ErrorMessage, _localizableStringsService.GetStringForKey("Ok"));
            }
            return result;
        }
    }
}
