/*
 * Presents one broadband product on a dashboard page. SetData copies the product's flags and usage
 * figures into bindable properties, each of which raises a change notification when set, and keeps
 * the product for the two commands. The top-up command opens a modal screen with the whole
 * product, while the change-plan command opens one with only the product's InternetNameId. Both
 * commands read the stored product, so SetData must run before either is executed.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using CustomerMobile.Core.Models.Dashboard;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Dashboard.Internet;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using InternetProduct = CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Internet;

namespace CustomerMobile.Core.ViewModels.Dashboard
{
    public class InternetPagedViewModel : BasePagedViewModel
    {
        private ILocalizableStringsService _localizableStringsService;
        private readonly IMvxNavigationService _navigationService;
        /// <summary>
        /// Set only by SetData and read later by the two commands.
        /// </summary>
        private InternetProduct _selectedInternet;
        
        private bool _isUnlimited;
        private bool _isTopUpAvailable;
        private bool _isChangePlanAvailable;
        private string _dataUsedText;
        private string _dataCapText;
        private string _dataUnits;
        /// <summary>
        /// Ratio of used data to the total, or 1 for unlimited plans; computed in SetData.
        /// </summary>
        private double _dataPercentageAvailable;
        private string _TopUpButtonText;
        private string _changePlanButtonText;
        
        public bool IsUnlimited 
        {
            get { return _isUnlimited; }
            set { _isUnlimited = value; RaisePropertyChanged(() => IsUnlimited); }
        }
        
        public bool IsTopUpAvailable
        {
            get { return _isTopUpAvailable; }
            set { _isTopUpAvailable = value; RaisePropertyChanged(() => IsTopUpAvailable); }
        }
        
        public bool IsChangePlanAvailable
        {
            get { return _isChangePlanAvailable; }
            set { _isChangePlanAvailable = value; RaisePropertyChanged(() => IsChangePlanAvailable); }
        }
        
        public string DataUsedText 
        {
            get { return _dataUsedText; }
            set { _dataUsedText = value; RaisePropertyChanged(() => DataUsedText); }
        }

        public string DataCapText
        {
            get { return _dataCapText; }
            set { _dataCapText = value; RaisePropertyChanged(() => DataCapText); }
        }
        
        public string DataUnits
        {
            get { return _dataUnits; }
            set { _dataUnits = value; RaisePropertyChanged(() => DataUnits); }
        }
        
        public double DataPercentageAvailable
        {
            get { return _dataPercentageAvailable; }
            set { _dataPercentageAvailable = value; RaisePropertyChanged(() => DataPercentageAvailable); }
        }
        
        public string TopUpButtonText
        {
            get { return _TopUpButtonText; }
            set { _TopUpButtonText = value; RaisePropertyChanged(() => TopUpButtonText); }
        }
        
        public string ChangePlanButtonText
        {
            get { return _changePlanButtonText; }
            set { _changePlanButtonText = value; RaisePropertyChanged(() => ChangePlanButtonText); }
        }

        /// <summary>
        /// A new command is built on every read of this property; it opens the top-up screen
        /// modally and hands it the stored product.
        /// </summary>
        public IMvxCommand TopUpButtonCommand => new MvxCommand(() =>
        {
            _navigationService.Navigate<InternetTopUpViewModel, InternetProduct>(_selectedInternet, MvxBundleCreator.GetNavigationBundle(NavigationType.Modal, true));
        });
        
        public IMvxCommand ChangePlanButtonCommand => new MvxCommand(() =>
        {
            // Only the product's InternetNameId is passed, and reading it throws if SetData has
            // not stored a product yet.
            _navigationService.Navigate<InternetChangePlanViewModel, string>(_selectedInternet.InternetNameId, MvxBundleCreator.GetNavigationBundle(NavigationType.Modal, true));
        });
        
        public InternetPagedViewModel(ILocalizableStringsService localizableStringsService, IMvxNavigationService navigationService)
        {
            _localizableStringsService = localizableStringsService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
            // Fixed at construction, so every instance reports itself as broadband.
            ServiceType = ProductType.Broadband;
        }
        
        public void SetData(InternetProduct internet)
        {
            // Title and ProductName both come from InternetType, but Title takes it as is while
            // ProductName falls back to an empty string when it is null or whitespace.
            Title = internet.InternetType;
            _selectedInternet = internet;
            
            TopUpButtonText = _localizableStringsService.GetStringForKey("TopUpButton");
            ChangePlanButtonText = _localizableStringsService.GetStringForKey("ChangePlanButton");
            DataUnits = _localizableStringsService.GetStringForKey("Gigabytes");

            ProductName = !string.IsNullOrWhiteSpace(internet.InternetType) ? internet.InternetType : string.Empty;
            // A missing (null) flag counts as false, so absent data means no top-up, a capped plan
            // and no plan change.
            IsTopUpAvailable = internet.IsTopUpAvailable.HasValue ? internet.IsTopUpAvailable.Value : false;
            IsUnlimited = internet.IsUnlimited.HasValue ? internet.IsUnlimited.Value : false;
            IsChangePlanAvailable = internet.IsChangePlanAvailable.HasValue ? internet.IsChangePlanAvailable.Value : false;

            // The percentage and cap text are only written when usage is known; without DataUsed
            // they keep whatever an earlier SetData call left.
            if (internet.DataUsed.HasValue)
            {
                // Two fixed decimals with the en-NZ culture, so 12.5 becomes "12.50" whatever the
                // device locale.
                DataUsedText = internet.DataUsed.Value.ToString("0.00", new CultureInfo("en-NZ"));

                if (IsUnlimited)
                {
                    // Unlimited plans get a full bar regardless of usage and a fixed cap caption.
                    DataPercentageAvailable = 1;
                    DataCapText = _localizableStringsService.GetStringForKey("UsedFromUnlimited");
                }
                else if (internet.TotalAvailableData.HasValue)
                {
                    // TotalAvailableData is treated as what remains, so the total is remaining
                    // plus used. For example, 80 remaining and 20 used give 100, a ratio of 20 /
                    // 100 = 0.2, and a cap text built from "100.00" followed directly by
                    // DataUnits.
                    var totalData = internet.TotalAvailableData.Value + internet.DataUsed.Value;
                    // The guard avoids dividing by zero when both figures are 0.
                    DataPercentageAvailable = totalData > 0 ? (double)(internet.DataUsed.Value / totalData) : 0;
                    DataCapText = string.Format(_localizableStringsService.GetStringForKey("UsedFrom"), string.Format("{0}{1}", totalData.ToString("0.00", new CultureInfo("en-NZ")), DataUnits));
                }
                else
                {
                    // A capped plan with no known total gets an empty bar and no cap caption.
                    DataPercentageAvailable = 0;
                    DataCapText = string.Empty;
                }
            }
            else
            {
                DataUsedText = string.Empty;
            }
        }
    }
}
