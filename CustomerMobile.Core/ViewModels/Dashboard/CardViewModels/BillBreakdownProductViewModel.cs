/*
 * Formats one product line of a bill breakdown. The icon name and title are copied from the
 * Product, and the amount becomes a currency string; a negative amount is shown as its positive
 * value followed by the localized credit label. SetData is the only method that fills the
 * properties, and the strings service is used only for that credit label.
 */
using CustomerMobile.Core.Models.WebResponses.Dashboard.Balances;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.Utilities;
using MvvmCross.ViewModels;
using System;

namespace CustomerMobile.Core.ViewModels.Dashboard.CardViewModels
{
    public class BillBreakdownProductViewModel : MvxViewModel
    {
        private ILocalizableStringsService _localizableStringService;
        private string _iconName;
        private string _title;
        private string _amount;

        public string  IconName
        {
            get
            {
                return _iconName;
            }
            set
            {
                _iconName = value;
                RaisePropertyChanged(() => IconName);
            }
        }

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        public string Amount
        {
            get
            {
                return _amount;
            }
            set
            {
                _amount = value;
                RaisePropertyChanged(() => Amount);
            }
        }

        public void SetData(Product product)
        {
            IconName = product.Icon;
            Title = product.Title;

            // A null amount leaves Amount unchanged. For -15.20 the text is the currency string of
            // 15.20 immediately followed by the Credit label, with no separator added here.
            if (product.Amount != null)
            {
                if (product.Amount.Value < 0)
                {
                    Amount = string.Format("{0}{1}", Math.Abs(product.Amount.Value).ToCurrencyString(), _localizableStringService.GetStringForKey("Credit"));
                }
                else
                {
                    Amount = product.Amount.Value.ToCurrencyString();
                }
            }
        }

        public BillBreakdownProductViewModel(ILocalizableStringsService localizableStringService)
        {
            _localizableStringService = localizableStringService;
        }
    }
}
