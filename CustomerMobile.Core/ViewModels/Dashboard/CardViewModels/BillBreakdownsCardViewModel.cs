/*
 * Backs the dashboard's bill breakdown card. It holds one BillBreakdownViewModel per balance
 * flagged as a bill breakdown, plus a button that opens the Understanding Your Bill selector
 * modally. SetData filters the balances, builds each row through the IoC container and marks which
 * rows draw a separator. The heading is looked up on every read, while the button text is set once
 * in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CustomerMobile.Core.Models.WebResponses.Dashboard;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.UnderstandingYourBill;
using MvvmCross;
using MvvmCross.ViewModels;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace CustomerMobile.Core.ViewModels.Dashboard.CardViewModels
{
    public class BillBreakdownsCardViewModel : MvxViewModel, IRaisableScrollViewItem
    {
        private ILocalizableStringsService _localizableStringService;
        private readonly IMvxNavigationService _navigationService;
        private BillBreakdownViewModel[] _items;
        private string _understandingYourBillButtonText;

        public string HeadingText
        {
            get
            {
                return _localizableStringService.GetStringForKey("BillBreakdown");
            }
        }

        public BillBreakdownViewModel[] Items
        {
            get => _items;
            set
            {
                _items = value;
                RaisePropertyChanged(() => Items);
            }
        }

        /// <summary>
        /// balances must be non-null, because Where throws ArgumentNullException on a null source.
        /// If no balance has IsBillBreakdown set to true, the method returns without touching
        /// Items, so rows from an earlier call remain.
        /// </summary>
        public void SetData(Balance[] balances)
        {
            var itemsToLoad = balances.Where(x => x.IsBillBreakdown != null && x.IsBillBreakdown.Value).ToArray();
            if (itemsToLoad.Length == 0)
            {
                return;
            }

            var bills = new List<BillBreakdownViewModel>();
            // Counts only the rows actually added. Because the filter already guarantees the flag,
            // this equals each row's position within itemsToLoad.
            var index = 0;
            foreach (Balance balance in itemsToLoad)
            {
                if (balance.IsBillBreakdown != null)
                {
                    if (balance.IsBillBreakdown.Value)
                    {
                        var bill = Mvx.IoCProvider.IoCConstruct<BillBreakdownViewModel>();
                        bill.SetData(balance);
                        // Every row except the last draws a separator. With three breakdowns,
                        // indexes 0 and 1 get true and index 2 gets false.
                        bill.DisplaySeparator = index < itemsToLoad.Length - 1;
                        bills.Add(bill);
                        index ++;
                    }
                }
            }

            Items = bills.ToArray();
        }

        public string UnderstandingYourBillButtonText
        {
            get
            {
                return _understandingYourBillButtonText;
            }
            set
            {
                _understandingYourBillButtonText = value;
                RaisePropertyChanged(() => UnderstandingYourBillButtonText);                                            
            }
        }

        public IMvxCommand UnderstandingYourBillButtonCommand
        {
            get
            {
                // A new command object is created on every read of this property.
                return new MvxCommand(() =>
                {
                    _navigationService.Navigate<UnderstandingYourBillSelectorViewModel>(MvxBundleCreator.GetNavigationBundle(NavigationType.Modal));
                });
            }
        }

        public BillBreakdownsCardViewModel(ILocalizableStringsService localizableStringService, IMvxNavigationService navigationService)
        {
            _localizableStringService = localizableStringService;
            // Set once at construction from the localized title key, unlike HeadingText, which is
            // looked up on every read.
            UnderstandingYourBillButtonText = _localizableStringService.GetStringForKey("UnderstandingYourBillTitle");
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
        }
    }
}
