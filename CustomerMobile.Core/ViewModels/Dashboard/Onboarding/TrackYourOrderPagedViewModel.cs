/*
 * Builds the top-level tracking page. The constructor sets the localised titles, and SetData turns
 * an array of TrackingAddress responses into address cards created through the MvvmCross IoC
 * container. When any address holds an item whose step header has an "Action" sub-text, only the
 * first such address is shown, and that card in turn narrows to its own action item. Otherwise
 * every address gets a card.
 */
using System.Linq;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Tracking;
using CustomerMobile.Core.Services.Interfaces;
using MvvmCross;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Dashboard.Onboarding
{
    public class TrackYourOrderPagedViewModel : BasePagedViewModel
    {
        private readonly ILocalizableStringsService _localizableStringsService;

        private string _pageTitle;
        public string PageTitle
        {
            get => _pageTitle;
            set { _pageTitle = value; RaisePropertyChanged(() => PageTitle); }
        }

        private MvxObservableCollection<TrackYourOrderAddressCardViewModel> _trackYourOrderAddresses;
        public MvxObservableCollection<TrackYourOrderAddressCardViewModel> TrackYourOrderAddresses
        {
            get => _trackYourOrderAddresses;
            set { _trackYourOrderAddresses = value; RaisePropertyChanged(() => TrackYourOrderAddresses); }
        }

        public TrackYourOrderPagedViewModel(ILocalizableStringsService localizableStringsService)
        {
            _localizableStringsService = localizableStringsService;

            // Title on the base class and PageTitle both receive the same localised tracking
            // title.
            Title = _localizableStringsService.GetStringForKey("TrackYourOrderTitle");
            PageTitle = _localizableStringsService.GetStringForKey("TrackYourOrderTitle");
        }

        public void SetData(TrackingAddress[] trackingAddresses)
        {
            // The collection is filled before it is assigned, so bound views get one change
            // notification for the whole list; an empty input array gives an empty list.
            MvxObservableCollection<TrackYourOrderAddressCardViewModel> trackYourOrderAddresses = new MvxObservableCollection<TrackYourOrderAddressCardViewModel>();

            // For example, with address A (no action item) and addresses B and C (each with an
            // action item), only B gets a card.
            var activeAddressItem = trackingAddresses.Where(x => x.TrackingItems != null && x.TrackingItems.Any(y => y.Step.Header.SubTexts != null && y.Step.Header.SubTexts.Any(z => z.Type.Equals("Action")))).FirstOrDefault();

            if (activeAddressItem != null)
            {
                var trackYourOrderAddressCardViewModel = Mvx.IoCProvider.IoCConstruct<TrackYourOrderAddressCardViewModel>();
                trackYourOrderAddressCardViewModel.SetData(activeAddressItem);

                trackYourOrderAddresses.Add(trackYourOrderAddressCardViewModel);
            }
            else
            {
                foreach (TrackingAddress trackingAddress in trackingAddresses)
                {
                    var trackYourOrderAddressCardViewModel = Mvx.IoCProvider.IoCConstruct<TrackYourOrderAddressCardViewModel>();
                    trackYourOrderAddressCardViewModel.SetData(trackingAddress);

                    trackYourOrderAddresses.Add(trackYourOrderAddressCardViewModel);
                }
            }

            TrackYourOrderAddresses = trackYourOrderAddresses;
        }
    }
}
