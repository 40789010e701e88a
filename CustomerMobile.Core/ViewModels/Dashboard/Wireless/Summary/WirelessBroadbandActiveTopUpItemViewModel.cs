/*
 * Holds the display strings and progress fraction for one active top-up row on the summary screen.
 * SetData copies the description, then turns the nullable expiry, used amount and cap into
 * localised text and a used/cap fraction. Each part whose source value is null is skipped, so its
 * property keeps its earlier value. StartProgressAnimation sets IsVisible to show the progress,
 * and the summary screen calls it once for all active rows.
 */
using System;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.Utilities;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Wireless;
using System.Globalization;

namespace CustomerMobile.Core.ViewModels.Dashboard.Wireless.Summary
{
    public class WirelessBroadbandActiveTopUpItemViewModel : FormSectionItemViewModel
    {
        ILocalizableStringsService _localizableStringsService;

        public WirelessBroadbandActiveTopUpItemViewModel(ILocalizableStringsService localizableStringsService)
        {
            _localizableStringsService = localizableStringsService;
        }

        public string TopUpName
        {
            get => _topUpName;
            set
            {
                _topUpName = value;
                RaisePropertyChanged(() => TopUpName);
            }
        }

        public string ExpiryDate
        {
            get => _expiryDate;
            set
            {
                _expiryDate = value;
                RaisePropertyChanged(() => ExpiryDate);
            }
        }

        public string DataUsed
        {
            get => _dataUsed;
            set
            {
                _dataUsed = value;
                RaisePropertyChanged(() => DataUsed);
            }
        }

        /// <summary>
        /// Fraction of the cap used: 2.5 used of a 10 cap gives 0.25.
        /// </summary>
        public float DataUsedPercentage
        {
            get => _dataUsedPercentage;
            set
            {
                _dataUsedPercentage = value;
                RaisePropertyChanged(() => DataUsedPercentage);
            }
        }

        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                _isVisible = value;
                RaisePropertyChanged(() => IsVisible);
            }
        }

        string _topUpName;
        string _expiryDate;
        string _dataUsed;
        float _dataUsedPercentage;
        bool _isVisible;

        public void SetData(WirelessBroadbandTopUp activeTopUpItem)
        {
            TopUpName = activeTopUpItem.Description;

            if (activeTopUpItem.ExpiryDate != null)
            {
                SetExpiryDate(activeTopUpItem.ExpiryDate.Value);
            }

            if (activeTopUpItem.DataUsed != null)
            {
                SetDataUsed(activeTopUpItem.DataUsed.Value, activeTopUpItem.DataUsedUnit);
            }

            // The fraction needs both the used amount and the cap; with either missing,
            // DataUsedPercentage stays at its earlier value, 0 for a new row.
            if (activeTopUpItem.DataUsed != null)
            {
                if (activeTopUpItem.DataCap != null)
                {
                    SetDataUsedPercentage(activeTopUpItem.DataUsed.Value, activeTopUpItem.DataCap.Value);
                }
            }
        }

        void SetExpiryDate(DateTime expiryDate)
        {
            // The date is shifted by ToNewZealandStandardTime, formatted as day/month/year and
            // placed into the localised TopUpExpiryDate template.
            ExpiryDate = string.Format(
                 _localizableStringsService.GetStringForKey(LocalizableStrings.TopUpExpiryDate),
                $"{expiryDate.ToNewZealandStandardTime().ToString("dd/MM/yyyy")}");
        }

        void SetDataUsed(decimal dataUsed, string dataUsedUnit)
        {
            // Positive amounts get two decimals in en-NZ culture with the unit appended, so 2.5
            // and GB give 2.50GB; zero or negative shows as 0GB.
            DataUsed = string.Format(
                _localizableStringsService.GetStringForKey(LocalizableStrings.TopUpUsed),
                $"{(dataUsed > 0 ? dataUsed.ToString("0.00", new CultureInfo("en-NZ")) : "0") + dataUsedUnit}");
        }

        void SetDataUsedPercentage(decimal dataUsed, decimal dataCap)
        {
            // A zero or negative used amount gives 0 without dividing; otherwise dataCap must be
            // non-zero, since decimal division by zero throws.
            DataUsedPercentage = dataUsed > 0 ? (float)(dataUsed / dataCap) : 0;
        }

        /// <summary>
        /// Only makes the row's progress visible; it does not change DataUsedPercentage.
        /// </summary>
        public void StartProgressAnimation()
        {
            IsVisible = true;
        }
    }
}
