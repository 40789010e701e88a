/*
 * A page in the dashboard's paged product view that presents one bottled gas (LPG) product.
 * SetData copies the product's name, nickname, category and first address line into bound text
 * properties and fills the localized labels. It also formats the last order date and quantity,
 * with a dash placeholder when either is missing. The product is kept so TopUpButtonCommand can
 * open the top-up modal for it, which makes SetData a precondition for that command.
 */
using System;
using CustomerMobile.Core.Models.Dashboard;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.Utilities;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace CustomerMobile.Core.ViewModels.Dashboard.Lpg
{
    public class LpgPagedViewModel : BasePagedViewModel
    {
        /// <summary>
        /// Set by SetData and passed unchanged to LpgTopUpViewModel.Prepare through navigation.
        /// </summary>
        private BottledGas _selectedBottledGas;
        private ILocalizableStringsService _localizableStringsService;
        private readonly IMvxNavigationService _navigationService;
        private string _nickname;
        private string _address;
        private string _category;
        private string _orderRefillButtonTitle;
        private string _lastOrderTitleText;
        private string _lastOrderDate;
        private string _bottlesOrderedTitleText;
        private string _bottlesOrderedAmount;

        public string Nickname
        {
            get => _nickname;
            set
            {
                _nickname = value;
                RaisePropertyChanged(() => Nickname);
            }
        }

        public string Address
        {
            get => _address;
            set
            {
                _address = value;
                RaisePropertyChanged(() => Address);
            }
        }

        public string Category
        {
            get => _category;
            set
            {
                _category = value;
                RaisePropertyChanged(() => Category);
            }
        }

        public string OrderRefillButtonTitle
        {
            get => _orderRefillButtonTitle;
            set
            {
                _orderRefillButtonTitle = value;
                RaisePropertyChanged(() => OrderRefillButtonTitle);
            }
        }

        public string LastOrderTitleText
        {
            get => _lastOrderTitleText;
            set
            {
                _lastOrderTitleText = value;
                RaisePropertyChanged(() => LastOrderTitleText);
            }
        }

        public string LastOrderDate
        {
            get => _lastOrderDate;
            set
            {
                _lastOrderDate = value;
                RaisePropertyChanged(() => LastOrderDate);
            }
        }

        public string BottlesOrderedTitleText
        {
            get => _bottlesOrderedTitleText;
            set
            {
                _bottlesOrderedTitleText = value;
                RaisePropertyChanged(() => BottlesOrderedTitleText);
            }
        }

        public string BottlesOrderedAmount
        {
            get => _bottlesOrderedAmount;
            set
            {
                _bottlesOrderedAmount = value;
                RaisePropertyChanged(() => BottlesOrderedAmount);
            }
        }
        /// <summary>
        /// Navigates modally to LpgTopUpViewModel with the stored product as its parameter. A new
        /// command is built on each read.
        /// </summary>
        public IMvxCommand TopUpButtonCommand => new MvxCommand(() => _navigationService.Navigate<LpgTopUpViewModel, BottledGas>(_selectedBottledGas, MvxBundleCreator.GetNavigationBundle(NavigationType.Modal, true)));

        public LpgPagedViewModel(ILocalizableStringsService localizableStringsService, IMvxNavigationService navigationService)
        {
            // Marks this page as an LPG product page for the paged base view model.
            ServiceType = ProductType.Lpg;
            _localizableStringsService = localizableStringsService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
        }

        /// <summary>
        /// Expects a non-null product. Each setter raises its own change notification, so bound
        /// views update field by field.
        /// </summary>
        public void SetData(BottledGas bottledGas)
        {
            _selectedBottledGas = bottledGas;
            // The product name feeds both ProductName and the page Title.
            ProductName = bottledGas.Name;
            Title = bottledGas.Name;
            Nickname = bottledGas.Nickname;
            Category = bottledGas.Category;
            Address = bottledGas.AddressLine1;
            OrderRefillButtonTitle = _localizableStringsService.GetStringForKey("LpgOrderRefillButtonText");
            LastOrderTitleText = _localizableStringsService.GetStringForKey("LpgLastOrderDateTitleText");
            // A present date is converted with ToNewZealandStandardTime and written with the
            // dd/MM/yyyy pattern. A null date shows a dash.
            LastOrderDate = bottledGas.LastOrderDate != null ? bottledGas.LastOrderDate.Value.ToNewZealandStandardTime().ToString("dd/MM/yyyy") : "―";
            BottlesOrderedTitleText = _localizableStringsService.GetStringForKey("LpgLastOrderQuantityTitleText");
            // A quantity of 4 shows "4", and a null quantity shows the same dash as a missing
            // date.
            BottlesOrderedAmount = bottledGas.LastOrderQuantity != null ? bottledGas.LastOrderQuantity.Value.ToString() : "―";
        }
    }
}
