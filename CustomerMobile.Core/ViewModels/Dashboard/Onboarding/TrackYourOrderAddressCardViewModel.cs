/*
 * Builds the card for one tracked address from a TrackingAddress response. SetData copies the
 * location, turns tracking items into child TrackYourOrderCardViewModel instances created through
 * the MvvmCross IoC container, and publishes them as one observable collection. If any item
 * carries an "Action" sub-text, only the first such item is shown; otherwise every item is shown.
 * AdjustItemCardTitle then runs over the finished collection, so it relies on SetData having
 * assigned TrackYourOrderItems first.
 */
using System.Linq;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Tracking;
using CustomerMobile.Core.Services.Interfaces;
using MvvmCross;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Dashboard.Onboarding
{
    public class TrackYourOrderAddressCardViewModel : MvxViewModel
    {
        private readonly ILocalizableStringsService _localizableStringsService;
        private readonly IExternalBrowserService _externalBrowserService;

        private string _address;
        public string Address
        {
            get => _address;
            set { _address = value; RaisePropertyChanged(() => Address); }
        }

        private MvxObservableCollection<TrackYourOrderCardViewModel> _trackYourOrderItems;
        public MvxObservableCollection<TrackYourOrderCardViewModel> TrackYourOrderItems
        {
            get => _trackYourOrderItems;
            set { _trackYourOrderItems = value; RaisePropertyChanged(() => TrackYourOrderItems); }
        }

        private string _multipleServicesText;
        public string MultipleServicesText
        {
            get => _multipleServicesText;
            set { _multipleServicesText = value; RaisePropertyChanged(() => MultipleServicesText); }
        }

        public TrackYourOrderAddressCardViewModel(ILocalizableStringsService localizableStringsService,
                                                  IExternalBrowserService externalBrowserService)
        {
            _localizableStringsService = localizableStringsService;
            _externalBrowserService = externalBrowserService;

            // The multiple-services heading is localised once at construction and does not change
            // with later data.
            MultipleServicesText = _localizableStringsService.GetStringForKey("TrackYourOrderMultipleServicesTitle");
        }

        public void SetData(TrackingAddress trackingAddress)
        {
            Address = trackingAddress.Location;

            // A fresh collection is filled first and then assigned in one step, so bound views see
            // a single replacement rather than a notification for each added card.
            MvxObservableCollection<TrackYourOrderCardViewModel> trackYourOrderItems = new MvxObservableCollection<TrackYourOrderCardViewModel>();

            // Picks the first item whose step header has a sub-text of type "Action". When
            // TrackingItems is null this is null, and the else branch skips it too, which leaves
            // an empty collection.
            var activeStepItem = trackingAddress.TrackingItems?.Where(x => x.Step.Header.SubTexts != null && x.Step.Header.SubTexts.Any(y => y.Type.Equals("Action"))).FirstOrDefault();

            if (activeStepItem != null)
            {
                var trackYourOrderItemCardViewModel = Mvx.IoCProvider.IoCConstruct<TrackYourOrderCardViewModel>();
                trackYourOrderItemCardViewModel.SetData(trackingAddress.LocationId, activeStepItem);

                trackYourOrderItems.Add(trackYourOrderItemCardViewModel);
            }
            else if (trackingAddress.TrackingItems != null)
            {
                foreach (var item in trackingAddress.TrackingItems)
                {
                    var trackYourOrderItemCardViewModel = Mvx.IoCProvider.IoCConstruct<TrackYourOrderCardViewModel>();
                    trackYourOrderItemCardViewModel.SetData(trackingAddress.LocationId, item);

                    trackYourOrderItems.Add(trackYourOrderItemCardViewModel);
                }
            }

            TrackYourOrderItems = trackYourOrderItems;

            // Displays the service type as the title where service types are duplicated
            AdjustItemCardTitle();
        }

        public void AdjustItemCardTitle()
        {
            // Groups the cards by ServiceType and keeps only groups of two or more. For example,
            // cards with types A, A and B give the two A cards, whose titles become A, while the B
            // card keeps its own title.
            var itemsWithDuplicateServiceType = TrackYourOrderItems.GroupBy(i => i.ServiceType).Where(x => x.ToList().Count > 1).SelectMany(x => x).Distinct();
            foreach (var item in itemsWithDuplicateServiceType)
            {
                item.CardTitle = item.ServiceType;
            }
        }
    }
}
