/*
 * Builds a past-bills page for one energy product: SetData fills the localized labels and product
 * details from an Energy response and turns its bill list into PastBillViewModel items through
 * CreatePastBillViewModels. That method scales every usable bill amount against the largest
 * absolute amount in the list, so the scaled values fall between 0 and 1. Bills that lack a read
 * type, amount, date or bill id go to the parameterless SetData instead. The items come back in
 * the reverse of the input order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products;
using CustomerMobile.Core.Services.Interfaces;
using MvvmCross;

namespace CustomerMobile.Core.ViewModels.Dashboard
{
    public class BasePastBillPagedViewModel : BasePagedViewModel
    {
        private ILocalizableStringsService _localizableStringService;
        private PastBillViewModel[] _pastBills;
        private string _pastBillsTitle;
        private string _nickname;
        private string _icpNumber;
        private string _address;
        private string _creditTitle;
        private string _actualReadingTitle;
        private string _estimateReadingTitle;
        private string _category;

        public PastBillViewModel[] PastBills
        {
            get => _pastBills;
            set
            {
                _pastBills = value;
                RaisePropertyChanged(() => PastBills);
            }
        }

        public string PastBillsTitle
        {
            get => _pastBillsTitle;
            set
            {
                _pastBillsTitle = value;
                RaisePropertyChanged(() => PastBillsTitle);
            }
        }

        public string Nickname
        {
            get => _nickname;
            set
            {
                _nickname = value;
                RaisePropertyChanged(() => Nickname);
            }
        }

        public string IcpNumber
        {
            get => _icpNumber;
            set
            {
                _icpNumber = value;
                RaisePropertyChanged(() => IcpNumber);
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

        public string CreditTitle
        {
            get => _creditTitle;
            set
            {
                _creditTitle = value;
                RaisePropertyChanged(() => CreditTitle);
            }
        }

        public string ActualReadingTitle
        {
            get => _actualReadingTitle;
            set
            {
                _actualReadingTitle = value;
                RaisePropertyChanged(() => ActualReadingTitle);
            }
        }

        public string EstimateReadingTitle
        {
            get => _estimateReadingTitle;
            set
            {
                _estimateReadingTitle = value;
                RaisePropertyChanged(() => EstimateReadingTitle);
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

        public BasePastBillPagedViewModel(ILocalizableStringsService localizableStringService)
        {
            _localizableStringService = localizableStringService;
        }

        /// <summary>
        /// The array must be non-null and non-empty, since Max throws on an empty sequence.
        /// </summary>
        protected PastBillViewModel[] CreatePastBillViewModels(PastBill[] pastBills)
        {
            var returnList = new List<PastBillViewModel>();

            // Takes the largest absolute amount and counts null amounts as 0; for example, amounts
            // 50, -200 and null give 200.
            var max = pastBills.Max(x =>
            {
                if (x.Amount == null)
                {
                    return 0;
                }
                return Math.Abs(x.Amount.Value);
            });
            // When every amount is 0 or null, the divisor becomes 0.1 instead of 0, so the
            // division below cannot divide by zero and zero amounts scale to 0.
            if (max == 0)
            {
                max = (decimal)0.1;
            }
            
            foreach (var pastBill in pastBills)
            {
                // Each item is built through the MvvmCross IoC container so that its constructor
                // dependencies are injected.
                var viewModel = Mvx.IoCProvider.IoCConstruct<PastBillViewModel>();
                if (!string.IsNullOrEmpty(pastBill.ReadType))
                {
                    if (pastBill.Amount.HasValue)
                    {
                        if (pastBill.Date.HasValue && !string.IsNullOrEmpty(pastBill.BillId))
                        {
                            // The scaled value is |amount| / max: with max 200, a bill of -200
                            // gives 1.0 and a bill of 50 gives 0.25.
                            viewModel.SetData(pastBill, (double)Math.Abs(pastBill.Amount.Value) / (double)max);
                        }
                        else
                        {
                            // Bills missing a date or bill id still produce an item, as do those
                            // missing a read type or amount, so the output length always equals
                            // the input length.
                            viewModel.SetData();
                        }
                    }
                    else
                    {
                        viewModel.SetData();
                    }
                }
                else
                {
                    viewModel.SetData();
                }
                returnList.Add(viewModel);
            }
            // Reverses the list, so the last input bill comes first.
            returnList.Reverse();
            return returnList.ToArray();
        }

        public void SetData(CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Energy energy)
        {
            PastBills = CreatePastBillViewModels(energy.PastBills);
            ProductName = _localizableStringService.GetStringForKey("PowerProductName");
            // The ICP text joins the localized label, a space and energy.Name.
            IcpNumber = $"{_localizableStringService.GetStringForKey("PowerIcpNumberTitle")} {energy.Name}";
            Nickname = energy.Nickname;
            CreditTitle = _localizableStringService.GetStringForKey("PowerCreditTitle");
            ActualReadingTitle = _localizableStringService.GetStringForKey("PowerActualReadingTitle");
            EstimateReadingTitle= _localizableStringService.GetStringForKey("PowerEstimateReadingTitle");
            Category = energy.Category;
            // Address shows only the first address line of the energy response.
            Address = energy.AddressLine1;
        }
    }
}
