/*
 * Shows one used top-up in the wireless broadband summary. SetData copies the description and,
 * where present, formats the expiry date and the charged amount into display strings through two
 * private helpers.
 */
using System;
using System.Globalization;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products;
using CustomerMobile.Core.Utilities;
using CustomerMobile.Core.ViewModels.Form;

namespace CustomerMobile.Core.ViewModels.Dashboard.Wireless.Summary
{
    public class WirelessBroadbandUsedTopUpItemViewModel : FormSectionItemViewModel
    {
        private string _topUpName;
        public string TopUpName
        {
            get => _topUpName;
            set { _topUpName = value; RaisePropertyChanged(() => TopUpName); }
        }

        private string _expiryDate;
        public string ExpiryDate
        {
            get => _expiryDate;
            set { _expiryDate = value; RaisePropertyChanged(() => ExpiryDate); }
        }

        private string _topUpChargeValue;
        public string TopUpChargeValue
        {
            get => _topUpChargeValue;
            set { _topUpChargeValue = value; RaisePropertyChanged(() => TopUpChargeValue); }
        }

        public void SetData(WirelessBroadbandTopUp usedTopUpItem)
        {
            TopUpName = usedTopUpItem.Description;

            // A missing expiry date or charged amount leaves the matching text as it was rather
            // than blanking it.
            if (usedTopUpItem.ExpiryDate.HasValue)
            {
                SetExpiryDate(usedTopUpItem.ExpiryDate.Value);
            }

            if (usedTopUpItem.ChargedAmount.HasValue)
            {
                SetTopUpChargeValue(usedTopUpItem.ChargedAmount.Value);
            }
        }

        private void SetExpiryDate(DateTime expiryDate)
        {
            // The date goes through ToNewZealandStandardTime and is then written with the
            // dd/MM/yyyy pattern, giving a two-digit day and month and a four-digit year.
            ExpiryDate = $"{expiryDate.ToNewZealandStandardTime().ToString("dd/MM/yyyy")}";
        }

        private void SetTopUpChargeValue(decimal chargeAmount)
        {
            // The amount is fixed to two decimals with the en-NZ culture and prefixed with a
            // dollar sign, so 12.5 becomes $12.50 whatever the device locale.
            TopUpChargeValue = $"${chargeAmount.ToString("0.00", new CultureInfo("en-NZ"))}";
        }
    }
}
