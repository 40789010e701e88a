/*
 * Builds the ordered list of dashboard pages from a product summary and the tracking addresses
 * held by IProductService. The order is: one pending-customer page if there are system messages;
 * one order-tracking page for addresses with any item flagged to show before services; one page
 * per mobile (only when IsShowMobile is true), internet, wireless broadband, energy, bottled gas
 * and reticulated gas entry; then a second tracking page for addresses whose items are all flagged
 * to show after services. Each page is created through the MvvmCross container and filled with
 * SetData. The result pairs the pages with the unfiltered tracking address array.
 */
using MvvmCross;
using System.Collections.Generic;
using System.Linq;
using CustomerMobile.Core.Models.WebResponses.Dashboard;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Wireless;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Tracking;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Dashboard;
using CustomerMobile.Core.ViewModels.Dashboard.Lpg;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile;
using CustomerMobile.Core.ViewModels.Dashboard.Onboarding;
using CustomerMobile.Core.ViewModels.Dashboard.Wireless;

namespace CustomerMobile.Core.Utilities
{
    /// <summary>
    /// Holds the converter's result: the pages in display order, plus the tracking addresses
    /// exactly as read from the product service, with no filtering.
    /// </summary>
    public class DashboardViewModelData
    {
        public DashboardViewModelData(BasePagedViewModel[] basePagedViewModels, IList<TrackingAddress> trackingAddresses)
        {
            BasePagedViewModels = basePagedViewModels;
            TrackingAddresses = trackingAddresses;
        }

        public BasePagedViewModel[] BasePagedViewModels { get; private set; }
        public IList<TrackingAddress> TrackingAddresses { get; private set; }
    }
    
    public class ProductsToViewModelsConverter
    {
        /// <summary>
        /// A null summary skips the system-message page and all product pages, but it still yields
        /// any tracking pages.
        /// </summary>
        public static DashboardViewModelData GetViewModels(ProductSummary products)
        {
            var viewModels = new List<BasePagedViewModel>();

            var productService = Mvx.IoCProvider.Resolve<IProductService>();

            // This array is read once for the before-services pass and returned unfiltered in the
            // result; the after-services pass reads the property again.
            var trackingAddresses = productService.TrackingAddresses;
            IList<TrackingAddress> beforeTrackingAddresses = new List<TrackingAddress>();
            if (trackingAddresses != null && trackingAddresses.Length > 0)
            {
                foreach (TrackingAddress trackingAddress in trackingAddresses)
                {
                    // An address qualifies if at least one item has DisplayBeforeServices
                    // explicitly true, and items with a null flag are ignored. For example, items
                    // flagged true, false and null make the address qualify here.
                    TrackingItem[] trackingItems = trackingAddress.TrackingItems?.Where(x => x.DisplayBeforeServices.HasValue && x.DisplayBeforeServices.Value).ToArray();
                    if (trackingItems != null && trackingItems.Length > 0)
                    {
                        beforeTrackingAddresses.Add(trackingAddress);
                    }
                }
            }

            if (products != null && products.SystemMessages != null && products.SystemMessages.Length > 0)
            {
                var viewModel = Mvx.IoCProvider.IoCConstruct<PendingCustomerPagedViewModel>();
                // Only the first system message is shown, however many are returned.
                viewModel.SystemMessages = products.SystemMessages.First();
                viewModels.Add(viewModel);
            }

            // All before-services addresses share a single tracking page, which is placed ahead of
            // every product page.
            if (beforeTrackingAddresses != null && beforeTrackingAddresses.Count() > 0)
            {
                var viewModel = Mvx.IoCProvider.IoCConstruct<TrackYourOrderPagedViewModel>();
                viewModel.SetData(beforeTrackingAddresses.ToArray());
                viewModels.Add(viewModel);
            }

            if (products != null)
            {
                if (products.Mobile != null)
                {
                    foreach (var mobile in products.Mobile)
                    {
                        if (mobile.IsShowMobile == true)
                        {
                            var viewModel = Mvx.IoCProvider.IoCConstruct<MobilePagedViewModel>();
                            viewModel.SetData(mobile);
                            viewModels.Add(viewModel);
                        }
                    }
                }

                if (products.Internet != null)
                {
                    foreach (var internet in products.Internet)
                    {
                        var viewModel = Mvx.IoCProvider.IoCConstruct<InternetPagedViewModel>();
                        viewModel.SetData(internet);
                        viewModels.Add(viewModel);
                    }
                }

                if (products.WirelessBroadband != null)
                {
                    foreach (WirelessBroadband broadband in products.WirelessBroadband)
                    {
                        var viewModel = Mvx.IoCProvider.IoCConstruct<WirelessBroadbandPagedViewModel>();
                        viewModel.SetData(broadband);
                        viewModels.Add(viewModel);
                    }
                }

                if (products.Energy != null)
                {
                    foreach (var energy in products.Energy)
                    {
                        var viewModel = Mvx.IoCProvider.IoCConstruct<PowerPagedViewModel>();
                        viewModel.SetData(energy);
                        viewModels.Add(viewModel);
                    }
                }

                if (products.BottledGas != null)
                {
                    foreach (BottledGas lpg in products.BottledGas)
                    {
                        var viewModel = Mvx.IoCProvider.IoCConstruct<LpgPagedViewModel>();
                        viewModel.SetData(lpg);
                        viewModels.Add(viewModel);
                    }
                }

                if (products.ReticulatedGas != null)
                {
                    // Reticulated gas entries are typed as Energy, but they get their own page
                    // type, separate from the power pages built above.
                    foreach (Energy gas in products.ReticulatedGas)
                    {
                        var viewModel = Mvx.IoCProvider.IoCConstruct<ReticulatedGasPagedViewModel>();
                        viewModel.SetData(gas);
                        viewModels.Add(viewModel);
                    }
                }

            }

            IList<TrackingAddress> afterTrackingAddresses = new List<TrackingAddress>();

            if (productService.TrackingAddresses != null && productService.TrackingAddresses.Length > 0)
            {
                foreach (TrackingAddress trackingAddress in productService.TrackingAddresses)
                {
                    // An address goes on the after page only when every one of its items has
                    // DisplayBeforeServices explicitly false, because the filtered count must
                    // equal the full count. For example, flags false and false qualify; false and
                    // null, or false and true, do not. So an address with a true item can appear
                    // only on the before page, and one that mixes false and null items appears on
                    // neither page.
                    TrackingItem[] trackingItems = trackingAddress.TrackingItems?.Where(x => x.DisplayBeforeServices.HasValue && !x.DisplayBeforeServices.Value).ToArray();
                    if (trackingItems != null && trackingItems.Length > 0 && trackingAddress.TrackingItems.Length == trackingItems.Length)
                    {
                        afterTrackingAddresses.Add(trackingAddress);
                    }
                }
            }

            if (afterTrackingAddresses != null && afterTrackingAddresses.Count() > 0)
            {
                var viewModel = Mvx.IoCProvider.IoCConstruct<TrackYourOrderPagedViewModel>();
                viewModel.SetData(afterTrackingAddresses.ToArray());
                viewModels.Add(viewModel);
            }

            // The returned tracking addresses are the raw array read at the start, which may be
            // null.
            return new DashboardViewModelData(viewModels.ToArray(), trackingAddresses);
        }
    }
}
